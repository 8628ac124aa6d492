/*
 * Asks for the cloud status of the listed devices within one site.
 */
using ProtoBuf;

namespace Miletra.Discovery.Api.Contracts.Syncer;

[ProtoContract]
public class GetAssetCloudStatusRequest
{
    [ProtoMember(1)] public string SiteId { get; set; } = string.Empty;
    [ProtoMember(2)] public List<string> DeviceIds { get; set; } = new();
}
