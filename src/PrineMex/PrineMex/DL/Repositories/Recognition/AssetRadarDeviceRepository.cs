using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Miletra.EF.Toolkit;
using PrineMex.BL.MacAddress;
using PrineMex.IDL.Recognition;

namespace PrineMex.IDL.Recognition
{
    /// <summary>A device a scanning server's asset radar saw (tblAssetRadarDevice).</summary>
    public partial class AssetRadarDevice
    {
        public int Id { get; set; }
        public string MacAddress { get; set; }
        public string Ipv4Address { get; set; }
        public string Ipv6Address { get; set; }
        public DateTime? LastSeen { get; set; }
        public string Scanserver { get; set; }
    }
}

namespace PrineMex.DL.Repositories
{
    public partial class AssetRadarDeviceRepository
    {
        /// <summary>The radar's devices whose MAC address has no recognition fingerprint (tblDeviceFingerPrint) yet.</summary>
        public IList<AssetRadarDevice> GetAssetRadarDevicesNotYetAddedToRecognition(IDbContext context)
        {
            var (db, conn) = AssetMacAddressManager.Open(context);
            using var rows = db.ExecuteDataset(conn, "SELECT Id, MacAddress, Ipv4Address, Ipv6Address, LastSeen, Scanserver FROM tblAssetRadarDevice " +
                                                     "WHERE IFNULL(MacAddress, '') <> '' AND NOT EXISTS (SELECT 1 FROM tblDeviceFingerPrint f WHERE f.MacAddress = tblAssetRadarDevice.MacAddress) ORDER BY Id");
            return rows.Rows.Cast<DataRow>().Select(r => new AssetRadarDevice
            {
                Id = Convert.ToInt32(r["Id"]), MacAddress = r["MacAddress"] as string, Ipv4Address = r["Ipv4Address"] as string, Ipv6Address = r["Ipv6Address"] as string,
                LastSeen = r["LastSeen"] as DateTime?, Scanserver = r["Scanserver"] as string
            }).ToList();
        }
    }
}
