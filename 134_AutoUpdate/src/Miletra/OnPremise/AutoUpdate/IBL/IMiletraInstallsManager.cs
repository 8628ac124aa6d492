/*
 * Declares an async lookup of the installs in use, and an async get-or-set of the primary server
 * from install names that returns its name.
 */
using Miletra.OnPremise.AutoUpdate.BL;

namespace Miletra.OnPremise.AutoUpdate.IBL;

public interface IMiletraInstallsManager
{
    Task<AllMiletraInstallations> GetAllInstallsInUseAsync(CancellationToken stoppingToken);
    Task<string> GetOrSetPrimaryServerAsync(IEnumerable<string> allInstalls, CancellationToken stoppingToken);
}
