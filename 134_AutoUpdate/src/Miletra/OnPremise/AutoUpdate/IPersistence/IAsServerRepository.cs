/*
 * Declares async lookups of one server by name, which may be null, and of all servers as a list.
 */
using Miletra.OnPremise.AutoUpdate.Domain;

namespace Miletra.OnPremise.AutoUpdate.IPersistence;

public interface IAsServerRepository
{
    public Task<AsServer?> GetAsServerAsync(string serverName, CancellationToken cancellationToken);
    Task<List<AsServer>> GetAsServersAsync(CancellationToken cancellationToken);
}
