/*
 * Declares an internal async update check that returns a Result.
 */
using FluentResults;

namespace Miletra.OnPremise.AutoUpdate.IBL;

internal interface IUpdateVerifier
{
    Task<Result> VerifyUpdate();
}
