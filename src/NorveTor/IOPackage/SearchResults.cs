namespace NorveTor.IOPackage
{
	/// <summary>
	/// Holds three text values, ID, Offset and Value, stored exactly as given, without parsing or
	/// checks.
	/// </summary>
	public class SearchResults
	{
		private string idText;
		public string ID
		{
			get
			{
				return this.idText;
			}
			set
			{
				string text = value;
				this.idText = text;
			}
		}
		private string offsetText;
		public string Offset
		{
			get
			{
				return this.offsetText;
			}
			set
			{
				string text = value;
				this.offsetText = text;
			}
		}
		private string valueText;
		public string Value
		{
			get
			{
				return this.valueText;
			}
			set
			{
				string text = value;
				this.valueText = text;
			}
		}
	}
}
