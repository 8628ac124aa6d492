/*
 * Holds a per-VM storage override: an enabled flag, a behaviour text and intra-VM affinity
 * settings, each nullable.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miletra.VCenterScanning.Domain;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class DatastoreClusterDrsVmOverride
{
    public bool? Enabled { get; set; }

    public string? Behaviour { get; set; }

    public bool? IntraVmAffinity { get; set; }

    public string? IntraVmAntiAffinity { get; set; }
}
