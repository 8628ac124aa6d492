/*
 * Decides whether an update may proceed. It compares free space on the component's drive with the
 * summed requirements of every injected gatherer, plus a 10% margin. A missing component, or any
 * failing gatherer, returns a failed result instead of a comparison. All work runs synchronously,
 * and each result is wrapped in an already completed task.
 */
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Threading.Tasks;
using Humanizer;
using Miletra.Discovery.Communication.CommunicationMessages;
using Miletra.FluentResults;
using Microsoft.Extensions.Logging;

namespace Miletra.Discovery.Update.Common.Prerequisites
{
    public class DiskSpacePrerequisiteCheck : IUpdatePrerequisiteCheck
    {
        private readonly IFileSystem fileSystem;
        private readonly ILogger<DiskSpacePrerequisiteCheck> logger;
        private readonly List<IRequiredDiskSpaceGatherer> requiredDiskSpaceGatherers;

        public DiskSpacePrerequisiteCheck(IFileSystem fileSystem, IEnumerable<IRequiredDiskSpaceGatherer> requiredDiskSpaceGatherers, ILogger<DiskSpacePrerequisiteCheck> logger)
        {
            this.fileSystem = fileSystem;
            this.logger = logger;
            // The injected sequence is materialized once, so each check reuses the same gatherer
            // list.
            this.requiredDiskSpaceGatherers = requiredDiskSpaceGatherers.ToList();
        }

        public Task<Result> CheckPrerequisite(UpdateInfo newVersion)
        {
            var availableDiskSpaceResult = GetAvailableFreeSpace(newVersion);
            if (availableDiskSpaceResult.IsFailed)
            {
                return Task.FromResult(availableDiskSpaceResult.ToResult());
            }

            var requiredDiskSpaceResults = requiredDiskSpaceGatherers
                .Select(gatherer => gatherer.GetRequiredDiskSpace(newVersion.Component))
                .ToList();

            // All failing gatherers are merged, so every reason is reported, not just the first.
            var failedChecks = requiredDiskSpaceResults.Where(result => result.IsFailed).ToList();
            if (failedChecks.Any())
            {
                return Task.FromResult(Result.Merge(failedChecks.Select(result => result.ToResult()).OfType<ResultBase>().ToArray()));
            }

            var totalRequiredSpace = requiredDiskSpaceResults.Sum(result => result.Value);

            // Add a 10% buffer to required space
            totalRequiredSpace = (long)(totalRequiredSpace * 1.10);

            // For example, gatherers returning 400 and 600 bytes sum to 1000, which the buffer
            // raises to 1100. With exactly 1100 bytes free, the check fails because the comparison
            // is strict.
            var hasEnoughSpace = totalRequiredSpace < availableDiskSpaceResult.Value;
            // The buffered requirement comes first, then the available space, both formatted as
            // readable sizes by Humanizer.
            var message = $"Available disk space: {totalRequiredSpace.Bytes()} of {availableDiskSpaceResult.Value.Bytes()}";

            return Task.FromResult(Result.OkIf(hasEnoughSpace, message));
        }

        private Result<long> GetAvailableFreeSpace(UpdateInfo updateInfo)
        {
            var targetFileInfo = fileSystem.FileInfo.New(updateInfo.Component.Path);
            // This pattern also catches a null file info, not only a missing file.
            if (targetFileInfo is not { Exists: true })
            {
                logger.LogWarning("Failed to get disk space for component '{Component}'.", updateInfo.Component.Path);
                return Result.Fail($"The service at '{updateInfo.Component.Path}' could not be found.");
            }

            var pathRoot = fileSystem.Path.GetPathRoot(targetFileInfo.FullName);
            if (pathRoot == null)
            {
                // Zero free space fails the caller's strict comparison whenever the required total
                // is zero or more.
                return Result.Ok(0L);
            }

            var freeSpace = fileSystem.DriveInfo.New(pathRoot).AvailableFreeSpace;
            logger.LogDebug("Component has free space: '{FreeSpace}'", freeSpace);
            return Result.Ok(freeSpace);
        }
    }
}
