using System.Diagnostics.CodeAnalysis;

namespace Miletra.VCenterScanning.Domain;

/// <summary>
/// Root of one scan result; data centers hold the hosts, clusters and datastores.
/// </summary>
[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class VCenter
{
    /// <summary>The asset the scanning service stores this server under (set before the save).</summary>
    public int? AssetId { get; set; }

    public List<DataCenter> Datacenters { get; set; } = new(0);

    public string? FullHostName { get; set; }

    public VmwareProductInfo? ProductInfo { get; set; }
}
