/*
 * Reply with the result info and one AssetCloudStatusItem per status entry; Items defaults to an
 * empty list.
 */
using ProtoBuf;
using Miletra.Discovery.Api.Contracts.Syncer.Types;

namespace Miletra.Discovery.Api.Contracts.Syncer;

[ProtoContract]
public class GetAssetCloudStatusResponse : IReply
{
    [ProtoMember(1)] public ReplyResult ResultInfo { get; set; } = new();
    [ProtoMember(2)] public List<AssetCloudStatusItem> Items { get; set; } = new();
}
