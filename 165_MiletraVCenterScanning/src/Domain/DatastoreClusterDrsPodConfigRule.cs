/*
 * Holds one datastore cluster rule: a name, an enabled flag and a numeric type, each nullable.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miletra.VCenterScanning.Domain;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class DatastoreClusterDrsPodConfigRule
{
    public string? Name { get; set; }

    public bool? Enabled { get; set; }

    public int? Type { get; set; }

}
