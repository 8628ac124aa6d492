/*
 * Runs the SQL Server queries the auto update needs: reachability, schema version, server edition,
 * table existence, and the permission and file space data for the database disk space check. The
 * permission result is kept in _hasDatabaseAccess with its time in _connectTime, so calls within a
 * ten minute window reuse it. GetDatabaseSpace runs that check before it queries file and volume
 * space and turns the rows into a DatabaseSpaceSnapshot. Warnings on that path go through
 * LogThrottledWarning, which repeats an identical message only at debug level within the same
 * window.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Threading;
using System.Threading.Tasks;
using Miletra.OnPremise.AutoUpdate.IBL;
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.Utilities;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using FluentResults;

namespace Miletra.OnPremise.AutoUpdate.BL;

public class DatabaseMethods : IDatabaseMethods
{
    private const int MinimumSchemaVersion = 1060;

    private readonly ILogger<DatabaseMethods> _logger;
    private IMemoryCache _cache;
    /// <summary>
    /// Starts at DateTime.MinValue so the first prerequisite check always queries the server; only
    /// a successful query updates it.
    /// </summary>
    private DateTime? _connectTime;
    /// <summary>
    /// Last prerequisite result, shared by the throttled and unthrottled checks.
    /// </summary>
    private bool _hasDatabaseAccess;

    // Repeated log messages within this window are only logged at debug level.
    private static readonly TimeSpan LogThrottleWindow = TimeSpan.FromMinutes(10);
    /// <summary>
    /// Maps each message text to when it was last logged at its full level; entries are never
    /// removed.
    /// </summary>
    private readonly Dictionary<string, DateTime> _lastMessageLogTime;
    /// <summary>
    /// Guards every read and write of _lastMessageLogTime.
    /// </summary>
    private readonly Lock _logThrottleLock;

    public DatabaseMethods(ILogger<DatabaseMethods> logger, IMemoryCache cache)
    {
        _logger = logger;
        _cache = cache;
        _connectTime = DateTime.MinValue;
        _lastMessageLogTime = new Dictionary<string, DateTime>();
        _logThrottleLock = new Lock();
    }

    /// <summary>
    /// Any failure to open, such as a bad connection string or an unreachable server, yields false
    /// rather than an exception.
    /// </summary>
    public async Task<bool> CanConnectAsync(string connectionString)
    {
        try
        {
            using SqlConnection connection = new SqlConnection(connectionString);
            await connection.OpenAsync();
            return true;
        }
        catch
        {
            return false;
        }
    }

    public bool IsMinimumSchemaVersion()
    {
        // The connection string comes from the memory cache under "conn"; when it is absent,
        // GetDatabaseData returns an empty table and the result is false.
        _cache.TryGetValue("conn", out object? connectionString);

        DataTable table = GetDatabaseData("SELECT Schemaversion FROM TsysConfig", connectionString?.ToString());

        // Example: a Schemaversion of 1059 gives false, while 1060 or higher gives true.
        return table.Rows.Count > 0 && Utils.FixDbNull<int>(table.Rows[0][0]) >= MinimumSchemaVersion;
    }

    public string? GetDatabaseEdition(SqlConnectionStringBuilder sqlConStrBuilder)
    {
        // Returned unchanged when opening or querying fails, so a failure gives an empty string,
        // while a null scalar gives null.
        string? returnValue = "";
        try
        {
            using SqlConnection connection = new SqlConnection(sqlConStrBuilder.ConnectionString);
            connection.Open();
            using SqlCommand command = new SqlCommand("SELECT @@VERSION", connection);
            returnValue = command.ExecuteScalar()?.ToString();
            connection.Close();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error getting MSSQL server edition.");
        }

        return returnValue;
    }

    /// <summary>
    /// Logs every failure at error level, unlike the internal overload used by GetDatabaseSpace.
    /// </summary>
    public virtual bool CheckDatabaseRollbackAndSpaceCheckPrerequisites(SqlConnectionStringBuilder sqlConStrBuilder)
    {
        return CheckSpaceCheckPrerequisites(sqlConStrBuilder, throttleLogOutput: false);
    }

    // The result is reused within the log throttle window, so repeated checks do not query the server again.
    internal virtual bool CheckSpaceCheckPrerequisites(SqlConnectionStringBuilder sqlConStrBuilder)
    {
        return CheckSpaceCheckPrerequisites(sqlConStrBuilder, throttleLogOutput: true);
    }

    private bool CheckSpaceCheckPrerequisites(SqlConnectionStringBuilder sqlConStrBuilder, bool throttleLogOutput)
    {
        // reuse the last result while it is within the throttle window
        if (DateTime.UtcNow - _connectTime < LogThrottleWindow)
        {
            return _hasDatabaseAccess;
        }

        // Not in a using block; the finally block closes it on every path after this point.
        SqlConnection connection = new SqlConnection(sqlConStrBuilder.ConnectionString);
        try
        {
            connection.Open();
            using SqlCommand command = new SqlCommand("\r\n            SELECT CASE WHEN IS_SRVROLEMEMBER('dbcreator') = 1\r\n            AND HAS_PERMS_BY_NAME(DB_NAME(), 'DATABASE', 'BACKUP DATABASE') = 1 THEN 1 ELSE 0 END;", connection);

            // The query yields 1 only when the login is in the dbcreator server role and may back
            // up the current database; any other value, including null, means no access.
            _hasDatabaseAccess = command.ExecuteScalar()?.ToString() == "1";
            _connectTime = DateTime.UtcNow;
            return _hasDatabaseAccess;
        }
        catch (Exception ex)
        {
            // Throttled callers see a repeated error only at debug level within the window; the
            // public overload logs it each time.
            if (throttleLogOutput)
            {
                LogThrottledWarning(LogLevel.Error, "Error getting server role info.", ex);
            }
            else
            {
                _logger.LogError(ex, "Error getting server role info.");
            }
        }
        finally
        {
            connection.Close();
        }

        // Reached only after an exception, which leaves the cached result and its time unchanged,
        // so the next call queries again.
        return false;
    }

    public Result<DatabaseSpaceSnapshot> GetDatabaseSpace(SqlConnectionStringBuilder sqlConStrBuilder)
    {
        const string faultReason = "The prerequisites to check free disk space for the database could not be confirmed (the login lacks the dbcreator role or the permission to back up the database, or SQL Server could not be reached). The database disk space check is skipped; the update continues without it.";

        // Check the prerequisites before querying the database file and volume space.
        if (!CheckSpaceCheckPrerequisites(sqlConStrBuilder))
        {
            LogThrottledWarning(LogLevel.Warning, faultReason);
            return Result.Fail(faultReason);
        }

        const string unexpectedFaultReason = "Unable to get the database file and volume space. The database disk space check is skipped; the update continues without it.";
        const string missingInfoFaultReason = "No database file and volume information was returned. The database disk space check is skipped; the update continues without it.";

        DatabaseSpaceSnapshot snapshot;
        try
        {
            // Any exception while querying or converting the rows, such as a DBNull in a numeric
            // column, becomes a failed result.
            snapshot = ToDatabaseSpaceSnapshot(GetDatabaseFileSpaceData(sqlConStrBuilder.ConnectionString));
        }
        catch (Exception ex)
        {
            LogThrottledWarning(LogLevel.Warning, unexpectedFaultReason, ex);
            return Result.Fail(unexpectedFaultReason);
        }

        if (snapshot.Files.Count == 0)
        {
            LogThrottledWarning(LogLevel.Warning, missingInfoFaultReason);
            return Result.Fail(missingInfoFaultReason);
        }

        // CROSS APPLY drops a data file whose volume stats are missing, while DataFileCount counts
        // every data file; for example, three data files with two returned rows fail here, so a
        // snapshot that passes covers every file.
        if (snapshot.Files.Count < snapshot.DataFileCount)
        {
            const string missingVolumeInfoFaultReason = "SQL Server did not return volume information for every data file. The database disk space check is skipped; the update continues without it.";
            LogThrottledWarning(LogLevel.Warning, missingVolumeInfoFaultReason);
            return Result.Fail(missingVolumeInfoFaultReason);
        }

        return Result.Ok(snapshot);
    }

    /// <summary>
    /// Logs the message at the given level, or only at debug level when the same message was already logged
    /// within the throttle window.
    /// </summary>
    private void LogThrottledWarning(LogLevel logLevel, string message, Exception? exception = null)
    {
        // Only the dictionary check and update run under the lock; the logging call happens after
        // it is released.
        using (_logThrottleLock.EnterScope())
        {
            DateTime now = DateTime.UtcNow;
            // A repeat within the window neither logs at full level nor refreshes the time, so a
            // message repeated every minute reaches its full level again ten minutes after it was
            // last logged there.
            if (_lastMessageLogTime.TryGetValue(message, out DateTime lastLogTime) && now - lastLogTime < LogThrottleWindow)
            {
                _logger.LogDebug(exception, "{Message}", message);
                return;
            }

            _lastMessageLogTime[message] = now;
        }

        _logger.Log(logLevel, exception, "{Message}", message);
    }

    /// <summary>
    /// Gets the data file sizes, the containing volume and the used space of the Miletra database. One row per
    /// data file because each data file may live on its own volume.
    /// </summary>
    internal virtual DataTable GetDatabaseFileSpaceData(string connectionString)
    {
        // The transaction log file is not included.
        return GetDatabaseData(
            @"SELECT CAST(f.size AS bigint) AS [SizeInPages],
       CAST(ISNULL(FILEPROPERTY(f.name, 'SpaceUsed'), f.size) AS bigint) AS [SpaceUsedInPages],
       f.max_size AS [MaxSizeInPages],
       f.growth AS [Growth],
       f.is_percent_growth AS [IsPercentGrowth],
       CAST(CASE WHEN f.state = 0 AND f.is_read_only = 0 THEN 1 ELSE 0 END AS bit) AS [IsWritable],
       vs.volume_id AS [VolumeId],
       vs.volume_mount_point AS [VolumeMountPoint],
       CAST(vs.available_bytes AS bigint) AS [VolumeAvailableBytes],
       CAST(SERVERPROPERTY('EngineEdition') AS int) AS [EngineEdition],
       CAST(SERVERPROPERTY('MachineName') AS nvarchar(128)) AS [MachineName],
       (SELECT COUNT(*) FROM sys.database_files WHERE type_desc = 'ROWS') AS [DataFileCount]
FROM sys.database_files AS f
CROSS APPLY sys.dm_os_volume_stats(DB_ID(), f.file_id) AS vs
WHERE f.type_desc = 'ROWS';", connectionString);
    }

    /// <summary>
    /// The server-wide columns repeat on every row, so the values from the last row are kept; an
    /// empty table gives no files, zero counts and an empty machine name, which GetDatabaseSpace
    /// then rejects.
    /// </summary>
    internal static DatabaseSpaceSnapshot ToDatabaseSpaceSnapshot(DataTable table)
    {
        var files = new List<DatabaseFileSpace>();
        int engineEdition = 0;
        string serverMachineName = string.Empty;
        int dataFileCount = 0;
        foreach (DataRow row in table.Rows)
        {
            engineEdition = Convert.ToInt32(row["EngineEdition"]);
            serverMachineName = Utils.FixDbNull<string>(row["MachineName"]) ?? string.Empty;
            dataFileCount = Convert.ToInt32(row["DataFileCount"]);
            // A null volume id or mount point becomes an empty string; the numeric columns are
            // converted directly.
            files.Add(new DatabaseFileSpace
            {
                VolumeId = Utils.FixDbNull<string>(row["VolumeId"]) ?? string.Empty,
                VolumeMountPoint = Utils.FixDbNull<string>(row["VolumeMountPoint"]) ?? string.Empty,
                SizeInPages = Convert.ToInt64(row["SizeInPages"]),
                SpaceUsedInPages = Convert.ToInt64(row["SpaceUsedInPages"]),
                MaxSizeInPages = Convert.ToInt32(row["MaxSizeInPages"]),
                Growth = Convert.ToInt32(row["Growth"]),
                IsPercentGrowth = Convert.ToBoolean(row["IsPercentGrowth"]),
                IsWritable = Convert.ToBoolean(row["IsWritable"]),
                VolumeAvailableBytes = Convert.ToInt64(row["VolumeAvailableBytes"])
            });
        }

        return new DatabaseSpaceSnapshot
        {
            Files = files,
            EngineEdition = engineEdition,
            ServerMachineName = serverMachineName,
            DataFileCount = dataFileCount
        };
    }

    private static DataTable GetDatabaseData(string query, string? connectionString)
    {
        // Without a connection string no query runs and the caller gets an empty table, which
        // IsMinimumSchemaVersion reads as below the minimum.
        if (connectionString == null)
        {
            return new DataTable();
        }

        using SqlConnection connection = new SqlConnection(connectionString);
        using SqlCommand command = new SqlCommand(query, connection);
        connection.Open();
        using SqlDataReader reader = command.ExecuteReader();
        DataTable table = new DataTable();
        // Load reads all rows before the reader and connection are disposed at the end of the
        // method.
        table.Load(reader);

        return table;
    }

    public bool TableExists(string connectionString, string tableName)
    {
        bool returnValue;
        if (connectionString == null)
        {
            return false;
        }

        using SqlConnection connection = new SqlConnection(connectionString);
        using SqlCommand command = new SqlCommand("SELECT COUNT(*) as Count FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = @tableName", connection);
        // The name is passed as a parameter rather than placed into the SQL text.
        command.Parameters.AddWithValue("@tableName", tableName);
        connection.Open();
        object? result = command.ExecuteScalar();
        // INFORMATION_SCHEMA.TABLES also lists views, and the match ignores the schema, so any
        // table or view with this name in the database gives true.
        returnValue = result != null && int.TryParse(result.ToString(), out int count) && count > 0;

        return returnValue;
    }
}
