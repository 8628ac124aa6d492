using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Miletra.EF.Toolkit;
using PrineMex.BL.MacAddress;
using PrineMex.Domain.Scanning;
using PrineMex.Logging;
using PrineMex.Utilities.Strings;
using SnmpSharpNet;

namespace PrineMex.BL.Aix;

/// <summary>The SNMP scan's custom OID pass: the OIDs the web console's custom OID scanning targets (tsysOidTargets with their
/// mappings tsysOidKeys) ask of an asset, read from the device and kept per asset and mapping in tblOIDData.</summary>
public partial class OidManager : PrineMex.BL.SNMP.IOidManager
{
    // the enabled targets that apply to the asset: the asset itself (1), its type (2), an asset or dynamic group it is in (3, 4) or
    // one of this server's IP ranges holding its address (5); a target's Manufacturer/Model, when set, must be the device's
    private const string TargetKeysSql = "SELECT k.OIDKeyID, k.OIDKey, t.TargetID, t.DeleteOnRescan FROM tsysOidTargets t " +
        "JOIN tsysOidKeys k ON k.TargetID = t.TargetID WHERE t.Enabled = 1 " +
        "AND (t.Manufacturer = '' OR t.Manufacturer = @Manufacturer) AND (t.Model = '' OR t.Model = @Model) AND (" +
        "(t.TargetTypeID = 1 AND t.Target = @AssetID) OR (t.TargetTypeID = 2 AND t.Target = @AssetType) " +
        "OR (t.TargetTypeID IN (3, 4) AND EXISTS (SELECT 1 FROM tblAssetGroupLink l WHERE l.AssetID = @AssetID AND CAST(l.AssetGroupID AS CHAR) = t.Target)) " +
        "OR (t.TargetTypeID = 5 AND EXISTS (SELECT 1 FROM tsysIPScanRanges r WHERE CAST(r.IprangeID AS CHAR) = t.Target AND r.Servername = @Server " +
        "AND INET_ATON(@IpAddress) BETWEEN INET_ATON(r.Ipstart) AND INET_ATON(r.Ipend)))) ORDER BY k.OIDKeyID";

    /// <summary>Reads the OIDs of the targets that apply to the asset in one request and saves what the device holds.
    /// Error when no target applies, Retry when the device does not answer with this credential (nothing is changed),
    /// Success once the answer is saved: a target with DeleteOnRescan loses the asset's values read before, the others
    /// keep a value the device no longer gives.</summary>
    public CustomSnmpByOidResponse Process(object assetIdNumeric, object snmpAssetType, object snmpManufacturer, object snmpModel, int arg4,
        SnmpProvider snmp, object ipAddress, string thisServer, IDbContext context)
    {
        var (db, conn) = AssetMacAddressManager.Open(context);
        var keys = db.ExecuteDataset(conn, TargetKeysSql, db.NewDBParameter("@AssetID", Convert.ToString(assetIdNumeric)),
            db.NewDBParameter("@AssetType", Convert.ToString(Convert.ToInt32(snmpAssetType))), db.NewDBParameter("@Manufacturer", snmpManufacturer ?? ""),
            db.NewDBParameter("@Model", snmpModel ?? ""), db.NewDBParameter("@Server", thisServer ?? ""), db.NewDBParameter("@IpAddress", ipAddress ?? ""))
            .Rows.Cast<DataRow>().ToList();
        if (keys.Count == 0)
        {
            Logger.LogSection(LogSection.Snmp, LogLevel.Debug, $"No custom OID targets for asset {assetIdNumeric}");
            return CustomSnmpByOidResponse.Error;
        }

        var oids = new Dictionary<int, Oid>();
        var pdu = new Pdu { Type = PduType.Get };
        foreach (var key in keys)
        {
            try
            {
                var oid = new Oid(Convert.ToString(key["OIDKey"]));
                oids[Convert.ToInt32(key["OIDKeyID"])] = oid;
                if (!pdu.VbList.Any(vb => vb.Oid.Equals(oid))) pdu.VbList.Add(oid);
            }
            catch (Exception ex) when (ex is FormatException or OverflowException)
            {
                Logger.LogSection(LogSection.Snmp, LogLevel.Debug, $"Custom OID {key["OIDKey"]} of target {key["TargetID"]} is no OID, skipped");
            }
        }

        var response = pdu.VbList.Count > 0 ? snmp.Get(pdu) : null;
        if (response == null)
        {
            Logger.LogSection(LogSection.Snmp, LogLevel.Debug, $"No answer to the custom OIDs of asset {assetIdNumeric} from {ipAddress}");
            return CustomSnmpByOidResponse.Retry;
        }

        foreach (var targetId in keys.Where(k => Convert.ToBoolean(k["DeleteOnRescan"])).Select(k => k["TargetID"]).Distinct())
            db.ExecuteNonQuery(conn, "DELETE FROM tblOIDData WHERE AssetID = @AssetID AND OIDKeyID IN (SELECT OIDKeyID FROM tsysOidKeys WHERE TargetID = @TargetID)",
                db.NewDBParameter("@AssetID", assetIdNumeric), db.NewDBParameter("@TargetID", targetId));
        foreach (var (keyId, oid) in oids)
        {
            var value = response.TryGetValue(oid, out var asn) && asn is not (null or NoSuchObject or NoSuchInstance or EndOfMibView) ? asn.GetSnmpString() : null;
            if (value == null) continue;
            db.ExecuteNonQuery(conn, "INSERT INTO tblOIDData (AssetID, OIDKeyID, Data, LastChanged) VALUES (@AssetID, @OIDKeyID, @Data, NOW()) " +
                                     "ON DUPLICATE KEY UPDATE Data = @Data, LastChanged = NOW()",
                db.NewDBParameter("@AssetID", assetIdNumeric), db.NewDBParameter("@OIDKeyID", keyId), db.NewDBParameter("@Data", value));
        }

        return CustomSnmpByOidResponse.Success;
    }
}
