/*
 * Declares the async decision to start an update across all installations, giving
 * StartUpdateInformation inside a Result.
 */
using Miletra.OnPremise.AutoUpdate.BL;
using Miletra.OnPremise.AutoUpdate.Domain;
using FluentResults;

namespace Miletra.OnPremise.AutoUpdate.IBL;

public interface IShouldStartUpdateChecker
{
    Task<Result<StartUpdateInformation>> ShouldStartUpdate(AllMiletraInstallations miletraInstallations, CancellationToken cancellationToken);
}
