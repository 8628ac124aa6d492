namespace Miletra.OnPremise.AutoUpdate.Domain;

/// <summary>
/// Represents information about the database server's backup and data file configuration.
/// Contains details about the server machine name, default backup directory path, and database data file path.
/// Used to manage and configure database backup operations.
/// </summary>
public sealed record DatabaseBackupServerInfo
{
    /// <summary>
    /// Only MachineName gets a non-null default; both path properties remain null unless
    /// initialised.
    /// </summary>
    public DatabaseBackupServerInfo()
    {
        MachineName = string.Empty;
    }

    public string MachineName { get; init; }

    public string DefaultBackupDirectory { get; init; }

    public string DataFilePath { get; init; }
}
