/*
 * Pairs an uploaded part's number with its ETag for CompleteUploadRequest.Parts.
 */
using ProtoBuf;

namespace Miletra.Discovery.Api.Contracts.Syncer;

[ProtoContract]
public class PartInfo
{
    [ProtoMember(1)]
    public int PartNumber { get; set; }

    [ProtoMember(2)]
    public string ETag { get; set; } = string.Empty;
}
