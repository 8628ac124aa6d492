/*
 * Request asking for initial scans for a sensor, scoped by source, site and domain, with the
 * target address ranges.
 */
using ProtoBuf;
using Miletra.Discovery.Api.Contracts.Syncer.Types;

namespace Miletra.Discovery.Api.Contracts.Syncer;

[ProtoContract]
public class CreateInitialScansRequest
{
    [ProtoMember(1)] public string SensorId { get; set; } = string.Empty;

    /// <summary>
    /// Defaults to an empty array rather than null, so readers can iterate it without a null check.
    /// </summary>
    [ProtoMember(2)] public string[] IpRanges { get; set; } = Array.Empty<string>();

    [ProtoMember(3)] public string Domain { get; set; } = string.Empty;

    [ProtoMember(4)] public string SourceId { get; set; } = string.Empty;

    [ProtoMember(5)] public string SiteId { get; set; } = string.Empty;

    [ProtoMember(6)] public Header Header { get; set; } = new();
}
