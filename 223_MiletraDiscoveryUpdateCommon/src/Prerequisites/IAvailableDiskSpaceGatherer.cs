/*
 * Declares a query for the free disk space available at a component's path.
 */
using Miletra.FluentResults;

namespace Miletra.Discovery.Update.Common.Prerequisites
{
    public interface IAvailableDiskSpaceGatherer
    {
        Result<long> GetAvailableFreeSpace(string componentPath);
    }
}
