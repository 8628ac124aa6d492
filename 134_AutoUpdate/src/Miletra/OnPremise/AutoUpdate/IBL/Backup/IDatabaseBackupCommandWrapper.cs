/*
 * Declares backup, restore and verify operations on a database. Each takes a connection string
 * builder and a backup file name. A server info query carries a DatabaseBackupServerInfo on
 * success, and every member reports through a Result.
 */
using Miletra.OnPremise.AutoUpdate.Domain;
using FluentResults;
using Microsoft.Data.SqlClient;

namespace Miletra.OnPremise.AutoUpdate.IBL.Backup;

public interface IDatabaseBackupCommandWrapper
{
    public Result BackupDatabase(SqlConnectionStringBuilder sqlConStrBuilder, string backupFileName);
    public Result RestoreDatabase(SqlConnectionStringBuilder sqlConStrBuilder, string backupFileName);
    public Result<DatabaseBackupServerInfo> GetBackupServerInfo(SqlConnectionStringBuilder sqlConStrBuilder);
    Result VerifyBackupFile(SqlConnectionStringBuilder sqlConStrBuilder, string backupFileName);
}
