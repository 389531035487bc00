/*
 * Chooses the grid row manager for a where-clause element type, building a new one on each call.
 */
using DevInfo.Lib.DI_LibProfiles.BAL;

namespace di_Profile_Admin.WhereClauseGrid
{
    /// <summary>
    /// Maps a where-clause element type to its row manager; a row with no element yet counts as
    /// Source and gets the source manager; any type without a case, such as Dynamic, returns null.
    /// </summary>
    static class WhereClauseGridRowManagerFactory
    {
        /// <summary>
        /// Returns a fresh instance every time, so the constructors, including those that build
        /// value lists from the current database, run again on each call. A null result must be
        /// handled by the caller.
        /// </summary>
        internal static di_Profile_Admin.WhereClauseGrid.WhereClauseGridRowManager CreateInstance(WhereClauseElementsType elementType)
        {
            WhereClauseGridRowManager retObject = null;

            switch (elementType)
            {
                case WhereClauseElementsType.Default:
                    retObject = new DefaultGridRowManager();
                    break;
                case WhereClauseElementsType.TP:
                    retObject = new TPGridRowManager();
                    break;
                case WhereClauseElementsType.Area:
                    retObject = new AreaGridRowManager();
                    break;
                case WhereClauseElementsType.AreaLevel:
                    retObject = new AreaLevelGridRowManager();
                    break;
                // Both labels fall through to one case and get the same manager class.
                case WhereClauseElementsType.Source:
                case WhereClauseElementsType.SRC:
                    retObject = new SRCGridRowManager();
                    break;
                case WhereClauseElementsType.IUS:
                    retObject = new IUSGridRowManager();
                    break;
                case WhereClauseElementsType.Indicator:
                    retObject = new IndicatorGridRowManager();
                    break;
                case WhereClauseElementsType.Unit:
                    retObject = new UnitGridRowManager();
                    break;
                case WhereClauseElementsType.Subgroup:
                    retObject = new SubgroupGridRowManager();
                    break;
                case WhereClauseElementsType.SRCPart1:
                    retObject = new SRCPart1GridRowManager();
                    break;
                case WhereClauseElementsType.SRCPart2:
                    retObject = new SRCPart2GridRowManager();
                    break;
                case WhereClauseElementsType.SRCPart3:
                    retObject = new SRCPart3GridRowManager();
                    break;
            }

            return retObject;
        }
    }
}
