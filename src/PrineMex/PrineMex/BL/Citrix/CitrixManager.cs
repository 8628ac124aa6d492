// [SVC-4] The Xen Management API scan's save (CitrixScanning): a XenServer pool stands as an asset of its own (type 71, the type
// the IP scan's exclusion check names "Citrix Pool") with its row in tblCitrixPool; its hosts are kept in tblCitrixHost (under the
// asset the IP scan made for the host, found by MAC or IP), its virtual machines in tblCitrixGuest, each with an asset of type 72
// (left out while that type is excluded). Hosts and guests point at the pool's asset (tblAssets.XenPoolAssetId).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Miletra.EF.Toolkit;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Lan;
using PrineMex.Logging;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.BL.Citrix;

public partial class CitrixManager : PrineMex.IBL.Citrix.ICitrixManager
{
    internal const int PoolAssetType = 71;
    internal const int GuestAssetType = 72;

    private static IDbConnection Connection(IDbContext dbContext) => PrineMex.BL.Aix.EsxiManager.Connection(dbContext);

    /// <summary>The pool the asset was last seen in as one of its hosts (by asset, else by the host's MAC or IP), with its hosts.</summary>
    public CitrixPool GetOldPool(object assetID, object mac, object ipAddress, IDbContext dbContext)
    {
        var db = DB.Instance;
        var conn = Connection(dbContext);
        var poolId = int.TryParse(Convert.ToString(assetID), out var assetId) && assetId > 0
            ? Convert.ToInt32(db.ExecuteScalar(conn, "SELECT PoolId FROM tblCitrixHost WHERE AssetId = @AssetId", db.NewDBParameter("@AssetId", assetId)))
            : 0;
        if (poolId == 0)
        {
            poolId = Convert.ToInt32(db.ExecuteScalar(conn, "SELECT h.PoolId FROM tblCitrixHost h JOIN tblAssets a ON a.AssetID = h.AssetId WHERE (a.Mac = @Mac AND a.Mac <> '') OR a.IPAddress = @IPAddress",
                db.NewDBParameter("@Mac", Convert.ToString(mac) ?? string.Empty), db.NewDBParameter("@IPAddress", Convert.ToString(ipAddress) ?? string.Empty)));
        }
        if (poolId == 0) return null;

        var pool = db.ExecuteDataset(conn, "SELECT PoolId, AssetId, Uuid, Name, Description FROM tblCitrixPool WHERE PoolId = @PoolId", db.NewDBParameter("@PoolId", poolId)).Rows.Cast<DataRow>().FirstOrDefault();
        if (pool == null) return null;
        var hosts = db.ExecuteDataset(conn, "SELECT h.HostId, h.AssetId, h.Uuid, h.Name, h.Hostname, h.Address, h.IsMaster, a.IPAddress, a.Mac FROM tblCitrixHost h LEFT JOIN tblAssets a ON a.AssetID = h.AssetId WHERE h.PoolId = @PoolId",
            db.NewDBParameter("@PoolId", poolId)).Rows.Cast<DataRow>().Select(r => new CitrixHost
            {
                HostId = Convert.ToInt32(r["HostId"]),
                AssetId = Convert.ToInt32(r["AssetId"]),
                Uuid = r["Uuid"] as string,
                Name = r["Name"] as string,
                Hostname = r["Hostname"] as string,
                Address = r["Address"] as string,
                IsMaster = r["IsMaster"] != DBNull.Value && Convert.ToBoolean(r["IsMaster"]),
                // the host's management interface: the address the pool reported, the MAC of its asset
                PhysicalInterfaces = [new CitrixPhysicalInterface { Ip = r["Address"] as string ?? r["IPAddress"] as string, Mac = r["Mac"] as string }],
            }).ToList();
        return new CitrixPool { PoolId = poolId, AssetId = Convert.ToInt32(pool["AssetId"]), Uuid = pool["Uuid"] as string, Name = pool["Name"] as string, Description = pool["Description"] as string, Hosts = hosts };
    }

    /// <summary>Saves the scanned pool over the one stored before (the old pool, else the one of the same uuid).</summary>
    public void SavePool(CitrixPool citrixPool, CitrixPool item2, string ipOfMaster, object thisServer, object serviceVersion, object tsysIPLocations, bool hasAssetTypeExcludeCity72, IDbContext dbContext)
    {
        var db = DB.Instance;
        var conn = Connection(dbContext);
        var scanned = item2;
        var poolId = citrixPool?.PoolId ?? 0;
        if (poolId == 0 && !string.IsNullOrEmpty(scanned.Uuid))
        {
            poolId = Convert.ToInt32(db.ExecuteScalar(conn, "SELECT PoolId FROM tblCitrixPool WHERE Uuid = @Uuid", db.NewDBParameter("@Uuid", scanned.Uuid)));
        }
        var poolAssetId = poolId == 0 ? 0 : Convert.ToInt32(db.ExecuteScalar(conn, "SELECT AssetId FROM tblCitrixPool WHERE PoolId = @PoolId", db.NewDBParameter("@PoolId", poolId)));
        var master = scanned.Hosts.FirstOrDefault(h => h.IsMaster);
        poolAssetId = SaveAsset(conn, poolAssetId, "XenPool-" + scanned.Uuid, scanned.Name, PoolAssetType, ipOfMaster, master?.PhysicalInterfaces.FirstOrDefault(i => i.Ip == ipOfMaster)?.Mac as string, null, thisServer, serviceVersion);
        IDbDataParameter[] pool = [db.NewDBParameter("@AssetId", poolAssetId), db.NewDBParameter("@Uuid", scanned.Uuid), db.NewDBParameter("@Name", scanned.Name), db.NewDBParameter("@Description", scanned.Description)];
        if (poolId == 0)
        {
            db.ExecuteInsert(conn, "INSERT INTO tblCitrixPool (AssetId, Uuid, Name, Description, Lastchanged, Lasttried) VALUES (@AssetId, @Uuid, @Name, @Description, GETDATE(), GETDATE())", ref poolId, pool);
        }
        else
        {
            db.ExecuteNonQuery(conn, "UPDATE tblCitrixPool SET AssetId = @AssetId, Uuid = @Uuid, Name = @Name, Description = @Description, Lastchanged = GETDATE(), Lasttried = GETDATE() WHERE PoolId = @PoolId",
                [.. pool, db.NewDBParameter("@PoolId", poolId)]);
        }

        var hostIds = new Dictionary<string, int>();
        foreach (var host in scanned.Hosts)
        {
            hostIds[host.Uuid ?? string.Empty] = SaveHost(conn, poolId, poolAssetId, host);
        }
        db.ExecuteNonQuery(conn, $"DELETE FROM tblCitrixHost WHERE PoolId = @PoolId AND HostId NOT IN ({string.Join(", ", hostIds.Values.Append(0))})", db.NewDBParameter("@PoolId", poolId));

        var seen = new List<int>();
        if (hasAssetTypeExcludeCity72)
        {
            Logger.LogSection(LogSection.Exclusions, LogLevel.Info, $"Xen Management API: the virtual machines of pool {scanned.Name} are not saved: their asset type is excluded");
        }
        else
        {
            foreach (var guest in scanned.Guests)
            {
                seen.Add(SaveGuest(conn, poolId, poolAssetId, guest, guest.HostUuid != null && hostIds.TryGetValue(guest.HostUuid, out var hostId) ? hostId : null, thisServer, serviceVersion));
            }
        }
        // machines the pool no longer holds lose their row; their assets stay as people may have added to them
        db.ExecuteNonQuery(conn, $"DELETE FROM tblCitrixGuest WHERE PoolId = @PoolId AND GuestId NOT IN ({string.Join(", ", seen.Append(0))})", db.NewDBParameter("@PoolId", poolId));
        Logger.LogSection(LogSection.CitrixScanning, LogLevel.Debug, $"Xen Management API: saved pool {scanned.Name} ({scanned.Hosts.Count()} hosts, {seen.Count} virtual machines)");
    }

    private static int SaveHost(IDbConnection conn, int poolId, int poolAssetId, CitrixHost host)
    {
        var db = DB.Instance;
        var id = Convert.ToInt32(db.ExecuteScalar(conn, "SELECT HostId FROM tblCitrixHost WHERE PoolId = @PoolId AND Uuid = @Uuid", db.NewDBParameter("@PoolId", poolId), db.NewDBParameter("@Uuid", host.Uuid)));
        // the host's own asset, as the IP scan found it: by one of its interfaces' MACs, else by its address
        var macs = host.PhysicalInterfaces.Select(i => i.Mac as string).Where(m => !string.IsNullOrEmpty(m)).ToList();
        var assetId = Convert.ToInt32(db.ExecuteScalar(conn,
            $"SELECT AssetID FROM tblAssets WHERE Assettype NOT IN ({PoolAssetType}, {GuestAssetType}) AND (Mac IN ({string.Join(", ", macs.Select((_, i) => "@Mac" + i).Append("''"))}) OR IPAddress = @Address) ORDER BY AssetID",
            [.. macs.Select((m, i) => db.NewDBParameter("@Mac" + i, m)), db.NewDBParameter("@Address", host.Address ?? string.Empty)]));
        IDbDataParameter[] values =
        [
            db.NewDBParameter("@PoolId", poolId), db.NewDBParameter("@AssetId", assetId), db.NewDBParameter("@Uuid", host.Uuid), db.NewDBParameter("@Name", host.Name),
            db.NewDBParameter("@Hostname", host.Hostname), db.NewDBParameter("@Address", host.Address), db.NewDBParameter("@IsMaster", host.IsMaster),
        ];
        if (id == 0)
        {
            db.ExecuteInsert(conn, "INSERT INTO tblCitrixHost (PoolId, AssetId, Uuid, Name, Hostname, Address, IsMaster, Lastchanged) VALUES (@PoolId, @AssetId, @Uuid, @Name, @Hostname, @Address, @IsMaster, GETDATE())", ref id, values);
        }
        else
        {
            db.ExecuteNonQuery(conn, "UPDATE tblCitrixHost SET AssetId = @AssetId, Name = @Name, Hostname = @Hostname, Address = @Address, IsMaster = @IsMaster, Lastchanged = GETDATE() WHERE HostId = @HostId",
                [.. values, db.NewDBParameter("@HostId", id)]);
        }
        if (assetId != 0)
        {
            db.ExecuteNonQuery(conn, "UPDATE tblAssets SET XenPoolAssetId = @Pool WHERE AssetID = @AssetID", db.NewDBParameter("@Pool", poolAssetId), db.NewDBParameter("@AssetID", assetId));
        }
        return id;
    }

    private static int SaveGuest(IDbConnection conn, int poolId, int poolAssetId, CitrixGuest guest, int? hostId, object thisServer, object serviceVersion)
    {
        var db = DB.Instance;
        var row = db.ExecuteDataset(conn, "SELECT GuestId, AssetId FROM tblCitrixGuest WHERE PoolId = @PoolId AND Uuid = @Uuid", db.NewDBParameter("@PoolId", poolId), db.NewDBParameter("@Uuid", guest.Uuid)).Rows.Cast<DataRow>().FirstOrDefault();
        var id = row == null ? 0 : Convert.ToInt32(row["GuestId"]);
        var assetId = SaveAsset(conn, row == null ? 0 : Convert.ToInt32(row["AssetId"]), "XenVM-" + guest.Uuid, guest.NameLabel, GuestAssetType, null, guest.MacAddresses.FirstOrDefault(), poolAssetId, thisServer, serviceVersion);
        IDbDataParameter[] values =
        [
            db.NewDBParameter("@AssetId", assetId), db.NewDBParameter("@PoolId", poolId), db.NewDBParameter("@HostId", hostId), db.NewDBParameter("@Uuid", guest.Uuid),
            db.NewDBParameter("@NameLabel", guest.NameLabel), db.NewDBParameter("@NameDescription", guest.NameDescription), db.NewDBParameter("@PowerState", guest.PowerState),
            db.NewDBParameter("@OsName", guest.OsName), db.NewDBParameter("@VcpusMax", guest.VcpusMax), db.NewDBParameter("@MemoryStaticMax", guest.MemoryStaticMax),
        ];
        if (id == 0)
        {
            db.ExecuteInsert(conn, "INSERT INTO tblCitrixGuest (AssetId, PoolId, HostId, Uuid, NameLabel, NameDescription, PowerState, OsName, VcpusMax, MemoryStaticMax) " +
                "VALUES (@AssetId, @PoolId, @HostId, @Uuid, @NameLabel, @NameDescription, @PowerState, @OsName, @VcpusMax, @MemoryStaticMax)", ref id, values);
        }
        else
        {
            db.ExecuteNonQuery(conn, "UPDATE tblCitrixGuest SET AssetId = @AssetId, HostId = @HostId, NameLabel = @NameLabel, NameDescription = @NameDescription, PowerState = @PowerState, " +
                "OsName = @OsName, VcpusMax = @VcpusMax, MemoryStaticMax = @MemoryStaticMax WHERE GuestId = @GuestId", [.. values, db.NewDBParameter("@GuestId", id)]);
        }
        return id;
    }

    /// <summary>The asset of a pool or of a virtual machine: made on first sight, seen again on each scan.</summary>
    private static int SaveAsset(IDbConnection conn, int assetId, string assetUnique, string name, int assetType, string ipAddress, string mac, int? poolAssetId, object thisServer, object serviceVersion)
    {
        var db = DB.Instance;
        IDbDataParameter[] values =
        [
            db.NewDBParameter("@AssetUnique", assetUnique), db.NewDBParameter("@AssetName", name ?? assetUnique), db.NewDBParameter("@Assettype", assetType),
            db.NewDBParameter("@IPAddress", ipAddress), db.NewDBParameter("@Mac", mac), db.NewDBParameter("@XenPoolAssetId", poolAssetId),
            db.NewDBParameter("@Scanserver", Convert.ToString(thisServer)), db.NewDBParameter("@ServiceVersion", Convert.ToString(serviceVersion)),
            db.NewDBParameter("@ScannedBy", (int)PrineMex.Domain.Enums.ScannedBy.Citrix),
        ];
        if (assetId == 0)
        {
            db.ExecuteInsert(conn, "INSERT INTO tblAssets (AssetUnique, AssetName, Assettype, IPAddress, Mac, XenPoolAssetId, Scanserver, ServiceVersion, ScannedBy, Firstseen, Lastseen, Lasttried) " +
                "VALUES (@AssetUnique, @AssetName, @Assettype, @IPAddress, @Mac, @XenPoolAssetId, @Scanserver, @ServiceVersion, @ScannedBy, GETDATE(), GETDATE(), GETDATE())", ref assetId, values);
            db.ExecuteNonQuery(conn, "INSERT INTO tblAssetCustom (AssetID) VALUES (@AssetID)", db.NewDBParameter("@AssetID", assetId));
        }
        else
        {
            // a name or type people locked stays as they set it
            db.ExecuteNonQuery(conn, "UPDATE tblAssets SET AssetName = CASE WHEN Assetnamelock = 1 THEN AssetName ELSE @AssetName END, " +
                "IPAddress = COALESCE(@IPAddress, IPAddress), Mac = COALESCE(@Mac, Mac), XenPoolAssetId = COALESCE(@XenPoolAssetId, XenPoolAssetId), Scanserver = @Scanserver, " +
                "ServiceVersion = @ServiceVersion, Lastseen = GETDATE(), Lasttried = GETDATE() WHERE AssetID = @AssetID", [.. values, db.NewDBParameter("@AssetID", assetId)]);
        }
        return assetId;
    }

    /// <summary>No credential let the scan in and no pool is known for the asset: the asset keeps an error naming the credentials tried.</summary>
    public void CannotCreatePool(int arg0, IDbContext dbContext, List<string> triedCredentials)
    {
        Logger.LogSection(LogSection.CitrixScanning, LogLevel.Debug, $"Xen Management API: no pool could be read for asset {arg0}");
        SetCredentialError(Connection(dbContext), arg0, triedCredentials);
    }

    /// <summary>A host that answers it is not the pool master, of no pool known here: the pool is read through its master.</summary>
    public void NoMaster(int arg0, IDbContext dbContext) =>
        Logger.LogSection(LogSection.CitrixScanning, LogLevel.Info, $"Xen Management API: asset {arg0} is a pool member, not its master; the pool is scanned through the master");

    /// <summary>The host refused the scan for now: the asset keeps an error saying its pool was not read this time.</summary>
    public void IncompleteScan(object assetIdNumeric, IDbContext dbContext)
    {
        var id = Convert.ToInt32(assetIdNumeric);
        if (id == 0) return;
        var db = DB.Instance;
        db.ExecuteNonQuery(Connection(dbContext), "INSERT INTO tblerrors (AssetID, CFGname, Errortext, ErrorType) VALUES (@AssetID, 'Xen Management API', @Errortext, @ErrorType)",
            db.NewDBParameter("@AssetID", id), db.NewDBParameter("@Errortext", "Incomplete Xen Management API scan: the host refused further logins for now"),
            db.NewDBParameter("@ErrorType", (int)AssetErrorType.GeneralScanError));
    }

    public void RefreshPoolLastTried(CitrixPool citrixPool, IDbContext dbContext)
    {
        if (citrixPool == null) return;
        var db = DB.Instance;
        db.ExecuteNonQuery(Connection(dbContext), "UPDATE tblCitrixPool SET Lasttried = GETDATE() WHERE PoolId = @PoolId", db.NewDBParameter("@PoolId", citrixPool.PoolId));
    }

    /// <summary>The known pool could not be read this time: it keeps its data, its try is recorded, and its asset names the credentials tried.</summary>
    public void SetPoolLastTried(CitrixPool citrixPool, IDbContext dbContext, List<string> triedCredentials)
    {
        RefreshPoolLastTried(citrixPool, dbContext);
        SetCredentialError(Connection(dbContext), citrixPool.AssetId, triedCredentials);
    }

    /// <summary>Records a try on the pools whose asset has this address.</summary>
    public void SetPoolLastTried(string ipAddress, IDbContext dbContext)
    {
        var db = DB.Instance;
        db.ExecuteNonQuery(Connection(dbContext), "UPDATE tblCitrixPool SET Lasttried = GETDATE() WHERE AssetId IN (SELECT AssetID FROM tblAssets WHERE IPAddress = @IPAddress)",
            db.NewDBParameter("@IPAddress", ipAddress));
    }

    private static void SetCredentialError(IDbConnection conn, int assetId, List<string> triedCredentials)
    {
        if (assetId == 0 || triedCredentials == null || triedCredentials.Count == 0) return;
        var db = DB.Instance;
        db.ExecuteNonQuery(conn, "DELETE FROM tblerrors WHERE AssetID = @AssetID AND CFGname = 'Xen Management API' AND ErrorType = @ErrorType",
            db.NewDBParameter("@AssetID", assetId), db.NewDBParameter("@ErrorType", (int)AssetErrorType.BadCredential));
        db.ExecuteNonQuery(conn, "INSERT INTO tblerrors (AssetID, CFGname, Errortext, ErrorType) VALUES (@AssetID, 'Xen Management API', @Errortext, @ErrorType)",
            db.NewDBParameter("@AssetID", assetId), db.NewDBParameter("@Errortext", "Could not scan XenServer with credentials " + string.Join(", ", triedCredentials)),
            db.NewDBParameter("@ErrorType", (int)AssetErrorType.BadCredential));
    }
}
