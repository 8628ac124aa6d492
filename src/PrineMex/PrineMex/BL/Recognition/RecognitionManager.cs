// Device recognition, local side: the fingerprint of each device (tblDeviceFingerPrint, one per MAC address, with the asset it
// belongs to), the data the scans capture per protocol for it (tblDeviceFingerPrintData), and the recognitions of devices by
// MAC address (tblDeviceRecognition) the scans apply to their assets.
using System;
using System.Data;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Miletra.EF.Toolkit;
using PrineMex.DL.Infrastructure;

namespace PrineMex.IDL.Recognition
{
    public partial class DeviceRecognition : PrineMex.Domain.Mac.IRecognitionData
    {
        public string MacAddress { get; set; }
        public string Brand { get; set; }
        public string Model { get; set; }
        public string OsBuild { get; set; }
        public int? OsId { get; set; }
        public string OsName { get; set; }
        public string OsVersion { get; set; }
        public string Serial { get; set; }
        public PrineMex.Utilities.BaseClasses.AssetTypes Type { get; set; }
    }
}

namespace PrineMex.BL.Recognition
{
    public partial class RecognitionManager
    {
        /// <summary>Adds the device's fingerprint (by its MAC address, else its first MAC row's) unless one exists; a device without a MAC address has none.</summary>
        public void AddAssetAsFingerPrintIfNotExists(PrineMex.Domain.Asset fp) => AddFingerPrint(fp, null);

        /// <summary>The upgrade's recognition prefill: each asset's fingerprint, on the prefill's context, as a single asset's.</summary>
        public void AddAssetsAsFingerPrintWithoutSave(System.Collections.Generic.IList<PrineMex.Domain.Asset> entities, IDbContext context)
        {
            foreach (var fp in entities)
                AddFingerPrint(fp, context);
        }

        /// <summary>The upgrade's recognition prefill: the fingerprint of each device the asset radar saw (no asset yet: by its MAC address,
        /// with its IPv4 address, else its IPv6 one, and when it was last seen), on the prefill's context.</summary>
        public void AddAssetRadarDevicesAsFingerPrintWithoutSave(System.Collections.Generic.IList<PrineMex.IDL.Recognition.AssetRadarDevice> entities, IDbContext context)
        {
            foreach (var device in entities)
                AddFingerPrint(device.MacAddress, null, null, null, null, string.IsNullOrWhiteSpace(device.Ipv4Address) ? device.Ipv6Address : device.Ipv4Address, device.LastSeen, context);
        }

        private static void AddFingerPrint(PrineMex.Domain.Asset fp, IDbContext context) =>
            AddFingerPrint(string.IsNullOrWhiteSpace(fp.Mac) ? (string)fp.AssetMacAddresses?.FirstOrDefault()?.Mac : fp.Mac, fp.Id, fp.AssetName, fp.Domain, fp.FQDN as string, fp.IPAddress, fp.Lastseen, context);

        private static void AddFingerPrint(string mac, int? assetId, string assetName, string domain, string fqdn, string ipAddress, DateTime? lastseen, IDbContext context)
        {
            if (string.IsNullOrWhiteSpace(mac))
                return;
            Run(context, (db, conn) => db.ExecuteNonQuery(conn,
                "INSERT IGNORE INTO tblDeviceFingerPrint (MacAddress, AssetId, AssetName, Domain, FQDN, IPAddress, Lastseen) VALUES (@Mac, @AssetId, @AssetName, @Domain, @FQDN, @IPAddress, @Lastseen)",
                db.NewDBParameter("@Mac", mac), db.NewDBParameter("@AssetId", (object)assetId ?? DBNull.Value), db.NewDBParameter("@AssetName", (object)assetName ?? DBNull.Value),
                db.NewDBParameter("@Domain", (object)domain ?? DBNull.Value), db.NewDBParameter("@FQDN", (object)fqdn ?? DBNull.Value),
                db.NewDBParameter("@IPAddress", (object)ipAddress ?? DBNull.Value), db.NewDBParameter("@Lastseen", (object)lastseen ?? DBNull.Value)));
        }

        /// <summary>The recognition of the asset's device (by the asset's MAC address), or null.</summary>
        public PrineMex.Domain.Mac.IRecognitionData GetRecognizedAsset(int assetId) =>
            Run(null, (db, conn) => Recognitions(db, conn, "SELECT r.* FROM tblDeviceRecognition r JOIN tblAssets a ON a.Mac = r.MacAddress WHERE a.AssetID = @Key ORDER BY r.Id DESC", assetId));

        /// <summary>The recognition of the device with this MAC address, or null.</summary>
        public PrineMex.Domain.Mac.IRecognitionData GetRecognizedDevice(string primaryMac) =>
            Run(null, (db, conn) => Recognitions(db, conn, "SELECT * FROM tblDeviceRecognition WHERE MacAddress = @Key ORDER BY Id DESC", primaryMac));

        /// <summary>Stores what a scan captured of the device over one protocol, for its fingerprint (the asset's MAC address, else its first
        /// scanned one); false when the device has no MAC address or nothing was captured.</summary>
        public dynamic UpdateDeviceData(PrineMex.Domain.Scanning.IScanningAsset waf, object smb, string arg2, IDbContext dbContext)
        {
            var mac = !string.IsNullOrWhiteSpace(waf.Mac) ? waf.Mac : waf.MacAddresses?.FirstOrDefault();
            if (string.IsNullOrWhiteSpace(mac) || string.IsNullOrEmpty(arg2))
                return false;
            return Run(dbContext, (db, conn) =>
            {
                var parameters = new[] { db.NewDBParameter("@Mac", mac), db.NewDBParameter("@Protocol", (int)(Miletra.PassiveScanning.Domain.CaptureProtocol)smb),
                    db.NewDBParameter("@Data", arg2), db.NewDBParameter("@Now", DateTime.Now) };
                if (db.ExecuteNonQuery(conn, "UPDATE tblDeviceFingerPrintData SET Data = @Data, Lastchanged = @Now WHERE MacAddress = @Mac AND Protocol = @Protocol", parameters) == 0)
                    db.ExecuteNonQuery(conn, "INSERT INTO tblDeviceFingerPrintData (MacAddress, Protocol, Data, Lastchanged) VALUES (@Mac, @Protocol, @Data, @Now)", parameters);
                return true;
            });
        }

        private static PrineMex.IDL.Recognition.DeviceRecognition Recognitions(DB db, IDbConnection conn, string sql, object key)
        {
            using var rows = db.ExecuteDataset(conn, sql, db.NewDBParameter("@Key", key));
            return PrineMex.Utilities.Utils.DataTableToList<PrineMex.IDL.Recognition.DeviceRecognition>(rows).FirstOrDefault();
        }

        private static T Run<T>(IDbContext context, Func<DB, IDbConnection, T> work)
        {
            if (context != null)
                return work(DB.Instance, PrineMex.BL.MacAddress.AssetMacAddressManager.Open(context).Item2);
            using var conn = DB.Instance.NewDbConnection();
            DB.Instance.OpenConn(conn);
            return work(DB.Instance, conn);
        }

        private static void Run(IDbContext context, Action<DB, IDbConnection> work) => Run<object>(context, (db, conn) => { work(db, conn); return null; });
    }
}
