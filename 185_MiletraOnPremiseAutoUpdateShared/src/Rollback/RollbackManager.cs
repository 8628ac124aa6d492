/*
 * Restores an installation folder from a backup folder. It checks both paths, deletes the current
 * installation contents through the file utilities, then copies the backup back in. The same
 * exclusion lists are passed to both the delete and the copy: the AutoUpdate subfolder, the backup
 * folder itself, and two file names. A failed delete does not stop the restore; it only produces a
 * warning after the copy. Any exception, including the one thrown for a blank destination, becomes
 * a failed Result instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using FluentResults;
using Miletra.OnPremise.AutoUpdate.Shared.FileHandling;
using Microsoft.Extensions.Logging;

namespace Miletra.OnPremise.AutoUpdate.Shared.Rollback;

public class RollbackManager : IRollbackManager
{
    private readonly IFileSystem _fileSystem;
    private readonly ILogger<RollbackManager> _logger;
    private readonly IFileUtils _fileUtils;

    public RollbackManager(IFileSystem fileSystem, ILogger<RollbackManager> logger, IFileUtils fileUtils)
    {
        _fileSystem = fileSystem;
        _logger = logger;
        _fileUtils = fileUtils;
    }

    public Result RollbackFolder(string sourceFolder, string destinationFolder)
    {
        try
        {
            var installLocation = destinationFolder;
            // A blank destination throws rather than returning Fail, so it reaches the catch below
            // and is reported as the generic rollback failure.
            if (string.IsNullOrWhiteSpace(installLocation))
            {
                throw new ArgumentException("The Miletra installation location is not set.");
            }

            if (!_fileSystem.Directory.Exists(sourceFolder))
            {
                _logger.LogError("The backup folder {@BackupFolder} does not exist.", sourceFolder);
                return Result.Fail("Backup folder not found.");
            }

            _logger.LogInformation("Deleting latest Miletra installation files: {@InstallLocation}.", installLocation);
            var autoupdaterFolderPath = _fileSystem.Path.Combine(installLocation, "AutoUpdate");
            // Excluding sourceFolder matters when the backup lives under installLocation, since
            // deleting it first would leave nothing to restore.
            List<string> excludedIgnoreDirectories = [autoupdaterFolderPath, sourceFolder];
            List<string> excludedIgnoreFiles = ["errorlog.txt", ".log"];

            var result = _fileUtils.DeleteDirectory(installLocation, installLocation, excludedIgnoreDirectories, excludedIgnoreFiles);

            _logger.LogInformation("Restoring backup {@BackupFile} to directory {@InstallLocation}.", sourceFolder, installLocation);
            _fileUtils.CopyDirectoryRecursively(sourceFolder, installLocation, excludedIgnoreDirectories, excludedIgnoreFiles);
            _logger.LogInformation("Restored backup {@BackupFile} to directory {@InstallLocation}.", sourceFolder, installLocation);

            // This is checked only after the copy, so files that could not be removed never block
            // the restore.
            if (result.IsFailed)
            {
                _logger.LogWarning("The backup was restored, but these files could not be removed: {@Errors}.", result.Errors.Select(x => x.Message));
            }

            return Result.Ok();
        }
        catch (Exception e)
        {
            _logger.LogError(e, "An unexpected exception occurred while extracting the archived backup.", Array.Empty<object>());
            return Result.Fail("Could not rollback service.");
        }
    }
}
