/*
 * Declares the service status store: writing a server's status and version, and reading the last
 * UTC poll time, which is nullable, for one server or many. The started flag defaults to false.
 */
namespace Miletra.OnPremise.AutoUpdate.IPersistence;

public interface IAutoUpdateServiceRepository
{
    public Task WriteServiceStatus(string serverName, string version, CancellationToken cancellationToken, bool started = false);
    public Task<DateTime?> GetLastPolledUtc(string serverName, CancellationToken cancellationToken);
    /// <summary>
    /// The many-server overload returns a dictionary with string keys whose values may be null.
    /// </summary>
    Task<Dictionary<string, DateTime?>> GetLastPolledUtc(IReadOnlyCollection<string> serverNames, CancellationToken cancellationToken);
}
