/*
 * Reply to a part upload; its ETag matches the field that PartInfo carries for completion.
 */
using ProtoBuf;

using Miletra.Discovery.Api.Contracts.Syncer.Types;

namespace Miletra.Discovery.Api.Contracts.Syncer;

[ProtoContract]
public class UploadPartResponse : IReply
{
    [ProtoMember(1)]
    public ReplyResult ResultInfo { get; set; } = new();

    [ProtoMember(2)]
    public string ETag { get; set; } = string.Empty;
}
