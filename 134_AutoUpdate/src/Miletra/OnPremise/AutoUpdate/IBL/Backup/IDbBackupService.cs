/*
 * Declares a backup from a raw connection string that yields a string on success.
 */
using FluentResults;

namespace Miletra.OnPremise.AutoUpdate.IBL.Backup;

public interface IDbBackupService
{
    Result<string> TakeBackup(string connectionString);
}
