// Stand-in for the Excel host program driven through its interop namespace (Excel), over NPOI.
using System;
using System.Collections.Generic;
using System.IO;
using DevInfo.UC.DI_UCExcelControl;
using NPOI.SS.UserModel;

namespace Excel
{
    /// <summary>
    /// The host program: opens workbook files.
    /// </summary>
    public class Application
    {
        private Workbooks _Workbooks = new Workbooks();

        public bool DisplayAlerts { get; set; }

        public Workbooks Workbooks
        {
            get { return _Workbooks; }
        }
    }

    /// <summary>
    /// The workbooks opened through one Application.
    /// </summary>
    public class Workbooks
    {
        internal List<Workbook> OpenWorkbooks = new List<Workbook>();

        /// <summary>
        /// Reads the file into memory (the file is not kept open). The other arguments are ignored.
        /// </summary>
        public Workbook Open(string fileName, object o1, object o2, object o3, object o4, object o5, object o6,
            object o7, object o8, object o9, object o10, object o11, object o12, object o13, object o14)
        {
            Workbook workbook = new Workbook(fileName, SheetText.OpenWorkbook(fileName));
            OpenWorkbooks.Add(workbook);
            return workbook;
        }

        internal void CloseAll()
        {
            foreach (Workbook workbook in OpenWorkbooks.ToArray())
            {
                workbook.Close(false, Type.Missing, Type.Missing);
            }
        }
    }

    public class Workbook
    {
        private string FileName;
        internal IWorkbook Book;

        internal Workbook(string fileName, IWorkbook book)
        {
            FileName = fileName;
            Book = book;
        }

        public Sheets Sheets
        {
            get { return new Sheets(Book); }
        }

        public Sheets Worksheets
        {
            get { return new Sheets(Book); }
        }

        /// <summary>
        /// Writes the workbook back to its file, in the format it was read in (.xls or .xlsx).
        /// </summary>
        public void Save()
        {
            // Emptied only once it is open, so a file in use elsewhere is left as it was.
            using (FileStream stream = new FileStream(FileName, FileMode.OpenOrCreate, FileAccess.Write))
            {
                stream.SetLength(0);
                Book.Write(stream);
            }
        }

        /// <summary>
        /// Saves first when saveChanges is true.
        /// </summary>
        public void Close(object saveChanges, object fileName, object routeWorkbook)
        {
            if (Book == null)
            {
                return;
            }
            if (saveChanges is bool && (bool)saveChanges)
            {
                Save();
            }
            Book.Close();
            Book = null;
        }
    }

    public class Sheets
    {
        private IWorkbook Book;

        internal Sheets(IWorkbook book)
        {
            Book = book;
        }

        /// <summary>
        /// Adds a new sheet at the end of the workbook, named "SheetN", and returns its Worksheet.
        /// </summary>
        public object Add(object before, object after, object count, object type)
        {
            int number = Book.NumberOfSheets + 1;
            while (Book.GetSheet("Sheet" + number) != null)
            {
                number++;
            }
            return new Worksheet(Book, Book.CreateSheet("Sheet" + number));
        }

        /// <summary>
        /// The Worksheet of the sheet with that name, or null when there is none.
        /// </summary>
        public object this[object name]
        {
            get
            {
                ISheet sheet = Book.GetSheet(Convert.ToString(name));
                return sheet == null ? null : new Worksheet(Book, sheet);
            }
        }
    }

    public class Worksheet
    {
        private IWorkbook Book;
        private ISheet Sheet;

        internal Worksheet(IWorkbook book, ISheet sheet)
        {
            Book = book;
            Sheet = sheet;
        }

        public string Name
        {
            get { return Sheet.SheetName; }
            set { Book.SetSheetName(Book.GetSheetIndex(Sheet), value); }
        }

        /// <summary>
        /// All rows of the sheet.
        /// </summary>
        public Range Rows
        {
            get { return new Range(Sheet, -1, -1); }
        }

        /// <summary>
        /// All cells of the sheet; Cells[row, column] (1-based) is one cell.
        /// </summary>
        public Range Cells
        {
            get { return new Range(Sheet, -1, -1); }
        }
    }

    /// <summary>
    /// The whole sheet (row and column -1) or one cell (0-based row and column).
    /// </summary>
    public class Range
    {
        private ISheet Sheet;
        private int Row;
        private int Column;

        internal Range(ISheet sheet, int row, int column)
        {
            Sheet = sheet;
            Row = row;
            Column = column;
        }

        /// <summary>
        /// Gets the 1-based cell; setting it writes the value's text into the cell.
        /// </summary>
        public object this[object row, object column]
        {
            get
            {
                return new Range(Sheet, Convert.ToInt32(row) - 1, Convert.ToInt32(column) - 1);
            }
            set
            {
                IRow sheetRow = Sheet.GetRow(Convert.ToInt32(row) - 1) ?? Sheet.CreateRow(Convert.ToInt32(row) - 1);
                int columnIndex = Convert.ToInt32(column) - 1;
                ICell cell = sheetRow.GetCell(columnIndex) ?? sheetRow.CreateCell(columnIndex);
                cell.SetCellValue(Convert.ToString(value));
            }
        }

        /// <summary>
        /// Removes all rows of the sheet, or the one cell.
        /// </summary>
        public void Clear()
        {
            if (Row < 0)
            {
                List<IRow> rows = new List<IRow>();
                foreach (IRow row in Sheet)
                {
                    rows.Add(row);
                }
                foreach (IRow row in rows)
                {
                    Sheet.RemoveRow(row);
                }
            }
            else
            {
                IRow row = Sheet.GetRow(Row);
                ICell cell = row == null ? null : row.GetCell(Column);
                if (cell != null)
                {
                    row.RemoveCell(cell);
                }
            }
        }
    }
}
