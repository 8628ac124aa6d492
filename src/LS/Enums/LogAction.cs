namespace LS.Enums
{
    /// <summary>What a configuration log line (tsysConfigurationLog.Action) records.</summary>
    public enum LogAction { Insert = 1, Edit = 2, Delete = 3 }
}
