using System;
using System.Collections.Generic;
using System.Data;
using DevInfo.Lib.DI_LibDAL.Connection;
using DevInfo.Lib.DI_LibDAL.Queries;

namespace DevInfo.Lib.DI_LibProfiles.BAL
{
    /// <summary>
    /// The lists and tables of the database that the wizard offers for defaults and rules,
    /// loaded once when it is made.
    /// </summary>
    public class DBDatabase
    {
        private const string SourceQuery = "SELECT Source_Name FROM Source ORDER BY Source_Name";
        private const string TimePeriodQuery = "SELECT TimePeriod FROM TimePeriod ORDER BY TimePeriod";
        private const string IndicatorQuery = "SELECT Indicator_GId, Indicator_Name FROM Indicator ORDER BY Indicator_Name";
        private const string UnitQuery = "SELECT Unit_GId, Unit_Name FROM Unit ORDER BY Unit_Name";
        private const string SubgroupValQuery = "SELECT Subgroup_Val_GId, Subgroup_Val FROM Subgroup_Val ORDER BY Subgroup_Val";
        private const string AreaQuery = "SELECT Area_NId, Area_Parent_NId, Area_ID, Area_Name, Area_Level FROM Area ORDER BY Area_ID";
        private const string AreaLevelQuery = "SELECT Area_Level, Area_Level_Name FROM Area_Level ORDER BY Area_Level";
        private const string IUSQuery = "SELECT I.Indicator_GId, I.Indicator_Name, U.Unit_GId, U.Unit_Name, S.Subgroup_Val_GId, S.Subgroup_Val"
            + " FROM ((Indicator_Unit_Subgroup AS IUS INNER JOIN Indicator AS I ON IUS.Indicator_NId = I.Indicator_NId)"
            + " INNER JOIN Unit AS U ON IUS.Unit_NId = U.Unit_NId)"
            + " INNER JOIN Subgroup_Val AS S ON IUS.Subgroup_Val_NId = S.Subgroup_Val_NId"
            + " ORDER BY I.Indicator_Name, U.Unit_Name, S.Subgroup_Val";

        /// <summary>
        /// Loads everything through the connection; the queries object is not needed.
        /// </summary>
        public DBDatabase(DIConnection connection, DIQueries queries)
        {
            foreach (DataRow row in connection.ExecuteDataTable(SourceQuery).Rows)
            {
                AddDistinct(this.SRCList, Convert.ToString(row["Source_Name"]));
            }

            foreach (DataRow row in connection.ExecuteDataTable(TimePeriodQuery).Rows)
            {
                AddDistinct(this.Timeperiods, Convert.ToString(row["TimePeriod"]));
            }

            // The parts of a source name are joined by '_', e.g. "IND_Census_2011".
            foreach (string source in this.SRCList)
            {
                AddDistinct(this.SRCPart1List, GetSourcePart(source, 1));
                AddDistinct(this.SRCPart2List, GetSourcePart(source, 2));
                AddDistinct(this.SRCPart3List, GetSourcePart(source, 3));
            }

            this.IndicatorTable = connection.ExecuteDataTable(IndicatorQuery);
            this.IUSTable = connection.ExecuteDataTable(IUSQuery);
            this.UnitTable = connection.ExecuteDataTable(UnitQuery);
            this.SubgroupValTable = connection.ExecuteDataTable(SubgroupValQuery);
            this.AreaTable = connection.ExecuteDataTable(AreaQuery);
            this.AreaLevelTable = connection.ExecuteDataTable(AreaLevelQuery);
        }

        /// <summary>
        /// Source names and time periods; callers may add ones kept in a template.
        /// </summary>
        public List<string> SRCList { get; } = new List<string>();

        public List<string> Timeperiods { get; } = new List<string>();

        /// <summary>
        /// The distinct first, second and third '_' parts of the source names.
        /// </summary>
        public List<string> SRCPart1List { get; } = new List<string>();

        public List<string> SRCPart2List { get; } = new List<string>();

        public List<string> SRCPart3List { get; } = new List<string>();

        /// <summary>
        /// Indicator_GId, Indicator_Name.
        /// </summary>
        public DataTable IndicatorTable { get; private set; }

        /// <summary>
        /// Indicator_GId, Indicator_Name, Unit_GId, Unit_Name, Subgroup_Val_GId, Subgroup_Val.
        /// </summary>
        public DataTable IUSTable { get; private set; }

        /// <summary>
        /// Unit_GId, Unit_Name.
        /// </summary>
        public DataTable UnitTable { get; private set; }

        /// <summary>
        /// Subgroup_Val_GId, Subgroup_Val.
        /// </summary>
        public DataTable SubgroupValTable { get; private set; }

        /// <summary>
        /// Area_NId, Area_Parent_NId, Area_ID, Area_Name, Area_Level.
        /// </summary>
        public DataTable AreaTable { get; private set; }

        /// <summary>
        /// Area_Level, Area_Level_Name.
        /// </summary>
        public DataTable AreaLevelTable { get; private set; }

        /// <summary>
        /// The distinct unit names that the indicator (by name) has.
        /// </summary>
        public List<string> GetUnitsByIndicator(string indicatorName)
        {
            List<string> retVal = new List<string>();

            foreach (DataRow row in this.IUSTable.Rows)
            {
                if (Convert.ToString(row["Indicator_Name"]) == indicatorName)
                {
                    AddDistinct(retVal, Convert.ToString(row["Unit_Name"]));
                }
            }

            return retVal;
        }

        /// <summary>
        /// The distinct subgroup names that the indicator and unit (by name) have together.
        /// </summary>
        public List<string> GetSubgroupByIndicatorNUnit(string indicatorName, string unitName)
        {
            List<string> retVal = new List<string>();

            foreach (DataRow row in this.IUSTable.Rows)
            {
                if (Convert.ToString(row["Indicator_Name"]) == indicatorName && Convert.ToString(row["Unit_Name"]) == unitName)
                {
                    AddDistinct(retVal, Convert.ToString(row["Subgroup_Val"]));
                }
            }

            return retVal;
        }

        /// <summary>
        /// "IndicatorGId~UnitGId~SubgroupValGId" of the named combination; "" when there is none.
        /// </summary>
        public string GetIUSString(string indicatorName, string unitName, string subgroupName)
        {
            string retVal = string.Empty;

            foreach (DataRow row in this.IUSTable.Rows)
            {
                if (Convert.ToString(row["Indicator_Name"]) == indicatorName
                    && Convert.ToString(row["Unit_Name"]) == unitName
                    && Convert.ToString(row["Subgroup_Val"]) == subgroupName)
                {
                    retVal = Convert.ToString(row["Indicator_GId"]) + "~" + Convert.ToString(row["Unit_GId"]) + "~" + Convert.ToString(row["Subgroup_Val_GId"]);
                    break;
                }
            }

            return retVal;
        }

        /// <summary>
        /// The n-th (from 1) '_' part of a source name; "" when it has fewer parts.
        /// </summary>
        internal static string GetSourcePart(string sourceName, int part)
        {
            string[] parts = (sourceName ?? string.Empty).Split('_');
            return part <= parts.Length ? parts[part - 1] : string.Empty;
        }

        private static void AddDistinct(List<string> list, string value)
        {
            if (!string.IsNullOrEmpty(value) && !list.Contains(value))
            {
                list.Add(value);
            }
        }
    }
}
