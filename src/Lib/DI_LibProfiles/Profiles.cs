using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using DevInfo.Lib.DI_LibDAL.Connection;
using DevInfo.Lib.DI_LibDAL.Queries;
using DevInfo.Lib.DI_LibProfiles.BAL;
using NPOI.SS.UserModel;

namespace DevInfo.Lib.DI_LibProfiles
{
    /// <summary>
    /// Makes one profile workbook per area from a template and the database: every mapped cell of
    /// the template's data sheets gets the records that its rule selects for that area.
    /// </summary>
    public class Profiles
    {
        public delegate void ShowProgress(string profilePath);
        public delegate void InitializeProgressBarDelegate(int maximumValue);
        public delegate void NotifyProgressDelegate(int currentValue, string profileName, string dataSheetName);
        public delegate void NotifyCurrentRuleDelegate(string currentRule);

        /// <summary>
        /// Raised with the path of each profile written; once with the number of steps (areas
        /// times data sheets with rules); per data sheet of a profile with the step counted from
        /// 1; per mapped cell with its name, e.g. "Population!B4".
        /// </summary>
        public event ShowProgress profileGenerated;
        public event InitializeProgressBarDelegate InitializeProgressBar;
        public event NotifyProgressDelegate NotifyProgress;
        public event NotifyCurrentRuleDelegate NotifyCurrentRule;

        /// <summary>
        /// Every data value with its dimensions; the values are filtered in memory.
        /// </summary>
        private const string DataQuery = "SELECT D.Data_Value, D.Area_NId, T.TimePeriod, A.Area_ID, A.Area_Name, A.Area_Level,"
            + " S.Source_Name, I.Indicator_GId, I.Indicator_Name, U.Unit_GId, U.Unit_Name, SG.Subgroup_Val_GId, SG.Subgroup_Val"
            + " FROM ((((((Data AS D INNER JOIN Indicator_Unit_Subgroup AS IUS ON D.IUSNId = IUS.IUSNId)"
            + " INNER JOIN Indicator AS I ON IUS.Indicator_NId = I.Indicator_NId)"
            + " INNER JOIN Unit AS U ON IUS.Unit_NId = U.Unit_NId)"
            + " INNER JOIN Subgroup_Val AS SG ON IUS.Subgroup_Val_NId = SG.Subgroup_Val_NId)"
            + " INNER JOIN TimePeriod AS T ON D.TimePeriod_NId = T.TimePeriod_NId)"
            + " INNER JOIN Area AS A ON D.Area_NId = A.Area_NId)"
            + " INNER JOIN Source AS S ON D.Source_NId = S.Source_NId";

        private static readonly Regex ColumnReference = new Regex(@"^([A-Za-z]{1,3})\*(\d+)$");
        private static readonly Regex RowReference = new Regex(@"^([A-Za-z]{1,3})\$(\d+)\*$");

        private DIConnection Connection;
        private DIQueries Queries;
        private DataFormatter Formatter = new DataFormatter();

        public Profiles(DIConnection connection, DIQueries queries)
        {
            this.Connection = connection;
            this.Queries = queries;
        }

        /// <summary>
        /// The caller's temporary folder. Profiles are built in memory, so nothing is put there.
        /// </summary>
        public string ProfileTempFolder { get; set; } = string.Empty;

        /// <summary>
        /// Writes one profile per area NId of the comma-separated list into outputFolder, named
        /// after the area and in the template's format, without the "Rules" sheet; with
        /// generatePDF also a PDF of it beside it. Throws RulesWorksheetNotFound when the template
        /// has no "Rules" sheet.
        /// </summary>
        public void GenerateProfiles(string templateFile, string areaNIds, string outputFolder, bool generatePDF)
        {
            diProfileTemplateFile template = new diProfileTemplateFile(templateFile);
            List<Datasheet> dataSheets = new List<Datasheet>();
            int step = 0;

            if (!template.AvailableSheetsName.ContainsKey(Constants.RulesSheetName))
            {
                throw new RulesWorksheetNotFound(templateFile);
            }

            byte[] templateBytes = File.ReadAllBytes(templateFile);
            DBDatabase database = new DBDatabase(this.Connection, this.Queries);
            List<DataRecord> records = this.LoadRecords(database);
            List<int> areas = GetAreaNIds(areaNIds);

            foreach (Datasheet dataSheet in template.Datasheets.Values)
            {
                if (dataSheet.DataCells.Count > 0 && template.AvailableSheetsName.ContainsKey(dataSheet.SheetName)
                    && string.Compare(dataSheet.SheetName, Constants.RulesSheetName, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    dataSheets.Add(dataSheet);
                }
            }
            dataSheets.Sort(delegate (Datasheet a, Datasheet b)
            {
                return template.AvailableSheetsName[a.SheetName].CompareTo(template.AvailableSheetsName[b.SheetName]);
            });

            this.InitializeProgressBar?.Invoke(areas.Count * dataSheets.Count);

            Directory.CreateDirectory(outputFolder);

            foreach (int areaNId in areas)
            {
                ProfileArea area = GetProfileArea(database, template, areaNId);
                IWorkbook workbook = WorkbookFactory.Create(new MemoryStream(templateBytes));

                foreach (Datasheet dataSheet in dataSheets)
                {
                    step++;
                    this.NotifyProgress?.Invoke(step, area.Name, dataSheet.SheetName);

                    ISheet sheet = workbook.GetSheet(dataSheet.SheetName);
                    foreach (DataCell cell in GetCellsInOrder(dataSheet))
                    {
                        this.NotifyCurrentRule?.Invoke(dataSheet.SheetName + "!" + cell.CellAddress);
                        this.FillCell(sheet, dataSheet, cell, area, records);
                    }
                }

                // Formulas of the template that use the written values are worked out again when
                // the profile is opened.
                RemoveRulesSheet(workbook);
                for (int i = 0; i < workbook.NumberOfSheets; i++)
                {
                    workbook.GetSheetAt(i).ForceFormulaRecalculation = true;
                }

                string profilePath = Path.Combine(outputFolder, GetFileName(area.Name) + Path.GetExtension(templateFile));
                using (FileStream stream = new FileStream(profilePath, FileMode.Create, FileAccess.Write))
                {
                    workbook.Write(stream, false);
                }
                workbook.Close();

                if (generatePDF)
                {
                    PdfRenderer.PdfDocumentWriter.WriteWorkbook(profilePath, Path.ChangeExtension(profilePath, ".pdf"));
                }

                this.profileGenerated?.Invoke(profilePath);
            }
        }

        /// <summary>
        /// One data value with the dimensions a rule can test or display.
        /// </summary>
        private class DataRecord
        {
            internal double? DataValue;
            internal string TimePeriod;
            internal int AreaNId;
            internal string AreaID;
            internal string AreaName;
            internal string AreaLevelName;
            internal string SourceName;
            internal string IndicatorGId;
            internal string IndicatorName;
            internal string UnitGId;
            internal string UnitName;
            internal string SubgroupGId;
            internal string SubgroupName;

            internal string IUS
            {
                get { return this.IndicatorGId + "~" + this.UnitGId + "~" + this.SubgroupGId; }
            }
        }

        /// <summary>
        /// The area a profile is made for and its child Area_IDs (its "Area Region").
        /// </summary>
        private class ProfileArea
        {
            internal int NId;
            internal string Name;
            internal HashSet<string> BlockIds = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// All data values, ordered by time period, Area_ID, source, indicator, unit and subgroup.
        /// </summary>
        private List<DataRecord> LoadRecords(DBDatabase database)
        {
            List<DataRecord> records = new List<DataRecord>();
            Dictionary<string, string> levelNames = new Dictionary<string, string>();

            foreach (DataRow row in database.AreaLevelTable.Rows)
            {
                levelNames[Convert.ToString(row["Area_Level"])] = Convert.ToString(row["Area_Level_Name"]);
            }

            foreach (DataRow row in this.Connection.ExecuteDataTable(DataQuery).Rows)
            {
                DataRecord record = new DataRecord();
                string level = Convert.ToString(row["Area_Level"]);

                if (row["Data_Value"] != DBNull.Value)
                {
                    record.DataValue = Convert.ToDouble(row["Data_Value"], CultureInfo.InvariantCulture);
                }
                record.TimePeriod = Convert.ToString(row["TimePeriod"]);
                record.AreaNId = Convert.ToInt32(row["Area_NId"]);
                record.AreaID = Convert.ToString(row["Area_ID"]);
                record.AreaName = Convert.ToString(row["Area_Name"]);
                record.AreaLevelName = levelNames.ContainsKey(level) ? levelNames[level] : string.Empty;
                record.SourceName = Convert.ToString(row["Source_Name"]);
                record.IndicatorGId = Convert.ToString(row["Indicator_GId"]);
                record.IndicatorName = Convert.ToString(row["Indicator_Name"]);
                record.UnitGId = Convert.ToString(row["Unit_GId"]);
                record.UnitName = Convert.ToString(row["Unit_Name"]);
                record.SubgroupGId = Convert.ToString(row["Subgroup_Val_GId"]);
                record.SubgroupName = Convert.ToString(row["Subgroup_Val"]);
                records.Add(record);
            }

            records.Sort(delegate (DataRecord a, DataRecord b)
            {
                int result = ComparePeriods(a.TimePeriod, b.TimePeriod);
                if (result == 0) result = string.Compare(a.AreaID, b.AreaID, StringComparison.OrdinalIgnoreCase);
                if (result == 0) result = string.Compare(a.SourceName, b.SourceName, StringComparison.OrdinalIgnoreCase);
                if (result == 0) result = string.Compare(a.IndicatorName, b.IndicatorName, StringComparison.OrdinalIgnoreCase);
                if (result == 0) result = string.Compare(a.UnitName, b.UnitName, StringComparison.OrdinalIgnoreCase);
                if (result == 0) result = string.Compare(a.SubgroupName, b.SubgroupName, StringComparison.OrdinalIgnoreCase);
                return result;
            });

            return records;
        }

        /// <summary>
        /// Writes the records of the cell's rule. FixedAddress, CellReference, Column and Row take
        /// the first record; DynamicVertically puts record i at row + i and DynamicHorizontially
        /// at column + i. When the fill runs along a dynamic time period reference (a Row form
        /// downward, a Column form rightward), each position gets the first record of the period
        /// read for it, and the fill ends where that reference is empty.
        /// </summary>
        private void FillCell(ISheet sheet, Datasheet dataSheet, DataCell cell, ProfileArea area, List<DataRecord> records)
        {
            int row;
            int column;
            bool vertical = cell.AddressType == CellAddressType.DynamicVertically;
            bool horizontal = cell.AddressType == CellAddressType.DynamicHorizontially;
            bool stepwise = false;
            List<DataRecord> candidates = new List<DataRecord>();
            List<DataRecord> selected;

            if (sheet == null || cell.Rule.DataElements.Count == 0 || !RulesHelper.ParseAddress(cell.CellAddress, out column, out row))
            {
                return;
            }

            foreach (DataRecord record in records)
            {
                if (MatchesConditions(record, dataSheet, cell.Rule, area))
                {
                    candidates.Add(record);
                }
            }

            List<string> periodConditions = GetTimePeriodConditions(dataSheet, cell.Rule);
            foreach (string condition in periodConditions)
            {
                if ((vertical && RowReference.IsMatch(condition)) || (horizontal && ColumnReference.IsMatch(condition)))
                {
                    stepwise = true;
                }
            }

            if (!stepwise)
            {
                selected = this.SelectByTimePeriod(candidates, periodConditions, sheet, row, column);
                for (int i = 0; i < selected.Count && (i == 0 || vertical || horizontal); i++)
                {
                    WriteRecord(sheet, cell, selected[i], row, column, i);
                }
            }
            else
            {
                for (int i = 0; ; i++)
                {
                    int landingRow = vertical ? row + i : row;
                    int landingColumn = horizontal ? column + i : column;

                    if (this.HasEmptyReference(periodConditions, sheet, landingRow, landingColumn))
                    {
                        break;
                    }

                    selected = this.SelectByTimePeriod(candidates, periodConditions, sheet, landingRow, landingColumn);
                    if (selected.Count > 0)
                    {
                        WriteRecord(sheet, cell, selected[0], row, column, i);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the data elements of record i side by side (downward for
        /// DynamicHorizontially): the data value as a number, the others as text.
        /// </summary>
        private static void WriteRecord(ISheet sheet, DataCell cell, DataRecord record, int row, int column, int i)
        {
            for (int j = 0; j < cell.Rule.DataElements.Count; j++)
            {
                int targetRow = row;
                int targetColumn = column + j;

                if (cell.AddressType == CellAddressType.DynamicHorizontially)
                {
                    targetRow = row + j;
                    targetColumn = column + i;
                }
                else if (cell.AddressType == CellAddressType.DynamicVertically)
                {
                    targetRow = row + i;
                }

                IRow sheetRow = sheet.GetRow(targetRow) ?? sheet.CreateRow(targetRow);
                ICell target = sheetRow.GetCell(targetColumn) ?? sheetRow.CreateCell(targetColumn);

                switch (cell.Rule.DataElements[j])
                {
                    case SelectClauseElementsType.DataValue:
                        if (record.DataValue.HasValue)
                        {
                            target.SetCellValue(record.DataValue.Value);
                        }
                        else
                        {
                            target.SetCellType(CellType.Blank);
                        }
                        break;
                    case SelectClauseElementsType.TimePeriod:
                        target.SetCellValue(record.TimePeriod);
                        break;
                    case SelectClauseElementsType.Source:
                        target.SetCellValue(record.SourceName);
                        break;
                    case SelectClauseElementsType.Indicator:
                        target.SetCellValue(record.IndicatorName);
                        break;
                    case SelectClauseElementsType.Unit:
                        target.SetCellValue(record.UnitName);
                        break;
                    case SelectClauseElementsType.Subgroup:
                        target.SetCellValue(record.SubgroupName);
                        break;
                    case SelectClauseElementsType.Area:
                        target.SetCellValue(record.AreaName);
                        break;
                }
            }
        }

        /// <summary>
        /// The sheet's mapped cells from top to bottom, left to right, so that a cell can read a
        /// time period written by a cell above or left of it.
        /// </summary>
        private static List<DataCell> GetCellsInOrder(Datasheet dataSheet)
        {
            List<DataCell> cells = new List<DataCell>(dataSheet.DataCells.Values);

            cells.Sort(delegate (DataCell a, DataCell b)
            {
                int columnA, rowA, columnB, rowB;
                RulesHelper.ParseAddress(a.CellAddress, out columnA, out rowA);
                RulesHelper.ParseAddress(b.CellAddress, out columnB, out rowB);
                return rowA != rowB ? rowA.CompareTo(rowB) : columnA.CompareTo(columnB);
            });

            return cells;
        }

        /// <summary>
        /// Tests every where-clause row except time periods; Default rows and rows without a
        /// condition are ignored. With no area row the profile's area applies; with no source or
        /// no IUS row the sheet's default applies when it is set.
        /// </summary>
        private static bool MatchesConditions(DataRecord record, Datasheet dataSheet, DataCellRule rule, ProfileArea area)
        {
            bool hasArea = false;
            bool hasSource = false;
            bool hasIUS = false;

            foreach (WhereClauseElementInfo element in rule.WhereClauseElements)
            {
                string condition = element.Condition;
                bool matches = true;

                if (condition.Length == 0)
                {
                    continue;
                }

                switch (element.ElementType)
                {
                    case WhereClauseElementsType.Area:
                        hasArea = true;
                        matches = condition == Constants.AreaRegion ? area.BlockIds.Contains(record.AreaID) : Same(record.AreaID, condition);
                        break;
                    case WhereClauseElementsType.AreaLevel:
                        hasArea = true;
                        matches = Same(record.AreaLevelName, condition);
                        break;
                    case WhereClauseElementsType.SRC:
                        hasSource = true;
                        matches = Same(record.SourceName, condition);
                        break;
                    case WhereClauseElementsType.SRCPart1:
                    case WhereClauseElementsType.SRCPart2:
                    case WhereClauseElementsType.SRCPart3:
                        hasSource = true;
                        matches = Same(DBDatabase.GetSourcePart(record.SourceName, element.ElementType - WhereClauseElementsType.SRCPart1 + 1), condition);
                        break;
                    case WhereClauseElementsType.IUS:
                        hasIUS = true;
                        matches = Same(record.IUS, condition);
                        break;
                    case WhereClauseElementsType.Indicator:
                        hasIUS = true;
                        matches = Same(record.IndicatorGId, condition);
                        break;
                    case WhereClauseElementsType.Unit:
                        hasIUS = true;
                        matches = Same(record.UnitGId, condition);
                        break;
                    case WhereClauseElementsType.Subgroup:
                        hasIUS = true;
                        matches = Same(record.SubgroupGId, condition);
                        break;
                }

                if (!matches)
                {
                    return false;
                }
            }

            return (hasArea || record.AreaNId == area.NId)
                && (hasSource || dataSheet.SRC.Length == 0 || Same(record.SourceName, dataSheet.SRC))
                && (hasIUS || dataSheet.IUS.Length == 0 || Same(record.IUS, dataSheet.IUS));
        }

        /// <summary>
        /// The rule's time period conditions; with none, the sheet's default period when it is set.
        /// </summary>
        private static List<string> GetTimePeriodConditions(Datasheet dataSheet, DataCellRule rule)
        {
            List<string> conditions = new List<string>();

            foreach (WhereClauseElementInfo element in rule.WhereClauseElements)
            {
                if (element.ElementType == WhereClauseElementsType.TP && !string.IsNullOrEmpty(element.Condition))
                {
                    conditions.Add(element.Condition.Trim());
                }
            }

            if (conditions.Count == 0 && dataSheet.TP.Length > 0)
            {
                conditions.Add("TPH_" + dataSheet.TP);
            }

            return conditions;
        }

        /// <summary>
        /// Keeps the records that meet every time period condition, read for the cell at row and
        /// column. Most recent ("MRT_n", bare "MRT" is 1) applies last: the records of the n
        /// latest periods left.
        /// </summary>
        private List<DataRecord> SelectByTimePeriod(List<DataRecord> records, List<string> conditions, ISheet sheet, int row, int column)
        {
            List<DataRecord> result = records;
            List<int> mostRecent = new List<int>();

            foreach (string condition in conditions)
            {
                if (condition == "MRT" || condition.StartsWith("MRT_"))
                {
                    int count;
                    if (!int.TryParse(condition.Substring(Math.Min(4, condition.Length)).Trim(), out count) || count < 1)
                    {
                        count = 1;
                    }
                    mostRecent.Add(count);
                }
                else if (condition != "TPA")
                {
                    result = this.FilterByTimePeriod(result, condition, sheet, row, column);
                }
            }

            foreach (int count in mostRecent)
            {
                List<string> periods = result.Select(record => record.TimePeriod.Trim()).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
                periods.Sort(delegate (string a, string b) { return ComparePeriods(b, a); });
                HashSet<string> latest = new HashSet<string>(periods.Take(count), StringComparer.OrdinalIgnoreCase);
                result = result.FindAll(delegate (DataRecord record) { return latest.Contains(record.TimePeriod.Trim()); });
            }

            return result;
        }

        /// <summary>
        /// One time period condition: "TPAE_x" all but x, "TR_a-b" from a to b, "TPH_x" just x;
        /// "C*4", "B$5*" and "$B4" the period read from the sheet; any other text is the period.
        /// </summary>
        private List<DataRecord> FilterByTimePeriod(List<DataRecord> records, string condition, ISheet sheet, int row, int column)
        {
            if (condition.StartsWith("TPAE_"))
            {
                return records.FindAll(delegate (DataRecord record) { return !Same(record.TimePeriod, condition.Substring(5)); });
            }

            if (condition.StartsWith("TR_"))
            {
                string[] parts = condition.Substring(3).Split('-');
                if (parts.Length != 2)
                {
                    return new List<DataRecord>();
                }
                string from = parts[0];
                string to = parts[1];
                if (ComparePeriods(from, to) > 0)
                {
                    string swap = from;
                    from = to;
                    to = swap;
                }
                return records.FindAll(delegate (DataRecord record)
                {
                    return ComparePeriods(record.TimePeriod, from) >= 0 && ComparePeriods(record.TimePeriod, to) <= 0;
                });
            }

            string period = condition;
            if (condition.StartsWith("TPH_"))
            {
                period = condition.Substring(4);
            }
            else if (ColumnReference.IsMatch(condition) || RowReference.IsMatch(condition) || condition.StartsWith("$"))
            {
                period = this.GetReferencedPeriod(condition, sheet, row, column);
            }

            return records.FindAll(delegate (DataRecord record) { return Same(record.TimePeriod, period); });
        }

        /// <summary>
        /// The text of the cell a time period reference points to, for a value landing at row and
        /// column: "C*4" reads row 4 of that column, "B$5*" column B of that row, "$B4" (or
        /// "$Sheet!B4") that cell.
        /// </summary>
        private string GetReferencedPeriod(string condition, ISheet sheet, int row, int column)
        {
            Match match = ColumnReference.Match(condition);
            int referenceColumn;
            int referenceRow;

            if (match.Success)
            {
                return this.GetCellText(sheet, int.Parse(match.Groups[2].Value) - 1, column);
            }

            match = RowReference.Match(condition);
            if (match.Success)
            {
                return this.GetCellText(sheet, row, NPOI.SS.Util.CellReference.ConvertColStringToIndex(match.Groups[1].Value));
            }

            string address = condition.Substring(1);
            int separator = address.LastIndexOf("!");
            if (separator > 0)
            {
                sheet = sheet.Workbook.GetSheet(address.Substring(0, separator).Trim('\'')) ?? sheet;
            }

            if (RulesHelper.ParseAddress(address, out referenceColumn, out referenceRow))
            {
                return this.GetCellText(sheet, referenceRow, referenceColumn);
            }

            return string.Empty;
        }

        /// <summary>
        /// True when a dynamic reference reads an empty cell for a value landing at row and column.
        /// </summary>
        private bool HasEmptyReference(List<string> conditions, ISheet sheet, int row, int column)
        {
            foreach (string condition in conditions)
            {
                if ((ColumnReference.IsMatch(condition) || RowReference.IsMatch(condition))
                    && this.GetReferencedPeriod(condition, sheet, row, column).Trim().Length == 0)
                {
                    return true;
                }
            }

            return false;
        }

        private string GetCellText(ISheet sheet, int row, int column)
        {
            IRow sheetRow = row >= 0 ? sheet.GetRow(row) : null;
            return sheetRow == null || column < 0 ? string.Empty : diProfileTemplateFile.GetCellText(sheetRow.GetCell(column), this.Formatter);
        }

        /// <summary>
        /// Orders periods as numbers when both are numbers ("2005" before "2010"), else as text.
        /// </summary>
        private static int ComparePeriods(string a, string b)
        {
            double first;
            double second;

            if (double.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out first)
                && double.TryParse(b, NumberStyles.Float, CultureInfo.InvariantCulture, out second))
            {
                return first.CompareTo(second);
            }

            return string.Compare(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        private static bool Same(string a, string b)
        {
            return string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The integer NIds of the comma-separated list; other entries are skipped.
        /// </summary>
        private static List<int> GetAreaNIds(string areaNIds)
        {
            List<int> areas = new List<int>();
            int areaNId;

            foreach (string one in (areaNIds ?? string.Empty).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (int.TryParse(one.Trim(), out areaNId))
                {
                    areas.Add(areaNId);
                }
            }

            return areas;
        }

        /// <summary>
        /// The area's name (its NId when it is not in the database) and its child Area_IDs from
        /// the template's area blocks.
        /// </summary>
        private static ProfileArea GetProfileArea(DBDatabase database, diProfileTemplateFile template, int areaNId)
        {
            ProfileArea area = new ProfileArea();

            area.NId = areaNId;
            area.Name = areaNId.ToString();
            foreach (DataRow row in database.AreaTable.Rows)
            {
                if (Convert.ToInt32(row["Area_NId"]) == areaNId)
                {
                    area.Name = Convert.ToString(row["Area_Name"]);
                    break;
                }
            }

            if (template.AreaBlockIds.ContainsKey(areaNId))
            {
                foreach (string areaID in template.AreaBlockIds[areaNId].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    area.BlockIds.Add(areaID.Trim());
                }
            }

            return area;
        }

        /// <summary>
        /// The area name with characters that no file name may hold (on any system) replaced by '_'.
        /// </summary>
        private static string GetFileName(string areaName)
        {
            string name = areaName.Trim();

            foreach (char one in new string(Path.GetInvalidFileNameChars()) + "\\/:*?\"<>|")
            {
                name = name.Replace(one, '_');
            }

            return name.Length > 0 ? name : "_";
        }

        /// <summary>
        /// Drops the "Rules" sheet and keeps the active sheet on the one that was active.
        /// </summary>
        private static void RemoveRulesSheet(IWorkbook workbook)
        {
            int rulesIndex = workbook.GetSheetIndex(Constants.RulesSheetName);
            int activeIndex = workbook.ActiveSheetIndex;

            if (rulesIndex >= 0 && workbook.NumberOfSheets > 1)
            {
                workbook.RemoveSheetAt(rulesIndex);
                if (activeIndex == rulesIndex || activeIndex >= workbook.NumberOfSheets)
                {
                    activeIndex = 0;
                }
                else if (activeIndex > rulesIndex)
                {
                    activeIndex--;
                }
                workbook.SetActiveSheet(activeIndex);
                workbook.SetSelectedTab(activeIndex);
            }
        }
    }
}
