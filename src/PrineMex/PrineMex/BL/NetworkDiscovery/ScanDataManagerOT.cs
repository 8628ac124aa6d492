// [SVC-9] The OT assets a linked discovery hub sends (/asset-data-sync): its OT assets (the hub's Miletra.Discovery.Model.OT.Asset: a
// main module with its address, extended information and bus configurations of modules, nested) as a JSON list, sealed with the
// hub's link key as its state is (/meta-data-sync). Each becomes an OT asset (type 296, ComputerScanner's OtAssetType) with its main
// module, bus configurations and modules in the tables the console's OT pages read (tblOT*).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.Json;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Enums.NetworkDiscovery;
using PrineMex.Domain.OT;
using PrineMex.Domain.Scanning;
using PrineMex.Logging;

namespace PrineMex.BL.NetworkDiscovery;

public partial class ScanDataManagerOT : PrineMex.Domain.OT.IScanDataManagerOT
{
    private const int OtAssetType = 296;
    private static readonly JsonSerializerOptions Json = new() { PropertyNameCaseInsensitive = true };
    private readonly PrineMex.IBL.NetworkDiscovery.ILinkManager linkManager;

    public ScanDataManagerOT(PrineMex.IBL.NetworkDiscovery.ILinkManager linkManager) => this.linkManager = linkManager;

    public class OtModule
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Mac { get; set; }
        public string SerialNumber { get; set; }
        public Dictionary<string, string> ExtendedInformation { get; set; } = [];
        public List<OtBusConfig> BusConfigs { get; set; } = [];
    }

    public class OtBusConfig
    {
        public Guid Id { get; set; }
        public List<OtModule> Modules { get; set; } = [];
    }

    public class OtAsset : OtModule
    {
        public string IPAddress { get; set; }
    }

    /// <summary>Opens the package with the hub's link key and saves each asset: the asset its main module was saved as before, else the
    /// stored asset with its MAC (its type and, when the hub names none, its name kept), else a new one named by the hub, its address, MAC
    /// or id; its bus configurations and modules are replaced by the ones sent.</summary>
    public void HandleOTAssetJson(DataPackage otAssetDataPackage)
    {
        var link = linkManager.GetHubLink(otAssetDataPackage.HubId);
        if (link == null || link.ApprovalStatus != LinkStatus.Linked) throw new InvalidOperationException($"Hub {otAssetDataPackage.HubId} is not linked.");
        var assets = JsonSerializer.Deserialize<List<OtAsset>>(LinkManager.Open(link.LinkKey, otAssetDataPackage.EncryptedPacket.EncryptedData), Json) ?? [];
        var db = DB.Instance;
        using var conn = db.NewDbConnection();
        foreach (var asset in assets)
        {
            if (asset.Id == Guid.Empty) throw new ArgumentException("An OT asset without an id was sent.");
            var assetId = SaveAsset(db, conn, asset);
            var p = new Func<IDbDataParameter[]>(() => [db.NewDBParameter("@AssetId", assetId), db.NewDBParameter("@MainModuleId", asset.Id.ToString())]);
            db.ExecuteNonQuery(conn, "DELETE FROM tblOTModuleExtendedInformation WHERE ModuleId IN (SELECT Id FROM tblOTModule WHERE AssetId = @AssetId)", p());
            db.ExecuteNonQuery(conn, "DELETE FROM tblOTBusConfig WHERE MainModuleId = @MainModuleId OR ModuleId IN (SELECT Id FROM tblOTModule WHERE AssetId = @AssetId)", p());
            db.ExecuteNonQuery(conn, "DELETE FROM tblOTModule WHERE AssetId = @AssetId", p());
            db.ExecuteNonQuery(conn, "DELETE FROM tblOTMainModuleExtendedInformation WHERE MainModuleId = @MainModuleId", p());
            db.ExecuteNonQuery(conn, "INSERT IGNORE INTO tblOTMainModule (Id) VALUES (@MainModuleId)", p());
            foreach (var info in asset.ExtendedInformation)
                db.ExecuteNonQuery(conn, "INSERT INTO tblOTMainModuleExtendedInformation (MainModuleId, `Key`, `Value`) VALUES (@MainModuleId, @Key, @Value)",
                    [.. p(), db.NewDBParameter("@Key", info.Key), db.NewDBParameter("@Value", info.Value)]);
            SaveBusConfigs(db, conn, assetId, asset.BusConfigs, "MainModuleId", asset.Id);
            if (db.ExecuteNonQuery(conn, "UPDATE tblOTScannedBy SET AssetId = @AssetId, LastScan = NOW() WHERE MainModuleId = @MainModuleId", p()) == 0)
                db.ExecuteNonQuery(conn, "INSERT INTO tblOTScannedBy (MainModuleId, AssetId, LastScan) VALUES (@MainModuleId, @AssetId, NOW())", p());
        }
        Logger.LogSection(LogSection.NetworkSync, LogLevel.Info, $"{assets.Count} OT asset(s) of hub {link.HubName} ({link.HubId}) saved.");
    }

    private static int SaveAsset(DB db, IDbConnection conn, OtAsset asset)
    {
        var mac = DeviceScanHelpers.NormalizeMac(asset.Mac) is { Length: > 0 } m ? m : null;
        var name = string.IsNullOrWhiteSpace(asset.Name) ? asset.IPAddress ?? mac ?? asset.Id.ToString() : asset.Name;
        IDbDataParameter[] values =
        [
            db.NewDBParameter("@AssetUnique", name), db.NewDBParameter("@AssetName", name), db.NewDBParameter("@Assettype", OtAssetType),
            db.NewDBParameter("@Mac", mac), db.NewDBParameter("@IPAddress", asset.IPAddress), db.NewDBParameter("@Scanserver", ServiceStart.ScanConfig.ThisServer),
            db.NewDBParameter("@IPnumeric", (object)PrineMex.Utilities.IpAddresses.IpTools.IPtoIPnumeric(asset.IPAddress) ?? DBNull.Value),
            db.NewDBParameter("@Serialnumber", asset.SerialNumber), db.NewDBParameter("@GivenName", string.IsNullOrWhiteSpace(asset.Name) ? null : asset.Name),
        ];
        var found = db.ExecuteScalar(conn, "SELECT s.AssetId FROM tblOTScannedBy s JOIN tblAssets a ON a.AssetID = s.AssetId WHERE s.MainModuleId = @MainModuleId",
                        db.NewDBParameter("@MainModuleId", asset.Id.ToString()))
                    ?? (mac == null ? null : db.ExecuteScalar(conn, "SELECT AssetID FROM tblAssets WHERE Mac = @Mac ORDER BY AssetID", db.NewDBParameter("@Mac", mac)));
        var assetId = found == null || found == DBNull.Value ? 0 : Convert.ToInt32(found);
        if (assetId == 0)
        {
            db.ExecuteInsert(conn, "INSERT INTO tblAssets (AssetUnique, AssetName, Assettype, Mac, IPAddress, IPnumeric, Scanserver, Firstseen, Lastseen, Lasttried, OTLastScan) " +
                "VALUES (@AssetUnique, @AssetName, @Assettype, @Mac, @IPAddress, @IPnumeric, @Scanserver, NOW(), NOW(), NOW(), NOW())", ref assetId, values);
            db.ExecuteNonQuery(conn, "INSERT INTO tblAssetCustom (AssetID, Serialnumber, State) VALUES (@AssetID, @Serialnumber, 1)", [.. values, db.NewDBParameter("@AssetID", assetId)]);
            return assetId;
        }
        db.ExecuteNonQuery(conn, "UPDATE tblAssets SET AssetName = CASE WHEN Assetnamelock = 1 OR @GivenName IS NULL THEN AssetName ELSE @GivenName END, Mac = COALESCE(@Mac, Mac), " +
            "IPAddress = COALESCE(@IPAddress, IPAddress), IPnumeric = COALESCE(@IPnumeric, IPnumeric), Scanserver = @Scanserver, Lastseen = NOW(), Lasttried = NOW(), OTLastScan = NOW() " +
            "WHERE AssetID = @AssetID", [.. values, db.NewDBParameter("@AssetID", assetId)]);
        db.ExecuteNonQuery(conn, "UPDATE tblAssetCustom SET Serialnumber = CASE WHEN SerialnumberLock = 1 THEN Serialnumber ELSE COALESCE(@Serialnumber, Serialnumber) END " +
            "WHERE AssetID = @AssetID", [.. values, db.NewDBParameter("@AssetID", assetId)]);
        return assetId;
    }

    /// <summary>The bus configurations of a main module or a module (in the order sent), each with its modules in their slots, nested.</summary>
    private static void SaveBusConfigs(DB db, IDbConnection conn, int assetId, List<OtBusConfig> busConfigs, string ownerColumn, Guid ownerId)
    {
        foreach (var (bus, index) in (busConfigs ?? []).Select((b, i) => (b, i)))
        {
            db.ExecuteNonQuery(conn, $"INSERT INTO tblOTBusConfig (Id, {ownerColumn}, `Index`) VALUES (@Id, @OwnerId, @Index)",
                db.NewDBParameter("@Id", bus.Id.ToString()), db.NewDBParameter("@OwnerId", ownerId.ToString()), db.NewDBParameter("@Index", index));
            foreach (var (module, position) in (bus.Modules ?? []).Select((m, i) => (m, i)))
            {
                db.ExecuteNonQuery(conn, "INSERT INTO tblOTModule (Id, AssetId, BusConfigId, PositionInBusConfig, Name, SerialNumber, Mac) " +
                    "VALUES (@Id, @AssetId, @BusConfigId, @Position, @Name, @SerialNumber, @Mac)", db.NewDBParameter("@Id", module.Id.ToString()),
                    db.NewDBParameter("@AssetId", assetId), db.NewDBParameter("@BusConfigId", bus.Id.ToString()), db.NewDBParameter("@Position", position),
                    db.NewDBParameter("@Name", module.Name), db.NewDBParameter("@SerialNumber", module.SerialNumber), db.NewDBParameter("@Mac", module.Mac));
                foreach (var info in module.ExtendedInformation ?? [])
                    db.ExecuteNonQuery(conn, "INSERT INTO tblOTModuleExtendedInformation (ModuleId, `Key`, `Value`) VALUES (@ModuleId, @Key, @Value)",
                        db.NewDBParameter("@ModuleId", module.Id.ToString()), db.NewDBParameter("@Key", info.Key), db.NewDBParameter("@Value", info.Value));
                SaveBusConfigs(db, conn, assetId, module.BusConfigs, "ModuleId", module.Id);
            }
        }
    }
}
