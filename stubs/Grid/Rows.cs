// Stand-in for the third-party grid library (Infragistics UltraWinGrid): rows and cells over the bound DataTable.
using System;
using System.Data;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// A cell. Value is the bound DataRow's field (a new row not yet in the table holds it too); Text is
    /// the value list's display text for it.
    /// ValueList, Style, Activation and ButtonAppearance belong to this cell only.
    /// </summary>
    public class UltraGridCell
    {
        private Appearance buttonAppearance;

        internal UltraGridCell(UltraGridRow row, UltraGridColumn column)
        {
            Row = row;
            Column = column;
        }

        public UltraGridRow Row { get; private set; }

        public UltraGridColumn Column { get; private set; }

        public ValueList ValueList { get; set; }

        public ColumnStyle Style { get; set; }

        public Activation Activation { get; set; }

        public Appearance ButtonAppearance
        {
            get
            {
                if (buttonAppearance == null)
                {
                    buttonAppearance = new Appearance();
                }
                return buttonAppearance;
            }
        }

        /// <summary>
        /// Setting writes the bound row (adding it when this is the template row) and raises AfterCellUpdate.
        /// </summary>
        public object Value
        {
            get
            {
                DataRow dataRow = Row.DataRow;
                if (dataRow == null || dataRow.RowState == DataRowState.Deleted
                    || (dataRow.RowState == DataRowState.Detached && !dataRow.HasVersion(DataRowVersion.Proposed)))
                {
                    return DBNull.Value;
                }
                return dataRow[Column.Key];
            }
            set
            {
                Row.Grid.SetCellValue(this, value);
            }
        }

        public string Text
        {
            get
            {
                object value = Value;
                if (ValueList != null)
                {
                    ValueListItem item = ValueList.FindByDataValue(value);
                    if (item != null)
                    {
                        return item.DisplayText ?? string.Empty;
                    }
                }
                return Convert.ToString(value);
            }
        }

        /// <summary>
        /// The style that the cell edits with: its own, else its column's.
        /// </summary>
        internal ColumnStyle EditStyle
        {
            get { return Style != ColumnStyle.Default ? Style : Column.Style; }
        }
    }

    /// <summary>
    /// A grid row; DataRow is null for the template add-row until a value is written to it.
    /// </summary>
    public class UltraGridRow
    {
        internal UltraGridRow(UltraGrid grid, DataRow dataRow)
        {
            Grid = grid;
            DataRow = dataRow;
            Cells = new CellsCollection();
            foreach (UltraGridColumn column in grid.DisplayLayout.Bands[0].Columns)
            {
                Cells.List.Add(new UltraGridCell(this, column));
            }
        }

        internal UltraGrid Grid { get; private set; }

        internal DataRow DataRow { get; set; }

        public CellsCollection Cells { get; private set; }
    }

    public class CellsCollection : ListCollection<UltraGridCell>
    {
        /// <summary>
        /// The cell of the column with this key, or null.
        /// </summary>
        public UltraGridCell this[string key]
        {
            get { return List.Find(c => string.Equals(c.Column.Key, key, StringComparison.OrdinalIgnoreCase)); }
        }
    }

    /// <summary>
    /// The rows of the bound table (the template add-row is not among them).
    /// </summary>
    public class RowsCollection : ListCollection<UltraGridRow>
    {
    }
}
