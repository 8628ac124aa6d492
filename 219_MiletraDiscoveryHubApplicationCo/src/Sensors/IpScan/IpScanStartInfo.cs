/*
 * Reply to an IP scan request that holds a single settable count of units of work.
 */
namespace Miletra.Discovery.Hub.Application.Contracts.Sensors.IpScan;

public record IpScanStartInfo
{
    /// <summary>
    /// Leaves UnitsOfWork at 0.
    /// </summary>
    public IpScanStartInfo()
    {
    }

    public IpScanStartInfo(int unitsOfWork)
    {
        UnitsOfWork = unitsOfWork;
    }

    /// <summary>
    /// The property has a setter, so the count can change after construction and this changes how
    /// instances compare.
    /// </summary>
    public int UnitsOfWork { get; set; }
}
