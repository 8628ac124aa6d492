using System.Collections.Generic;
using System.Linq;
using Miletra.EF.Toolkit;
using PrineMex.BL.MacAddress;

namespace PrineMex.BL.Aix;

/// <summary>tblSqlServers: the SQL Server instances of an asset, with their databases, services and cluster nodes
/// (tblSqlServerDatabases, tblSqlServerServices, tblSqlServerClusterNodes).</summary>
public partial class SqlServerManager
{
    private const string Columns = "DisplayVersion = @DisplayVersion, SkuName = @SkuName, ServiceName = @ServiceName, InstanceName = @InstanceName, " +
                                   "InstanceId = @InstanceId, Version = @Version, FileVersion = @FileVersion, SpLevel = @SpLevel, IsWow64 = @IsWow64, " +
                                   "LanguageName = @LanguageName, InstallPath = @InstallPath, DataPath = @DataPath, Authentication = @Authentication, " +
                                   "IsClustered = @IsClustered, ClusterName = @ClusterName, Lastchanged = NOW()";

    /// <summary>The asset's instances as a scan found them, where SQL Server scanning is allowed (sqlServerScanningAllowed; the agent
    /// and push scans pass true): an instance the asset has (same instance id and name) is updated, a new one added, one the scan
    /// no longer finds removed; each kept or new instance's databases, services and cluster nodes are those of the scan.</summary>
    public void SaveSqlServers(List<PrineMex.Domain.SQL_Server.SqlServer> sqlServers, object assetIdNumeric, bool sqlServerScanningAllowed, IDbContext dbContext)
    {
        if (!sqlServerScanningAllowed)
        {
            return;
        }
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        using var existing = db.ExecuteDataset(conn, "SELECT SqlServerID, InstanceId, InstanceName FROM tblSqlServers WHERE AssetID = @AssetID",
            db.NewDBParameter("@AssetID", assetIdNumeric));
        var kept = existing.Rows.Cast<System.Data.DataRow>()
            .Select(r => (Id: System.Convert.ToInt32(r["SqlServerID"]), Server: new PrineMex.Domain.SQL_Server.SqlServer { InstanceId = r["InstanceId"] as string, InstanceName = r["InstanceName"] as string }))
            .ToList();
        foreach (var server in sqlServers)
        {
            var values = new[]
            {
                db.NewDBParameter("@AssetID", assetIdNumeric), db.NewDBParameter("@DisplayVersion", server.DisplayVersion), db.NewDBParameter("@SkuName", server.SkuName),
                db.NewDBParameter("@ServiceName", server.ServiceName), db.NewDBParameter("@InstanceName", server.InstanceName), db.NewDBParameter("@InstanceId", server.InstanceId),
                db.NewDBParameter("@Version", server.Version), db.NewDBParameter("@FileVersion", server.FileVersion), db.NewDBParameter("@SpLevel", server.SpLevel),
                db.NewDBParameter("@IsWow64", server.IsWow64), db.NewDBParameter("@LanguageName", server.LanguageName), db.NewDBParameter("@InstallPath", server.InstallPath),
                db.NewDBParameter("@DataPath", server.DataPath), db.NewDBParameter("@Authentication", server.Authentication), db.NewDBParameter("@IsClustered", server.IsClustered),
                db.NewDBParameter("@ClusterName", server.Cluster?.Name),
            };
            var match = kept.FirstOrDefault(k => k.Server.Equals(server));
            int id;
            if (match.Server != null)
            {
                kept.Remove(match);
                id = match.Id;
                db.ExecuteNonQuery(conn, "UPDATE tblSqlServers SET " + Columns + " WHERE SqlServerID = @SqlServerID",
                    values.Append(db.NewDBParameter("@SqlServerID", id)).ToArray());
                RemoveChildren(db, conn, id);
            }
            else
            {
                id = System.Convert.ToInt32(db.ExecuteScalar(conn, "INSERT INTO tblSqlServers SET AssetID = @AssetID, " + Columns + "; SELECT LAST_INSERT_ID()", values));
            }
            foreach (var database in server.Databases)
            {
                db.ExecuteNonQuery(conn, "INSERT INTO tblSqlServerDatabases (SqlServerID, Name, DataFilesSizeKb, LogFilesSizeKb, LogFilesUsedSizeKb) VALUES (@Id, @Name, @Data, @Log, @LogUsed)",
                    db.NewDBParameter("@Id", id), db.NewDBParameter("@Name", database.Name), db.NewDBParameter("@Data", database.DataFilesSizeKb),
                    db.NewDBParameter("@Log", database.LogFilesSizeKb), db.NewDBParameter("@LogUsed", database.LogFilesUsedSizeKb));
            }
            foreach (var service in server.Services)
            {
                db.ExecuteNonQuery(conn, "INSERT INTO tblSqlServerServices (SqlServerID, Name, StartupType, State) VALUES (@Id, @Name, @StartupType, @State)",
                    db.NewDBParameter("@Id", id), db.NewDBParameter("@Name", service.Name), db.NewDBParameter("@StartupType", service.StartupType),
                    db.NewDBParameter("@State", service.State));
            }
            foreach (var node in server.Cluster?.ClusterNodes ?? [])
            {
                db.ExecuteNonQuery(conn, "INSERT INTO tblSqlServerClusterNodes (SqlServerID, Name) VALUES (@Id, @Name)",
                    db.NewDBParameter("@Id", id), db.NewDBParameter("@Name", node.Name));
            }
        }
        foreach (var gone in kept)
        {
            RemoveChildren(db, conn, gone.Id);
            db.ExecuteNonQuery(conn, "DELETE FROM tblSqlServers WHERE SqlServerID = @Id", db.NewDBParameter("@Id", gone.Id));
        }
    }

    private static void RemoveChildren(PrineMex.DL.Infrastructure.DB db, System.Data.IDbConnection conn, int id)
    {
        foreach (var table in new[] { "tblSqlServerDatabases", "tblSqlServerServices", "tblSqlServerClusterNodes" })
        {
            db.ExecuteNonQuery(conn, "DELETE FROM " + table + " WHERE SqlServerID = @Id", db.NewDBParameter("@Id", id));
        }
    }
}
