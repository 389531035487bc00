using System;
using NPOI.SS.Util;

namespace DevInfo.Lib.DI_LibProfiles.BAL
{
    /// <summary>
    /// The element choices of the mapping window and the cell address forms of the rules.
    /// A dynamic Column reference is "C*4": the time period is read from row 4 of the column the
    /// value lands in. A dynamic Row reference is "B$5*": it is read from column B of the row the
    /// value lands in.
    /// </summary>
    public static class RulesHelper
    {
        private static RulesElementInfoList _WhereClauseElementsList = CreateWhereClauseElementsList();
        private static RulesElementInfoList _SelectClauseElementsList = CreateSelectClauseElementsList();

        /// <summary>
        /// The where-clause elements that the grid offers; each one has a row manager.
        /// </summary>
        public static RulesElementInfoList WhereClauseElementsList
        {
            get { return _WhereClauseElementsList; }
        }

        /// <summary>
        /// The data elements a cell can display.
        /// </summary>
        public static RulesElementInfoList SelectClauseElementsList
        {
            get { return _SelectClauseElementsList; }
        }

        /// <summary>
        /// The cell above the given one, in Column form: "C5" gives "C*4".
        /// </summary>
        public static string GetAboveCellDynamicAddress(string address)
        {
            return FormatAddress(address, 0, -1, false);
        }

        /// <summary>
        /// The cell left of the given one, in Row form: "C5" gives "B$5*".
        /// </summary>
        public static string GetLeftCellDynamicAddress(string address)
        {
            return FormatAddress(address, -1, 0, true);
        }

        /// <summary>
        /// The Column form of an address: "C4", "$C$4", "Sheet1!C4" and "C*4" all give "C*4";
        /// "" when it is not an address.
        /// </summary>
        public static string GetDynamicColumnValue(string address)
        {
            return FormatAddress(address, 0, 0, false);
        }

        /// <summary>
        /// The Row form of an address: "B5", "$B$5", "Sheet1!B5" and "B$5*" all give "B$5*";
        /// "" when it is not an address.
        /// </summary>
        public static string GetDynamicRowValue(string address)
        {
            return FormatAddress(address, 0, 0, true);
        }

        /// <summary>
        /// The address moved by the given columns and rows (not past A1), in Row form
        /// ("B$5*") or Column form ("B*5"); "" when it is not an address.
        /// </summary>
        private static string FormatAddress(string address, int columnShift, int rowShift, bool rowForm)
        {
            int column;
            int row;

            if (!ParseAddress(address, out column, out row))
            {
                return string.Empty;
            }

            string letters = CellReference.ConvertNumToColString(Math.Max(0, column + columnShift));
            string number = (Math.Max(0, row + rowShift) + 1).ToString();
            return rowForm ? letters + "$" + number + "*" : letters + "*" + number;
        }

        /// <summary>
        /// Reads an address such as "B4", "$B$4", "Sheet1!B4" or "B$4*" into a 0-based column and
        /// row; false when it is not one.
        /// </summary>
        internal static bool ParseAddress(string address, out int column, out int row)
        {
            string value = address ?? string.Empty;
            int letters = 0;

            column = -1;
            row = -1;
            value = value.Substring(value.LastIndexOf("!") + 1).Replace("$", "").Replace("*", "").Trim().ToUpper();

            while (letters < value.Length && value[letters] >= 'A' && value[letters] <= 'Z')
            {
                letters++;
            }

            if (letters > 0 && letters <= 3 && letters < value.Length && int.TryParse(value.Substring(letters), out row) && row > 0)
            {
                column = CellReference.ConvertColStringToIndex(value.Substring(0, letters));
                row = row - 1;
                return true;
            }

            row = -1;
            return false;
        }

        private static RulesElementInfoList CreateWhereClauseElementsList()
        {
            RulesElementInfoList list = new RulesElementInfoList();

            list.Add(new RulesElementInfo("Time period", (int)WhereClauseElementsType.TP));
            list.Add(new RulesElementInfo("Area", (int)WhereClauseElementsType.Area));
            list.Add(new RulesElementInfo("Area level", (int)WhereClauseElementsType.AreaLevel));
            list.Add(new RulesElementInfo("Source", (int)WhereClauseElementsType.SRC));
            list.Add(new RulesElementInfo("IUS", (int)WhereClauseElementsType.IUS));
            list.Add(new RulesElementInfo("Indicator", (int)WhereClauseElementsType.Indicator));
            list.Add(new RulesElementInfo("Unit", (int)WhereClauseElementsType.Unit));
            list.Add(new RulesElementInfo("Subgroup", (int)WhereClauseElementsType.Subgroup));
            list.Add(new RulesElementInfo("Source part 1", (int)WhereClauseElementsType.SRCPart1));
            list.Add(new RulesElementInfo("Source part 2", (int)WhereClauseElementsType.SRCPart2));
            list.Add(new RulesElementInfo("Source part 3", (int)WhereClauseElementsType.SRCPart3));

            return list;
        }

        private static RulesElementInfoList CreateSelectClauseElementsList()
        {
            RulesElementInfoList list = new RulesElementInfoList();

            list.Add(new RulesElementInfo("Data value", (int)SelectClauseElementsType.DataValue));
            list.Add(new RulesElementInfo("Time period", (int)SelectClauseElementsType.TimePeriod));
            list.Add(new RulesElementInfo("Source", (int)SelectClauseElementsType.Source));
            list.Add(new RulesElementInfo("Indicator", (int)SelectClauseElementsType.Indicator));
            list.Add(new RulesElementInfo("Unit", (int)SelectClauseElementsType.Unit));
            list.Add(new RulesElementInfo("Subgroup", (int)SelectClauseElementsType.Subgroup));
            list.Add(new RulesElementInfo("Area", (int)SelectClauseElementsType.Area));

            return list;
        }
    }
}
