/*
 * Declares cleanup of old download files that keeps the given version.
 */
using Miletra.OnPremise.AutoUpdate.Domain;

namespace Miletra.OnPremise.AutoUpdate.FileHandling;

public interface IFileCleaner
{
    void CleanupOldDownloadFiles(AutoUpdateVersion versionToKeep);
}
