using System;
using System.Data;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;

using DevInfo.Lib.DI_LibBAL.Utility;
using DevInfo.Lib.DI_LibProfiles.BAL;
using di_Profile_Admin.Common.Utility;

namespace di_Profile_Admin.WhereClauseGrid
{
    /// <summary>
    /// Maps a stored unit GId condition to a unit name shown in a drop-down, and maps the chosen
    /// name back to its GId.
    /// </summary>
    internal class UnitGridRowManager : WhereClauseGridRowManager
    {
        private ValueList ValueListObj;

        protected override void ProcessDataRowColumns(DevInfo.Lib.DI_LibProfiles.BAL.WhereClauseElementInfo elementInfo, DataRow row)
        {
            // Quotes are stripped so the value cannot break the DataTable.Select filter string; no
            // match leaves the row unchanged.
            DataRow[] unitRow = DbDatabase.UnitTable.Select("Unit_GId='" + DICommon.RemoveQuotes(elementInfo.Condition) + "'");
            if (unitRow.Length > 0)
            {
                // Only the first matching unit is used; the other two columns are cleared because
                // a unit condition needs just one value.
                row[WhereClauseGridColumnsName.COLUMN1] = Convert.ToString(unitRow[0]["Unit_Name"]);
                row[WhereClauseGridColumnsName.COLUMN2] = string.Empty;
                row[WhereClauseGridColumnsName.COLUMN3] = string.Empty;
            }
        }

        protected override string GetConditionValue(DataRow row)
        {
            string whereCondition = string.Empty;
            string column1Value = string.Empty;

            column1Value = Convert.ToString(row[WhereClauseGridColumnsName.COLUMN1]);
            if (!string.IsNullOrEmpty(column1Value))
            {
                // Reverse lookup by name; if two units share a name, the first row's GId wins.
                DataRow[] unitRow = DbDatabase.UnitTable.Select("Unit_Name='" + DICommon.RemoveQuotes(column1Value) + "'");
                if (unitRow.Length > 0)
                {
                    whereCondition = Convert.ToString(unitRow[0]["Unit_GId"]);
                }
            }
            // Empty when nothing is selected or the name no longer exists in UnitTable.
            return whereCondition;
        }

        internal UnitGridRowManager()
            : base()
        {
            // The list shows Unit_Name and holds Unit_GId, built once per manager instance.
            this.ValueListObj = CreateValueListFrmTable(DbDatabase.UnitTable, "Unit_Name", "Unit_GId");
        }

        internal override void FormatColumn1(UltraGridCell gridCell)
        {
            gridCell.ValueList = this.ValueListObj;
            SetDropDownStyle(gridCell);
            // DropDownList restricts input to listed units, so GetConditionValue always finds a
            // name it can look up.
            gridCell.Style = ColumnStyle.DropDownList;
        }
    }

    /// <summary>
    /// Keeps the raw condition text as the column value, with no key lookup.
    /// </summary>
    internal class SRCPart2GridRowManager : WhereClauseGridRowManager
    {
        private ValueList ValueListObj;

        protected override void ProcessDataRowColumns(DevInfo.Lib.DI_LibProfiles.BAL.WhereClauseElementInfo elementInfo, DataRow row)
        {
            // A loaded condition absent from the shared list is added so it can still appear;
            // duplicates are skipped.
            if (!DbDatabase.SRCPart2List.Contains(elementInfo.Condition))
            {
                DbDatabase.SRCPart2List.Add(elementInfo.Condition);
            }
            row[WhereClauseGridColumnsName.COLUMN1] = elementInfo.Condition;
            row[WhereClauseGridColumnsName.COLUMN2] = string.Empty;
            row[WhereClauseGridColumnsName.COLUMN3] = string.Empty;
        }

        protected override string GetConditionValue(DataRow row)
        {
            string whereCondition = string.Empty;
            string column1Value = string.Empty;

            column1Value = Convert.ToString(row[WhereClauseGridColumnsName.COLUMN1]);
            if (!string.IsNullOrEmpty(column1Value))
            {
                whereCondition = column1Value;
            }
            return whereCondition;
        }

        internal SRCPart2GridRowManager()
            : base()
        {
            // Built at construction, so values added later to SRCPart2List are not in this list.
            this.ValueListObj = CreateValueListFrmCollection(DbDatabase.SRCPart2List);
        }

        internal override void FormatColumn1(UltraGridCell gridCell)
        {
            gridCell.ValueList = this.ValueListObj;
            // Unlike units, the style is not forced to DropDownList.
            SetDropDownStyle(gridCell);
        }
    }

    /// <summary>
    /// For Elements Without ValueList and Grid Drop Down
    /// </summary>
    internal class DefaultGridRowManager : WhereClauseGridRowManager
    {
        protected override void ProcessDataRowColumns(DevInfo.Lib.DI_LibProfiles.BAL.WhereClauseElementInfo elementInfo, DataRow row)
        {
        }

        protected override string GetConditionValue(DataRow row)
        {
            return string.Empty;
        }

        internal DefaultGridRowManager()
            : base()
        {

        }

        internal override void FormatColumn1(UltraGridCell gridCell)
        {
            DisableColumn(gridCell);
        }

        internal override void FormatColumn2(UltraGridCell gridCell)
        {
            DisableColumn(gridCell);
        }

        internal override void FormatColumn3(UltraGridCell gridCell)
        {
            DisableColumn(gridCell);
        }
    }

    internal static class WhereClauseGridColumnsName
    {
        internal const string ELEMENT_COLUMN = "Element";
        internal const string CONDITION_COLUMN = "Condition";
        internal const string COLUMN1 = "Column1";
        internal const string COLUMN2 = "Column2";
        internal const string COLUMN3 = "Column3";
    }
}
