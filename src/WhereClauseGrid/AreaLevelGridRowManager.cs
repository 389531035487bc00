/*
 * Where-clause grid rows for area-level elements, where the condition is the area level name
 * itself. The constructor builds a sorted drop-down of names from
 * Utility.DbDatabase.AreaLevelTable, so the database must be loaded first. ProcessDataRowColumns
 * shows a saved name in Column1 when it matches a level, and GetConditionValue turns Column1 back
 * into the condition.
 */
using System;
using DevInfo.Lib.DI_LibProfiles.BAL;
using Infragistics.Win;
using System.Data;
using DevInfo.Lib.DI_LibDAL.Queries;
using di_Profile_Admin.Common;
using DevInfo.Lib.DI_LibBAL.Utility;
using Infragistics.Win.UltraWinGrid;

namespace di_Profile_Admin.WhereClauseGrid
{
    class AreaLevelGridRowManager : WhereClauseGridRowManager
    {
        ValueList ValueListObj;

        protected override void ProcessDataRowColumns(WhereClauseElementInfo elementInfo, DataRow row)
        {
            // The match is by name. With no match, Column1 keeps the element text that
            // ProcessDataRow wrote.
            DataRow[] foundRows = Utility.DbDatabase.AreaLevelTable.Select("Area_Level_Name='" + DICommon.RemoveQuotes(elementInfo.Condition) + "'");
            if (foundRows.Length > 0)
            {
                row["Column1"] = Convert.ToString( foundRows[0]["Area_Level_Name"]);
            }
            row["Column2"] = string.Empty;
            row["Column3"] = string.Empty;
        }

        protected override string GetConditionValue(System.Data.DataRow row)
        {
            string condition = string.Empty;
            string areaLevelName = string.Empty;
            areaLevelName = Convert.ToString(row["Column1"]);

            if (!string.IsNullOrEmpty(areaLevelName))
            {
                DataRow[] rows = Utility.DbDatabase.AreaLevelTable.Select("Area_Level_Name='" + DICommon.RemoveQuotes(areaLevelName) + "'");
                // A name that is no longer in the table gives an empty condition.
                if (rows.Length == 0)
                {
                    areaLevelName = string.Empty;
                }
                condition = (areaLevelName);
            }
            return condition;
        }

        internal AreaLevelGridRowManager()
            : base()
        {
            ValueListObj = new ValueList();
            foreach (DataRow row in Utility.DbDatabase.AreaLevelTable.Rows)
            {
                ValueListItem item = new ValueListItem();
                item.DisplayText = Convert.ToString(row["Area_Level_Name"]);

                item.DataValue = Convert.ToString( row["Area_Level_Name"]);
                ValueListObj.ValueListItems.Add(item);
            }

            ValueListObj.SortStyle = ValueListSortStyle.Ascending;
        }

        internal override void FormatColumn1(Infragistics.Win.UltraWinGrid.UltraGridCell gridCell)
        {
            gridCell.ValueList = ValueListObj;
            SetDropDownStyle(gridCell);

            // This replaces the DropDownList style set by SetDropDownStyle, so it must come after
            // that call.
            gridCell.Style = ColumnStyle.DropDownValidate;
        }
    }
}
