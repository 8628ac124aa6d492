/*
 * Declares the update history log and its queries. It adds entries and checks, per server and
 * version, whether an install succeeded, failed, was attempted or needed a manual update; it also
 * checks sets of servers together. Every member except ObserveUserTrigger is async and
 * cancellable.
 */
namespace Miletra.OnPremise.AutoUpdate.IBL;

public interface IAutoUpdateHistoryManager
{
    /// <summary>
    /// ex is optional and nullable, so an entry can be written without an exception.
    /// </summary>
    public Task AddHistory(string status, string version, string message, CancellationToken cancellationToken, Exception? ex = null);
    public Task AddHistoryOnce(string status, string version, string message, CancellationToken cancellationToken);
    public Task<bool> GetWasSuccessfullyInstalled(string serverName, string version, CancellationToken cancellationToken);
    Task<bool> GetWasInstalledOrAttemptedAutomatically(string serverName, string version, CancellationToken cancellationToken);
    Task<bool> GetHadManualUpdateRequired(string serverName, string version, CancellationToken cancellationToken);
    public Task<bool> GetAllInstallsDoneOrFailed(IList<string> serverNames, string version, CancellationToken cancellationToken);
    public Task<bool> GetHasFailedInstall(string serverName, string version, CancellationToken cancellationToken);
    /// <summary>
    /// Takes and returns read-only collections, whereas the other multi-server checks take an
    /// IList.
    /// </summary>
    public Task<IReadOnlyCollection<string>> GetServersWithFailedInstall(IReadOnlyCollection<string> serverNames, string version, CancellationToken cancellationToken);
    public Task<bool> GetAllInstallsSuccessful(IList<string> serverNames, string version, CancellationToken cancellationToken);
    /// <summary>
    /// The token defaults to default, so callers may omit it.
    /// </summary>
    public Task AddManualInstalls(CancellationToken cancellationToken = default);
    public void ObserveUserTrigger(bool isTriggeredByUser);
}
