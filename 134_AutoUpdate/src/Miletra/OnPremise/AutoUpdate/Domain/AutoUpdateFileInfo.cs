/*
 * Describes one update file by its URL, hash, name, local path and an AvailableOnDisk flag, all
 * required and set only at creation.
 */
namespace Miletra.OnPremise.AutoUpdate.Domain;

public class AutoUpdateFileInfo
{
    public required string Url { get; init; }

    public required string Hash { get; init; }
    
    public required string FileName { get; init; }
    
    public required string FilePath { get; init; }

    public required bool AvailableOnDisk { get; init; }
}
