// Stand-in for the maker's Excel control library (DI_UCExcelControl.DIExcel): reads a workbook with NPOI.
using System;
using System.Data;
using System.IO;
using NPOI.SS.UserModel;

namespace DevInfo.UC.DI_UCExcelControl
{
    public class DIExcel
    {
        private IWorkbook Workbook;

        /// <summary>
        /// Opens the workbook file; a file that is not a workbook throws.
        /// </summary>
        public DIExcel(string fileName)
        {
            Workbook = SheetText.OpenWorkbook(fileName);
        }

        /// <summary>
        /// The 0-based index of the sheet, -1 when there is none.
        /// </summary>
        public int GetSheetIndex(string name)
        {
            return Workbook.GetSheetIndex(name);
        }

        /// <summary>
        /// Row 1 gives the column names (empty or repeated ones become "ColumnN"), the rows below
        /// are the data as displayed texts. A missing sheet gives an empty table.
        /// </summary>
        public DataTable GetDataTableFromSheet(string name)
        {
            DataTable table = new DataTable(name);
            ISheet sheet = Workbook.GetSheet(name);
            if (sheet == null || sheet.PhysicalNumberOfRows == 0)
            {
                return table;
            }

            DataFormatter formatter = new DataFormatter();
            IFormulaEvaluator evaluator = Workbook.GetCreationHelper().CreateFormulaEvaluator();
            int columnCount = 0;
            foreach (IRow row in sheet)
            {
                columnCount = Math.Max(columnCount, (int)row.LastCellNum);
            }

            IRow header = sheet.GetRow(0);
            for (int c = 0; c < columnCount; c++)
            {
                string columnName = header == null ? string.Empty : SheetText.CellText(header.GetCell(c), formatter, evaluator);
                if (columnName.Length == 0 || table.Columns.Contains(columnName))
                {
                    columnName = "Column" + (c + 1);
                    while (table.Columns.Contains(columnName))
                    {
                        columnName += "_";
                    }
                }
                table.Columns.Add(columnName, typeof(string));
            }

            for (int r = 1; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                DataRow dataRow = table.NewRow();
                for (int c = 0; c < columnCount; c++)
                {
                    dataRow[c] = row == null ? string.Empty : SheetText.CellText(row.GetCell(c), formatter, evaluator);
                }
                table.Rows.Add(dataRow);
            }
            return table;
        }

        public void Close()
        {
            if (Workbook != null)
            {
                Workbook.Close();
                Workbook = null;
            }
        }
    }

    /// <summary>
    /// Workbook reading shared by the stand-ins.
    /// </summary>
    internal static class SheetText
    {
        /// <summary>
        /// Reads the file into memory and opens it as .xls or .xlsx; the file is released at once.
        /// </summary>
        internal static IWorkbook OpenWorkbook(string fileName)
        {
            MemoryStream memory = new MemoryStream(File.ReadAllBytes(fileName));
            return WorkbookFactory.Create(memory);
        }

        /// <summary>
        /// The cell's text as Excel displays it; "" for no cell.
        /// </summary>
        internal static string CellText(ICell cell, DataFormatter formatter, IFormulaEvaluator evaluator)
        {
            if (cell == null)
            {
                return string.Empty;
            }
            try
            {
                return formatter.FormatCellValue(cell, evaluator);
            }
            catch (Exception)
            {
                // A formula the evaluator cannot work out shows its last calculated value.
                if (cell.CellType != CellType.Formula)
                {
                    return string.Empty;
                }
                switch (cell.CachedFormulaResultType)
                {
                    case CellType.Numeric:
                        return formatter.FormatRawCellContents(cell.NumericCellValue, cell.CellStyle.DataFormat, cell.CellStyle.GetDataFormatString());
                    case CellType.String:
                        return cell.StringCellValue;
                    case CellType.Boolean:
                        return cell.BooleanCellValue ? "TRUE" : "FALSE";
                    default:
                        return string.Empty;
                }
            }
        }
    }
}
