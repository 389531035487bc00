/*
 * Shows where-clause indicator conditions, which store indicator GIds, as indicator names in a
 * drop-down, and turns a chosen name back into its GId through IndicatorTable.
 */
using System;
using System.Linq;

using System.Data;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using DevInfo.Lib.DI_LibBAL.Utility;
using DevInfo.Lib.DI_LibProfiles.BAL;

namespace di_Profile_Admin.WhereClauseGrid
{
    class IndicatorGridRowManager : WhereClauseGridRowManager
    {
        private ValueList ValueListObj = null;

        internal IndicatorGridRowManager()
		{
            // Names are shown in the list and GIds are its values.
            ValueListObj = CreateValueListFrmTable(Common.Utility.DbDatabase.IndicatorTable, "Indicator_Name", "Indicator_GId", true);
		}

        protected override void ProcessDataRowColumns(WhereClauseElementInfo elementInfo, DataRow row)
		{
            // Quotes are stripped so the value cannot break the quoted filter literal. With no
            // match, the row keeps its previous contents.
            DataRow[] rows = Common.Utility.DbDatabase.IndicatorTable.Select("Indicator_GId='" + DICommon.RemoveQuotes(elementInfo.Condition) + "'");
			if (rows.Length > 0)
			{
				row["Column1"] = Convert.ToString(rows[0]["Indicator_Name"]);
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
                // If names repeat, the first matching row's GId wins. An unknown name yields an
                // empty condition.
                DataRow[] rows = Common.Utility.DbDatabase.IndicatorTable.Select("Indicator_Name='" + DICommon.RemoveQuotes(firstCell) + "'");
				if (rows.Length > 0)
				{
					retString = Convert.ToString(rows[0]["Indicator_GId"]);
				}
			}
			return retString;
		}

        internal override void FormatColumn1(UltraGridCell gridCell)
        {
            // The sort style is set on the shared list each time a cell is formatted.
            ValueListObj.SortStyle = ValueListSortStyle.Ascending;
            gridCell.ValueList = ValueListObj;
            gridCell.Column.AutoEdit = true;

            gridCell.Activation = Activation.AllowEdit;
            gridCell.Style = ColumnStyle.DropDownValidate;
        }
    }
}
