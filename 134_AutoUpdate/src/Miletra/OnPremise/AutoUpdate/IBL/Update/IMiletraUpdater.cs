/*
 * Declares an async update of an installation to a version from an installer path, giving a string
 * on success.
 */
using Miletra.OnPremise.AutoUpdate.Domain;
using FluentResults;

namespace Miletra.OnPremise.AutoUpdate.IBL.Update;

public interface IMiletraUpdater
{
    Task<Result<string>> Update(MiletraInstallation miletraInstallation, string version,
        string installerPath);
}
