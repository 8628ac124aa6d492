/*
 * Declares async cleanup across all installations, either of old versions relative to a current
 * version or of one named version.
 */
using Miletra.OnPremise.AutoUpdate.BL;

namespace Miletra.OnPremise.AutoUpdate.IBL;

public interface IVersionCleanup
{
    Task CleanupOldVersionsAsync(AllMiletraInstallations miletraInstallations, string currentVersion, CancellationToken cancellationToken);
    Task CleanupVersionAsync(AllMiletraInstallations miletraInstallations, string version, CancellationToken cancellationToken);
}
