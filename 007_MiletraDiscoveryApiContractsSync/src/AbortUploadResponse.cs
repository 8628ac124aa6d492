/*
 * Reply to an abort request, carrying only the shared result info under protobuf tag 1.
 */
using ProtoBuf;

using Miletra.Discovery.Api.Contracts.Syncer.Types;

namespace Miletra.Discovery.Api.Contracts.Syncer;

[ProtoContract]
public class AbortUploadResponse : IReply
{
    [ProtoMember(1)]
    public ReplyResult ResultInfo { get; set; } = new();
}
