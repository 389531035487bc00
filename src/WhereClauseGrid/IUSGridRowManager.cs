/*
 * Manages where-clause grid rows whose condition picks one indicator, unit and subgroup
 * combination. A condition is stored as three GIds joined by "~". ProcessDataRowColumns turns it
 * into display names in Column1 to Column3, and GetConditionValue turns the names back by looking
 * them up in IUSTable. The dropdowns cascade: the indicator list is built once per manager, the
 * unit list is rebuilt from the row's indicator, and the subgroup list is rebuilt from its
 * indicator and unit.
 */
using System;
using System.Collections.Generic;
using Infragistics.Win;
using System.Data;
using DevInfo.Lib.DI_LibProfiles.BAL;
using DevInfo.Lib.DI_LibBAL.Utility;

namespace di_Profile_Admin.WhereClauseGrid
{
    class IUSGridRowManager : WhereClauseGridRowManager
    {
        private ValueList IndicatorValueList = new ValueList();
        private ValueList UnitValueList = new ValueList();
        private ValueList SubgroupValueList = new ValueList();       
        internal IUSGridRowManager()
        {
            // Built once, from the indicator table's name and GId columns, and shared by every
            // Column1 cell this manager formats.
            IndicatorValueList = CreateValueListFrmTable(Common.Utility.DbDatabase.IndicatorTable, "Indicator_Name", "Indicator_GId", true);
        }

        #region UI and drodown values generation
        private ValueList CreateUnitValueList(string indicatorName)
        {
            ValueList vl = new ValueList();

            // Each unit name serves as both the item's data value and its display text.
            List<String> unitNames = Common.Utility.DbDatabase.GetUnitsByIndicator(indicatorName);

            foreach (string unitName in unitNames)
            {
                vl.ValueListItems.Add(unitName, unitName);
            }
            return vl;
        }

        private ValueList CreateSubgroupValueList(string indicatorName, string unitName)
        {
            ValueList vl = new ValueList();

            List<String> subgroupNames = Common.Utility.DbDatabase.GetSubgroupByIndicatorNUnit(indicatorName, unitName);

            foreach (string subgroupName in subgroupNames)
            {
                vl.ValueListItems.Add(subgroupName, subgroupName);
            }
            return vl;
        }
        #endregion

        #region Grid
        protected override void ProcessDataRowColumns(WhereClauseElementInfo elementInfo, DataRow row)
        {
            // Cleared first, so a malformed or unmatched condition leaves all three cells empty.
            row["Column1"] = string.Empty;
            row["Column2"] = string.Empty;
            row["Column3"] = string.Empty;

            DataRow[] selectedRows;

            // For example, "G1~U2~S3" gives three parts; any other count leaves the row blank.
            // Quotes are removed from each part before it is placed in the Select filter.
            string[] conditionParts = DICommon.SplitString(elementInfo.Condition, "~");
            if (conditionParts.Length == 3)
            {
                selectedRows = Common.Utility.DbDatabase.IUSTable.Select("Indicator_GId='" + DICommon.RemoveQuotes(conditionParts[0]) + "' and Unit_GId='" + DICommon.RemoveQuotes(conditionParts[1]) + "' and Subgroup_Val_GId='" + DICommon.RemoveQuotes(conditionParts[2]) + "'");

                // Only the first matching IUS row is used.
                if (selectedRows.Length > 0)
                {
                    row["Column1"] = Convert.ToString(selectedRows[0]["Indicator_Name"]);
                    row["Column2"] = Convert.ToString(selectedRows[0]["Unit_Name"]);
                    row["Column3"] = Convert.ToString(selectedRows[0]["Subgroup_Val"]);
                }
            }

        }




        protected override string GetConditionValue(DataRow row)
        {
            string conditionValue = string.Empty;

            string indicatorName = string.Empty;
            string unitName = string.Empty;
            string subgroupName = string.Empty;
            DataRow[] selectedRows;

            indicatorName = Convert.ToString(row["Column1"]);
            unitName = Convert.ToString(row["Column2"]);
            subgroupName = Convert.ToString(row["Column3"]);

            // All three names must be filled in; otherwise the condition is empty.
            if (!string.IsNullOrEmpty(indicatorName) && !string.IsNullOrEmpty(unitName) && !string.IsNullOrEmpty(subgroupName))
            {
                selectedRows = Common.Utility.DbDatabase.IUSTable.Select("Indicator_Name='" + DICommon.RemoveQuotes(indicatorName) + "' and Unit_Name='" + DICommon.RemoveQuotes(unitName) + "' and Subgroup_Val='" + DICommon.RemoveQuotes(subgroupName) + "'");

                if (selectedRows.Length > 0)
                {
                    // For example, names matching GIds G1, U2 and S3 produce "G1~U2~S3", the
                    // format ProcessDataRowColumns splits.
                    conditionValue = Convert.ToString(selectedRows[0]["Indicator_GId"]) + "~" + Convert.ToString(selectedRows[0]["Unit_GId"]) + "~" + Convert.ToString(selectedRows[0]["Subgroup_Val_GId"]);
                }
            }

            return conditionValue;
        }
        



        #endregion



        internal override void FormatColumn1(Infragistics.Win.UltraWinGrid.UltraGridCell gridCell)
        {
            // The sort style is set again on the shared list each time a Column1 cell is
            // formatted.
            IndicatorValueList.SortStyle = ValueListSortStyle.Ascending;
            gridCell.ValueList = IndicatorValueList;
            gridCell.Column.AutoEdit = true;
            gridCell.Activation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;
            // Column1 takes DropDownValidate, while Column2 and Column3 end with DropDownList.
            gridCell.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownValidate;
        }

        internal override void FormatColumn2(Infragistics.Win.UltraWinGrid.UltraGridCell gridCell)
        {
            // Uses the text shown in Column1, which is the indicator name, since the unit lookup
            // takes a name.
            string indicator = gridCell.Row.Cells["Column1"].Text;
            if (string.IsNullOrEmpty(indicator))
            {
                // With no indicator chosen, the cell gets a new empty list, so a list that a cell
                // formatted earlier still points to keeps its choices.
                UnitValueList = new ValueList();
            }
            else
            {
                UnitValueList = CreateUnitValueList(indicator);
            }

            UnitValueList.SortStyle = ValueListSortStyle.Ascending;

            gridCell.ValueList = UnitValueList;
            this.SetDropDownStyle(gridCell);
            // Assigned after SetDropDownStyle, so this is the style the cell ends with.
            gridCell.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
        }

        internal override void FormatColumn3(Infragistics.Win.UltraWinGrid.UltraGridCell gridCell)
        {
            string indicator = gridCell.Row.Cells["Column1"].Text;
            string unit = gridCell.Row.Cells["Column2"].Text;
            // Both the indicator and the unit must be chosen. Otherwise the subgroup cell gets an
            // empty list.
            if (string.IsNullOrEmpty(indicator) || string.IsNullOrEmpty(unit))
            {
                SubgroupValueList = new ValueList();
            }
            else
            {
                SubgroupValueList = CreateSubgroupValueList(indicator, unit);
            }

            SubgroupValueList.SortStyle = ValueListSortStyle.Ascending;

            gridCell.ValueList = SubgroupValueList;
            this.SetDropDownStyle(gridCell);
            gridCell.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
        }
    }
}
