using System;
using System.Configuration;
using PrineMex.DL.Infrastructure;
using PrineMex.Logging;
using PrineMex.Utilities;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Configuration;
using DB = PrineMex.DL.Infrastructure.DB;

namespace PrineMex.Config;

/// <summary>
/// Supplies the API listener port to the built-in Kestrel configuration source.
/// </summary>
/// <remarks>
/// Kestrel reads listener addresses from configuration before the service loads Miletra settings. This small
/// provider resolves the database backed setting explicitly so the value is loaded before Kestrel binds.
/// </remarks>
public class SqlConfigurationProvider : ConfigurationProvider
{
    /// <summary>
    /// Loads the API listen port into application configuration.
    /// </summary>
    public override void Load()
    {
        var port = ConfigurationReader.GetNullableIntSetting("ApiListenPort");
        // Only a value in 1..65535 is used; null, zero, negative or larger values fall through to
        // the database lookup.
        var resolvedPort = port is > 0 and <= 65535 ? port.Value : LoadListenPortFromDb();

        // Stored under the MiletraApis section as a string because configuration values are
        // strings; consumers parse it back.
        Data["MiletraApis:ListenPort"] = resolvedPort.ToString();
    }

    /// <summary>
    /// Loads the listen port directly from the database when cached settings are not available yet.
    /// </summary>
    /// <remarks>
    /// Falls back to port <c>9524</c> if the database is unreachable or an incorrect value is stored.
    /// </remarks>
    /// <returns>TCP port for Kestrel to listen on.</returns>
    private static int LoadListenPortFromDb()
    {
        const int fallbackPort = 9524;

        try
        {
            // A 10 second connect timeout keeps an unreachable server from stalling startup before
            // Kestrel can bind.
            var builder = new SqlConnectionStringBuilder(ConfigurationManager.ConnectionStrings["miletra"]
                .ConnectionString)
            {
                ConnectTimeout = 10
            };

            using var database = DB.Instance.NewDbConnection(builder.ConnectionString);
            DB.Instance.OpenConn(database);

            try
            {
                // Rows are matched per machine, case-insensitively, by lowering both the column
                // and the parameter.
                var scanServer = Environment.MachineName;
                var result = DB.Instance.ExecuteScalar(database,
                    "SELECT Listenport FROM tsysASServers WHERE LOWER(servername) = @ScanServer",
                    DB.Instance.NewDBParameter("@ScanServer", scanServer.ToLowerInvariant()));

                // No matching row or a NULL column yields the fallback; a non-numeric value throws
                // and is caught below.
                var resolvedPort = result is null or DBNull
                    ? fallbackPort
                    : Convert.ToInt32(result);

                return resolvedPort;
            }
            finally
            {
                DB.Instance.CloseConn(database);
            }
        }
        catch (Exception ex)
        {
            // Any failure, including a missing connection string, is logged as a warning rather
            // than stopping startup.
            Logger.LogSection(LogSection.Application, LogLevel.Warning,
                $"Could not read the API listen port from the database, falling back to {fallbackPort}: {ex.Message}");
            return fallbackPort;
        }
    }
}
