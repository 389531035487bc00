// Stand-in for the maker's Excel view control (DI_UCExcelControl.ExcelControl), over NPOI and a DataGridView.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace DevInfo.UC.DI_UCExcelControl
{
    public delegate void ExcelControlCell_DoubleClicked(string address);
    public delegate void ExcelControl_SheetSelectionChanged(string sheetName, int sheetIndex);
    public delegate void ExcelControl_ClearAllMenuClicked(string[] cells);
    public delegate void ExcelControl_CellSelectionChanged(string address);
    public delegate void ExcelControl_CopyNPaste(string sourceCell, string[] targetCells);

    /// <summary>
    /// Shows a workbook's sheets as a grid with column letters and row numbers, and sheet tabs
    /// below. Cell addresses in events are "SheetName!$B$4".
    /// </summary>
    public class ExcelControl : UserControl
    {
        private DataGridView Grid = new SheetGrid();
        private TabControl SheetTabs = new TabControl();
        private IWorkbook Workbook;
        private string _ExcelFileName;
        private int ShownSheet = -1;
        private bool Filling;
        private string CopiedCell = string.Empty;
        // Cell colours by "SheetName!B4".
        private Dictionary<string, Color> CellColors = new Dictionary<string, Color>();

        public event ExcelControlCell_DoubleClicked CellDoubleClicked;
        public event ExcelControl_SheetSelectionChanged SheetSelectionChanged;
        public event ExcelControl_ClearAllMenuClicked ClearAllLinkInfo;
        public event ExcelControl_CellSelectionChanged CellSelectionChanged;
        public event ExcelControl_CopyNPaste CopyNPasteEvent;
        public event ExcelControlCell_DoubleClicked CopySelectedCell;

        public ExcelControl()
        {
            Grid.Dock = DockStyle.Fill;
            Grid.AllowUserToAddRows = false;
            Grid.AllowUserToDeleteRows = false;
            Grid.AllowUserToResizeRows = false;
            Grid.SelectionMode = DataGridViewSelectionMode.CellSelect;
            Grid.RowHeadersWidth = 56;
            Grid.BackgroundColor = Color.White;
            Grid.CellDoubleClick += Grid_CellDoubleClick;
            Grid.CurrentCellChanged += Grid_CurrentCellChanged;
            SheetTabs.Dock = DockStyle.Bottom;
            SheetTabs.Alignment = TabAlignment.Bottom;
            SheetTabs.Height = 26;
            SheetTabs.SelectedIndexChanged += SheetTabs_SelectedIndexChanged;
            Controls.Add(Grid);
            Controls.Add(SheetTabs);
        }

        public int CurrentColumnIndex { get; set; }

        public int CurrentRowIndex { get; set; }

        public int EnableEventsOnSheet { get; set; }

        public bool ShowFindNReplaceMenu { get; set; }

        public bool ShowPasteSpecialMenu { get; set; }

        public bool IsReadOnly
        {
            get { return Grid.ReadOnly; }
            set { Grid.ReadOnly = value; }
        }

        /// <summary>
        /// Setting it loads the workbook, shows all its sheets as tabs and the first sheet, and
        /// raises SheetSelectionChanged for it.
        /// </summary>
        public string ExcelFileName
        {
            get { return _ExcelFileName; }
            set
            {
                _ExcelFileName = value;
                Workbook = null;
                ShownSheet = -1;
                CopiedCell = string.Empty;
                CellColors.Clear();
                Filling = true;
                SheetTabs.TabPages.Clear();
                Grid.Columns.Clear();
                Filling = false;
                if (!string.IsNullOrEmpty(value))
                {
                    Workbook = SheetText.OpenWorkbook(value);
                    List<int> indexes = new List<int>();
                    for (int i = 0; i < Workbook.NumberOfSheets; i++)
                    {
                        indexes.Add(i);
                    }
                    SetTabs(indexes);
                    ShowSheet(0, true);
                }
            }
        }

        /// <summary>
        /// The 0-based index of the shown sheet; setting it shows that sheet.
        /// </summary>
        public int ActivateSheet
        {
            get { return ShownSheet; }
            set { ShowSheet(value, false); }
        }

        /// <summary>
        /// Leaves only the tab of that sheet, shows it and raises SheetSelectionChanged.
        /// </summary>
        public void HideAllSheetExceptOne(int index)
        {
            SetTabs(new List<int> { index });
            ShowSheet(index, true);
        }

        /// <summary>
        /// Sets up the cell context menu: Copy, Paste and Clear link info.
        /// </summary>
        public void CheckNSetContextMenu()
        {
            if (Grid.ContextMenuStrip != null)
            {
                Grid.ContextMenuStrip.Dispose();
            }
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add("Copy", null, delegate
            {
                if (Grid.CurrentCell != null)
                {
                    CopiedCell = GetAddress(Grid.CurrentCell.RowIndex, Grid.CurrentCell.ColumnIndex);
                    if (CopySelectedCell != null)
                    {
                        CopySelectedCell(CopiedCell);
                    }
                }
            });
            menu.Items.Add("Paste", null, delegate
            {
                if (CopiedCell.Length > 0 && CopyNPasteEvent != null)
                {
                    CopyNPasteEvent(CopiedCell, GetSelectedAddresses());
                }
            });
            menu.Items.Add("Clear link info", null, delegate
            {
                if (ClearAllLinkInfo != null)
                {
                    ClearAllLinkInfo(GetSelectedAddresses());
                }
            });
            Grid.ContextMenuStrip = menu;
        }

        /// <summary>
        /// Colours the cell's background; address as "Sheet!$B$4" or "B4" (the shown sheet).
        /// </summary>
        public void SetCellColor(string address, Color color)
        {
            if (Workbook == null || string.IsNullOrEmpty(address))
            {
                return;
            }
            int separator = address.LastIndexOf('!');
            string sheetName = separator < 0 ? Workbook.GetSheetName(ShownSheet) : address.Substring(0, separator);
            string cellAddress = address.Substring(separator + 1).Replace("$", "").ToUpper();
            CellColors[sheetName + "!" + cellAddress] = color;
            if (ShownSheet >= 0 && sheetName == Workbook.GetSheetName(ShownSheet))
            {
                CellReference reference = new CellReference(cellAddress);
                if (reference.Row < Grid.RowCount && reference.Col < Grid.ColumnCount)
                {
                    Grid[reference.Col, reference.Row].Style.BackColor = color;
                }
            }
        }

        private void SetTabs(List<int> indexes)
        {
            Filling = true;
            SheetTabs.TabPages.Clear();
            foreach (int index in indexes)
            {
                TabPage page = new TabPage(Workbook.GetSheetName(index));
                page.Tag = index;
                SheetTabs.TabPages.Add(page);
            }
            Filling = false;
        }

        private void ShowSheet(int index, bool raiseEvent)
        {
            if (Workbook == null || index < 0 || index >= Workbook.NumberOfSheets)
            {
                return;
            }
            Filling = true;
            if (index != ShownSheet)
            {
                ShownSheet = index;
                FillGrid(Workbook.GetSheetAt(index));
            }
            foreach (TabPage page in SheetTabs.TabPages)
            {
                if ((int)page.Tag == index && SheetTabs.SelectedTab != page)
                {
                    SheetTabs.SelectedTab = page;
                }
            }
            Filling = false;
            if (raiseEvent && SheetSelectionChanged != null)
            {
                SheetSelectionChanged(Workbook.GetSheetName(index), index);
            }
        }

        /// <summary>
        /// The used range plus a margin, at least 30 rows and 12 columns, with displayed texts.
        /// </summary>
        private void FillGrid(ISheet sheet)
        {
            DataFormatter formatter = new DataFormatter();
            IFormulaEvaluator evaluator = Workbook.GetCreationHelper().CreateFormulaEvaluator();
            int lastColumn = 0;
            foreach (IRow row in sheet)
            {
                lastColumn = Math.Max(lastColumn, (int)row.LastCellNum);
            }
            int rowCount = Math.Max(30, sheet.LastRowNum + 11);
            int columnCount = Math.Max(12, lastColumn + 5);

            Grid.Rows.Clear();
            Grid.Columns.Clear();
            for (int c = 0; c < columnCount; c++)
            {
                DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
                column.HeaderText = CellReference.ConvertNumToColString(c);
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
                column.Width = Math.Max(40, (int)(sheet.GetColumnWidth(c) * 7 / 256) + 5);
                Grid.Columns.Add(column);
            }
            Grid.Rows.Add(rowCount);
            for (int r = 0; r < rowCount; r++)
            {
                Grid.Rows[r].HeaderCell.Value = (r + 1).ToString();
            }
            foreach (IRow row in sheet)
            {
                foreach (ICell cell in row)
                {
                    if (cell.ColumnIndex < columnCount)
                    {
                        Grid[cell.ColumnIndex, row.RowNum].Value = SheetText.CellText(cell, formatter, evaluator);
                    }
                }
            }
            string prefix = sheet.SheetName + "!";
            foreach (KeyValuePair<string, Color> item in CellColors)
            {
                if (item.Key.StartsWith(prefix))
                {
                    CellReference reference = new CellReference(item.Key.Substring(prefix.Length));
                    if (reference.Row < rowCount && reference.Col < columnCount)
                    {
                        Grid[reference.Col, reference.Row].Style.BackColor = item.Value;
                    }
                }
            }
        }

        private string GetAddress(int row, int column)
        {
            return Workbook.GetSheetName(ShownSheet) + "!$" + CellReference.ConvertNumToColString(column) + "$" + (row + 1);
        }

        private string[] GetSelectedAddresses()
        {
            List<DataGridViewCell> cells = new List<DataGridViewCell>();
            foreach (DataGridViewCell cell in Grid.SelectedCells)
            {
                cells.Add(cell);
            }
            cells.Sort(delegate(DataGridViewCell a, DataGridViewCell b)
            {
                return a.RowIndex != b.RowIndex ? a.RowIndex.CompareTo(b.RowIndex) : a.ColumnIndex.CompareTo(b.ColumnIndex);
            });
            List<string> addresses = new List<string>();
            foreach (DataGridViewCell cell in cells)
            {
                addresses.Add(GetAddress(cell.RowIndex, cell.ColumnIndex));
            }
            return addresses.ToArray();
        }

        private void SheetTabs_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!Filling && SheetTabs.SelectedTab != null)
            {
                ShowSheet((int)SheetTabs.SelectedTab.Tag, true);
            }
        }

        private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && Workbook != null && CellDoubleClicked != null)
            {
                CellDoubleClicked(GetAddress(e.RowIndex, e.ColumnIndex));
            }
        }

        private void Grid_CurrentCellChanged(object sender, EventArgs e)
        {
            if (Filling || Workbook == null || Grid.CurrentCell == null)
            {
                return;
            }
            CurrentRowIndex = Grid.CurrentCell.RowIndex;
            CurrentColumnIndex = Grid.CurrentCell.ColumnIndex;
            if (CellSelectionChanged != null)
            {
                CellSelectionChanged(GetAddress(CurrentRowIndex, CurrentColumnIndex));
            }
        }

        /// <summary>
        /// A right-click on a cell outside the selection selects that cell first; inside it, the
        /// selection stays for the context menu (Mono's grid would select the clicked cell alone).
        /// </summary>
        private class SheetGrid : DataGridView
        {
            protected override void OnMouseDown(MouseEventArgs e)
            {
                HitTestInfo hit = HitTest(e.X, e.Y);
                if (e.Button == MouseButtons.Right && hit.RowIndex >= 0 && hit.ColumnIndex >= 0)
                {
                    if (!this[hit.ColumnIndex, hit.RowIndex].Selected)
                    {
                        CurrentCell = this[hit.ColumnIndex, hit.RowIndex];
                    }
                    return;
                }
                base.OnMouseDown(e);
            }
        }
    }
}
