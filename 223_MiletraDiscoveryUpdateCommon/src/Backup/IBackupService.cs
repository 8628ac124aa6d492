using Miletra.Discovery.Communication.CommunicationMessages;
using Miletra.FluentResults;

namespace Miletra.Discovery.Update.Common.Backup
{
    /// <summary>
    /// A successful result may still hold a null location.
    /// </summary>
    public interface IBackupService
    {
        /// <summary>
        /// Takes a backup of the <paramref name="componentToBackup" />.
        /// </summary>
        /// <param name="componentToBackup">The component that must be backupped.</param>
        /// <returns>The result of the backup - When the result indicates success result will contain a reference to the archive location. </returns>
        Result<string?> TakeBackup(InstalledComponent componentToBackup);
    }
}
