// Stand-in for the third-party grid library (Infragistics UltraWinGrid): the grid control, over a DataGridView.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// A grid bound to a DataTable. The DataGridView only shows the cells' texts; a cell is edited by a
    /// combo box or text box laid over it, chosen by the cell's ValueList, Style and Activation as the
    /// BeforeCellActivate handler left them. Under UpdateMode.OnUpdate a new row (AddNew, or the
    /// template row once written) joins the table only when UpdateData is called.
    /// </summary>
    public class UltraGrid : UserControl, ISupportInitialize
    {
        /// <summary>
        /// The DataGridView does all drawing and clicking, with plain controls laid over it for
        /// editing. UltraWinGrid draws its own cells and editors, so its appearance and border
        /// settings, other than the active-row colours, have no effect here.
        /// </summary>
        private readonly DataGridView view;
        private readonly List<UltraGridRow> rows;
        private readonly List<DataRow> pendingRows = new List<DataRow>();
        private readonly ComboBox listEditor;
        private readonly ComboBox textListEditor;
        private readonly TextBox textEditor;
        private readonly CellButton cellButton;
        private UltraGridRow templateRow;
        private DataTable table;
        private Control editor;
        private UltraGridCell editCell;
        private string startText;
        private int startIndex;

        public UltraGrid()
        {
            DisplayLayout = new UltraGridLayout(this);
            Rows = new RowsCollection();
            rows = Rows.List;

            view = new DataGridView();
            view.Dock = DockStyle.Fill;
            view.ReadOnly = true;
            view.AllowUserToAddRows = false;
            view.AllowUserToDeleteRows = false;
            view.AllowUserToResizeRows = false;
            view.RowHeadersVisible = false;
            view.SelectionMode = DataGridViewSelectionMode.CellSelect;
            view.MultiSelect = false;
            view.EditMode = DataGridViewEditMode.EditProgrammatically;
            view.BackgroundColor = SystemColors.Window;
            view.CellMouseClick += View_CellMouseClick;
            view.Scroll += (s, e) => EndEdit(true, false);
            view.ColumnWidthChanged += (s, e) => EndEdit(true, false);

            listEditor = new ComboBox();
            listEditor.DropDownStyle = ComboBoxStyle.DropDownList;
            listEditor.SelectionChangeCommitted += (s, e) => EndEdit(true, true);

            textListEditor = new ComboBox();
            textListEditor.DropDownStyle = ComboBoxStyle.DropDown;
            textListEditor.SelectionChangeCommitted += (s, e) =>
            {
                if (textListEditor.SelectedItem != null)
                {
                    textListEditor.Text = textListEditor.SelectedItem.ToString();
                }
                EndEdit(true, true);
            };

            textEditor = new TextBox();

            cellButton = new CellButton();
            cellButton.Click += CellButton_Click;

            foreach (Control control in new Control[] { listEditor, textListEditor, textEditor, cellButton })
            {
                control.Visible = false;
                control.Leave += (s, e) => EndEdit(true, false);
                Controls.Add(control);
            }
            Controls.Add(view);
        }

        public event CellEventHandler ClickCellButton;

        public event CellEventHandler AfterCellUpdate;

        public event CancelableCellEventHandler BeforeCellActivate;

        public UltraGridLayout DisplayLayout { get; private set; }

        /// <summary>
        /// In this stub, OnUpdate holds back only new rows until UpdateData. Values written to
        /// cells of existing rows reach the DataRow at once. In UltraWinGrid, OnUpdate also holds
        /// cell changes until UpdateData is called.
        /// </summary>
        public UpdateMode UpdateMode { get; set; }

        /// <summary>
        /// The rows of the bound table, in table order.
        /// </summary>
        public RowsCollection Rows { get; private set; }

        /// <summary>
        /// The cell last entered for editing; it stays after the grid loses focus.
        /// </summary>
        public UltraGridCell ActiveCell { get; private set; }

        /// <summary>
        /// The row that AddNew added or that a cell was last entered in: the grid's current row,
        /// shown in the ActiveRowAppearance colours.
        /// </summary>
        public UltraGridRow ActiveRow { get; private set; }

        /// <summary>
        /// A DataTable. Setting it replaces all rows; columns with the same names keep their settings.
        /// </summary>
        public object DataSource
        {
            get { return table; }
            // Only a DataTable binds in this stub. Any other source, such as a DataSet, DataView
            // or list, becomes null and empties the grid, while UltraWinGrid binds those too.
            set { Bind(value as DataTable); }
        }

        /// <summary>
        /// BeginInit and EndInit are empty here, so each setting takes effect as it is made.
        /// UltraWinGrid defers its initialization until EndInit.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private bool TemplateShown
        {
            get
            {
                AllowAddNew allow = DisplayLayout.Bands[0].Override.AllowAddNew;
                if (allow == AllowAddNew.Default)
                {
                    allow = DisplayLayout.Override.AllowAddNew;
                }
                return allow == AllowAddNew.TemplateOnTopWithTabRepeat;
            }
        }

        private void Bind(DataTable newTable)
        {
            EndEdit(false, false);
            if (table != null)
            {
                table.RowChanged -= Table_Changed;
            }
            table = newTable;
            pendingRows.Clear();
            ActiveCell = null;
            ActiveRow = null;
            rows.Clear();
            templateRow = null;

            List<UltraGridColumn> columns = DisplayLayout.Bands[0].Columns.List;
            List<UltraGridColumn> oldColumns = new List<UltraGridColumn>(columns);
            columns.Clear();
            if (table != null)
            {
                foreach (DataColumn dataColumn in table.Columns)
                {
                    UltraGridColumn column = oldColumns.Find(c => c.Key == dataColumn.ColumnName);
                    if (column == null)
                    {
                        column = new UltraGridColumn(dataColumn.ColumnName);
                    }
                    column.Grid = this;
                    columns.Add(column);
                }
                table.RowChanged += Table_Changed;
            }
            BuildViewColumns();
        }

        /// <summary>
        /// One view column per shown column. Hidden columns are left out of the view (Mono's
        /// DataGridView scrolls wrongly around invisible columns).
        /// </summary>
        private void BuildViewColumns()
        {
            EndEdit(false, false);
            view.Rows.Clear();
            view.Columns.Clear();
            foreach (UltraGridColumn column in DisplayLayout.Bands[0].Columns)
            {
                if (!column.Hidden)
                {
                    DataGridViewTextBoxColumn viewColumn = new DataGridViewTextBoxColumn();
                    viewColumn.Name = column.Key;
                    // Sorting is always off here, whatever HeaderClickAction says, unlike
                    // UltraWinGrid, which sorts on header clicks under SortMulti.
                    viewColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                    viewColumn.Tag = column;
                    viewColumn.HeaderText = column.Header.Caption ?? string.Empty;
                    viewColumn.Width = column.Width;
                    view.Columns.Add(viewColumn);
                }
            }
            RefreshRows(true);
        }

        /// <summary>
        /// Rows added or values written by code show at once.
        /// </summary>
        private void Table_Changed(object sender, DataRowChangeEventArgs e)
        {
            RefreshRows(false);
        }

        /// <summary>
        /// Shows a column's caption, visibility and width.
        /// </summary>
        internal void ApplyColumn(UltraGridColumn column)
        {
            DataGridViewColumn viewColumn = ViewColumnOf(column);
            if (column.Hidden != (viewColumn == null))
            {
                BuildViewColumns();
            }
            else if (viewColumn != null)
            {
                viewColumn.HeaderText = column.Header.Caption ?? string.Empty;
                viewColumn.Width = column.Width;
            }
        }

        private DataGridViewColumn ViewColumnOf(UltraGridColumn column)
        {
            foreach (DataGridViewColumn viewColumn in view.Columns)
            {
                if (viewColumn.Tag == column)
                {
                    return viewColumn;
                }
            }
            return null;
        }

        /// <summary>
        /// Matches the rows to the table (a template row that got a DataRow joins them, and a new
        /// template row takes its place) and shows every cell's text.
        /// </summary>
        internal void RefreshRows(bool rebuild)
        {
            Dictionary<DataRow, UltraGridRow> known = new Dictionary<DataRow, UltraGridRow>();
            foreach (UltraGridRow row in rows)
            {
                known[row.DataRow] = row;
            }
            if (templateRow != null && templateRow.DataRow != null)
            {
                known[templateRow.DataRow] = templateRow;
                templateRow = null;
            }
            rows.Clear();
            if (table != null)
            {
                List<DataRow> dataRows = new List<DataRow>();
                foreach (DataRow dataRow in table.Rows)
                {
                    if (dataRow.RowState != DataRowState.Deleted)
                    {
                        dataRows.Add(dataRow);
                    }
                }
                dataRows.AddRange(pendingRows);
                foreach (DataRow dataRow in dataRows)
                {
                    UltraGridRow row;
                    if (!known.TryGetValue(dataRow, out row))
                    {
                        row = new UltraGridRow(this, dataRow);
                    }
                    rows.Add(row);
                }
            }
            if (table != null && TemplateShown)
            {
                if (templateRow == null)
                {
                    templateRow = new UltraGridRow(this, null);
                }
            }
            else
            {
                templateRow = null;
            }

            int count = rows.Count + (templateRow != null ? 1 : 0);
            if (rebuild || view.Rows.Count != count)
            {
                EndEdit(false, false);
                view.Rows.Clear();
                if (count > 0 && view.Columns.Count > 0)
                {
                    view.Rows.Add(count);
                }
            }
            Appearance active = DisplayLayout.Override.ActiveRowAppearance;
            for (int i = 0; i < view.Rows.Count; i++)
            {
                UltraGridRow row = RowAt(i);
                DataGridViewCellStyle style = view.Rows[i].DefaultCellStyle;
                bool highlighted = row == ActiveRow && active != null;
                style.BackColor = highlighted ? active.BackColor : row == templateRow ? SystemColors.ControlLight : SystemColors.Window;
                style.ForeColor = highlighted ? active.ForeColor : Color.Empty;
                for (int c = 0; c < view.Columns.Count; c++)
                {
                    view.Rows[i].Cells[c].Value = CellAt(row, c).Text;
                }
            }
            int activeRow = ActiveRow == null ? -1 : ViewRowOf(ActiveRow);
            if (activeRow >= 0 && activeRow < view.Rows.Count && view.Columns.Count > 0
                && (view.CurrentCell == null || view.CurrentCell.RowIndex != activeRow))
            {
                view.CurrentCell = view.Rows[activeRow].Cells[0];
            }
        }

        private UltraGridRow RowAt(int viewRow)
        {
            if (templateRow != null)
            {
                return viewRow == 0 ? templateRow : rows[viewRow - 1];
            }
            return rows[viewRow];
        }

        private UltraGridCell CellAt(UltraGridRow row, int viewColumn)
        {
            return row.Cells[((UltraGridColumn)view.Columns[viewColumn].Tag).Key];
        }

        private int ViewRowOf(UltraGridRow row)
        {
            if (row == templateRow)
            {
                return 0;
            }
            int index = rows.IndexOf(row);
            return index < 0 ? -1 : index + (templateRow != null ? 1 : 0);
        }

        /// <summary>
        /// Appends an empty row; it becomes the active row.
        /// </summary>
        internal UltraGridRow AddNewRow()
        {
            if (table == null)
            {
                return null;
            }
            DataRow dataRow = table.NewRow();
            AddRow(dataRow);
            ActiveRow = rows.Find(r => r.DataRow == dataRow);
            RefreshRows(false);
            return ActiveRow;
        }

        /// <summary>
        /// A new row joins the table at once, or under UpdateMode.OnUpdate when UpdateData is called.
        /// </summary>
        private void AddRow(DataRow dataRow)
        {
            if (UpdateMode == UpdateMode.OnUpdate)
            {
                pendingRows.Add(dataRow);
                RefreshRows(false);
            }
            else
            {
                table.Rows.Add(dataRow);
            }
        }

        /// <summary>
        /// Commits the open editor and adds the new rows still held to the table.
        /// </summary>
        public void UpdateData()
        {
            // UltraWinGrid's UpdateData also writes held cell edits to the source. In this stub
            // those were written already, so only the held new rows are added.
            EndEdit(true, false);
            while (pendingRows.Count > 0)
            {
                DataRow dataRow = pendingRows[0];
                pendingRows.RemoveAt(0);
                table.Rows.Add(dataRow);
            }
        }

        /// <summary>
        /// Writes a value into the cell's DataRow (adding the template row to the table) and raises AfterCellUpdate.
        /// </summary>
        internal void SetCellValue(UltraGridCell cell, object value)
        {
            if (editCell == cell)
            {
                EndEdit(false, false);
            }
            if (value == null)
            {
                value = DBNull.Value;
            }
            UltraGridRow row = cell.Row;
            if (row.DataRow == null)
            {
                if (table == null || row != templateRow)
                {
                    return;
                }
                DataRow dataRow = table.NewRow();
                dataRow[cell.Column.Key] = value;
                row.DataRow = dataRow;
                AddRow(dataRow);
            }
            else
            {
                row.DataRow[cell.Column.Key] = value;
            }
            RefreshRows(false);
            if (AfterCellUpdate != null)
            {
                AfterCellUpdate(this, new CellEventArgs(cell));
            }
        }

        private void View_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                BeginEdit(e.RowIndex, e.ColumnIndex);
            }
        }

        private void CellButton_Click(object sender, EventArgs e)
        {
            if (editCell != null && ClickCellButton != null)
            {
                ClickCellButton(this, new CellEventArgs(editCell));
            }
        }

        /// <summary>
        /// Raises BeforeCellActivate, then opens the editor that the cell's settings call for.
        /// </summary>
        private bool BeginEdit(int viewRow, int viewColumn)
        {
            EndEdit(true, false);
            if (viewRow < 0 || viewRow >= view.Rows.Count)
            {
                return false;
            }
            UltraGridRow row = RowAt(viewRow);
            UltraGridCell cell = CellAt(row, viewColumn);
            CancelableCellEventArgs args = new CancelableCellEventArgs(cell);
            if (BeforeCellActivate != null)
            {
                BeforeCellActivate(this, args);
            }
            // Only Disabled blocks editing in this stub. UltraWinGrid's ActivateOnly and NoEdit
            // have no counterpart here.
            if (args.Cancel || cell.Activation == Activation.Disabled || cell.Column.CellActivation == Activation.Disabled)
            {
                return false;
            }
            ActiveCell = cell;

            // The handler may have changed rows; find the cell's place again.
            viewRow = ViewRowOf(row);
            if (viewRow < 0)
            {
                return false;
            }
            ActiveRow = row;
            RefreshRows(false);
            if (view.CurrentCell == null || view.CurrentCell.RowIndex != viewRow || view.CurrentCell.ColumnIndex != viewColumn)
            {
                view.CurrentCell = view.Rows[viewRow].Cells[viewColumn];
            }
            Rectangle bounds = view.GetCellDisplayRectangle(viewColumn, viewRow, false);
            bounds.Location = PointToClient(view.PointToScreen(bounds.Location));

            ColumnStyle style = cell.EditStyle;
            ValueList valueList = cell.ValueList;
            if (valueList != null && style != ColumnStyle.Edit && style != ColumnStyle.EditButton)
            {
                ComboBox combo = style == ColumnStyle.DropDownList ? listEditor : textListEditor;
                combo.Items.Clear();
                foreach (ValueListItem item in valueList.GetShownItems())
                {
                    combo.Items.Add(item);
                }
                ValueListItem current = valueList.FindByDataValue(cell.Value);
                if (current == null && !string.IsNullOrEmpty(cell.Text))
                {
                    current = valueList.FindByDisplayText(cell.Text);
                }
                combo.SelectedIndex = current == null ? -1 : combo.Items.IndexOf(current);
                if (combo == textListEditor)
                {
                    combo.Text = cell.Text;
                }
                editor = combo;
            }
            else
            {
                textEditor.Text = cell.Text;
                editor = textEditor;
            }

            if (style == ColumnStyle.EditButton)
            {
                int buttonWidth = Math.Max(bounds.Height, 16);
                Image image = cell.ButtonAppearance.Image;
                cellButton.Image = image;
                cellButton.Text = image == null ? "..." : string.Empty;
                cellButton.Bounds = new Rectangle(bounds.Right - buttonWidth, bounds.Top, buttonWidth, bounds.Height);
                bounds.Width -= buttonWidth;
                cellButton.Visible = true;
                cellButton.BringToFront();
            }
            editor.Bounds = bounds;
            editor.Visible = true;
            editor.BringToFront();
            editCell = cell;
            startText = editor.Text;
            startIndex = editor is ComboBox ? ((ComboBox)editor).SelectedIndex : -1;
            editor.Focus();
            if (editor == textEditor)
            {
                textEditor.SelectAll();
            }
            return true;
        }

        /// <summary>
        /// Closes the open editor; with commit, a value typed or chosen is written. Text typed in a
        /// DropDownValidate cell that is no item's display text is rejected.
        /// </summary>
        private void EndEdit(bool commit, bool focusGrid)
        {
            if (editCell == null)
            {
                return;
            }
            UltraGridCell cell = editCell;
            Control closing = editor;
            editCell = null;
            editor = null;

            object value = null;
            bool hasValue = false;
            if (closing.Text == startText && (closing == textEditor || ((ComboBox)closing).SelectedIndex == startIndex))
            {
                // Nothing was typed or chosen.
            }
            else if (closing == textEditor)
            {
                value = textEditor.Text;
                hasValue = true;
            }
            else if (closing == listEditor)
            {
                ValueListItem item = listEditor.SelectedItem as ValueListItem;
                if (item != null)
                {
                    value = item.DataValue;
                    hasValue = true;
                }
            }
            else if (closing == textListEditor)
            {
                ValueListItem item = textListEditor.SelectedItem as ValueListItem;
                if (item == null || item.ToString() != textListEditor.Text)
                {
                    item = cell.ValueList == null ? null : cell.ValueList.FindByDisplayText(textListEditor.Text);
                }
                if (item != null)
                {
                    value = item.DataValue;
                    hasValue = true;
                }
                else if (cell.EditStyle != ColumnStyle.DropDownValidate)
                {
                    value = textListEditor.Text;
                    hasValue = true;
                }
            }

            closing.Visible = false;
            cellButton.Visible = false;
            if (focusGrid)
            {
                view.Focus();
            }
            if (commit && hasValue && Convert.ToString(value) != Convert.ToString(cell.Value))
            {
                SetCellValue(cell, value);
            }
        }

        /// <summary>
        /// Commits the open editor and opens the next visible cell that can be edited, row after row.
        /// </summary>
        private void EditNextCell()
        {
            UltraGridCell cell = editCell;
            EndEdit(true, true);
            int viewRow = ViewRowOf(cell.Row);
            DataGridViewColumn current = ViewColumnOf(cell.Column);
            int viewColumn = current == null ? -1 : current.Index;
            while (viewRow >= 0)
            {
                viewColumn++;
                if (viewColumn >= view.Columns.Count)
                {
                    viewColumn = 0;
                    viewRow++;
                }
                if (viewRow >= view.Rows.Count)
                {
                    return;
                }
                if (BeginEdit(viewRow, viewColumn))
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Enter or F2 on the grid opens the current cell; in an editor Enter commits, Escape cancels
        /// and Tab moves on.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (editCell != null)
            {
                ComboBox combo = editor as ComboBox;
                bool dropped = combo != null && combo.DroppedDown;
                if (keyData == Keys.Tab)
                {
                    EditNextCell();
                    return true;
                }
                if (keyData == Keys.Enter && !dropped)
                {
                    EndEdit(true, true);
                    return true;
                }
                if (keyData == Keys.Escape && !dropped)
                {
                    EndEdit(false, true);
                    return true;
                }
            }
            else if (view.Focused && view.CurrentCell != null && (keyData == Keys.Enter || keyData == Keys.F2))
            {
                BeginEdit(view.CurrentCell.RowIndex, view.CurrentCell.ColumnIndex);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// The cell's button; it takes no focus, so pressing it keeps the text box editing.
        /// </summary>
        private class CellButton : Button
        {
            public CellButton()
            {
                SetStyle(ControlStyles.Selectable, false);
            }
        }
    }
}
