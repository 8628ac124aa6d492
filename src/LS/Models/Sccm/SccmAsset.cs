using System;
using System.Collections.Generic;

namespace LS.Models.Sccm
{
    /// <summary>An asset as an SCCM server reports it, linked to the console's asset (tblSccmAsset), with its software and network
    /// adapters (the SCCM sections of Asset/SCCM/SccmConfig.aspx).</summary>
    public class SccmAsset
    {
        public int AssetId { get; set; }
        public int SccmAssetId { get; set; }
        public int SccmSiteId { get; set; }
        public int ResourceId { get; set; }
        public string Name { get; set; }
        public string BiosSerialNumber { get; set; }
        public string CpuManufacturer { get; set; }
        public string CsdVersion { get; set; }
        public string FullDomainName { get; set; }
        public string IpAddress { get; set; }
        public DateTime LastScanDate { get; set; }
        public int NormSpeed { get; set; }
        public int NumberOfCores { get; set; }
        public int NumberOfProcessors { get; set; }
        public string OperatingSystemNameandVersion { get; set; }
        public string OsCaption { get; set; }
        public string OsManufacturer { get; set; }
        public string OsName { get; set; }
        public string OsSerialNumber { get; set; }
        public string OsVersion { get; set; }
        public string PcManufacturer { get; set; }
        public string PcModel { get; set; }
        public string ResourceDomainORWorkgroup { get; set; }
        public long TotalPhysicalMemory { get; set; }
        public List<SccmNetworkAdapter> SccmNetworkAdapters { get; set; } = new List<SccmNetworkAdapter>();
        public List<SccmSoftware> SccmSoftwares { get; set; } = new List<SccmSoftware>();
    }
}
