/*
 * Installs a new self-update package into a target directory. An existing directory is first
 * backed up under the SelfUpdate subfolder of the configured backup root, and a missing one is
 * created. The zip's checksum is then checked against the given hash, and only a matching zip is
 * extracted into the directory. Failures come back as a failed Result rather than an exception,
 * and extraction errors are logged and wrapped.
 */
using System.IO.Abstractions;
using FluentResults;
using Miletra.OnPremise.AutoUpdate.Configuration.Options;
using Miletra.OnPremise.AutoUpdate.Shared.Backup;
using Miletra.OnPremise.AutoUpdate.Shared.FileHandling;
using Miletra.OnPremise.AutoUpdate.Shared.FileVerification;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Miletra.OnPremise.AutoUpdate.BL.Update;
public class SelfUpdateUpdater (IFileSystem fileSystem, IBackupService backupService, IOptionsMonitor<BackupOptions> backupOptions, IZipFile zipFile, IFileVerifier fileVerifier, ILogger<ISelfUpdateUpdater> logger) : ISelfUpdateUpdater
{
    private readonly IBackupService _backupService = backupService;

    private readonly IOptionsMonitor<BackupOptions> _backupOptions = backupOptions;

    private readonly IFileSystem _fileSystem = fileSystem;

    private readonly IZipFile _zipFile = zipFile;

    private readonly IFileVerifier _fileVerifier = fileVerifier;

    private readonly ILogger<ISelfUpdateUpdater> _logger = logger;

    public async Task<Result> Update(string selfUpdatePath, string newVersionZipPath, string hash)
    {
        if (_fileSystem.Directory.Exists(selfUpdatePath))
        {
            // The backup root is read from CurrentValue on each call, so a changed TargetDirectory
            // applies to the next update without rebuilding this object.
            var backupPath = _fileSystem.Path.Combine(_backupOptions.CurrentValue.TargetDirectory, "SelfUpdate");
            _backupService.TakeBackup(selfUpdatePath, backupPath);
        }
        else
        {
            _fileSystem.Directory.CreateDirectory(selfUpdatePath);
        }

        // Verification runs after the backup or directory creation, so a rejected zip still leaves
        // the backup taken and the directory in place.
        var checksumResult = await _fileVerifier.VerifyChecksum(newVersionZipPath, hash);
        if (checksumResult.IsFailed || !checksumResult.Value)
        {
            _logger.LogError("Checksum verification failed.");
            return Result.Fail(checksumResult.Errors);
        }

        try
        {
            _zipFile.Extract(newVersionZipPath, selfUpdatePath);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "An error occurred while extracting the new version zip file.");
            return Result.Fail("An error occurred while extracting the new version zip file.");
        }

        return Result.Ok();
    }
}
