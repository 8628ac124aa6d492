namespace LS.Models.DriverScanning
{
    /// <summary>A signed Plug and Play device driver a scan found on a Windows computer (tblPnpSignedDriver).</summary>
    public class PnpSignedDriver
    {
        public string DeviceName { get; set; }
        public string DeviceClass { get; set; }
        public string DeviceId { get; set; }
        public string Description { get; set; }
        public string DriverProviderName { get; set; }
        public string DriverVersion { get; set; }
        public string FriendlyName { get; set; }
        public string HardwareId { get; set; }
        public string Pdo { get; set; }
    }
}
