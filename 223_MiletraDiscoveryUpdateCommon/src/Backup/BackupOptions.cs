/*
 * Carries a single settable string naming the target directory for backups.
 */
namespace Miletra.Discovery.Update.Common.Backup;

public class BackupOptions
{
    public string TargetDirectory { get; set; }
}
