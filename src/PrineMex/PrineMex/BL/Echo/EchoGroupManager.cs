// The agent groups' rules over other scans (tblEchoGroups): an asset an agent of an exclusive group is linked to is
// left to that agent, performance scans need the group's AllowPerformanceScanning, ScanserverUpdate moves the asset.
using System;
using System.Data;
using System.Linq;
using Miletra.EF.Toolkit;
using PrineMex.DL.Repositories;

namespace PrineMex.BL.Echo;

public partial class EchoGroupManager : PrineMex.IBL.Echo.IEchoGroupManager
{
    /// <summary>The default group new agents join, made once with the relay at the first start.</summary>
    public void CreateDefaultEchoGroup(PrineMex.DL.Infrastructure.AsServer asServer, PrineMex.DL.DatabaseContext context)
    {
        var (db, conn) = EchoDb.Open(context);
        db.ExecuteNonQuery(conn, "INSERT INTO tblEchoGroups (LsAgentGroupID, Name, IsDefault, ServerName) SELECT @Id, 'Default', 1, @ServerName FROM DUAL " +
            "WHERE NOT EXISTS (SELECT 1 FROM tblEchoGroups WHERE IsDefault = 1)",
            db.NewDBParameter("@Id", Guid.NewGuid().ToString()), db.NewDBParameter("@ServerName", asServer.ServerName));
    }

    public bool GetIsExclusive(string empty, object ipAddress, string empty2, IDbContext ctx) =>
        IsExclusiveToLsAgent(empty, ipAddress?.ToString(), empty2, ctx, out _, out _);

    /// <summary>Whether an asset matching the unique, the IP or the MAC given (empty ones not compared) is linked to an agent of an exclusive group; that asset's name and ID.</summary>
    public bool IsExclusiveToLsAgent(string assetUniqe, string ipAddress, string source, IDbContext ctx, out dynamic agentName, out dynamic agentId)
    {
        var row = FindAgentAsset("g.IsExclusive = 1", assetUniqe, ipAddress, source, ctx);
        agentName = row?["AssetName"] as string;
        agentId = row == null ? null : (int?)Convert.ToInt32(row["AssetID"]);
        return row != null;
    }

    public bool IsPerformanceScanningNotAllowed(object assetUnique, object ipAddress, object mac, IDbContext dbContext) =>
        FindAgentAsset("g.AllowPerformanceScanning = 0", assetUnique?.ToString(), ipAddress?.ToString(), mac?.ToString(), dbContext) != null;

    public bool IsUpdateScanserverEnabled(object echoGroupID, IDbContext dbContext)
    {
        var (db, conn) = EchoDb.Open(dbContext);
        return Convert.ToInt32(db.ExecuteScalar(conn, "SELECT COUNT(*) FROM tblEchoGroups WHERE LsAgentGroupID = @Id AND ScanserverUpdate = 1",
            db.NewDBParameter("@Id", echoGroupID.ToString()))) > 0;
    }

    private static DataRow FindAgentAsset(string groupRule, string assetUnique, string ipAddress, string mac, IDbContext ctx)
    {
        var (db, conn) = EchoDb.Open(ctx);
        return db.ExecuteDataset(conn, "SELECT a.AssetID, a.AssetName FROM tblAssets a JOIN tblEchoAssets e ON e.AssetID = a.AssetID " +
            "JOIN tblEchoGroups g ON g.LsAgentGroupID = e.LsAgentGroupID WHERE " + groupRule +
            " AND ((@Unique <> '' AND a.AssetUnique = @Unique) OR (@Ip <> '' AND a.IPAddress = @Ip) OR (@Mac <> '' AND a.Mac = @Mac))",
            db.NewDBParameter("@Unique", assetUnique ?? ""), db.NewDBParameter("@Ip", ipAddress ?? ""), db.NewDBParameter("@Mac", mac ?? "")).AsEnumerable().FirstOrDefault();
    }
}
