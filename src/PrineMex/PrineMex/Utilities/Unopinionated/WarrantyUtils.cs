// The end dates of the warranties a manufacturer's site or API returned, before WarrantyScanningService.SaveWarranties takes the
// latest of them for the asset and matches them against the saved ones.
using Miletra.WarrantyScanning;

namespace PrineMex.Utilities.Unopinionated;

public static partial class WarrantyUtils
{
    /// <summary>
    /// An end date is the last day the warranty covers: one given as a day (no time of day, as the sites' pages give it) is
    /// moved to that day's last second, so the asset counts as covered through it.
    /// </summary>
    public static void FixWarrantyEndDates(IEnumerable<Warranty> ws)
    {
        foreach (var w in ws)
        {
            if (w.WarrantyEndDate is { TimeOfDay.Ticks: 0 } end)
                w.WarrantyEndDate = end.AddDays(1).AddSeconds(-1);
        }
    }
}
