/*
 * Holds one search hit as three plain strings, ID, Offset and Value, each read and written through
 * a property with no checks or conversion.
 */
namespace NorveTor.IOPackage
{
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
				this.idText = value;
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
				this.offsetText = value;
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
				this.valueText = value;
			}
		}
	}
}
