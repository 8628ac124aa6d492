using Miletra.Scanning.Windows.Wmi;
using PrineMex.BL.DriverScanning;
using PrineMex.Domain;
using PrineMex.Logging;
using PrineMex.Utilities.Wmi;

namespace Miletra.Scanning.Windows.DriverScanning;

/// <summary>
/// The drivers of the computer the agent runs on, through its WMI: the system drivers, signed PnP drivers and printer drivers the
/// scanning service saves, read with the service's own WMI driver queries (DriverScanningManager), each section's WMI rows.
/// </summary>
public partial class DriverScanner : Miletra.PassiveScanning.Domain.Parsers.IDriverScanner
{
    private readonly IWmiScanner _wmiScanner;

    public DriverScanner(IWmiScanner wmiScanner) => _wmiScanner = wmiScanner;

    /// <summary>Each driver section's rows by its section name; a section WMI does not answer is left out (the service then keeps its earlier rows).</summary>
    public Dictionary<string, List<WmiResultDictionary>> ScanDrivers()
    {
        var sections = new Dictionary<string, List<WmiResultDictionary>>();
        foreach (var (section, query) in new[] { (Constants.SystemDriversSection, DriverScanningManager.SystemDriverQuery),
                     (Constants.PnpSignedDriversSection, DriverScanningManager.PnpSignedDriverQuery), (Constants.PrinterDriversSection, DriverScanningManager.PrinterDriverQuery) })
        {
            try
            {
                sections[section] = _wmiScanner.Query(query);
            }
            catch (Exception ex)
            {
                Logger.Warn($"{section} not read: {ex.Message}");
            }
        }
        return sections;
    }
}
