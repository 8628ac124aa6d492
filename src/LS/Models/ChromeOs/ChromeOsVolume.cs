namespace LS.Models.ChromeOs
{
    /// <summary>A disk volume the Google Admin scan reported on a Chrome OS device (tblChromeOsVolumes), sizes in bytes.</summary>
    public class ChromeOsVolume
    {
        public string VolumeId { get; set; }
        public long? StorageFree { get; set; }
        public long? StorageTotal { get; set; }
    }
}
