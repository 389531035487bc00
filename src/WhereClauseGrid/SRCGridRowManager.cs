/*
 * Handles the where-clause grid column whose choices come from the shared
 * Utility.DbDatabase.SRCList. The dropdown is built from that list once, when the manager is
 * constructed. Loading a stored condition adds it to the list if it is absent and copies it into
 * Column1, and saving returns Column1's text unchanged.
 */
using System;
using Infragistics.Win;
using di_Profile_Admin.Common;
using DevInfo.Lib.DI_LibProfiles.BAL;
using System.Data;
using Infragistics.Win.UltraWinGrid;

namespace di_Profile_Admin.WhereClauseGrid
{
    /// <summary>
    /// this class will manage miscellaneous field management
    /// </summary>
    class SRCGridRowManager : WhereClauseGridRowManager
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
            // Adding missing conditions keeps the shared list in step with saved clauses, so
            // managers built afterwards offer them. This manager's own dropdown was already built
            // in its constructor and does not change.
            if (!Utility.DbDatabase.SRCList.Contains(elementInfo.Condition))
            {
                Utility.DbDatabase.SRCList.Add(elementInfo.Condition);
            }
            row["Column1"] = elementInfo.Condition;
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
            // An empty or DBNull Column1 gives an empty condition, since Convert.ToString returns
            // an empty string for DBNull.
            if (!string.IsNullOrEmpty(column1))
            {
                condition = column1;
            }
            return condition;
        }
        #endregion

        #region Constructors

        internal SRCGridRowManager()
        {
            // Takes a snapshot of SRCList as it stands when the manager is created.
            ValueListObj = CreateValueListFrmCollection(Utility.DbDatabase.SRCList);
        }

        #endregion

        #region "Format Columns"

        internal override void FormatColumn1(UltraGridCell gridCell)
        {
            gridCell.ValueList = ValueListObj;
            SetDropDownStyle(gridCell);
        }

        #endregion
    }
}
