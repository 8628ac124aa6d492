/*
 * Uploads a whole file in one request, with a validated key, file name, declared size and the raw
 * bytes.
 */
using System.ComponentModel.DataAnnotations;

using ProtoBuf;

namespace Miletra.Discovery.Api.Contracts.Syncer;

[ProtoContract]
public class UploadSingleFileRequest
{
    [ProtoMember(1)]
    [Required]
    public Guid Key { get; set; }

    [ProtoMember(2)]
    [Required]
    [S3FileName]
    public string FileName { get; set; } = string.Empty;

    /// <summary>
    /// FileSize must be at least 1, and nothing here compares it with the length of FileData.
    /// </summary>
    [ProtoMember(3)]
    [Required]
    [Range(1, long.MaxValue)]
    public long FileSize { get; set; }

    [ProtoMember(4)]
    [Required]
    public byte[] FileData { get; set; } = Array.Empty<byte>();
}
