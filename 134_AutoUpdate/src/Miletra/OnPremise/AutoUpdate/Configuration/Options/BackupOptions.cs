/*
 * Backup settings: a target directory, which SetDefaultIfEmpty fills with a path under
 * CommonApplicationData when it is blank, and a timeout in hours that defaults to 1.
 */
using System.IO.Abstractions;

namespace Miletra.OnPremise.AutoUpdate.Configuration.Options;

public class BackupOptions
{
    public const string BackupOptionsSection = "BackupOptions";

    public string TargetDirectory { get; set; } = string.Empty;
    
    public double TimeoutInHours { get; set; } = 1;

    public void SetDefaultIfEmpty(IFileSystem fileSystem)
    {
        // Whitespace-only paths count as blank too and are replaced.
        if (string.IsNullOrWhiteSpace(TargetDirectory))
        {
            var commonAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            // Produces a folder like CommonApplicationData\Miletra\Backup.
            TargetDirectory = fileSystem.Path.Combine(commonAppDataPath, "Miletra", "Backup");
        }
    }
}
