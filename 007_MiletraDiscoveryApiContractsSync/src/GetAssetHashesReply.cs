/*
 * Reply mapping each asset Guid to its hash string, alongside the shared result info.
 */
using ProtoBuf;
using Miletra.Discovery.Api.Contracts.Syncer.Types;

namespace Miletra.Discovery.Api.Contracts.Syncer;

[ProtoContract]
public class GetAssetHashesReply : IReply
{
    [ProtoMember(1)]
    public ReplyResult ResultInfo { get; set; } = new();

    [ProtoMember(2)]
    public Dictionary<Guid, string> Hashes { get; set; } = new();
}
