/*
 * Reply to a pending-changes request, carrying only the shared result info.
 */
using ProtoBuf;
using Miletra.Discovery.Api.Contracts.Syncer.Types;

namespace Miletra.Discovery.Api.Contracts.Syncer;

[ProtoContract]
public class SendPendingChangesReply : IReply
{
    [ProtoMember(1)] public ReplyResult ResultInfo { get; set; } = new();
}
