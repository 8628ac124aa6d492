// tblAssetMacAddress: the MAC addresses of an asset, each with the scan types whose last scan found it (FoundByLastScanTypeBitmask)
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Miletra.EF.Toolkit;
using PrineMex.DL.Infrastructure;

namespace PrineMex.BL.MacAddress;

public partial class AssetMacAddressManager
{
    /// <summary>Sets (found) or clears the scan type's bit on every stored row of these MAC addresses, whichever asset holds them.</summary>
    public void MarkLastSeenByScanType(object arg0, object scannedBy, bool arg2, IDbContext dbContext) => MarkLastSeen(arg0, scannedBy, arg2, dbContext);

    internal static void MarkLastSeen(object macAddresses, object scannedBy, bool found, IDbContext dbContext)
    {
        var macs = ((IEnumerable<string>)macAddresses ?? []).Where(mac => !string.IsNullOrWhiteSpace(mac)).Distinct().ToList();
        if (macs.Count == 0)
            return;
        var (db, conn) = Open(dbContext);
        var parameters = macs.Select((mac, i) => db.NewDBParameter("@Mac" + i, mac)).ToList();
        parameters.Add(db.NewDBParameter("@Bit", (int)(PrineMex.Domain.Enums.ScannedBy)scannedBy));
        db.ExecuteNonQuery(conn, "UPDATE tblAssetMacAddress SET FoundByLastScanTypeBitmask = " + (found ? "FoundByLastScanTypeBitmask | @Bit" : "FoundByLastScanTypeBitmask & ~@Bit")
            + " WHERE Mac IN (" + string.Join(", ", macs.Select((_, i) => "@Mac" + i)) + ")", parameters.ToArray());
    }

    /// <summary>Removes all stored MAC addresses of the asset.</summary>
    public void RemoveMacAddressesForAssetId(object assetIdNumeric, IDbContext dbContext)
    {
        var (db, conn) = Open(dbContext);
        db.ExecuteNonQuery(conn, "DELETE FROM tblAssetMacAddress WHERE AssetID = @AssetID", db.NewDBParameter("@AssetID", assetIdNumeric));
    }

    /// <summary>The assets that hold this MAC address.</summary>
    public dynamic GetAllAssetIdsByMacAddress(object hypervGuestNicAddress, IDbContext dbContext)
    {
        var (db, conn) = Open(dbContext);
        using var rows = db.ExecuteDataset(conn, "SELECT AssetID FROM tblAssetMacAddress WHERE Mac = @Mac ORDER BY AssetID", db.NewDBParameter("@Mac", hypervGuestNicAddress));
        return rows.Rows.Cast<DataRow>().Select(row => System.Convert.ToInt32(row["AssetID"])).ToList();
    }

    /// <summary>Stores a MAC address of an asset, found by the scan type given.</summary>
    public void CreateMacAddress(object assetMacAddress, object hyperV, IDbContext dbContext)
    {
        var mac = (PrineMex.Domain.AssetMacAddress)assetMacAddress;
        var (db, conn) = Open(dbContext);
        db.ExecuteNonQuery(conn, "INSERT INTO tblAssetMacAddress (AssetID, Mac, FoundByLastScanTypeBitmask) VALUES (@AssetID, @Mac, @Bit)",
            db.NewDBParameter("@AssetID", (object)mac.AssetID), db.NewDBParameter("@Mac", (object)mac.Mac), db.NewDBParameter("@Bit", (int)(PrineMex.Domain.Enums.ScannedBy)hyperV));
    }

    internal static (DB, IDbConnection) Open(IDbContext context)
    {
        var conn = ((DbContext)context).Database.GetDbConnection();
        DB.Instance.OpenConn(conn);
        return (DB.Instance, conn);
    }
}

public partial class WindowsPrimaryMacAddressSelector
{
    /// <summary>The MAC of the asset's Windows network adapter (tblNetwork, from its computer scan) that holds the IP address; null when none does.</summary>
    public string GetPrimaryMacAddress(IDbContext dbContext, object assetIdNumeric, object ipAddress)
    {
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        using var adapters = db.ExecuteDataset(conn, "SELECT MACaddress, IPAddress FROM tblNetwork WHERE AssetID = @AssetID AND MACaddress IS NOT NULL AND MACaddress <> '' ORDER BY [Index]",
            db.NewDBParameter("@AssetID", assetIdNumeric));
        return adapters.Rows.Cast<DataRow>().FirstOrDefault(row => (row["IPAddress"] as string ?? "").Split(',', ' ', ';').Contains(ipAddress?.ToString()))?["MACaddress"] as string;
    }
}
