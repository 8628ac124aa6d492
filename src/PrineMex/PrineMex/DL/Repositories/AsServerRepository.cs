using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using Miletra.EF.Toolkit;
using PrineMex.BL.MacAddress;
using PrineMex.DL.Infrastructure;

namespace PrineMex.DL.Repositories;

/// <summary>tsysASServers: the registered scanning servers, as AsServer (name, asset radar mode, device recognition, uplink count).</summary>
public partial class AsServerRepository : IRepository, global::PrineMex.IBL.Recognition.IAsServerRepository
{
    public List<AsServer> FindBy(Expression<Func<AsServer, bool>> arg0, IDbContext dbContext) => All(dbContext).Where(arg0.Compile()).ToList();

    public AsServer GetAsServerByServerName(object thisServer, IDbContext context) =>
        All(context).FirstOrDefault(s => string.Equals(s.ServerName, thisServer?.ToString(), StringComparison.OrdinalIgnoreCase));

    public bool HasAnyServerAssetRecognitionEnabled(IDbContext context) => All(context).Any(s => s.EnableAssetRecognition);

    public void UpdateAndSave(AsServer server, IDbContext dbContext) =>
        UpdateMultipleConfigProperties(server, new Dictionary<string, object>
        {
            ["EnableAssetRecognition"] = server.EnableAssetRecognition, ["IsAssetRadarEnabled"] = server.IsAssetRadarEnabled,
            ["NumberOfDevicesToSetInterfaceAsUplink"] = server.NumberOfDevicesToSetInterfaceAsUplink
        }, dbContext);

    /// <summary>Sets the given tsysASServers columns (names of AsServer properties) of the server's row.</summary>
    public void UpdateMultipleConfigProperties(object asServerByServerName, Dictionary<string, object> arg1, IDbContext context)
    {
        var server = (AsServer)asServerByServerName;
        var columns = arg1.Keys.Where(name => typeof(AsServer).GetProperty(name) != null).ToList();
        if (columns.Count == 0) return;
        var (db, conn) = AssetMacAddressManager.Open(context);
        db.ExecuteNonQuery(conn, "UPDATE tsysASServers SET " + string.Join(", ", columns.Select((c, i) => $"{c} = @P{i}")) + " WHERE ServerName = @ServerName",
            columns.Select((c, i) => db.NewDBParameter("@P" + i, arg1[c] ?? DBNull.Value)).Append(db.NewDBParameter("@ServerName", server.ServerName)).ToArray());
        foreach (var c in columns) typeof(AsServer).GetProperty(c).SetValue(server, arg1[c]);
    }

    private static List<AsServer> All(IDbContext context)
    {
        var (db, conn) = AssetMacAddressManager.Open(context);
        using var rows = db.ExecuteDataset(conn, "SELECT ServerName, IsAssetRadarEnabled, EnableAssetRecognition, NumberOfDevicesToSetInterfaceAsUplink FROM tsysASServers");
        return rows.Rows.Cast<DataRow>().Select(r => new AsServer
        {
            ServerName = (string)r["ServerName"], IsAssetRadarEnabled = Convert.ToInt32(r["IsAssetRadarEnabled"]),
            EnableAssetRecognition = r["EnableAssetRecognition"] is not DBNull && Convert.ToBoolean(r["EnableAssetRecognition"]),
            NumberOfDevicesToSetInterfaceAsUplink = r["NumberOfDevicesToSetInterfaceAsUplink"] is DBNull ? null : Convert.ToInt32(r["NumberOfDevicesToSetInterfaceAsUplink"])
        }).ToList();
    }
}
