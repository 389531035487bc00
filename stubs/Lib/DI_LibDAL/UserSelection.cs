// Stand-in for the maker's data-access library (DI_LibDAL.UserSelection): the user's selection
// of areas, indicators, sources and data filters, kept in a preference file.
using System;

namespace DevInfo.Lib.DI_LibDAL.UserSelection
{
    public enum OpertorType
    {
        None
    }

    [Serializable]
    public class UserSelection
    {
        /// <summary>
        /// Selected area NIds, comma-joined, e.g. "12,40".
        /// </summary>
        public string AreaNIds { get; set; } = string.Empty;
        public string AreaIds { get; set; } = string.Empty;
        public DataViewFilters DataViewFilters { get; set; } = new DataViewFilters();
        public string ICGIds { get; set; } = string.Empty;
        public string ICNIds { get; set; } = string.Empty;
        public string IndicatorGIds { get; set; } = string.Empty;
        public string IndicatorNIds { get; set; } = string.Empty;
        public bool ShowIUS { get; set; }
        public string SourceNames { get; set; } = string.Empty;
        public string SourceNIds { get; set; } = string.Empty;
        public string SubgroupValGIds { get; set; } = string.Empty;
        public string SubgroupValNIds { get; set; } = string.Empty;
        public string TimePeriodNIds { get; set; } = string.Empty;
        public string TimePeriods { get; set; } = string.Empty;
        public string UnitGIds { get; set; } = string.Empty;
        public string UnitNIds { get; set; } = string.Empty;
        public bool UserSelectionChanged { get; set; }
    }

    [Serializable]
    public class DataViewFilters
    {
        public DataValueFilter DataValueFilter { get; set; } = new DataValueFilter();
        public string DeletedDataGIds { get; set; } = string.Empty;
        public string DeletedDataNIds { get; set; } = string.Empty;
        public string DeletedRanks { get; set; } = string.Empty;
        public string DeletedSourceNames { get; set; } = string.Empty;
        public string DeletedSourceNIds { get; set; } = string.Empty;
        public string DeletedSubgroupGIds { get; set; } = string.Empty;
        public string DeletedSubgroupNIds { get; set; } = string.Empty;
        public string DeletedUnitGIds { get; set; } = string.Empty;
        public string DeletedUnitNIds { get; set; } = string.Empty;
        public IndicatorDataValueFilters IndicatorDataValueFilters { get; set; }
        public bool MostRecentData { get; set; }
        public bool ShowRecommendedSourceByRank { get; set; }
        public bool ShowSourceByIUS { get; set; }
        public bool ShowSubgroupByIndicator { get; set; }
        public bool ShowUnitByIndicator { get; set; }
        public UltraWinGridAutoFilters UltraWinGridAutoFilters { get; set; }
    }

    [Serializable]
    public class DataValueFilter
    {
        public double FromDataValue { get; set; }
        public OpertorType OpertorType { get; set; }
        public double ToDataValue { get; set; }
    }

    /// <summary>
    /// Per-indicator data value filters; none are kept by this stand-in.
    /// </summary>
    [Serializable]
    public class IndicatorDataValueFilters
    {
    }

    /// <summary>
    /// Grid auto filters; none are kept by this stand-in.
    /// </summary>
    [Serializable]
    public class UltraWinGridAutoFilters
    {
    }
}
