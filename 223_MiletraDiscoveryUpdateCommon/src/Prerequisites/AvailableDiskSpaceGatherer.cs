/*
 * Reports the free space on the drive that holds a component file. It uses the file system
 * abstraction and returns a failed Result when the file is missing.
 */
using System.IO.Abstractions;
using System.Runtime.Versioning;
using Miletra.FluentResults;
using Microsoft.Extensions.Logging;

namespace Miletra.Discovery.Update.Common.Prerequisites
{
    public class AvailableDiskSpaceGatherer : IAvailableDiskSpaceGatherer
    {
        private readonly IFileSystem fileSystem;
        private readonly ILogger<AvailableDiskSpaceGatherer> logger;

        public AvailableDiskSpaceGatherer(IFileSystem fileSystem, ILogger<AvailableDiskSpaceGatherer> logger)
        {
            this.fileSystem = fileSystem;
            this.logger = logger;
        }

        public Result<long> GetAvailableFreeSpace(string? componentPath)
        {
            var componentFile = fileSystem.FileInfo.New(componentPath);
            // The property pattern only matches a non-null file info whose file does not exist.
            if (componentFile is { Exists: false })
            {
                logger.LogWarning("Failed to get disk space of component '{ComponentPath}' because the component could not be found.", componentPath);
                return Result.Fail($"The component at '{componentPath}' could not be found.");
            }

            var pathRoot = fileSystem.Path.GetPathRoot(componentFile.FullName);
            // A blank root gives zero free space rather than a failure, so the caller sees a
            // successful result of 0.
            var freeSpace = string.IsNullOrWhiteSpace(pathRoot) ? 0 : fileSystem.DriveInfo.New(pathRoot).AvailableFreeSpace;
            logger.LogDebug("Component has free space: '{FreeSpace}'.", freeSpace);
            return Result.Ok(freeSpace);
        }
    }
}
