/*
 * Declares how a service is updated from an UpdateInfo, which yields the resulting
 * SemanticVersion, and a separate prerequisite check that takes the same UpdateInfo.
 */
using Miletra.Discovery.Communication.CommunicationMessages;
using Miletra.FluentResults;
using NuGet.Versioning;

namespace Miletra.Discovery.Update.Common
{
    public interface IServiceUpdateManager
    {
        Task<Result<SemanticVersion>> UpdateService(UpdateInfo updateInfo, bool isFinalComponent = false);

        Task<Result> CheckPrerequisites(UpdateInfo updateInfo);
    }
}
