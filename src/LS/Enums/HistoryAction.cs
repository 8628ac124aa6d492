namespace LS.Enums
{
    /// <summary>What a history row records (the Action column of the tbl*Hist tables).</summary>
    public enum HistoryAction { Added = 1, Removed = 2, Changed = 3 }
}
