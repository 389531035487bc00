using System.Drawing;

namespace DevInfo.Lib.DI_LibProfiles.BAL
{
    /// <summary>
    /// Fixed names and values shared by the template model and the profile engine.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Background colour of a cell that has a rule.
        /// </summary>
        public static readonly Color MappedCellColor = Color.LightGreen;

        /// <summary>
        /// The sheet that holds the rules; it is left out of the profiles.
        /// </summary>
        public const string RulesSheetName = "Rules";

        /// <summary>
        /// The text in A1 of the Rules sheet; the records follow from row 2.
        /// </summary>
        public const string StartOfMapping = "StartOfMapping";

        /// <summary>
        /// Record kinds in column A of the Rules sheet.
        /// </summary>
        public const string SheetRecord = "Sheet";
        public const string CellRecord = "Cell";
        public const string AreaBlockRecord = "AreaBlock";

        /// <summary>
        /// The area condition that means the child areas of the profile's area.
        /// </summary>
        public const string AreaRegion = "Area Region";
    }
}
