// Stand-in for the third-party grid library (Infragistics UltraWinGrid): layout, bands, columns, enums and event types.
using System;
using System.ComponentModel;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// Of UltraWinGrid's AutoFitStyle values, only ExtendLastColumn is present. The stub stores the
    /// value and never reads it, so the last column is not stretched to fill the grid.
    /// </summary>
    public enum AutoFitStyle { ExtendLastColumn }

    /// <summary>
    /// UltraWinGrid also has No, Yes and other template placements. Here only these two exist, and
    /// only TemplateOnTopWithTabRepeat shows a template row.
    /// </summary>
    public enum AllowAddNew { Default, TemplateOnTopWithTabRepeat }

    public enum CellClickAction { EditAndSelectText }

    public enum HeaderClickAction { SortMulti }

    public enum RowSizing { AutoFree }

    public enum ScrollBounds { ScrollToFill }

    public enum ScrollStyle { Immediate }

    public enum ViewStyleBand { OutlookGroupBy }

    public enum UpdateMode { OnCellChange, OnUpdate }

    public enum ColumnAutoSizeMode { Default }

    public enum ColumnStyle { Default, Edit, EditButton, DropDownList, DropDownValidate }

    /// <summary>
    /// UltraWinGrid also has ActivateOnly and NoEdit. In this stub only Disabled keeps a cell from
    /// opening an editor.
    /// </summary>
    public enum Activation { AllowEdit, Disabled }

    public delegate void CellEventHandler(object sender, CellEventArgs e);

    public delegate void CancelableCellEventHandler(object sender, CancelableCellEventArgs e);

    public class CellEventArgs : EventArgs
    {
        public CellEventArgs(UltraGridCell cell)
        {
            Cell = cell;
        }

        public UltraGridCell Cell { get; private set; }
    }

    public class CancelableCellEventArgs : CancelEventArgs
    {
        public CancelableCellEventArgs(UltraGridCell cell)
        {
            Cell = cell;
        }

        public UltraGridCell Cell { get; private set; }
    }

    /// <summary>
    /// Settings for rows and cells. Only AllowAddNew (the template row) and ActiveRowAppearance's colours have an effect.
    /// </summary>
    public class UltraGridOverride
    {
        private AllowAddNew allowAddNew;

        internal UltraGrid Grid;

        public AllowAddNew AllowAddNew
        {
            get { return allowAddNew; }
            set
            {
                allowAddNew = value;
                if (Grid != null)
                {
                    Grid.RefreshRows(true);
                }
            }
        }

        public Appearance ActiveCellAppearance { get; set; }
        public Appearance ActiveRowAppearance { get; set; }
        public UIElementBorderStyle BorderStyleCell { get; set; }
        public UIElementBorderStyle BorderStyleRow { get; set; }
        public UIElementBorderStyle BorderStyleRowSelector { get; set; }
        public Appearance CardAreaAppearance { get; set; }
        public Appearance CellAppearance { get; set; }
        public CellClickAction CellClickAction { get; set; }
        public DefaultableBoolean CellMultiLine { get; set; }
        public int CellPadding { get; set; }
        public Appearance GroupByRowAppearance { get; set; }
        public Appearance HeaderAppearance { get; set; }
        /// <summary>
        /// The value is stored and never read. Headers here never sort, unlike UltraWinGrid, where
        /// SortMulti sorts by clicked column headers.
        /// </summary>
        public HeaderClickAction HeaderClickAction { get; set; }
        public HeaderStyle HeaderStyle { get; set; }
        public Appearance RowAppearance { get; set; }
        public Appearance RowSelectorAppearance { get; set; }
        public DefaultableBoolean RowSelectors { get; set; }
        public HeaderStyle RowSelectorStyle { get; set; }
        public RowSizing RowSizing { get; set; }
        public Appearance SelectedRowAppearance { get; set; }
        public Appearance TemplateAddRowAppearance { get; set; }
        public ColumnAutoSizeMode ColumnAutoSizeMode { get; set; }
    }

    /// <summary>
    /// The group-by box; it is never shown.
    /// </summary>
    public class GroupByBox
    {
        public Appearance Appearance { get; set; }
        public Appearance BandLabelAppearance { get; set; }
        public Appearance PromptAppearance { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public bool Hidden { get; set; }
    }

    /// <summary>
    /// The grid's layout: one band, the grid-wide override and designer-set looks.
    /// </summary>
    public class UltraGridLayout
    {
        internal UltraGridLayout(UltraGrid grid)
        {
            Override = new UltraGridOverride { Grid = grid };
            GroupByBox = new GroupByBox();
            Bands = new BandsCollection();
            Bands.List.Add(new UltraGridBand(grid));
        }

        public UltraGridOverride Override { get; private set; }
        public GroupByBox GroupByBox { get; private set; }
        public BandsCollection Bands { get; private set; }

        public Appearance Appearance { get; set; }
        public AutoFitStyle AutoFitStyle { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public DefaultableBoolean CaptionVisible { get; set; }
        public int MaxColScrollRegions { get; set; }
        public int MaxRowScrollRegions { get; set; }
        public ScrollBounds ScrollBounds { get; set; }
        public ScrollStyle ScrollStyle { get; set; }
        public ViewStyleBand ViewStyleBand { get; set; }
    }

    /// <summary>
    /// The grid's bands; it has one, index 0.
    /// </summary>
    public class BandsCollection : ListCollection<UltraGridBand>
    {
    }

    /// <summary>
    /// The band of the bound table: its columns, override and adding rows.
    /// </summary>
    public class UltraGridBand
    {
        private readonly UltraGrid grid;

        internal UltraGridBand(UltraGrid grid)
        {
            this.grid = grid;
            Override = new UltraGridOverride { Grid = grid };
            Columns = new ColumnsCollection();
        }

        public UltraGridOverride Override { get; private set; }

        public ColumnsCollection Columns { get; private set; }

        /// <summary>
        /// Appends an empty row to the bound table; it becomes the active row.
        /// </summary>
        public UltraGridRow AddNew()
        {
            return grid.AddNewRow();
        }
    }

    public class ColumnHeader
    {
        private readonly UltraGridColumn column;
        private string caption;

        internal ColumnHeader(UltraGridColumn column)
        {
            this.column = column;
        }

        public string Caption
        {
            get { return caption; }
            set
            {
                caption = value;
                column.Apply();
            }
        }
    }

    /// <summary>
    /// A column, matched to a table column by its name (Key). Caption, Hidden and Width are shown.
    /// </summary>
    public class UltraGridColumn
    {
        private bool hidden;
        private int width = 100;

        internal UltraGrid Grid;

        internal UltraGridColumn(string key)
        {
            Key = key;
            Header = new ColumnHeader(this);
            Header.Caption = key;
        }

        public string Key { get; private set; }

        public ColumnHeader Header { get; private set; }

        public bool Hidden
        {
            get { return hidden; }
            set
            {
                hidden = value;
                Apply();
            }
        }

        public int Width
        {
            get { return width; }
            set
            {
                width = value;
                Apply();
            }
        }

        public Activation CellActivation { get; set; }

        public ColumnStyle Style { get; set; }

        public bool AutoEdit { get; set; }

        internal void Apply()
        {
            if (Grid != null)
            {
                Grid.ApplyColumn(this);
            }
        }
    }

    public class ColumnsCollection : ListCollection<UltraGridColumn>
    {
        /// <summary>
        /// The column with this key, or null.
        /// </summary>
        public UltraGridColumn this[string key]
        {
            // A key that no column has gives null in this stub, unlike UltraWinGrid, which throws.
            get { return List.Find(c => string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase)); }
        }
    }
}
