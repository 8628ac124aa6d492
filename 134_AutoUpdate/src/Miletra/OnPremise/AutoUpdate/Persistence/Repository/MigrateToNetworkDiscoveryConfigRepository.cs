/*
 * Reads and writes a nullable MigrateToNetworkDiscovery timestamp, both for the global tsysConfig
 * row and per machine across the tsysASServers and tsysWebsiteInstall tables, using ADO.NET
 * against SQL Server. Each public method first fetches the connection string from the shared
 * memory cache under the key "conn", so that entry must be set before any call. Each method then
 * opens its own connection and disposes it when the method returns. The two read methods share one
 * row-mapping helper, which turns the first result row into a config object or returns null when
 * there are no rows.
 */
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.IPersistence;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Caching.Memory;
using System.Data;

namespace Miletra.OnPremise.AutoUpdate.Persistence.Repository;

internal class MigrateToNetworkDiscoveryConfigRepository :
    IMigrateToNetworkDiscoveryConfigRepository
{
    /// <summary>
    /// The cache is only read, for the connection string; nothing here writes to it.
    /// </summary>
    private readonly IMemoryCache _cache;

    public MigrateToNetworkDiscoveryConfigRepository(IMemoryCache cache)
    {
        _cache = cache;
    }

    public async Task<MigrateToNetworkDiscoveryConfig?> GetConfigAsync(CancellationToken cancellationToken)
    {
        string? connStr = GetConnectionString();

        await using SqlConnection conn = new(connStr);
        await conn.OpenAsync(cancellationToken);
        // The query has no WHERE clause, and the helper maps only the first row, so if tsysConfig
        // holds several rows, the one returned depends on the order the server produces.
        await using SqlCommand cmd = new("SELECT Config, MigrateToNetworkDiscovery FROM tsysConfig", conn);
        return await ReadMigrateToNetworkDiscoveryConfig(
                cmd,
                cancellationToken);
    }

    public async Task UpdateConfigAsync(
        MigrateToNetworkDiscoveryConfig migrateToNetworkDiscoveryConfig,
        CancellationToken cancellationToken)
    {
        string? connStr = GetConnectionString();

        await using SqlConnection conn = new(connStr);
        await conn.OpenAsync(cancellationToken);
        await using SqlCommand cmd = new(@"UPDATE tsysConfig 
SET MigrateToNetworkDiscovery = @migrateToNetworkDiscovery 
WHERE Config = @config", conn);
        // A null timestamp is sent as DBNull, which clears the column instead of leaving it
        // unchanged.
        cmd.Parameters.Add("@migrateToNetworkDiscovery", SqlDbType.DateTime).Value =
            migrateToNetworkDiscoveryConfig.MigrateToNetworkDiscovery ?? (object)DBNull.Value;
        cmd.Parameters.Add("@config", SqlDbType.VarChar).Value = migrateToNetworkDiscoveryConfig.Config;

        await cmd.ExecuteNonQueryAsync(cancellationToken);
    }

    public async Task<MigrateToNetworkDiscoveryConfig?> GetServerConfigAsync(
        string machine,
        CancellationToken cancellationToken)
    {
        string? connStr = GetConnectionString();

        await using SqlConnection conn = new(connStr);
        await conn.OpenAsync(cancellationToken);
        // MAX ignores NULLs. For example, if a machine has NULL in tsysASServers and a date in
        // tsysWebsiteInstall, the date is returned; null comes back only when every matching row
        // is NULL. The Machine column fills the result's Config property.
        await using SqlCommand cmd = new(@"SELECT Machine, MAX(MigrateToNetworkDiscovery) FROM
            (
              SELECT Servername AS Machine, MigrateToNetworkDiscovery FROM tsysASServers
              UNION
              SELECT MachineName AS Machine, MigrateToNetworkDiscovery FROM tsysWebsiteInstall
            ) installs
            WHERE Machine = @machine
            GROUP BY Machine", conn);
        cmd.Parameters.Add("@machine", SqlDbType.VarChar).Value = machine;
        return await ReadMigrateToNetworkDiscoveryConfig(
                cmd,
                cancellationToken);
    }

    public async Task UpdateServerConfigAsync(
        MigrateToNetworkDiscoveryConfig migrateToNetworkDiscoveryConfig,
        CancellationToken cancellationToken)
    {
        string? connStr = GetConnectionString();

        await using SqlConnection conn = new(connStr);
        await conn.OpenAsync(cancellationToken);
        await using SqlCommand cmd = new(@"UPDATE tsysASServers 
                                           SET MigrateToNetworkDiscovery = @migrateToNetworkDiscovery
                                           WHERE Servername = @Servername", conn);
        // Here Config carries the machine name, matched against Servername and, in the second
        // command, MachineName.
        cmd.Parameters.Add("@Servername", SqlDbType.VarChar).Value = migrateToNetworkDiscoveryConfig.Config;
        cmd.Parameters.Add("@migrateToNetworkDiscovery", SqlDbType.DateTime).Value =
            migrateToNetworkDiscoveryConfig.MigrateToNetworkDiscovery ?? (object)DBNull.Value;
        await using SqlCommand cmd2 = new(@"UPDATE tsysWebsiteInstall 
                                           SET MigrateToNetworkDiscovery = @migrateToNetworkDiscovery
                                           WHERE MachineName = @MachineName", conn);
        cmd2.Parameters.Add("@MachineName", SqlDbType.VarChar).Value = migrateToNetworkDiscoveryConfig.Config;
        cmd2.Parameters.Add("@migrateToNetworkDiscovery", SqlDbType.DateTime).Value =
            migrateToNetworkDiscoveryConfig.MigrateToNetworkDiscovery ?? (object)DBNull.Value;

        // The two updates run one after another on the same connection without a transaction, so
        // an exception from the second leaves the first applied. A machine missing from either
        // table simply updates zero rows there.
        await cmd.ExecuteNonQueryAsync(cancellationToken);
        await cmd2.ExecuteNonQueryAsync(cancellationToken);
    }

    public async Task<bool> AnyServerStillMigrated(CancellationToken cancellationToken)
    {
        string? connStr = GetConnectionString();

        await using SqlConnection conn = new(connStr);
        await conn.OpenAsync(cancellationToken);
        // UNION drops identical rows, so a machine with the same timestamp in both tables is
        // counted once; with different timestamps it is counted twice.
        await using SqlCommand cmd = new(@"SELECT COUNT(Machine) FROM
                                            (
                                              SELECT Servername AS Machine, MigrateToNetworkDiscovery FROM tsysASServers
                                              UNION
                                              SELECT MachineName AS Machine, MigrateToNetworkDiscovery FROM tsysWebsiteInstall
                                            ) installs WHERE MigrateToNetworkDiscovery IS NOT NULL", conn);
        await using SqlDataReader reader = await cmd.ExecuteReaderAsync(cancellationToken);
        if (await reader.ReadAsync(cancellationToken))
        {
            // The result is true when at least one machine still has a timestamp set, false when
            // the count is 0.
            return reader.GetInt32(0) > 0;
        }

        // An aggregate COUNT normally returns one row, so this value applies only if the reader
        // yields no row at all.
        return true;
    }

    private string GetConnectionString()
    {
        string? connStr = _cache.Get<string>("conn");
        // An empty string is rejected the same as a missing entry.
        if (string.IsNullOrEmpty(connStr))
        {
            throw new InvalidOperationException("Connection string is not set in the cache.");
        }
        return connStr;
    }

    private async Task<MigrateToNetworkDiscoveryConfig?> ReadMigrateToNetworkDiscoveryConfig(
        SqlCommand cmd,
        CancellationToken cancellationToken)
    {
        await using SqlDataReader reader = await cmd.ExecuteReaderAsync(cancellationToken);
        if (await reader.ReadAsync(cancellationToken))
        {
            // GetString throws if the first column is NULL, so callers' queries must return a
            // non-null key in column 0.
            var config = reader.GetString(0);
            // Column 1 may be NULL, and it maps to a null timestamp rather than throwing.
            DateTime? migrateToNetworkDiscovery = reader.IsDBNull(1) ? null : reader.GetDateTime(1);
            return new MigrateToNetworkDiscoveryConfig()
            {
                Config = config,
                MigrateToNetworkDiscovery = migrateToNetworkDiscovery
            };
        }

        return null;
    }
}
