/*
 * Checks its inputs, then replaces the target directory with a fresh recursive copy of the source
 * through IFileUtils, returning a FluentResults Result. The order matters: an existing target is
 * deleted before copying, so the backup holds only what the source holds now. Only a blank source
 * path throws. A blank target, a missing source or any exception from the delete or the copy comes
 * back as a failed Result, and exceptions are logged.
 */
using System;
using System.IO.Abstractions;
using FluentResults;
using Miletra.OnPremise.AutoUpdate.Shared.FileHandling;
using Microsoft.Extensions.Logging;

namespace Miletra.OnPremise.AutoUpdate.Shared.Backup;

/// <summary>
/// Service to create a backup (snapshot) of a source directory to a target directory. 
/// </summary>
public interface IBackupService
{
    /// <summary>
    /// Creates a backup (snapshot) of the source directory to the target directory.
    /// </summary>
    /// <param name="sourceDirectory">The source directory.</param>
    /// <param name="targetDirectory">The target directory.</param>
    /// <returns>The result of this action.</returns>
    Result TakeBackup(string sourceDirectory, string targetDirectory);
}

/// <summary>
/// Implementation for the <see cref="IBackupService"/>.
/// </summary>
public class BackupService(IFileSystem fileSystem, ILogger<BackupService> logger, IFileUtils fileUtils)
    : IBackupService
{
    /// <inheritdoc />
    public Result TakeBackup(string sourceDirectory, string targetDirectory)
    {
        // A null, empty or whitespace-only source path is treated as a caller error and throws,
        // unlike the checks below, which return a failed Result.
        if (string.IsNullOrWhiteSpace(sourceDirectory))
        {
            throw new ArgumentException("The Miletra installation location is not set.");
        }

        if (string.IsNullOrWhiteSpace(targetDirectory))
        {
            return Result.Fail(
                $"The app setting 'optionBackupOptions:TargetDirectory' is not set.");
        }

        if (!fileSystem.Directory.Exists(sourceDirectory))
        {
            return Result.Fail($"The source directory does not exist.");
        }

        // Without this delete, the copy would overwrite matching files but keep stale files from
        // an earlier backup alongside them.
        if (fileSystem.Directory.Exists(targetDirectory))
        {
            try
            {
                logger.LogDebug("Deleting {@TargetDirectory}.", targetDirectory);
                // If the target is a reparse point, TryDeleteDirectory leaves it in place and
                // returns without throwing.
                fileUtils.TryDeleteDirectory(targetDirectory, recursive: true);
                logger.LogInformation(
                    "The backup directory {@TargetDirectory} already existed, so it was deleted.",
                    targetDirectory);
            }
            catch (Exception e)
            {
                logger.LogError(e, "An error occurred while trying to delete {@TargetDirectory}", targetDirectory);
                // The Result carries only the exception message; the full exception goes to the
                // log.
                return Result.Fail(e.Message);
            }
        }

        try
        {
            logger.LogInformation("Creating back-up of {@source} to {@destination}.",
                sourceDirectory, targetDirectory);
            // The empty list excludes no subdirectories and no suffix filter is passed, so every
            // file and subdirectory that is not a reparse point is copied.
            fileUtils.CopyDirectoryRecursively(sourceDirectory, targetDirectory, []);
            logger.LogInformation("Took backup {@destination} from directory {@source}.", targetDirectory,
                sourceDirectory);
            return Result.Ok();
        }
        catch (Exception e)
        {
            logger.LogError(e, "An unexpected error occurred while creating a zip archive.");
            return Result.Fail(e.Message);
        }
    }
}
