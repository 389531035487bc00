using DevInfo.Lib.DI_LibProfiles.BAL;

namespace di_Profile_Admin.WhereClauseGrid
{
    /// <summary>
    /// Maps a where-clause element type to its row manager; any type without a case, such as
    /// subgroup or indicator, returns null.
    /// </summary>
    static class WhereClauseGridRowManagerFactory
    {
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
                case WhereClauseElementsType.SRC:
                    retObject = new SRCGridRowManager();
                    break;
                case WhereClauseElementsType.IUS:
                    retObject = new IUSGridRowManager();
                    break;
            }

            return retObject;
        }
    }
}
