/*
 * Declares an async update that takes a target path, a zip path and a hash.
 */
using FluentResults;

namespace Miletra.OnPremise.AutoUpdate.BL.Update;

public interface ISelfUpdateUpdater
{
    Task<Result> Update(string selfUpdatePath, string newVersionZipPath, string hash);
}
