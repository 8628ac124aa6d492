/*
 * Request contract naming a multipart upload to abort by the same UploadId, Key and FileName
 * triple that the part and complete requests carry.
 */
using System.ComponentModel.DataAnnotations;

using ProtoBuf;

namespace Miletra.Discovery.Api.Contracts.Syncer;

[ProtoContract]
public class AbortUploadRequest
{
    [ProtoMember(1)]
    [Required]
    [MinLength(1)]
    public string UploadId { get; set; } = string.Empty;

    [ProtoMember(2)]
    [Required]
    public Guid Key { get; set; }

    [ProtoMember(3)]
    [Required]
    [S3FileName]
    public string FileName { get; set; } = string.Empty;
}
