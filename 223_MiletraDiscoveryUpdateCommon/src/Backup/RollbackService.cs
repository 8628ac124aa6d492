/*
 * Restores an installed component by emptying the directory that contains its path and then
 * unpacking a backup archive over it. Subdirectories are removed recursively first. Then each
 * top-level file is deleted, or renamed with the upgrade suffix when deletion throws, so a locked
 * file stops occupying its name. Remaining suffixed files are deleted next, and only after that is
 * the archive extracted, with overwriting, into the same directory. Any exception along the way is
 * logged and becomes a failed result, and whatever was already removed stays removed.
 */
using System;
using Miletra.Discovery.Update.Common.FileHandling;
using Miletra.FluentResults;
using Microsoft.Extensions.Logging;
using System.IO.Abstractions;
using Miletra.Discovery.Communication.CommunicationMessages;
using Miletra.Discovery.Common.Constants;
using Miletra.Discovery.Common.Components;

namespace Miletra.Discovery.Update.Common.Backup;

public class RollbackService : IRollbackService
{
    private readonly IFileSystem _fileSystem;
    private readonly ILogger<RollbackService> _logger;
    private readonly IZipFile _zipFile;

    public RollbackService(IFileSystem fileSystem, IZipFile zipFile, ILogger<RollbackService> logger)
    {
        _fileSystem = fileSystem;
        _zipFile = zipFile;
        _logger = logger;
    }

    public Result Rollback(InstalledComponent componentToRollBack, string backupLocation)
    {
        // The component path is treated as a file inside the directory to reset. A bare file name
        // or a root path yields no directory, so the call fails here before anything is touched.
        var directory = _fileSystem.Path.GetDirectoryName(componentToRollBack.Path);
        if (string.IsNullOrWhiteSpace(directory))
        {
            return Result.Fail("Could not get directory name for component with path " + componentToRollBack.Path + ".");
        }

        try
        {
            var directoryInfo = _fileSystem.DirectoryInfo.New(directory);
            foreach (var directoryToDelete in directoryInfo.GetDirectories())
            {
                directoryToDelete.Delete(recursive: true);
                _logger.LogDebug("Deleted directory {Directory}", directoryToDelete.FullName);
            }

            // If a delete operation fails, move the file
            foreach (var fileToDelete in directoryInfo.GetFiles())
            {
                // The first file that can be neither deleted nor renamed stops the rollback and
                // returns its failure. Files handled earlier stay removed and no extraction
                // happens.
                var deleteResult = DeleteWithFallbackMove(fileToDelete);
                if (deleteResult.IsFailed)
                {
                    _logger.LogWarning("Reverting component failed. Component might be in broken state.");
                    return deleteResult;
                }
            }

            // This scan runs after the subdirectories are gone, so it finds suffixed files in the
            // top directory, including ones renamed just above. If one still cannot be deleted,
            // the exception reaches the catch below.
            foreach (var fileToDelete in directoryInfo.GetFiles($"*{Constants.UpgradeSuffix}", SearchOption.AllDirectories))
            {
                fileToDelete.Delete();
                _logger.LogDebug("Deleted file {File}", fileToDelete.FullName);
            }

            _zipFile.Extract(backupLocation, directory);
            _logger.LogInformation("Successfully reverted files in directory {Directory}", directory);

            return Result.Ok();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Reverting component failed. Component might be in broken state.");
            return Result.Fail($"Reverting component {componentToRollBack.ComponentType} failed. See log for details.");
        }
    }

    /// <summary>
    /// Returns success when the file no longer has its original name, whether through deletion or
    /// the rename fallback. It fails only when both attempts throw.
    /// </summary>
    private Result DeleteWithFallbackMove(IFileInfo fileToDelete)
    {
        try
        {
            fileToDelete.Delete();
            _logger.LogDebug("Deleted file {File}", fileToDelete.FullName);
            return Result.Ok();
        }
        catch (Exception e)
        {
            _logger.LogWarning(e, "Unable to delete {File}. Moving it as file might be locked.", fileToDelete.FullName);
        }

        // MoveTo could fail, as a previously moved *.upgrade file could already exist, and there can only be 1.
        try
        {
            fileToDelete.MoveTo(fileToDelete.FullName + Constants.UpgradeSuffix);
            _logger.LogDebug("Deleted component {File} by moving it to {NewFile}", fileToDelete.FullName, fileToDelete.FullName + Constants.UpgradeSuffix);
            return Result.Ok();
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Unable to move {File} to remove file lock.", fileToDelete.FullName);
        }

        return Result.Fail($"Unable to remove file ({fileToDelete.FullName}) as it is locked.");
    }
}
