using FluentResults;

using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.IBL.Backup;
using Miletra.OnPremise.AutoUpdate.Utilities;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Logging;

namespace Miletra.OnPremise.AutoUpdate.BL.Backup;

/// <summary>
/// Runs the SQL Server commands for backing up, checking and restoring one database, named by the
/// connection string's InitialCatalog; each method catches its own failures and returns them as a
/// failed Result instead of throwing.
/// </summary>
public class DatabaseBackupCommandWrapper : IDatabaseBackupCommandWrapper
{
  ILogger<DatabaseBackupCommandWrapper> _logger;

  /// <summary>
  /// How long <see cref="ResetDatabaseAccess"/> waits between its tries to put the database back to multi-user.
  /// </summary>
  internal TimeSpan ResetRetryDelay { get; init; }

  public DatabaseBackupCommandWrapper(ILogger<DatabaseBackupCommandWrapper> logger)
  {
    _logger = logger;
    ResetRetryDelay = TimeSpan.FromSeconds(2);
  }

  public Result BackupDatabase(SqlConnectionStringBuilder sqlConStrBuilder, string backupFileName)
  {
    try
    {
      // FORMAT and INIT overwrite whatever the file already holds, so a fixed backup file name
      // always ends up holding only this one backup set.
      const string query = "BACKUP DATABASE @db TO DISK = @file WITH FORMAT, INIT;";

      using var connection = new SqlConnection(sqlConStrBuilder.ConnectionString);
      using var command = new SqlCommand(query, connection);

      // The database name goes in as a parameter, 128 characters being the length of a SQL Server
      // name; BACKUP takes a variable here, so no name is pasted into the SQL.
      command.Parameters.Add("@db", System.Data.SqlDbType.NVarChar, 128).Value = sqlConStrBuilder.InitialCatalog;
      command.Parameters.Add("@file", System.Data.SqlDbType.NVarChar, 4000).Value = backupFileName;

      connection.Open();
      command.ExecuteNonQuery();

      return Result.Ok();
    }
    catch (Exception e)
    {
      _logger.LogError(e, "An unexpected error occurred while creating the database backup.");

      return Result.Fail(e.Message);
    }
  }

  public Result RestoreDatabase(SqlConnectionStringBuilder sqlConStrBuilder, string backupFileName)
  {
    // Stays false for failures while connecting or building the command, so the reset below only
    // runs once the restore batch may actually have been sent.
    bool singleUserStarted = false;

    try
    {
      // The database to restore is in use, by us on top of the users, so it can't be overwritten as is.
      // Set it to single-user mode instead (this rolls back whatever is being run in it), restore it, and set it back to multi-user when we're done.
      //
      // This has to go in over its own connection: SET SINGLE_USER and RESTORE can't run inside of a transaction, and the one the pool handed us might already be in one.
      // It also has to point at master, or it can't disconnect the others from the database it's setting to single-user.
      // Pooling is off too, so this connection doesn't end up in the pool.
      var targetCsb = new SqlConnectionStringBuilder(sqlConStrBuilder.ConnectionString)
      {
        InitialCatalog = "master",
        Pooling = false
      };

      using var connection = new SqlConnection(targetCsb.ConnectionString);
      connection.Open();

      // QUOTENAME keeps the database name from running away as SQL.
      // The switch to single-user only runs while the database is online.
      // After the restore the database is set back to multi-user.
      const string restoreQuery = """
        DECLARE @singleUser nvarchar(max) = N'ALTER DATABASE ' + QUOTENAME(@db) + N' SET SINGLE_USER WITH ROLLBACK IMMEDIATE;';
        IF DATABASEPROPERTYEX(@db, 'Status') = 'ONLINE' EXEC sp_executesql @singleUser;
        RESTORE DATABASE @db FROM DISK = @file WITH REPLACE;
        DECLARE @multiUser nvarchar(max) = N'ALTER DATABASE ' + QUOTENAME(@db) + N' SET MULTI_USER;';
        EXEC sp_executesql @multiUser;
        """;

      using var command = new SqlCommand(restoreQuery, connection);

      command.Parameters.Add("@db", System.Data.SqlDbType.NVarChar, 128).Value = sqlConStrBuilder.InitialCatalog;
      command.Parameters.Add("@file", System.Data.SqlDbType.NVarChar, 4000).Value = backupFileName;

      // From here on the database may have been put in single-user mode, so a failure has to put it back.
      singleUserStarted = true;

      command.ExecuteNonQuery();

      return Result.Ok();
    }
    catch (Exception e)
    {
      _logger.LogError(e, "An unexpected error occurred while restoring the database backup.");

      var result = Result.Fail(e.Message);
      // The restore error is returned either way; a failed reset only adds a second error telling
      // what state the database may be in.
      if (singleUserStarted && !ResetDatabaseAccess(sqlConStrBuilder))
      {
        result.WithError($"Database '{sqlConStrBuilder.InitialCatalog}' may still be in single-user mode, or still restoring: " +
          $"then restore it from '{backupFileName}'.");
      }

      return result;
    }
  }

  /// <summary>
  /// Puts the database back to multi-user mode, over a connection to <c>master</c> and with its own commands.
  /// A database can be left on single-user by a failed restore, or by a timeout killing the connection mid-restore, and it has to get off of it then.
  /// </summary>
  internal virtual bool ResetDatabaseAccess(SqlConnectionStringBuilder sqlConStrBuilder)
  {
    // Only the database to connect to changes; the login stays the one that was given.
    var targetCsb = new SqlConnectionStringBuilder(sqlConStrBuilder.ConnectionString)
    {
      InitialCatalog = "master",
      CommandTimeout = (int)TimeSpan.FromSeconds(60).TotalSeconds
    };

    // The failure that led here may have been a transient fault, so the reset gets a few tries.
    for (int attempt = 1; attempt <= 3; attempt++)
    {
      try
      {
        using var connection = new SqlConnection(targetCsb.ConnectionString);
        using var command = new SqlCommand(
          """
            DECLARE @status nvarchar(60) = CAST(DATABASEPROPERTYEX(@db, 'Status') AS nvarchar(60));
            IF @status = 'ONLINE'
            BEGIN
                DECLARE @multiUser nvarchar(max) = N'ALTER DATABASE ' + QUOTENAME(@db) + N' SET MULTI_USER;';
            EXEC sp_executesql @multiUser;
            END
            SELECT @status;
            """,
          connection);

        command.Parameters.Add("@db", System.Data.SqlDbType.NVarChar, 128).Value = sqlConStrBuilder.InitialCatalog;

        connection.Open();
        // The status is read before any change, so a database that is restoring or offline comes
        // back as that state and ends the loop without retrying.
        string? status = command.ExecuteScalar().FixDbNull<string>();

        if (status == "ONLINE")
        {
          return true;
        }

        // A database that isn't online, such as one still restoring, can't be set to multi-user.
        _logger.LogError(
          "Database {Database} is {Status}, so it can't be put back to multi-user; restore it again.",
          sqlConStrBuilder.InitialCatalog,
          status);

        return false;
      }
      catch (Exception e) when (attempt < 3)
      {
        _logger.LogWarning(
          e,
          "Attempt {Attempt} to put database {Database} back to multi-user failed; retrying.",
          attempt,
          sqlConStrBuilder.InitialCatalog);

        Thread.Sleep(ResetRetryDelay);
      }
      catch (Exception e)
      {
        _logger.LogError(e, "Could not put database {Database} back to multi-user.", sqlConStrBuilder.InitialCatalog);

        return false;
      }
    }

    // Only reached if the loop ends without returning, which the catches above rule out.
    return false;
  }

  public Result<DatabaseBackupServerInfo> GetBackupServerInfo(SqlConnectionStringBuilder sqlConStrBuilder)
  {
    try
    {
      const string query =
        """
        SELECT CAST(SERVERPROPERTY('MachineName') AS nvarchar(128)) AS [MachineName],
               CAST(SERVERPROPERTY('InstanceDefaultBackupPath') AS nvarchar(260)) AS [DefaultBackupDirectory],
               (SELECT TOP (1) physical_name FROM sys.database_files WHERE type_desc = 'ROWS' ORDER BY file_id) AS [DataFilePath];
        """;

      using var connection = new SqlConnection(sqlConStrBuilder.ConnectionString);
      using var command = new SqlCommand(query, connection);

      connection.Open();

      using var reader = command.ExecuteReader();
      // A SELECT without FROM always gives one row, so this guards only against an empty reader.
      if (!reader.Read())
      {
        return Result.Fail("SQL Server returned no information about its backup location.");
      }

      return Result.Ok(new DatabaseBackupServerInfo
      {
        MachineName = reader["MachineName"].FixDbNull<string>() ?? string.Empty,
        DefaultBackupDirectory = reader["DefaultBackupDirectory"].FixDbNull<string>(),
        DataFilePath = reader["DataFilePath"].FixDbNull<string>()
      });
    }
    catch (Exception e)
    {
      _logger.LogError(e, "An unexpected error occurred while getting the backup location from SQL Server.");

      return Result.Fail(e.Message);
    }
  }

  public Result VerifyBackupFile(SqlConnectionStringBuilder sqlConStrBuilder, string backupFileName)
  {
    try
    {
      const string query = "RESTORE HEADERONLY FROM DISK = @file;";

      using var connection = new SqlConnection(sqlConStrBuilder.ConnectionString);
      using var command = new SqlCommand(query, connection);

      command.Parameters.Add("@file", System.Data.SqlDbType.NVarChar, 4000).Value = backupFileName;

      connection.Open();

      using var reader = command.ExecuteReader();
      if (!reader.Read())
      {
        return Result.Fail("The backup file holds no backup set.");
      }

      string? databaseName = reader["DatabaseName"].FixDbNull<string>();
      // The name check ignores case, the same way SQL Server names usually compare, so a backup of
      // "Db" counts for "DB".
      if (!string.Equals(databaseName, sqlConStrBuilder.InitialCatalog, StringComparison.OrdinalIgnoreCase))
      {
        return Result.Fail($"The backup file holds a backup of database '{databaseName}', not of '{sqlConStrBuilder.InitialCatalog}'.");
      }

      // BackupType 1 is a full database backup.
      return Convert.ToInt32(reader["BackupType"]) == 1
        ? Result.Ok()
        : Result.Fail("The backup file doesn't hold a full database backup.");
    }
    catch (Exception e)
    {
      _logger.LogError(e, "An unexpected error occurred while reading the database backup {BackupFile}.", backupFileName);

      return Result.Fail(e.Message);
    }
  }
}
