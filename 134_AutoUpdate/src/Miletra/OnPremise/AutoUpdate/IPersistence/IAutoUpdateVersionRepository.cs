/*
 * Declares the asynchronous contract for stored update versions. It covers adding and listing
 * them, looking one up by version string or taking the newest (with or without sub-components),
 * and checking for an installable version above a given one. It also covers setting or clearing
 * manual installation and removing entries. Each call takes a cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;

using Miletra.OnPremise.AutoUpdate.Domain;

namespace Miletra.OnPremise.AutoUpdate.IPersistence;

public interface IAutoUpdateVersionRepository
{
  Task AddUpdateVersionAsync(AutoUpdateVersion updateVersion, CancellationToken cancellationToken);

  Task<List<AutoUpdateVersion>> GetUpdateVersionsAsync(CancellationToken cancellationToken);

  Task<bool> HasInstallableVersionAboveAsync(string version, CancellationToken cancellationToken);

  Task<AutoUpdateVersion> GetUpdateVersionAsync(string version, CancellationToken cancellationToken);

  Task<AutoUpdateVersion> GetNewestUpdateVersionAsync(CancellationToken cancellationToken);

  Task SetToManualRequired(string version, CancellationToken cancellationToken);
  /// <summary>
  /// Removal comes in three overloads: by version string, by numeric long version, or by numeric
  /// version plus a keepVersion string.
  /// </summary>
  Task RemoveUpdateAsync(string version, CancellationToken cancellationToken);
  Task RemoveUpdateAsync(long versionLong, CancellationToken cancellationToken);
  Task ClearManualInstallationRequiredAsync(string version, CancellationToken cancellationToken);
  Task RemoveUpdateAsync(long versionLong, string keepVersion, CancellationToken cancellationToken);

  Task<AutoUpdateVersion> GetUpdateVersionWithSubComponentsAsync(string version, CancellationToken cancellationToken);
  Task<AutoUpdateVersion> GetNewestUpdateVersionWithSubComponentsAsync(CancellationToken cancellationToken);
}
