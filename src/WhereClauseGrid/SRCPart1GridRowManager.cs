/*
 * Handles where-clause conditions that store source text directly, so the shown text and the
 * stored condition are the same string. The drop-down is built from the shared
 * DbDatabase.SRCPart1List.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

using DevInfo.Lib.DI_LibBAL.Utility;
using DevInfo.Lib.DI_LibProfiles.BAL;


namespace di_Profile_Admin.WhereClauseGrid
{
    class SRCPart1GridRowManager : WhereClauseGridRowManager
    {
		ValueList ValueListObj;

        internal SRCPart1GridRowManager()
		{
            ValueListObj = CreateValueListFrmCollection(Common.Utility.DbDatabase.SRCPart1List);
		}

        protected override void ProcessDataRowColumns(WhereClauseElementInfo elementInfo, DataRow row)
		{
            // A condition not yet in the shared list is appended once, so a loaded value stays
            // among the known parts without duplicates.
            if (!Common.Utility.DbDatabase.SRCPart1List.Contains(elementInfo.Condition))
            {
                Common.Utility.DbDatabase.SRCPart1List.Add(elementInfo.Condition);
            }

            row["Column1"] = elementInfo.Condition;
			row["Column2"] = string.Empty;
			row["Column3"] = string.Empty;
		}

        protected override string GetConditionValue(DataRow row)
		{
			string retString = string.Empty;
			string firstCell = string.Empty;
			// Convert.ToString turns DBNull into an empty string, so an empty cell yields an empty
			// condition.
			firstCell = Convert.ToString(row["Column1"]);

			if (!string.IsNullOrEmpty(firstCell))
			{
				retString = firstCell;
			}
			return retString;
		}

		/// <summary>
		/// Formats Column1
		/// </summary>
		/// <param name="gridCell"></param>
        internal override void FormatColumn1(UltraGridCell gridCell)
		{
			//gets the particular grid cell and replaces it's editor with a combo type cell editor
			//which contains the members in the dropdown list
			gridCell.ValueList = ValueListObj;
			SetDropDownStyle(gridCell);
		}
    }
}
