/*
 * Declares the update history store: adding entries and querying them by server name, version and
 * status, for one server or several, with lookups of the latest entry. All members are async and
 * cancellable, and the single-entry lookups return nullable values.
 */
using Miletra.OnPremise.AutoUpdate.Domain;

namespace Miletra.OnPremise.AutoUpdate.IPersistence;

public interface IAutoUpdateHistoryRepository
{
    /// <summary>
    /// The entry parameter is itself nullable in the signature.
    /// </summary>
    public Task AddHistoryAsync(AutoUpdateHistory? history, CancellationToken cancellationToken);
    Task<AutoUpdateHistory?> GetByServerNameAndVersionAndStatus(string serverName, string version, string status, CancellationToken cancellationToken);
    /// <summary>
    /// Narrows by a scan server and a nullable website install id as well as by version and status.
    /// </summary>
    Task<AutoUpdateHistory?> GetLatestForMachineAndVersionAndStatus(string scanServer, int? websiteInstallId, string version, string status, CancellationToken cancellationToken);
    Task<List<AutoUpdateHistory>> GetByServerNamesAndVersion(IList<string> serverNames, string version, CancellationToken cancellationToken);
    /// <summary>
    /// Answers by bool rather than by returning the entry.
    /// </summary>
    Task<bool> GetHasFailedInstall(string serverName, string version, CancellationToken cancellationToken);
    Task<bool> Any(string version, CancellationToken cancellationToken);
    Task<AutoUpdateHistory?> GetLatestForServerName(string serverName, CancellationToken cancellationToken);
    /// <summary>
    /// Returns a dictionary with string keys and LatestHistory values for a collection of server
    /// names.
    /// </summary>
    Task<Dictionary<string, LatestHistory>> GetLatestForServerNames(IReadOnlyCollection<string> serverNames, CancellationToken cancellationToken);
    /// <summary>
    /// Matches any of several statuses for one server and version and reports only whether a match
    /// exists.
    /// </summary>
    Task<bool> AnyForServerNameAndVersionAndStatuses(
        string serverName,
        string version,
        IReadOnlyCollection<string> statuses,
        CancellationToken cancellationToken);
}
