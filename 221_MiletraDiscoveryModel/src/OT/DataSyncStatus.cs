/*
 * Sync state flag: zero means syncing is still needed, one means synced.
 */
namespace Miletra.Discovery.Model.OT
{
    public enum DataSyncStatus
    {
        RequiresSyncing = 0,
        Synced = 1
    }
}
