namespace LS.Models.DriverScanning
{
    /// <summary>A printer driver a scan found on a Windows computer (tblPrinterDriver).</summary>
    public class PrinterDriver
    {
        public string Name { get; set; }
        public string DriverPath { get; set; }
        public string DriverVersion { get; set; }
        public string HardwareId { get; set; }
        public string PrintProcessor { get; set; }
        public string Provider { get; set; }
        public string Version { get; set; }
    }
}
