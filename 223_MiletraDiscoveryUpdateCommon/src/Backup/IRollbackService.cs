using Miletra.Discovery.Communication.CommunicationMessages;
using Miletra.FluentResults;

namespace Miletra.Discovery.Update.Common.Backup
{
    /// <summary>
    /// Restores a component from a location returned by IBackupService.TakeBackup.
    /// </summary>
    public interface IRollbackService
    {
        /// <summary>
        /// Rolls back the update by restoring the component to a backup refered by <paramref name="backupLocation" />.
        /// </summary>
        /// <param name="componentToRollBack">the component that must be rolled back.</param>
        /// <param name="backupLocation">the reference to the backup.</param>
        /// <returns>The result of the rollback.</returns>
        Result Rollback(InstalledComponent componentToRollBack, string? backupLocation);
    }
}
