/*
 * Reply that opens an upload, giving the mode, the Guid key that later requests echo, and the
 * upload id and part size as nullable fields.
 */
using ProtoBuf;
using Miletra.Discovery.Api.Contracts.Syncer.Types;

namespace Miletra.Discovery.Api.Contracts.Syncer;

[ProtoContract]
public class InitUploadResponse : IReply
{
    [ProtoMember(1)]
    public ReplyResult ResultInfo { get; set; } = new();

    [ProtoMember(2)]
    public UploadMode UploadMode { get; set; }

    [ProtoMember(3)]
    public Guid Key { get; set; }

    [ProtoMember(4)]
    public string? UploadId { get; set; }

    [ProtoMember(5)]
    public int? PartSize { get; set; }
}
