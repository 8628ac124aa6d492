/*
 * Declares one asynchronous prerequisite check that runs against the incoming UpdateInfo before an
 * update.
 */
using Miletra.Discovery.Communication.CommunicationMessages;
using Miletra.FluentResults;

namespace Miletra.Discovery.Update.Common.Prerequisites
{
    public interface IUpdatePrerequisiteCheck
    {
        Task<Result> CheckPrerequisite(UpdateInfo newVersion);
    }
}
