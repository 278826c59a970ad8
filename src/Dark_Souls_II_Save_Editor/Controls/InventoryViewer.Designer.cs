using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dark_Souls_II_Save_Editor.SaveStuff;
using Telerik.WinControls.UI;

namespace Dark_Souls_II_Save_Editor.Controls
{
	/// <summary>
	/// Shows the items of the open file's current character: the character's items of one type on
	/// the left, the database entries of this viewer on the right, and a details panel below.
	/// </summary>
	public partial class InventoryViewer : UserControl
	{
		private IContainer components;
		private TableLayoutPanel layout;
		private RadDropDownList TypeDropDown;
		private RadLabel CountLabel;
		private RadListView AvailableItemsList;
		private RadButton AddItemButton;
		private RadLabel FilteredCountLabel;
		private RadListView ItemListView;
		private RadButton RemoveItemButton;
		private RadButton RemoveAllButton;
		private RadButton ActionButton;
		private RadPanel DetailsPanel;
		private RadButton InfoButton;
		private RadButton refreshButton;

		/// <summary>
		/// Whether the details panel was last set to the height SetEditMode compares against.
		/// </summary>
		private Boolean IsRefreshing;

		private MainFile currentSave;

		public InventoryViewer()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The open file whose current character this viewer shows. Setting it lists the file's
		/// item types and shows the first.
		/// </summary>
		public MainFile CurrentSave
		{
			get { return currentSave; }
			set
			{
				currentSave = value;
				TypeDropDown.Items.Clear();
				foreach ( ItemTypeInstance type in value.ItemTypes )
					TypeDropDown.Items.Add( new RadListDataItem( type.Type.ToString(), type ) );
				if ( value.ItemTypes.Length > 0 )
					TypeDropDown.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// False for the character's inventory, true for the item box.
		/// </summary>
		public Boolean IsStorageView { get; set; }

		/// <summary>
		/// An entry belongs to the inventory view when the character carries an item with its ID,
		/// and to the storage view when the character does not.
		/// </summary>
		private Boolean BelongsToViewer( ItemEntry entry )
		{
			Boolean carried = Array.Exists( CurrentSave.Character.Inventory.Items, item => item.ID == entry.ID );

			return IsStorageView ? !carried : carried;
		}

		/// <summary>
		/// Orders rows by the raw item name each row keeps in Value, ignoring case.
		/// </summary>
		private int CompareItemsByName( ListViewDataItem a, ListViewDataItem b )
		{
			return String.Compare( a.Value as String, b.Value as String, StringComparison.CurrentCultureIgnoreCase );
		}

		private void RefreshDetails()
		{
			DetailsPanel.Refresh();
		}

		private void OnTypeChosen( Object sender, EventArgs e )
		{
			if ( TypeDropDown.SelectedItem != null )
				PopulateItemLists( (ItemTypeInstance)TypeDropDown.SelectedItem.Value, "", "" );
		}

		/// <summary>
		/// A row chosen in either list goes to the details and to the main window's property pages.
		/// </summary>
		private void OnItemChosen( Object sender, ListViewItemEventArgs e )
		{
			ItemEntry entry = e.Item.Tag as ItemEntry;

			UpdateItemDetails( entry, CurrentSave.Character, sender );

			if ( MainForm.Mainpage != null )
				MainForm.Mainpage.ShowItem( entry );
		}

		private void InitializeComponent()
		{
			this.layout = new TableLayoutPanel();
			this.TypeDropDown = new RadDropDownList();
			this.CountLabel = new RadLabel();
			this.AvailableItemsList = new RadListView();
			this.AddItemButton = new RadButton();
			this.FilteredCountLabel = new RadLabel();
			this.ItemListView = new RadListView();
			this.RemoveItemButton = new RadButton();
			this.RemoveAllButton = new RadButton();
			this.ActionButton = new RadButton();
			this.DetailsPanel = new RadPanel();
			this.InfoButton = new RadButton();
			this.refreshButton = new RadButton();
			this.layout.SuspendLayout();
			this.SuspendLayout();

			this.layout.ColumnCount = 2;
			this.layout.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 50F ) );
			this.layout.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 50F ) );
			this.layout.RowCount = 7;
			this.layout.RowStyles.Add( new RowStyle( SizeType.Absolute, 24F ) );
			this.layout.RowStyles.Add( new RowStyle( SizeType.Absolute, 24F ) );
			this.layout.RowStyles.Add( new RowStyle( SizeType.Percent, 100F ) );
			this.layout.RowStyles.Add( new RowStyle( SizeType.Absolute, 30F ) );
			this.layout.RowStyles.Add( new RowStyle( SizeType.Absolute, 30F ) );
			this.layout.RowStyles.Add( new RowStyle( SizeType.AutoSize ) );
			this.layout.RowStyles.Add( new RowStyle( SizeType.Absolute, 30F ) );
			this.layout.Dock = DockStyle.Fill;
			this.layout.Controls.Add( this.TypeDropDown, 0, 0 );
			this.layout.SetColumnSpan( this.TypeDropDown, 2 );
			this.layout.Controls.Add( this.CountLabel, 0, 1 );
			this.layout.Controls.Add( this.AvailableItemsList, 0, 2 );
			this.layout.Controls.Add( this.AddItemButton, 0, 3 );
			this.layout.Controls.Add( this.FilteredCountLabel, 1, 1 );
			this.layout.Controls.Add( this.ItemListView, 1, 2 );
			this.layout.Controls.Add( this.RemoveItemButton, 1, 3 );
			this.layout.Controls.Add( this.RemoveAllButton, 1, 4 );
			this.layout.Controls.Add( this.ActionButton, 0, 4 );
			this.layout.Controls.Add( this.DetailsPanel, 0, 5 );
			this.layout.SetColumnSpan( this.DetailsPanel, 2 );
			this.layout.Controls.Add( this.InfoButton, 0, 6 );
			this.layout.Controls.Add( this.refreshButton, 1, 6 );

			foreach ( Control control in this.layout.Controls )
				control.Dock = DockStyle.Fill;

			this.AvailableItemsList.ViewType = ListViewType.ListView;
			this.ItemListView.ViewType = ListViewType.ListView;
			this.ItemListView.MultiSelect = true;
			this.AddItemButton.Text = "Add";
			this.RemoveItemButton.Text = "Remove";
			this.RemoveAllButton.Text = "Remove All";
			this.DetailsPanel.Height = 0;
			this.DetailsPanel.Visible = false;
			this.InfoButton.Text = "";
			this.InfoButton.ImageAlign = ContentAlignment.MiddleCenter;

			this.TypeDropDown.DropDownStyle = ComboBoxStyle.DropDownList;
			this.TypeDropDown.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler( this.OnTypeChosen );
			this.AvailableItemsList.CurrentItemChanged += new ListViewItemEventHandler( this.OnItemChosen );
			this.ItemListView.CurrentItemChanged += new ListViewItemEventHandler( this.OnItemChosen );
			this.InfoButton.Click += new EventHandler( this.OnItemButtonClick );
			this.refreshButton.Click += new EventHandler( this.RestoreCheckedState );
			this.VisibleChanged += new EventHandler( this.UpdateToggleButton );

			this.Controls.Add( this.layout );
			this.Name = "InventoryViewer";
			this.Size = new Size( 600, 450 );
			this.layout.ResumeLayout( false );
			this.ResumeLayout( false );
		}
	}
}
