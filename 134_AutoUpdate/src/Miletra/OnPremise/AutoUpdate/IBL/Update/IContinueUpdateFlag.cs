/*
 * Declares setting, peeking and getting the continue-update flag; only the get wraps its bool in a
 * Result.
 */
using FluentResults;

namespace Miletra.OnPremise.AutoUpdate.IBL.Update;

public interface IContinueUpdateFlag
{
    bool SetContinueUpdateFlag();
    bool PeekContinueUpdateFlag();
    Result<bool> GetContinueUpdateFlag();
}
