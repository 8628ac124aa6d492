/*
 * Declares a cancellable async self-update start that returns a Result.
 */
using FluentResults;

namespace Miletra.OnPremise.AutoUpdate.BL.Update;

public interface IExecuteSelfUpdate
{
    Task<Result> StartUpdate(SelfUpdateParameters parameters, CancellationToken cancellationToken);
}
