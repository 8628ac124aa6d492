/*
 * Reply to a create-initial-scans request, holding only the shared result info.
 */
using ProtoBuf;
using Miletra.Discovery.Api.Contracts.Syncer.Types;

namespace Miletra.Discovery.Api.Contracts.Syncer;

[ProtoContract]
public class CreateInitialScansReply : IReply
{
    [ProtoMember(1)] public ReplyResult ResultInfo { get; set; } = new();
}
