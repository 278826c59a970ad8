/*
 * Drives the inventory viewer's collapsible details panel. SetEditMode clears the panel, picks its
 * height and the info button's chevron, then recomputes IsRefreshing from that height. Selection
 * changes, button clicks, state restores and visibility changes all go through SetEditMode or
 * RefreshDetails, reading their numbers and text from resource tables.
 */
#region Using Directives

using System;
using System.Windows.Forms;

using App.Holders;

using Dark_Souls_II_Save_Editor.SaveStuff;

using Telerik.WinControls.UI;

#endregion

namespace Dark_Souls_II_Save_Editor.Controls
{
	public partial class InventoryViewer : UserControl
	{
		private void SetEditMode( Boolean expanded )
		{
			// Child controls are removed on every mode change, so either state starts from an
			// empty panel.
			DetailsPanel.Controls.Clear();

			if ( !expanded )
			{
				DetailsPanel.Height = ResourceReader.ReadInt32( 4476 );
				InfoButton.Image = Properties.Resources.ChevronDown;
			}
			else
			{
				DetailsPanel.Height = ResourceReader.ReadInt32( 4480 );
				InfoButton.Image = Properties.Resources.ChevronUp;
			}

			// IsRefreshing is overwritten on every call and is true only when the new height
			// matches the stored value.
			IsRefreshing = DetailsPanel.Height == ResourceReader.ReadInt32( 4484 );

			DetailsPanel.Visible = ResourceReader.ReadInt32( 4488 ) != 0;

			DetailsPanel.Refresh();
		}
		
		private void UpdateItemDetails( ItemEntry entry, SaveSlot slot, Object sender )
		{
			if ( entry == null )
			{
				if ( sender.AsType<RadGridView>() != null )
					sender.AsType<RadGridView>().CurrentRow = null;

				InfoButton.Text = "";

				SetEditMode( ResourceReader.ReadInt32( 4492 ) != 0 );
			}

			RefreshDetails();
		}

		private void OnItemButtonClick( Object sender, EventArgs e )
		{
			// The toggle acts only when the panel is at one stored height and the button has text.
			if ( DetailsPanel.Height == ResourceReader.ReadInt32( 4496 ) )
				if ( InfoButton.Text != "" )
					SetEditMode( ResourceReader.ReadInt32( 4500 ) != 0 );
		}

		private void RestoreCheckedState( Object sender, EventArgs e )
		{
			if ( InfoButton.Text != "" )
				SetEditMode( IsRefreshing );
			else
			{
				// SetEditMode overwrites IsRefreshing, so the prior value is saved here and
				// restored afterwards.
				Boolean wasRefreshing = IsRefreshing;

				SetEditMode( ResourceReader.ReadInt32( 4504 ) != 0 );

				IsRefreshing = wasRefreshing;
			}
		}

		private void UpdateToggleButton( Object sender, EventArgs e )
		{
			if ( Visible )
			{
				refreshButton.Text = StringTable.ReadString( 6655 );
				Enabled = ResourceReader.ReadInt32( 4508 ) != 0;
			}
			else
			{
				refreshButton.Text = StringTable.ReadString( 6690 );
				Enabled = ResourceReader.ReadInt32( 4512 ) != 0;
			}

			RefreshDetails();
		}
		
		protected override void Dispose( Boolean disposing )
		{
			if ( disposing )
				if ( components != null )
					components.Dispose();

			base.Dispose( disposing );
		}
	}
}
