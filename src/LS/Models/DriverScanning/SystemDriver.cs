namespace LS.Models.DriverScanning
{
    /// <summary>A system driver (kernel or file system service) a scan found on a Windows computer (tblSystemDriver).</summary>
    public class SystemDriver
    {
        public string Name { get; set; }
        public string Caption { get; set; }
        public string PathName { get; set; }
        public string ServiceType { get; set; }
        public string StartMode { get; set; }
        public string State { get; set; }
    }
}
