/*
 * Holds a snapshot's key, name and creation time. CreateTime defaults to DateTime.MinValue when
 * unset.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miletra.VCenterScanning.Domain;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class Snapshot
{
    public string? InternalKey { get; set; }

    public string? Name { get; set; }

    public DateTime CreateTime { get; set; }
}
