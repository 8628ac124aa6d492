/*
 * Declares a query for the disk space that an update of the given installed component needs.
 */
using Miletra.Discovery.Communication.CommunicationMessages;
using Miletra.FluentResults;

namespace Miletra.Discovery.Update.Common.Prerequisites
{
    public interface IRequiredDiskSpaceGatherer
    {
        Result<long> GetRequiredDiskSpace(InstalledComponent targetComponent);
    }
}
