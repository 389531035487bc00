// Stand-in for the maker's data-access library (DI_LibDAL.Queries): SQL texts for the database
// of the shared schema. Only integers parsed from the input go into the text.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace DevInfo.Lib.DI_LibDAL.Queries
{
    public enum FilterFieldType
    {
        Area_NId
    }

    /// <summary>
    /// Indicator classification types.
    /// </summary>
    public enum ICType
    {
        Sector
    }

    public class DIQueries
    {
        private AreaQueries _Area = new AreaQueries();

        public AreaQueries Area
        {
            get { return this._Area; }
        }
    }

    public class AreaQueries
    {
        private const string SelectArea = "SELECT Area_NId, Area_Parent_NId, Area_ID, Area_Name, Area_Level FROM Area";

        /// <summary>
        /// The areas whose NIds are in the comma-separated list, e.g. "12,40".
        /// </summary>
        public string GetArea(FilterFieldType filter, string nids)
        {
            List<string> values = new List<string>();
            foreach (string nid in Convert.ToString(nids).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                values.Add(int.Parse(nid.Trim(), CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
            }
            return SelectArea + " WHERE Area_NId IN (" + string.Join(",", values.ToArray()) + ") ORDER BY Area_ID";
        }

        /// <summary>
        /// The areas under parentNId (an area of the given level) whose level is childLevel.
        /// </summary>
        public string GetAreaByParentNId(int parentNId, int level, int childLevel)
        {
            return SelectArea + " WHERE Area_Parent_NId = " + parentNId.ToString(CultureInfo.InvariantCulture)
                + " AND Area_Level = " + childLevel.ToString(CultureInfo.InvariantCulture) + " ORDER BY Area_ID";
        }
    }
}
