/*
 * Reply to a completed multipart upload, reporting the result plus the stored file's path and
 * size.
 */
using ProtoBuf;

using Miletra.Discovery.Api.Contracts.Syncer.Types;

namespace Miletra.Discovery.Api.Contracts.Syncer;

[ProtoContract]
public class CompleteUploadResponse : IReply
{
    [ProtoMember(1)]
    public ReplyResult ResultInfo { get; set; } = new();

    [ProtoMember(2)]
    public string FilePath { get; set; } = string.Empty;

    [ProtoMember(3)]
    public long FileSize { get; set; }
}
