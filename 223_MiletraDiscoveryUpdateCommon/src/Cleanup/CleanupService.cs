/*
 * Deletes leftover backup files from the update folder of an ItAgent installation. The product
 * type and installation directory come from the build information provider. Other product types
 * and a missing update folder are treated as nothing to do and return success. Apart from
 * unexpected exceptions, only a missing installation directory fails the call.
 */
using System;
using Miletra.Discovery.Common.BuildInformation;
using Miletra.FluentResults;
using Microsoft.Extensions.Logging;
using System.IO.Abstractions;
using Miletra.Discovery.Common.Constants;

namespace Miletra.Discovery.Update.Common.Cleanup;

public class CleanupService : ICleanupService
{
    private readonly ILogger<CleanupService> _logger;
    private readonly IFileSystem _fileSystem;
    private readonly IBuildInformationProvider _buildInformationProvider;

    public CleanupService(ILogger<CleanupService> logger, IFileSystem fileSystem, IBuildInformationProvider buildInformationProvider)
    {
        _logger = logger;
        _fileSystem = fileSystem;
        _buildInformationProvider = buildInformationProvider;
    }

    /// <summary>
    /// Used to cleanup the *.bak files in the Scanning folder.
    /// </summary>
    public Result CleanupOldItAgentBackupFiles()
    {
        try
        {
            var productType = _buildInformationProvider.GetProductType();
            if (productType != InstalledProductType.ItAgent)
            {
                _logger.LogDebug("Installed discovery is not ItAgent ({ProductType})", productType);
                return Result.Ok();
            }

            // A null directory makes Directory.Exists return false, so a provider that cannot
            // resolve the installation path ends in the failure below.
            string? installationDirectory = _buildInformationProvider.GetInstallationDirectory()?.FullName;
            if (!_fileSystem.Directory.Exists(installationDirectory))
            {
                _logger.LogWarning("Cannot clean up files as discovery directory {Directory} does not exist", installationDirectory);
                return Result.Fail("Scanning directory not found.");
            }

            string downloadPath = _fileSystem.Path.Combine(installationDirectory, Constants.UpdateFolder);
            if (!_fileSystem.Directory.Exists(downloadPath))
            {
                return Result.Ok();
            }

            // GetFiles matches the pattern in the update folder itself only, not in its
            // subdirectories.
            string[] files = _fileSystem.Directory.GetFiles(downloadPath, Constants.BackupFilePattern);
            foreach (var file in files)
            {
                // Per-file errors are logged and skipped, so a locked backup file still leaves the
                // overall result successful.
                try
                {
                    _fileSystem.File.Delete(file);
                    _logger.LogInformation("Deleted old backup file {File}", file);
                }
                catch (Exception e)
                {
                    _logger.LogWarning(e, "Unable to delete old backup file {File}", file);
                }
            }
        }
        catch (Exception e)
        {
            _logger.LogWarning(e, "Unable to clean up *.bak files in the Scanning folder.");
            return Result.Fail("Unable to clean up *.bak files in the Scanning folder.");
        }


        return Result.Ok();
    }
}
