using System;
using System.Collections.Generic;
using System.Data;
using LS.DAL;
using LS.Models.vCenter;

namespace LS.Controllers.vCenter
{
    /// <summary>The VMware guests the vCenter scan stored (tblVmwareGuest).</summary>
    public class VCenterGuestController
    {
        private readonly VmwareRepository _repository;

        public VCenterGuestController(VmwareRepository repository) => _repository = repository;

        /// <summary>The guest of asset <paramref name="assetId"/>; null when the asset is no scanned guest.</summary>
        public VirtualMachine GetGuestByAssetId(int assetId)
        {
            var rows = _repository.GetGuestByAssetId(assetId);
            if (rows.Rows.Count == 0) return null;
            var r = rows.Rows[0];
            T? N<T>(string c) where T : struct => r[c] == DBNull.Value ? (T?)null : (T)Convert.ChangeType(r[c], typeof(T));
            string S(string c) => r[c] as string;
            return new VirtualMachine
            {
                Id = Convert.ToInt32(r["GuestID"]), AssetId = N<int>("AssetID"), HostId = N<int>("HostID"), BootTime = N<DateTime>("BootTime"),
                GuestFullName = S("GuestFullName"), HostName = S("HostName"), DomainName = S("DomainName"), Fqdn = S("Fqdn"), Version = S("Version"),
                Ipv4Address = S("Ipv4Address"), ConfigName = S("ConfigName"), MemorySizeMb = N<decimal>("MemorySizeMb"), NumCpu = N<int>("NumCpu"),
                NumEthernetCards = N<int>("NumEthernetCards"), NumVirtualDisks = N<int>("NumVirtualDisks"), Uuid = S("Uuid"), InstanceUuid = S("InstanceUuid"),
                UnsharedStorage = N<long>("UnsharedStorage"), IsRunning = S("IsRunning"), ToolsVersion = S("ToolsVersion"), ToolsStatus = S("ToolsStatus"),
                ToolsVersionStatus = S("ToolsVersionStatus"), ToolsRunningStatus = S("ToolsRunningStatus"), MacAddress = S("MacAddress"),
                LastChanged = r["AssetLastchanged"] is DateTime changed ? changed : default,
            };
        }

        /// <summary>The guest's network cards (tblVmwareGuestNetwork).</summary>
        public List<VmwareGuestNetwork> GetNetworksByGuestId(int guestId) => Utils.DataTableToList<VmwareGuestNetwork>(_repository.GetGuestNetworks(guestId));

        /// <summary>The guest's snapshots, oldest first.</summary>
        public List<Snapshot> GetSnaphostsByGuestId(int guestId) => Utils.DataTableToList<Snapshot>(_repository.GetGuestSnapshots(guestId));
    }
}
