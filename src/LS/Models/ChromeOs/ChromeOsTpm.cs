namespace LS.Models.ChromeOs
{
    /// <summary>The trusted platform module the Google Admin scan reported on a Chrome OS device (tblChromeOsTpm).</summary>
    public class ChromeOsTpm
    {
        public string Family { get; set; }
        public string FirmwareVersion { get; set; }
        public string ManufacturerCode { get; set; }
        public string SpecLevel { get; set; }
        public string ModelNumber { get; set; }
        public string VendorSpecific { get; set; }
    }
}
