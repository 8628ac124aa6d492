namespace PrineMex.Domain.DriverScanning;

/// <summary>The drivers an agent or push scan carries (XmlDriverDataExtractor); a section not to be saved is null.</summary>
public partial class WindowsDriverData
{
    public List<SystemDriver> SystemDrivers { get; set; }
    public List<PnpSignedDriver> PnpSignedDrivers { get; set; }
    public List<PrinterDriver> PrinterDrivers { get; set; }
}
