/*
 * Declares installing and uninstalling network discovery. Install takes a migration and a version;
 * uninstall takes only a path. Both are async, cancellable and return a Result.
 */
using FluentResults;
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.Domain.Migration;

namespace Miletra.OnPremise.AutoUpdate.IBL.Migration;

public interface INetworkDiscoveryInstaller
{
    Task<Result> InstallNetworkDiscovery(NetworkDiscoveryMigration migration, AutoUpdateVersion autoUpdateVersion,
        CancellationToken cancellationToken);

    Task<Result> UninstallNetworkDiscovery(string uninstallPath, CancellationToken cancellationToken);
}
