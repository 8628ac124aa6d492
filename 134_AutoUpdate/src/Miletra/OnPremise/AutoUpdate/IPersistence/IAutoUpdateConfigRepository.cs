/*
 * Declares the update config store. It has an async read that may return null, and writes that set
 * the last check, reset the checking state, set the primary server and disable the trigger. Every
 * member takes a cancellation token.
 */
using Miletra.OnPremise.AutoUpdate.Domain;

namespace Miletra.OnPremise.AutoUpdate.IPersistence;

public interface IAutoUpdateConfigRepository
{
    public Task<AutoUpdateConfig?> GetConfigAsync(CancellationToken cancellationToken);
    Task SetLastCheck(CancellationToken cancellationToken);
    Task ResetCheckingForUpdates(CancellationToken cancellationToken);
    Task SetPrimaryServer(string serverName, CancellationToken cancellationToken);
    Task DisableTriggered(CancellationToken cancellationToken);
}
