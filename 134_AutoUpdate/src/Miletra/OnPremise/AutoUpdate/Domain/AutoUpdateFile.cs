/*
 * Entity that stores a downloaded file's bytes with its name, download time, owning version id and
 * an int file type, for which three constants are declared.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;

namespace Miletra.OnPremise.AutoUpdate.Domain;

[DebuggerDisplay("{File}")]
public class AutoUpdateFile
{
    public const int FileTypeInstaller = 1;
    public const int FileTypeAutoUpdate = 2;
    public const int FileTypeSelfUpdate = 3;

    [Key]
    [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
    public int AutoUpdateFileId { get; init; }

    public required int AutoUpdateVersionId { get; init; }

    public required int AutoUpdateFileType { get; init; }

    /// <summary>
    /// Holds the whole file in memory as one byte array.
    /// </summary>
    public required byte[] File { get; init; }

    public required string FileName { get; init; } = string.Empty;

    public required DateTime DownloadTimestamp { get; init; }
}
