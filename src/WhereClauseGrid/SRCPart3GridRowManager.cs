using System.Data;
using DevInfo.Lib.DI_LibProfiles.BAL;
using static di_Profile_Admin.Common.Utility;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;


namespace di_Profile_Admin.WhereClauseGrid
{
    /// <summary>
    /// Defines methods and properties for Where Clause SRC part 3 grid.
    /// </summary>    
    internal class SRCPart3GridRowManager : WhereClauseGridRowManager
    {
        /// <summary>
        /// Holds the drop-down list built once in the constructor, so values added to SRCPart3List
        /// after this manager is created do not appear in it.
        /// </summary>
        private ValueList ValueListObj=null;
        /// <summary>
        /// Processes data columns from where clause element information.
        /// </summary>
        /// <param name="elementInfo">Element information object.</param>
        /// <param name="row">The row.</param>
        protected override void ProcessDataRowColumns(WhereClauseElementInfo elementInfo, DataRow row)
        {
            // Add Condition value to collection
            if (DbDatabase.SRCPart3List.Contains(elementInfo.Condition) == false)
                DbDatabase.SRCPart3List.Add(elementInfo.Condition);

            // Only the first column carries the condition; the other two are blanked so nothing
            // from an earlier element is left in them.
            row["Column1"] = elementInfo.Condition;
            row["Column2"] = string.Empty;
            row["Column3"] = string.Empty;
        }
        /// <summary>
        /// Gets the condition value.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <returns>Condition string.</returns>
        protected override string GetConditionValue(DataRow row)
        {
            string returnStr = string.Empty;
            string conditionStr = string.Empty;
            conditionStr = System.Convert.ToString(row["Column1"]);
            // A null or empty cell yields an empty condition rather than null.
            if (!string.IsNullOrEmpty(conditionStr))
                returnStr = conditionStr;
            return returnStr;
        }
        internal SRCPart3GridRowManager()
        {
            // Snapshot of the known source-part values taken at construction; rows processed later
            // add to the shared list but not to this list.
            ValueListObj = CreateValueListFrmCollection(DbDatabase.SRCPart3List);
        }
        internal override void FormatColumn1(UltraGridCell gridCell)
        {
            // Every cell in the first column shares the same value list instance.
            gridCell.ValueList = ValueListObj;
            SetDropDownStyle(gridCell);
        }
    }
}
