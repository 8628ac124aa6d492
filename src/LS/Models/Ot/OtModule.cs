using System;
using System.Collections.Generic;

namespace LS.Models.Ot
{
    /// <summary>A module in a slot of a bus configuration (tblOTModule), with the bus configurations nested under it.</summary>
    public class OtModule
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public Enums.OtComponentType ComponentType { get; set; }
        public string Route { get; set; }
        public int? PositionInBusConfig { get; set; }
        public string SerialNumber { get; set; }
        public string Model { get; set; }
        public string PartNumber { get; set; }
        public string Manufacturer { get; set; }
        public string Mac { get; set; }
        public string Firmware { get; set; }
        public int? Width { get; set; }
        public int? AssetId { get; set; }
        public List<OtBusConfig> BusConfigs { get; set; } = new List<OtBusConfig>();
        public List<OtExtendedInfo> ExtendedInfo { get; set; } = new List<OtExtendedInfo>();
    }
}
