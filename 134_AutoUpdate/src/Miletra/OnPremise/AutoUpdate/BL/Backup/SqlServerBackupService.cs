/*
 * Takes a full SQL Server backup of the database named in a connection string and returns the path
 * of the file written. TakeBackup first asks GetBackupFolderFromSQLServer where the file goes. It
 * creates that folder only when the server runs on this machine, then raises the command timeout
 * from BackupOptions and hands the path to the command wrapper. Failures come back as failed
 * Results, not as exceptions.
 */
using System.IO.Abstractions;

using FluentResults;

using Miletra.OnPremise.AutoUpdate.Configuration.Options;
using Miletra.OnPremise.AutoUpdate.IBL.Backup;
using Miletra.OnPremise.AutoUpdate.Utilities;

using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Miletra.OnPremise.AutoUpdate.BL.Backup;

public class SqlServerBackupService : IDbBackupService
{
  /// <summary>
  /// IsOnThisMachine tells whether this process can see the backup folder through its own file
  /// system and create it.
  /// </summary>
  private sealed record DatabaseBackupFile(string FileName, bool IsOnThisMachine);

  private IFileSystem _fileSystem;
  private ILogger<SqlServerBackupService> _logger;
  /// <summary>
  /// CurrentValue is read on each call, so changed options apply to the next backup without a
  /// restart.
  /// </summary>
  private IOptionsMonitor<BackupOptions> _backupOptions;
  private IDatabaseBackupCommandWrapper _databaseBackupCommandWrapper;

  public SqlServerBackupService(
    IFileSystem fileSystem,
    ILogger<SqlServerBackupService> logger,
    IOptionsMonitor<BackupOptions> backupOptions,
    IDatabaseBackupCommandWrapper databaseBackupCommandWrapper)
  {
    _fileSystem = fileSystem;
    _logger = logger;
    _backupOptions = backupOptions;
    _databaseBackupCommandWrapper = databaseBackupCommandWrapper;
  }

  public Result<string> TakeBackup(string connectionString)
  {
    try
    {
      var sqlConStrBuilder = new SqlConnectionStringBuilder(connectionString);

      var databaseBackupFileResult = GetBackupFolderFromSQLServer(sqlConStrBuilder);
      if (databaseBackupFileResult.IsFailed)
      {
        return databaseBackupFileResult.ToResult();
      }
      var databaseBackupFile = databaseBackupFileResult.Value;

      // For a remote server the path lives on that machine, so nothing is checked or created here;
      // the folder has to exist there already.
      if (databaseBackupFile.IsOnThisMachine)
      {
        string targetDirectory = Path.GetDirectoryName(databaseBackupFile.FileName);

        if (!_fileSystem.Directory.Exists(targetDirectory))
        {
          _logger.LogInformation("Creating {@TargetDirectory}.", targetDirectory);
          _fileSystem.Directory.CreateDirectory(targetDirectory);
          _logger.LogInformation("The directory {@TargetDirectory} did not exist, so it was created.", targetDirectory);
        }
      }

      // Un back-up de una base de datos grande puede tardar más de los 30 segundos por defecto del comando.
      sqlConStrBuilder.CommandTimeout = (int)TimeSpan.FromHours(_backupOptions.CurrentValue.TimeoutInHours).TotalSeconds;

      // The wrapper logs its own errors and returns a failed Result, which is passed on unchanged.
      var backupResult = _databaseBackupCommandWrapper.BackupDatabase(sqlConStrBuilder, databaseBackupFile.FileName);
      if (backupResult.IsFailed)
      {
        return backupResult;
      }

      _logger.LogInformation("The backup of the database was successfully created at {BackupFile}.", databaseBackupFile.FileName);

      return Result.Ok(databaseBackupFile.FileName);
    }
    catch (Exception e)
    {
      _logger.LogError(e, "An unexpected exception occurred while creating the database backup.");

      // Any exception thrown here, such as from parsing the connection string, reaches the caller
      // only as this generic message; the details are only in the log.
      return Result.Fail("Failed to take the backup");
    }
  }

  private Result<DatabaseBackupFile> GetBackupFolderFromSQLServer(SqlConnectionStringBuilder sqlConStrBuilder)
  {
    var serverInfoResult = _databaseBackupCommandWrapper.GetBackupServerInfo(sqlConStrBuilder);
    if (serverInfoResult.IsFailed)
    {
      return serverInfoResult.ToResult();
    }
    var serverInfo = serverInfoResult.Value;

    // The local backup lands at TargetDirectory\<database>-backup\miletradb_backup.bak, one file
    // for each database, written over on every backup.
    if (Utils.IsThisMachine(serverInfo.MachineName))
    {
      // SQL Server running on this machine, so this service has direct access to the folder.
      return Result.Ok(new DatabaseBackupFile(
        FileName: Path.Combine(
          Path.Combine(_backupOptions.CurrentValue.TargetDirectory, $"{sqlConStrBuilder.InitialCatalog}-backup"),
          "miletradb_backup.bak"),
        IsOnThisMachine: true));
    }

    // Remote SQL Server, the folder it reports is local to that machine, so the backup refers to it by its own path.
    string? backupDirectory = string.IsNullOrWhiteSpace(serverInfo.DefaultBackupDirectory)
      ? Path.GetDirectoryName(serverInfo.DataFilePath)
      : serverInfo.DefaultBackupDirectory;

    // Example: with no default backup folder and a data file at D:\Data\Shop.mdf, the folder is
    // D:\Data; only when both are missing does this fail.
    if (string.IsNullOrWhiteSpace(backupDirectory))
    {
      return Result.Fail("SQL Server reported no folder for the database backup.");
    }

    // A remote backup gets a per-database name in a shared server folder, unlike the fixed name in
    // a per-database folder used locally.
    return Result.Ok(new DatabaseBackupFile(
      FileName: Path.Combine(backupDirectory, $"{sqlConStrBuilder.InitialCatalog}_autoupdate_backup.bak"),
      IsOnThisMachine: false));
  }
}
