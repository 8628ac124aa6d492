/*
 * Carries one part's bytes for a multipart upload, tied to that upload by UploadId, Key and
 * FileName.
 */
using System.ComponentModel.DataAnnotations;

using ProtoBuf;

namespace Miletra.Discovery.Api.Contracts.Syncer;

[ProtoContract]
public class UploadPartRequest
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
    /// The range is inclusive, so part numbers 1 through 10,000 pass while 0 and 10,001 fail.
    /// </summary>
    [ProtoMember(4)]
    [Required]
    [Range(1, 10_000)]
    public int PartNumber { get; set; }

    [ProtoMember(5)]
    [Required]
    public byte[] PartData { get; set; } = Array.Empty<byte>();
}
