/*
 * Declares running an installer with arguments and a timeout, giving an int on success.
 */
using FluentResults;

namespace Miletra.OnPremise.AutoUpdate.IBL.Update;

public interface IInstallerProcess
{
    Task<Result<int>> Run(string installerPath, string arguments, TimeSpan timeout);
}
