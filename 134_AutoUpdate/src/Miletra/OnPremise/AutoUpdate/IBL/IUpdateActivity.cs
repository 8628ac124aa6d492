/*
 * Declares async queries for which of the given servers are updating and whether one server is
 * moving to another version.
 */
namespace Miletra.OnPremise.AutoUpdate.IBL;

public interface IUpdateActivity
{
    public Task<IReadOnlyCollection<string>> GetUpdatingAsync(IReadOnlyCollection<string> serverNames, CancellationToken cancellationToken);
    public Task<bool> IsMovingToAnotherVersionAsync(string serverName, string version, CancellationToken cancellationToken);
}
