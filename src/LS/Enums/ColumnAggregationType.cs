namespace LS.Enums
{
    /// <summary>How the number widget sums up a table column (Widgets/Number.aspx); without a column it counts the rows.</summary>
    public enum ColumnAggregationType
    {
        SUM = 1,
        MIN = 2,
        MAX = 3,
    }
}
