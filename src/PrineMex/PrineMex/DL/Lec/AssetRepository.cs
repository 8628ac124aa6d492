// tblAssets rows as PrineMex.Domain.Asset (AssetID as Id, the other properties from the columns of their names)
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using Miletra.EF.Toolkit;
using PrineMex.DL.Infrastructure;

namespace PrineMex.DL.Lec;

public partial class AssetRepository
{
    PrineMex.Domain.Asset PrineMex.IDL.IAssetRepository.GetAssetByAssetUnique(object assetUnique)
    {
        using var conn = DB.Instance.NewDbConnection();
        DB.Instance.OpenConn(conn);
        using var rows = DB.Instance.ExecuteDataset(conn, "SELECT * FROM tblAssets WHERE AssetUnique = @AssetUnique", DB.Instance.NewDBParameter("@AssetUnique", assetUnique));
        var asset = PrineMex.Utilities.Utils.DataTableToList<PrineMex.Domain.Asset>(rows).FirstOrDefault();
        if (asset != null)
            asset.Id = System.Convert.ToInt32(rows.Rows[0]["AssetID"]);
        return asset;
    }

    /// <summary>The asset's type and its lock with its tblAssetCustom row (manufacturer, model and their locks); null when no such asset.</summary>
    PrineMex.Domain.Asset PrineMex.IDL.IAssetRepository.GetAssetWithAssetCustom(object assetIdNumeric, IDbContext context)
    {
        var (db, conn) = PrineMex.BL.MacAddress.AssetMacAddressManager.Open(context);
        using var rows = db.ExecuteDataset(conn, "SELECT a.AssetID, a.Assettype, a.AssetTypeLock, c.AssetID AS CustomID, c.Manufacturer, c.ManufacturerLock, c.Model, c.ModelLock " +
                                                 "FROM tblAssets a LEFT JOIN tblAssetCustom c ON c.AssetID = a.AssetID WHERE a.AssetID = @AssetID", db.NewDBParameter("@AssetID", assetIdNumeric));
        if (rows.Rows.Count == 0) return null;
        var row = rows.Rows[0];
        bool? Flag(string column) => row[column] is System.DBNull ? null : System.Convert.ToBoolean(row[column]);
        return new PrineMex.Domain.Asset
        {
            Id = System.Convert.ToInt32(row["AssetID"]), Assettype = (PrineMex.Utilities.BaseClasses.AssetTypes)System.Convert.ToInt32(row["Assettype"]),
            AssetTypeLock = Flag("AssetTypeLock") == true,
            AssetCustom = row["CustomID"] is System.DBNull ? new List<PrineMex.Domain.AssetCustom>() : new List<PrineMex.Domain.AssetCustom>
            {
                new() { Manufacturer = row["Manufacturer"] as string, ManufacturerLock = Flag("ManufacturerLock"), Model = row["Model"] as string, ModelLock = Flag("ModelLock") }
            }
        };
    }

    /// <summary>Writes the asset's properties back to the tblAssets columns of their names.</summary>
    void PrineMex.IDL.IAssetRepository.UpdateAndSave(PrineMex.Domain.Asset myDeviceAsset)
    {
        using var conn = DB.Instance.NewDbConnection();
        DB.Instance.OpenConn(conn);
        UpdateColumns(conn, "tblAssets", myDeviceAsset.Id, myDeviceAsset);
    }

    /// <summary>UPDATE of the table's row of the asset: every simple property of the item whose name is a column of the table.</summary>
    internal static void UpdateColumns(IDbConnection conn, string table, int assetId, object item)
    {
        var db = DB.Instance;
        using var schema = db.ExecuteDataset(conn, "SELECT * FROM " + table + " WHERE 1 = 0");
        var properties = item.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0 && p.GetGetMethod()?.IsStatic == false
            && !p.Name.Equals("AssetID", System.StringComparison.OrdinalIgnoreCase) && schema.Columns.Contains(p.Name)
            && (p.PropertyType.IsValueType || p.PropertyType == typeof(string))).ToList();
        // an enum goes into a text column by its name(s), else by its number
        var parameters = properties.Select((p, i) => db.NewDBParameter("@P" + i, p.GetValue(item) is System.Enum value
            ? schema.Columns[p.Name]!.DataType == typeof(string) ? value.ToString() : System.Convert.ToInt32(value) : p.GetValue(item) ?? System.DBNull.Value)).ToList();
        parameters.Add(db.NewDBParameter("@AssetID", assetId));
        db.ExecuteNonQuery(conn, "UPDATE " + table + " SET " + string.Join(", ", properties.Select((p, i) => schema.Columns[p.Name]!.ColumnName + " = @P" + i))
            + " WHERE AssetID = @AssetID", parameters.ToArray());
    }

    /// <summary>The IPv4 addresses of assets from the first address to the last (both included).</summary>
    IEnumerable<string> PrineMex.IDL.IAssetRepository.GetIpAddressOfAssetsWithinIpRange(object ipAddress, object ipAddress1, IDbContext dbContext)
    {
        var (db, conn) = PrineMex.BL.MacAddress.AssetMacAddressManager.Open(dbContext);
        var (first, last) = (ToNumber(ipAddress.ToString()), ToNumber(ipAddress1.ToString()));
        using var rows = db.ExecuteDataset(conn, "SELECT DISTINCT IPAddress FROM tblAssets WHERE IPAddress IS NOT NULL AND IPAddress <> ''");
        return rows.Rows.Cast<DataRow>().Select(row => row["IPAddress"].ToString()!.Trim())
            .Where(ip => ToNumber(ip) is { } number && number >= first && number <= last).ToList();
    }

    /// <summary>Whether any Windows asset (type -1, as the cleanup's SQL numbers it) is linked to an LsAgent (tblEchoAssets).</summary>
    bool PrineMex.IDL.IAssetRepository.DoAnyLsAgentWindowsAssetsExist(IDbContext arg0)
    {
        var (db, conn) = PrineMex.BL.MacAddress.AssetMacAddressManager.Open(arg0);
        return db.ExecuteScalar(conn, "SELECT 1 FROM tblEchoAssets e JOIN tblAssets a ON a.AssetID = e.AssetID WHERE a.Assettype = -1 LIMIT 1") != null;
    }

    /// <summary>The assets whose MAC has a device recognition (tblDeviceRecognition), for their first change logs at the upgrade.</summary>
    List<PrineMex.Domain.Asset> PrineMex.IDL.IAssetRepository.GetAssetsWithDeviceRecognition(IDbContext context)
    {
        var (db, conn) = PrineMex.BL.MacAddress.AssetMacAddressManager.Open(context);
        using var rows = db.ExecuteDataset(conn, "SELECT * FROM tblAssets WHERE Mac IN (SELECT MacAddress FROM tblDeviceRecognition) ORDER BY AssetID");
        var assets = PrineMex.Utilities.Utils.DataTableToList<PrineMex.Domain.Asset>(rows);
        for (var i = 0; i < assets.Count; i++)
            assets[i].Id = System.Convert.ToInt32(rows.Rows[i]["AssetID"]);
        return assets;
    }

    /// <summary>The assets of these ids whose scanning server is this one (a performance target's report assets).</summary>
    List<PrineMex.Domain.Asset> PrineMex.IDL.IAssetRepository.GetAssetByIdsAndScanServer(List<int> arg0, object thisServer, IDbContext dbContext)
    {
        if (arg0 == null || arg0.Count == 0) return new List<PrineMex.Domain.Asset>();
        var (db, conn) = PrineMex.BL.MacAddress.AssetMacAddressManager.Open(dbContext);
        var parameters = arg0.Select((id, i) => db.NewDBParameter("@A" + i, id)).Append(db.NewDBParameter("@Scanserver", thisServer)).ToArray();
        using var rows = db.ExecuteDataset(conn, "SELECT AssetID, Scanserver, Assettype FROM tblAssets WHERE Scanserver = @Scanserver AND AssetID IN ("
            + string.Join(", ", arg0.Select((_, i) => "@A" + i)) + ")", parameters);
        return Assets(rows);
    }

    /// <summary>The assets linked to the asset group (tblAssetGroupLink).</summary>
    List<PrineMex.Domain.Asset> PrineMex.IDL.IAssetRepository.GetAssetsFromGroup(object assetGroupId, IDbContext dbContext)
    {
        var (db, conn) = PrineMex.BL.MacAddress.AssetMacAddressManager.Open(dbContext);
        using var rows = db.ExecuteDataset(conn, "SELECT a.AssetID, a.Scanserver, a.Assettype FROM tblAssets a JOIN tblAssetGroupLink l ON l.AssetID = a.AssetID " +
                                                 "WHERE l.AssetGroupID = @AssetGroupID", db.NewDBParameter("@AssetGroupID", assetGroupId));
        return Assets(rows);
    }

    private static List<PrineMex.Domain.Asset> Assets(DataTable rows) => rows.Rows.Cast<DataRow>().Select(row => new PrineMex.Domain.Asset
    {
        Id = System.Convert.ToInt32(row["AssetID"]), Scanserver = row["Scanserver"] as string,
        Assettype = (PrineMex.Utilities.BaseClasses.AssetTypes)System.Convert.ToInt32(row["Assettype"])
    }).ToList();

    private static uint? ToNumber(string ip) =>
        IPAddress.TryParse(ip, out var address) && address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork
            ? System.Buffers.Binary.BinaryPrimitives.ReadUInt32BigEndian(address.GetAddressBytes()) : null;
}
