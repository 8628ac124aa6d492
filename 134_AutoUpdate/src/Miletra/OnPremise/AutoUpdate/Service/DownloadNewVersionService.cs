/*
 * Runs the download of one update version after clearing old download files and checking free disk
 * space. If a drive lacks room, it records an "Aborted" history entry naming the drive errors and
 * returns a failure without downloading. Otherwise it returns the download manager's result
 * unchanged. Cancellation is only logged, while any other exception is recorded in history with
 * the exception; both then return the same generic failure.
 */
using FluentResults;
using Miletra.OnPremise.AutoUpdate.BL;
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.FileHandling;
using Miletra.OnPremise.AutoUpdate.IBL;
using Microsoft.Extensions.Logging;

namespace Miletra.OnPremise.AutoUpdate.Service
{
    internal class DownloadNewVersionService : IDownloadNewVersionService
    {
        private readonly ILogger<DownloadNewVersionService> _logger;
        private readonly IFileDownloadManager _fileDownloadManager;
        private readonly IFileCleaner _fileCleaner;
        private readonly IAutoUpdateHistoryManager _autoUpdateHistoryManager;
        private readonly ICheckDiskSpaceForUpdate _checkDiskSpaceForUpdate;

        public DownloadNewVersionService(ILogger<DownloadNewVersionService> logger, IFileDownloadManager fileDownloadManager, IFileCleaner fileCleaner, IAutoUpdateHistoryManager autoUpdateHistoryManager, ICheckDiskSpaceForUpdate checkDiskSpaceForUpdate)
        {
            _logger = logger;
            _fileDownloadManager = fileDownloadManager;
            _fileCleaner = fileCleaner;
            _autoUpdateHistoryManager = autoUpdateHistoryManager;
            _checkDiskSpaceForUpdate = checkDiskSpaceForUpdate;
        }

        public async Task<Result> ExecuteAsync(AutoUpdateVersion autoUpdateVersion, CancellationToken stoppingToken)
        {
            try
            {
                var version = autoUpdateVersion.Version;
                // Cleanup runs before the space check, so the check sees the drives as they are
                // after old files are removed.
                _fileCleaner.CleanupOldDownloadFiles(autoUpdateVersion);

                var diskSpaceRequiredForProductUpdate = _checkDiskSpaceForUpdate.GetDiskSpaceRequiredForDownload(autoUpdateVersion);
                if (!diskSpaceRequiredForProductUpdate.HasEnoughFreeDiskSpace(out var driveErrors))
                {
                    string abortReason = _checkDiskSpaceForUpdate.CreateInsufficientDiskSpaceMessage("Insufficient disk space available for download.", driveErrors);
                    await _autoUpdateHistoryManager.AddHistory("Aborted", version, abortReason, stoppingToken);
                    return Result.Fail(abortReason);
                }

                // A failed download result is passed straight back; no history entry is written
                // for it here.
                return await _fileDownloadManager.Download(autoUpdateVersion, stoppingToken);
            }
            catch (OperationCanceledException e)
            {
                // Unlike other exceptions, cancellation writes no history entry and falls through
                // to the generic failure below.
                _logger.LogError(e, "Cancellation received.");
            }
            catch (Exception e)
            {
                await _autoUpdateHistoryManager.AddHistory("Aborted", autoUpdateVersion.Version, "An unexpected error occurred while checking for new versions.", stoppingToken, e);
            }

            // Reached only from the catch blocks, since every path through the try block returns.
            return Result.Fail("An unexpected error occurred while checking for new versions.");
        }
    }
}
