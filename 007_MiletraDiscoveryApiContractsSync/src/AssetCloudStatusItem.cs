/*
 * One per-device status entry, returned in GetAssetCloudStatusResponse.Items.
 */
using ProtoBuf;

namespace Miletra.Discovery.Api.Contracts.Syncer;

[ProtoContract]
public class AssetCloudStatusItem
{
    [ProtoMember(1)] public string DeviceId { get; set; } = string.Empty;
    [ProtoMember(2)] public string AssetKey { get; set; } = string.Empty;
    [ProtoMember(3)] public AssetCloudStatus Status { get; set; }
    /// <summary>
    /// The timestamp is kept as a plain string; nothing here parses or checks its format.
    /// </summary>
    [ProtoMember(4)] public string ProcessedAt { get; set; } = string.Empty;
}
