namespace Miletra.OnPremise.AutoUpdate.Domain;

/// <summary>
/// Represents the disk space requirements for a database operation, including current snapshot, growth needs, and backup file requirements.
/// </summary>
public sealed record DatabaseDiskSpaceDemand
{
    /// <summary>
    /// The required members must be set in an object initialiser, or the call does not compile.
    /// </summary>
    public DatabaseDiskSpaceDemand()
    {
    }

    public required DatabaseSpaceSnapshot Snapshot { get; init; }

    /// <summary>
    /// Gets the amount of growth space required for the database or log file in megabytes.
    /// </summary>
    public required ulong GrowthRequiredInMb { get; init; }

    /// <summary>
    /// Gets a value indicating whether to include the backup file size in disk space calculations.  
    /// If <c>true</c>, the backup file size is considered when determining disk space requirements.  
    /// If <c>false</c>, the backup file size is excluded.
    /// </summary>
    public required bool IncludeBackupFile { get; init; }
}
