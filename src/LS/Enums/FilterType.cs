namespace LS.Enums
{
    /// <summary>Kind of a ticket filter item (a filter tab's "filters" rows, column type); Columns lists the custom columns shown.</summary>
    public enum FilterType
    {
        Date = 0, State = 1, Type = 2, Priority = 3, Team = 4, Agent = 5, User = 6, Source = 7, Columns = 8,
        // WR-6
        Status = 9, Subject = 10,
    }
}
