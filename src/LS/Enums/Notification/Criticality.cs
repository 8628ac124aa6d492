namespace LS.Enums.Notification
{
    /// <summary>How urgent an installation notification is.</summary>
    public enum Criticality { Low = 0, Medium = 1, High = 2 }
}
