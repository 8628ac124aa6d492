/*
 * Declares the fleet gate: an async primary gate over all installations, and a yes-or-no check of
 * whether a secondary may install a target version.
 */
using Miletra.OnPremise.AutoUpdate.BL;

namespace Miletra.OnPremise.AutoUpdate.IBL;

public interface IFleetUpdateGate
{
    Task<PrimaryGate> GetPrimaryGateAsync(AllMiletraInstallations installations, CancellationToken cancellationToken);
    Task<bool> MaySecondaryInstallAsync(AllMiletraInstallations installations, string targetVersion, CancellationToken cancellationToken);
}
