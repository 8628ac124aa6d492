// Missing product code (Miletra.Discovery.Model.OT, .OT.SensorModel): the OT asset model the hub's database holds
// (data half of 221's partial Module) and the rack layout an OT sensor reports, written from their callers in 218-221.
using System.ComponentModel.DataAnnotations.Schema;
using Miletra.Discovery.Model.Common;
using Miletra.Discovery.Model.OT.SensorModel;

namespace Miletra.Discovery.Model.OT
{
    public partial class Module
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Mac { get; set; }
        public string SerialNumber { get; set; }
        public Dictionary<string, string> ExtendedInformation { get; set; } = [];
        public List<FirmwareHistory> FirmwareHistory { get; set; } = [];
        public List<BusConfig> BusConfigs { get; set; } = [];
    }

    /// <summary>A bus of a module and the modules (logical devices) on it.</summary>
    public class BusConfig : IEntity
    {
        public Guid Id { get; set; }
        public List<Module> Modules { get; set; } = [];

        [NotMapped]
        public IEnumerable<Module> LogicalDevices => Modules;
    }

    /// <summary>An OT device found on the network: a module with an address and the scans that saw it.</summary>
    public class Asset : Module
    {
        public string IPAddress { get; set; }
        public DataSyncStatus SyncStatus { get; set; }
        public List<ScanConfigData> ScannedBy { get; set; } = [];
    }

    public class ScanConfigData : IEntity
    {
        public Guid Id { get; set; }
    }

    public class FirmwareHistory : IEntity
    {
        public Guid Id { get; set; }
    }

    public class ConnectionDetail : IEntity
    {
        public Guid Id { get; set; }
    }

    public class Protocol : IEntity
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public bool Configurable { get; set; }
    }

    public class ProtocolConfig : IEntity
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public bool Enabled { get; set; }
        public int Port { get; set; }
        public List<Miletra.Discovery.Model.Scan.ScanTargetConfiguration> ScanTargetConfigurations { get; set; } = [];
    }

    /// <summary>What an OT sensor found at one scan target: the racks it read.</summary>
    public class ScanResult
    {
        public Guid ScanTargetId { get; set; }
        public List<RackConfig> Racks { get; set; } = [];
    }
}

namespace Miletra.Discovery.Model.OT.SensorModel
{
    public class RackConfig
    {
        public List<RackSlot> Slots { get; set; } = [];
    }

    public class RackSlot
    {
        public List<ScannedDeviceInfo> FoundDevices { get; set; } = [];
    }

    /// <summary>A device found in a rack slot; it may hold racks of its own.</summary>
    public class ScannedDeviceInfo
    {
        public string Name { get; set; }
        public string IpAddress { get; set; }
        public string Mac { get; set; }
        public string SerialNumber { get; set; }
        public List<RackConfig> RackConfig { get; set; } = [];
    }
}
