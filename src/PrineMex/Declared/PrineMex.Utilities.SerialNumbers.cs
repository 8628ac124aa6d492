// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.SerialNumbers;

public partial class DesktopMonitor
{
    public string Model { get; set; }
    public string MonitorManufacturer { get; set; }
    public string PNPDEviceID { get; set; }
}

