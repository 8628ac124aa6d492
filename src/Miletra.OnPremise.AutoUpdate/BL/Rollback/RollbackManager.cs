// Missing product implementation (134) of BL.Rollback.IRollbackManager: restores the installation folder from the backup
// AutoUpdateManager.TakeBackup made (BackupOptions.TargetDirectory/Miletra, through 185's folder rollback) and the database
// from its backup file (IDatabaseBackupCommandWrapper.RestoreDatabase).
using System.IO.Abstractions;
using FluentResults;
using Miletra.OnPremise.AutoUpdate.Configuration.Options;
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.IBL.Backup;
using Miletra.OnPremise.AutoUpdate.Shared.FileHandling;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Miletra.OnPremise.AutoUpdate.BL.Rollback;

public class RollbackManager(
    IFileSystem fileSystem,
    IFileUtils fileUtils,
    IOptionsMonitor<BackupOptions> backupOptions,
    IDatabaseBackupCommandWrapper databaseBackupCommandWrapper,
    ILoggerFactory loggerFactory) : IRollbackManager
{
    public Result RollbackDatabase(SqlConnectionStringBuilder connectionString, string backupFileName) =>
        databaseBackupCommandWrapper.RestoreDatabase(connectionString, backupFileName);

    public Result RollbackFolder(MiletraInstallation miletraInstallation)
    {
        var backupLocation = fileSystem.Path.Combine(backupOptions.CurrentValue.TargetDirectory, "Miletra");
        var folderRollback = new Shared.Rollback.RollbackManager(fileSystem, loggerFactory.CreateLogger<Shared.Rollback.RollbackManager>(), fileUtils);
        return folderRollback.RollbackFolder(backupLocation, miletraInstallation.InstallLocation);
    }
}
