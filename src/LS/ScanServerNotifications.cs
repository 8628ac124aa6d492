namespace LS
{
    /// <summary>Kinds of installation notification the scanning servers raise (tsysInstallationNotifications.NotificationType).</summary>
    public enum ScanServerNotifications
    {
        Other = 0,
        SyncServerDown = 1,
        ServiceVersionMismatch = 2,
        ScanningQueueFull = 3,
        DatabaseSpaceLow = 4,
    }
}
