/*
 * Shows subgroup conditions, stored as subgroup value GIds, as subgroup value text. A chosen text
 * is mapped back to its GId through SubgroupValTable. Unlike the indicator manager, the cell is
 * limited to list items.
 */
using System;
using System.Linq;
using System.Data;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

using DevInfo.Lib.DI_LibBAL.Utility;
using DevInfo.Lib.DI_LibProfiles.BAL;

namespace di_Profile_Admin.WhereClauseGrid
{
    class SubgroupGridRowManager : WhereClauseGridRowManager
    {
        private ValueList ValueListObj;

        internal SubgroupGridRowManager()
        {
            ValueListObj = CreateValueListFrmTable(Common.Utility.DbDatabase.SubgroupValTable, "Subgroup_Val", "Subgroup_Val_GId");
        }

        protected override void ProcessDataRowColumns(WhereClauseElementInfo elementInfo, DataRow row)
        {
            // Quotes are stripped so the filter literal stays intact. With no match, the row is
            // left untouched.
            DataRow[] rows = Common.Utility.DbDatabase.SubgroupValTable.Select("Subgroup_Val_GId='" + DICommon.RemoveQuotes(elementInfo.Condition) + "'");
            if (rows.Length > 0)
            {
                row["Column1"] = Convert.ToString(rows[0]["Subgroup_Val"]);
                row["Column2"] = string.Empty;
                row["Column3"] = string.Empty;
            }
        }

        protected override string GetConditionValue(DataRow row)
        {
            string retString = string.Empty;
            string firstCell = string.Empty;
            firstCell = Convert.ToString(row["Column1"]);

            if (!string.IsNullOrEmpty(firstCell))
            {
                // The first row matching the text wins. Unknown text gives an empty condition.
                DataRow[] rows = Common.Utility.DbDatabase.SubgroupValTable.Select("Subgroup_Val='" + DICommon.RemoveQuotes(firstCell) + "'");
                if (rows.Length > 0)
                {
                    retString = Convert.ToString(rows[0]["Subgroup_Val_GId"]);
                }
            }
            return retString;
        }

        internal override void FormatColumn1(UltraGridCell gridCell)
        {
            gridCell.ValueList = ValueListObj;
            SetDropDownStyle(gridCell);

            // This is set after SetDropDownStyle so it overrides whatever style that method
            // applied.
            gridCell.Style = ColumnStyle.DropDownList;
        }
    }
}
