namespace LS.Models.Citrix
{
    /// <summary>A virtual disk image on a storage repository (tblCitrixVirtualDiskImage).</summary>
    public class CitrixVirtualDiskImage
    {
        public int VirtualDiskImageId { get; set; }
        public int StorageId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool AllowCaching { get; set; }
        public bool IsASnapshot { get; set; }
        public string Location { get; set; }
        public bool Managed { get; set; }
        public bool MetadataLatest { get; set; }
        public bool Missing { get; set; }
        public string OnBoot { get; set; }
        public long PhysicalUtilisation { get; set; }
        public bool ReadOnly { get; set; }
        public bool Sharable { get; set; }
        public bool StorageLock { get; set; }
        public string Tags { get; set; }
        public string Type { get; set; }
        public long VirtualSize { get; set; }
    }
}
