// Declared for the callers in 128_PrineMex and 084 (the agent builds it on its WMI scanner); bodies not yet written throw NotImplementedException.
namespace Miletra.Scanning.Windows.DriverScanning;

public partial class DriverScanner : Miletra.PassiveScanning.Domain.Parsers.IDriverScanner
{
    private readonly Miletra.Scanning.Windows.Wmi.IWmiScanner _wmiScanner;

    public DriverScanner(Miletra.Scanning.Windows.Wmi.IWmiScanner wmiScanner) => _wmiScanner = wmiScanner;
}
