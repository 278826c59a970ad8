// Stands in for Telerik WinControls (RadGridView and its template), built on Windows Forms.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    public enum GridViewAutoSizeColumnsMode { None, Fill }

    public class RadGridView : DataGridView
    {
        public RadGridView() { MasterTemplate = new GridViewTemplate(this); }

        public GridViewTemplate MasterTemplate { get; }
        public bool AutoScroll { get; set; }

        public bool AutoSizeRows
        {
            get => AutoSizeRowsMode != DataGridViewAutoSizeRowsMode.None;
            set => AutoSizeRowsMode = value ? DataGridViewAutoSizeRowsMode.AllCells : DataGridViewAutoSizeRowsMode.None;
        }

        public new DataGridViewRow CurrentRow
        {
            get => base.CurrentRow;
            set => CurrentCell = value?.Cells.Count > 0 ? value.Cells[0] : null;
        }

        public event ValueChangingEventHandler ValueChanging;

        /// <summary>
        /// ValueChanging fires here only when a cell edit is committed, with the formatted value.
        /// Telerik raises it as the editor's value changes.
        /// </summary>
        protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            base.OnCellValidating(e);
            if (ValueChanging == null || e.Cancel) return;
            ValueChangingEventArgs args = new ValueChangingEventArgs(e.FormattedValue);
            ValueChanging(this, args);
            e.Cancel = args.Cancel;
        }
    }

    /// <summary>Settings of the grid's rows and columns, applied to the owning DataGridView.</summary>
    public class GridViewTemplate : ISupportInitialize
    {
        private readonly DataGridView grid;

        internal GridViewTemplate(DataGridView grid) { this.grid = grid; }

        public bool AllowAddNewRow { get => grid.AllowUserToAddRows; set => grid.AllowUserToAddRows = value; }
        public bool AllowDeleteRow { get => grid.AllowUserToDeleteRows; set => grid.AllowUserToDeleteRows = value; }
        public bool AllowColumnReorder { get => grid.AllowUserToOrderColumns; set => grid.AllowUserToOrderColumns = value; }
        public bool AllowRowResize { get => grid.AllowUserToResizeRows; set => grid.AllowUserToResizeRows = value; }
        public bool ReadOnly { get => grid.ReadOnly; set => grid.ReadOnly = value; }
        public bool AllowCellContextMenu { get; set; }
        public bool AllowColumnChooser { get; set; }
        public bool AllowColumnHeaderContextMenu { get; set; }
        public bool AllowDragToGroup { get; set; }
        public bool AllowEditRow { get; set; }

        public GridViewAutoSizeColumnsMode AutoSizeColumnsMode
        {
            get => grid.AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.Fill ? GridViewAutoSizeColumnsMode.Fill : GridViewAutoSizeColumnsMode.None;
            set => grid.AutoSizeColumnsMode = value == GridViewAutoSizeColumnsMode.Fill ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class ValueChangingEventArgs : CancelEventArgs
    {
        public ValueChangingEventArgs(object newValue) { NewValue = newValue; }
        public object NewValue { get; }
    }

    public delegate void ValueChangingEventHandler(object sender, ValueChangingEventArgs e);
}
