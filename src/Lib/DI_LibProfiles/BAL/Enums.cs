namespace DevInfo.Lib.DI_LibProfiles.BAL
{
    /// <summary>
    /// How a mapped cell places its records: at the cell itself (first record only), or one
    /// record a row downward or one a column rightward.
    /// </summary>
    public enum CellAddressType
    {
        FixedAddress = 0,
        DynamicVertically = 1,
        DynamicHorizontially = 2,
        CellReference = 3,
        Column = 4,
        Row = 5
    }

    /// <summary>
    /// The kind of a where-clause row. The values are stored as ints in the Rules sheet, so they
    /// must not change.
    /// </summary>
    public enum WhereClauseElementsType
    {
        Default = 0,
        Source = 1,
        TP = 2,
        Area = 3,
        AreaLevel = 4,
        SRC = 5,
        IUS = 6,
        Dynamic = 7,
        Composite = 8,
        Indicator = 9,
        Unit = 10,
        Subgroup = 11,
        SRCPart1 = 12,
        SRCPart2 = 13,
        SRCPart3 = 14
    }

    /// <summary>
    /// A data element that a mapped cell displays for each record. Stored as ints in the Rules
    /// sheet.
    /// </summary>
    public enum SelectClauseElementsType
    {
        DataValue = 0,
        TimePeriod = 1,
        Source = 2,
        Indicator = 3,
        Unit = 4,
        Subgroup = 5,
        Area = 6
    }
}
