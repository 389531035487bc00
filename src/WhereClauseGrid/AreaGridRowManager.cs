/*
 * Supplies the area-specific behaviour for one column of the where-clause grid. The dropdown
 * offers a fixed "Area Region" entry plus every row of the area table, each shown as "ID - Name"
 * with the ID as its value. ProcessDataRowColumns turns a stored condition into that display text
 * when a clause is loaded, and GetConditionValue turns grid text back into an area ID when it is
 * saved. Both directions look up Utility.DbDatabase.AreaTable.
 */
using System;
using Infragistics.Win;
using di_Profile_Admin.Common;
using DevInfo.Lib.DI_LibProfiles.BAL;
using System.Data;
using Infragistics.Win.UltraWinGrid;
using DevInfo.Lib.DI_LibBAL.Utility;

namespace di_Profile_Admin.WhereClauseGrid
{
    class AreaGridRowManager : WhereClauseGridRowManager
    {
        /// <summary>
        /// this object  will hold filelds of data
        /// </summary>
        ValueList ValueListObj;

        #region "Protected methods"
        /// <summary>
        /// Process Row Columns
        /// </summary>
        /// <param name="elementInfo"></param>
        /// <param name="row"></param>
        protected override void ProcessDataRowColumns(WhereClauseElementInfo elementInfo, DataRow row)
        {
            // The "Area Region" pseudo-condition is copied as it is, and anything else is treated
            // as an area ID with its quotes stripped.
            if (elementInfo.Condition == "Area Region")
            {
                row["Column1"] = "Area Region";
            }
            else
            {
                DataRow[] ColRows = Utility.DbDatabase.AreaTable.Select("Area_ID='" + DICommon.RemoveQuotes(elementInfo.Condition)  + "'");
                // If no area has that ID, Column1 keeps whatever it already held. Columns 2 and 3
                // are cleared in every case.
                if (ColRows.Length > 0)
                {
                    row["Column1"] = Convert.ToString(ColRows[0]["Area_ID"]) + " - " + Convert.ToString(ColRows[0]["Area_Name"]);
                }
            }
            row["Column2"] = string.Empty;
            row["Column3"] = string.Empty;
        }

        /// <summary>
        /// Get Condition Value
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        protected override string GetConditionValue(DataRow row)
        {
            string condition = string.Empty;
            string column1 = string.Empty;
            column1 = Convert.ToString(row["Column1"]);
            if (!string.IsNullOrEmpty(column1))
            {
                string value = DICommon.RemoveQuotes(column1);
                DataRow[] ColRows = Utility.DbDatabase.AreaTable.Select("Area_ID='" +value + "'");

                // Column1 holds the ID when a value is picked from the list, but it may hold the
                // full display text. When no row matches it as an ID, the rows are scanned for a
                // case-insensitive match on "ID - Name". For example, "a1 - north" matches an area
                // A1 named North and yields A1. With no match, the text is returned unchanged.
                if (ColRows.Length == 0)
                {
                    foreach (DataRow dr1 in Utility.DbDatabase.AreaTable.Rows)
                    {
                        if (((Convert.ToString(dr1["Area_ID"]) + " - " + Convert.ToString(dr1["Area_Name"])).ToUpper() == column1.ToUpper()))
                        {
                            column1 = dr1["Area_ID"].ToString();
                            break;
                        }
                    }
                }
                condition = column1;
            }
            return condition;
        }
        #endregion

        #region "Constructors"

        internal AreaGridRowManager()
        {
            this.ValueListObj = new Infragistics.Win.ValueList();
            Infragistics.Win.ValueListItem VListItem = new Infragistics.Win.ValueListItem();
            VListItem.DisplayText = "Area Region";
            VListItem.DataValue = "Area Region";
            this.ValueListObj.ValueListItems.Add(VListItem);

            foreach (DataRow dr1 in Utility.DbDatabase.AreaTable.Rows)
            {
                VListItem = new Infragistics.Win.ValueListItem();
                VListItem.DisplayText = Convert.ToString(dr1["Area_ID"]) + " - " + Convert.ToString(dr1["Area_Name"]);
                VListItem.DataValue = Convert.ToString(dr1["Area_ID"]);
                this.ValueListObj.ValueListItems.Add(VListItem);
            }
            // All items, including "Area Region", are sorted ascending rather than kept in the
            // order they were added.
            this.ValueListObj.SortStyle = ValueListSortStyle.Ascending;
        }
        #endregion

        #region "Format Columns"
        internal override void FormatColumn1(UltraGridCell gridCell)
        {
            // Every cell shares the one value list built in the constructor, so areas added to
            // AreaTable later appear only in a newly created manager.
            gridCell.ValueList = this.ValueListObj;
            SetDropDownStyle(gridCell);
        }
        #endregion
    }
}
