using System;
using System.Collections.Generic;
using System.IO;
using NPOI.SS.UserModel;

namespace DevInfo.Lib.DI_LibProfiles.BAL
{
    /// <summary>
    /// One where-clause row of a rule: its kind and the stored condition string.
    /// </summary>
    public class WhereClauseElementInfo
    {
        public WhereClauseElementsType ElementType { get; set; } = WhereClauseElementsType.Default;

        public string Condition { get; set; } = string.Empty;
    }

    /// <summary>
    /// What a cell displays (the data elements, in order) and which records it takes (the
    /// where-clause rows, ANDed). Neither list is ever null.
    /// </summary>
    public class DataCellRule
    {
        public List<SelectClauseElementsType> DataElements { get; } = new List<SelectClauseElementsType>();

        public List<WhereClauseElementInfo> WhereClauseElements { get; } = new List<WhereClauseElementInfo>();
    }

    /// <summary>
    /// A mapped cell: its plain address ("B4"), how its records are placed, and its rule.
    /// </summary>
    public class DataCell
    {
        public string CellAddress { get; set; } = string.Empty;

        public CellAddressType AddressType { get; set; } = CellAddressType.FixedAddress;

        public DataCellRule Rule { get; } = new DataCellRule();

        /// <summary>
        /// A deep copy: changing the copy's rule leaves this cell unchanged.
        /// </summary>
        public DataCell Copy()
        {
            DataCell copy = new DataCell();
            WhereClauseElementInfo element;

            copy.CellAddress = this.CellAddress;
            copy.AddressType = this.AddressType;
            copy.Rule.DataElements.AddRange(this.Rule.DataElements);

            foreach (WhereClauseElementInfo one in this.Rule.WhereClauseElements)
            {
                element = new WhereClauseElementInfo();
                element.ElementType = one.ElementType;
                element.Condition = one.Condition;
                copy.Rule.WhereClauseElements.Add(element);
            }

            return copy;
        }
    }

    /// <summary>
    /// A data sheet of the template: its defaults and its mapped cells, keyed by plain address.
    /// IUS is "IndicatorGId~UnitGId~SubgroupValGId"; unset defaults are "".
    /// </summary>
    public class Datasheet
    {
        public Datasheet(string sheetName)
        {
            this.SheetName = sheetName;
        }

        public string SheetName { get; private set; }

        public string SRC { get; set; } = string.Empty;

        public string TP { get; set; } = string.Empty;

        public string IUS { get; set; } = string.Empty;

        public Dictionary<string, DataCell> DataCells { get; } = new Dictionary<string, DataCell>(StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// A template workbook (.xls or .xlsx): its sheet names and the rules kept in its "Rules"
    /// sheet. The file is read into memory and not held open. UpdateRulesSheet writes the model
    /// back, so that a new instance on the same file gives the same model.
    /// </summary>
    public class diProfileTemplateFile
    {
        private string FileNameWPath = string.Empty;

        /// <summary>
        /// Reads the sheet names and any rules in the "Rules" sheet; a file that is not a
        /// workbook throws.
        /// </summary>
        public diProfileTemplateFile(string fileNameWPath)
        {
            this.FileNameWPath = fileNameWPath;
            IWorkbook workbook = OpenWorkbook(fileNameWPath);

            try
            {
                for (int i = 0; i < workbook.NumberOfSheets; i++)
                {
                    this.AvailableSheetsName[workbook.GetSheetName(i)] = i;
                }

                ISheet rulesSheet = workbook.GetSheet(Constants.RulesSheetName);
                if (rulesSheet != null)
                {
                    this.ReadRules(rulesSheet);
                }
            }
            finally
            {
                workbook.Close();
            }
        }

        /// <summary>
        /// Sheet name to its 0-based index in the workbook.
        /// </summary>
        public Dictionary<string, int> AvailableSheetsName { get; } = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The data sheets that have defaults or rules, by sheet name.
        /// </summary>
        public Dictionary<string, Datasheet> Datasheets { get; } = new Dictionary<string, Datasheet>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Area NId to the Area_IDs of its child areas joined by ',' (the "Area Region" of a
        /// profile).
        /// </summary>
        public Dictionary<int, string> AreaBlockIds { get; set; } = new Dictionary<int, string>();

        /// <summary>
        /// The Datasheet of that sheet, made the first time it is asked for.
        /// </summary>
        public Datasheet CheckNCreateDataSheet(string sheetName)
        {
            if (!this.Datasheets.ContainsKey(sheetName))
            {
                this.Datasheets.Add(sheetName, new Datasheet(sheetName));
            }

            return this.Datasheets[sheetName];
        }

        /// <summary>
        /// Replaces the content of the "Rules" sheet (made when missing) with the model:
        /// "StartOfMapping" in A1, then one record a row, all cells as text.
        /// </summary>
        public void UpdateRulesSheet()
        {
            IWorkbook workbook = OpenWorkbook(this.FileNameWPath);
            ISheet sheet = workbook.GetSheet(Constants.RulesSheetName);
            int rowIndex = 0;

            if (sheet == null)
            {
                sheet = workbook.CreateSheet(Constants.RulesSheetName);
                this.AvailableSheetsName[Constants.RulesSheetName] = workbook.GetSheetIndex(sheet);
            }
            else
            {
                List<IRow> oldRows = new List<IRow>();
                foreach (IRow row in sheet)
                {
                    oldRows.Add(row);
                }
                foreach (IRow row in oldRows)
                {
                    sheet.RemoveRow(row);
                }
            }

            WriteRecord(sheet, rowIndex++, new List<string>(new string[] { Constants.StartOfMapping }));

            foreach (Datasheet dataSheet in this.Datasheets.Values)
            {
                WriteRecord(sheet, rowIndex++, new List<string>(new string[] { Constants.SheetRecord, dataSheet.SheetName, dataSheet.SRC, dataSheet.TP, dataSheet.IUS }));
            }

            foreach (Datasheet dataSheet in this.Datasheets.Values)
            {
                foreach (DataCell cell in dataSheet.DataCells.Values)
                {
                    WriteRecord(sheet, rowIndex++, GetCellRecord(dataSheet.SheetName, cell));
                }
            }

            foreach (int areaNId in this.AreaBlockIds.Keys)
            {
                WriteRecord(sheet, rowIndex++, new List<string>(new string[] { Constants.AreaBlockRecord, areaNId.ToString(), this.AreaBlockIds[areaNId] }));
            }

            using (MemoryStream memory = new MemoryStream())
            {
                workbook.Write(memory, true);
                workbook.Close();
                File.WriteAllBytes(this.FileNameWPath, memory.ToArray());
            }
        }

        /// <summary>
        /// Reads the file into memory and opens it as .xls or .xlsx; the file is released at once.
        /// </summary>
        internal static IWorkbook OpenWorkbook(string fileNameWPath)
        {
            MemoryStream memory = new MemoryStream(File.ReadAllBytes(fileNameWPath));
            return WorkbookFactory.Create(memory);
        }

        /// <summary>
        /// The cell's text as shown; "" for no cell.
        /// </summary>
        internal static string GetCellText(ICell cell, DataFormatter formatter)
        {
            string retVal = string.Empty;

            if (cell != null)
            {
                if (cell.CellType == CellType.Formula)
                {
                    // The last calculated value stands for the formula.
                    if (cell.CachedFormulaResultType == CellType.Numeric)
                    {
                        retVal = formatter.FormatRawCellContents(cell.NumericCellValue, cell.CellStyle.DataFormat, cell.CellStyle.GetDataFormatString());
                    }
                    else if (cell.CachedFormulaResultType == CellType.String)
                    {
                        retVal = cell.StringCellValue;
                    }
                }
                else
                {
                    retVal = formatter.FormatCellValue(cell);
                }
            }

            return retVal;
        }

        /// <summary>
        /// The Cell record: sheet, address, address type, data elements joined by ',', then a
        /// type and a condition for each where-clause row.
        /// </summary>
        private static List<string> GetCellRecord(string sheetName, DataCell cell)
        {
            List<string> record = new List<string>();
            List<string> elements = new List<string>();

            foreach (SelectClauseElementsType element in cell.Rule.DataElements)
            {
                elements.Add(((int)element).ToString());
            }

            record.Add(Constants.CellRecord);
            record.Add(sheetName);
            record.Add(cell.CellAddress);
            record.Add(((int)cell.AddressType).ToString());
            record.Add(string.Join(",", elements.ToArray()));

            foreach (WhereClauseElementInfo one in cell.Rule.WhereClauseElements)
            {
                record.Add(((int)one.ElementType).ToString());
                record.Add(one.Condition);
            }

            return record;
        }

        private static void WriteRecord(ISheet sheet, int rowIndex, List<string> values)
        {
            IRow row = sheet.CreateRow(rowIndex);

            for (int i = 0; i < values.Count; i++)
            {
                ICell cell = row.CreateCell(i, CellType.String);
                cell.SetCellValue(values[i] ?? string.Empty);
            }
        }

        /// <summary>
        /// Builds the model from the records; rows whose column A is no record kind (such as
        /// "StartOfMapping") are skipped.
        /// </summary>
        private void ReadRules(ISheet sheet)
        {
            DataFormatter formatter = new DataFormatter();

            foreach (IRow row in sheet)
            {
                List<string> values = new List<string>();
                for (int i = 0; i < row.LastCellNum; i++)
                {
                    values.Add(GetCellText(row.GetCell(i), formatter));
                }

                if (values.Count < 2 || string.IsNullOrEmpty(values[1]))
                {
                    continue;
                }

                switch (values[0])
                {
                    case Constants.SheetRecord:
                        Datasheet dataSheet = this.CheckNCreateDataSheet(values[1]);
                        dataSheet.SRC = GetValue(values, 2);
                        dataSheet.TP = GetValue(values, 3);
                        dataSheet.IUS = GetValue(values, 4);
                        break;
                    case Constants.CellRecord:
                        this.ReadCellRecord(values);
                        break;
                    case Constants.AreaBlockRecord:
                        int areaNId;
                        if (int.TryParse(values[1], out areaNId))
                        {
                            this.AreaBlockIds[areaNId] = GetValue(values, 2);
                        }
                        break;
                }
            }
        }

        private void ReadCellRecord(List<string> values)
        {
            DataCell cell = new DataCell();
            int number;

            cell.CellAddress = GetValue(values, 2);
            if (string.IsNullOrEmpty(cell.CellAddress))
            {
                return;
            }

            if (int.TryParse(GetValue(values, 3), out number))
            {
                cell.AddressType = (CellAddressType)number;
            }

            foreach (string element in GetValue(values, 4).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (int.TryParse(element.Trim(), out number))
                {
                    cell.Rule.DataElements.Add((SelectClauseElementsType)number);
                }
            }

            // Type and condition pairs follow; an empty type ends them (the copied sheet pads
            // short rows with empty cells).
            for (int i = 5; i < values.Count && int.TryParse(values[i], out number); i += 2)
            {
                WhereClauseElementInfo element = new WhereClauseElementInfo();
                element.ElementType = (WhereClauseElementsType)number;
                element.Condition = GetValue(values, i + 1);
                cell.Rule.WhereClauseElements.Add(element);
            }

            this.CheckNCreateDataSheet(values[1]).DataCells[cell.CellAddress] = cell;
        }

        private static string GetValue(List<string> values, int index)
        {
            return index < values.Count ? values[index] : string.Empty;
        }
    }
}
