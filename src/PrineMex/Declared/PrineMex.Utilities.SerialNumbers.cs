// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.SerialNumbers;

public partial class DesktopMonitor
{
    public string Model { get; set; }
    public string MonitorManufacturer { get; set; }
    public string PNPDEviceID { get; set; }
}

public static partial class MonitorSerialNumberFixes
{
    public static string FixSerial(string serialNumber, object edidSerialNumber, object vesaManufacturerId, string modelNumber) => throw new NotImplementedException();
}
