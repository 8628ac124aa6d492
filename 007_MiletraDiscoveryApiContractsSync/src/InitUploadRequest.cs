/*
 * Opens an upload for one file: Range(1, long.MaxValue) rejects zero or negative sizes, and
 * FileName must pass S3KeyValidator.
 */
using System.ComponentModel.DataAnnotations;

using ProtoBuf;

namespace Miletra.Discovery.Api.Contracts.Syncer;

[ProtoContract]
public class InitUploadRequest
{
    [ProtoMember(1)]
    [Required]
    [S3FileName]
    public string FileName { get; set; } = string.Empty;

    [ProtoMember(2)]
    [Required]
    [Range(1, long.MaxValue)]
    public long Size { get; set; }
}
