/*
 * Request contract that finishes a multipart upload; its data annotations are checked before it is
 * used.
 */
using System.ComponentModel.DataAnnotations;

using ProtoBuf;

namespace Miletra.Discovery.Api.Contracts.Syncer;

[ProtoContract]
public class CompleteUploadRequest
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

    /// <summary>
    /// MinLength(1) on the list rejects a completion with no parts, and each PartInfo pairs a part
    /// number with its ETag.
    /// </summary>
    [ProtoMember(4)]
    [Required]
    [MinLength(1)]
    public List<PartInfo> Parts { get; set; } = new();
}
