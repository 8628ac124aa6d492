/*
 * Estimates the space a backup of a component needs: the total size of every file in the directory
 * holding the component, subfolders included. Any exception during the scan is logged and turned
 * into a failed Result, so callers get a result rather than an exception.
 */
using System;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using Miletra.Discovery.Common.Components;
using Miletra.Discovery.Communication.CommunicationMessages;
using Miletra.FluentResults;
using Microsoft.Extensions.Logging;

namespace Miletra.Discovery.Update.Common.Prerequisites
{
    public class ServiceBackupDiskSpaceGatherer : IRequiredDiskSpaceGatherer
    {
        private readonly IFileSystem fileSystem;
        private readonly ILogger<ServiceBackupDiskSpaceGatherer> logger;

        public ServiceBackupDiskSpaceGatherer(IFileSystem fileSystem, ILogger<ServiceBackupDiskSpaceGatherer> logger)
        {
            this.fileSystem = fileSystem;
            this.logger = logger;
        }

        public Result<long> GetRequiredDiskSpace(InstalledComponent targetComponent)
        {
            try
            {
                var sourcePath = fileSystem.Path.GetDirectoryName(targetComponent.Path);
                // GetDirectoryName yields null or empty for an empty path or a root path, and that
                // is rejected here.
                if (string.IsNullOrWhiteSpace(sourcePath))
                {
                    return Result.Fail($"The component path '{targetComponent.Path}' is invalid.");
                }

                // For example, files of 3 MB and 2 MB anywhere under the folder give a requirement
                // of 5 MB.
                var totalDiskSpace = fileSystem.DirectoryInfo.New(sourcePath).GetFiles("*.*", SearchOption.AllDirectories).Sum(file => file.Length);
                logger.LogDebug("Total space required for backups of update component: '{TotalDiskSpace}'.", totalDiskSpace);
                return Result.Ok(totalDiskSpace);
            }
            catch (Exception e)
            {
                logger.LogError(e, "Failed to calculate disk space for Service '{Service}'.", targetComponent.ComponentType);
                return Result.Fail($"Failed to get the disk space for Service {targetComponent.ComponentType}.");
            }
        }
    }
}
