/*
 * Downloads the installer files of an update version, skips files already on disk whose checksum
 * matches, and records each stage in the update history. Download checks the URL and prepares the
 * installers folder. CollectPackagesForVersion then asks GetFilesToDownload for missing or corrupt
 * files and fetches them one at a time through DownloadFile, verifying each checksum right after
 * it is written. Failures come back as Result values instead of exceptions, and a file that fails
 * download or verification is deleted so a later run fetches it again. The HTTP client's timeout
 * and proxy settings are logged at construction.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using FluentResults;
using Microsoft.Extensions.Logging;
using Flurl.Http;
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.IBL;
using Miletra.OnPremise.AutoUpdate.Shared.FileVerification;
using Miletra.OnPremise.AutoUpdate.Shared.FileHandling;
using System.IO;

namespace Miletra.OnPremise.AutoUpdate.FileHandling
{
    public class FileDownloadManager : IFileDownloadManager, IDisposable
    {
        /// <summary>
        /// Flurl wrapper around the injected HttpClient; every request in this class goes through
        /// it, and Dispose releases it.
        /// </summary>
        private readonly FlurlClient _client;
        private readonly IFileSystem _fileSystem;
        private readonly ILogger<FileDownloadManager> _logger;
        private readonly IFileVerifier _verifier;
        private readonly IAutoUpdateHistoryManager _autoUpdateHistoryManager;
        private readonly IAutoUpdateFileManager _autoUpdateFileManager;
        private readonly IFileUtils _fileUtils;
        /// <summary>
        /// Set by Dispose so the client is disposed at most once.
        /// </summary>
        private bool _disposed;

        public FileDownloadManager(HttpClient httpClient, IFileSystem fileSystem, ILogger<FileDownloadManager> logger, IFileVerifier verifier, IAutoUpdateHistoryManager autoUpdateHistoryManager, IAutoUpdateFileManager autoUpdateFileManager, IFileUtils fileUtils)
        {
            _client = new FlurlClient(httpClient);
            _fileSystem = fileSystem;
            _logger = logger;
            _verifier = verifier;
            _autoUpdateHistoryManager = autoUpdateHistoryManager;
            _autoUpdateFileManager = autoUpdateFileManager;
            _fileUtils = fileUtils;

            // Diagnostic: Log HttpClient configuration
            _logger.LogInformation("FileDownloadManager initialized. HttpClient Timeout: {Timeout}, MaxResponseContentBufferSize: {MaxSize}",
                _client.Settings.Timeout, httpClient.MaxResponseContentBufferSize);

            // Diagnostic: Log proxy configuration - inspect handler chain
            var httpClientHandler = GetInnermostHttpClientHandler(httpClient);

            if (httpClientHandler != null)
            {
                // Asks the handler's proxy which address it would use for a sample host; a null
                // Proxy is logged as "None".
                var proxy = httpClientHandler.Proxy?.GetProxy(new Uri("https://download.miletra.com"));
                _logger.LogInformation("HttpClient Proxy Configuration - Proxy: {Proxy}, UseProxy: {UseProxy}, UseDefaultCredentials: {UseDefaultCredentials}",
                    proxy?.ToString() ?? "None", httpClientHandler.UseProxy, httpClientHandler.UseDefaultCredentials);
            }
            else
            {
                _logger.LogWarning("Unable to retrieve HttpClientHandler details - proxy configuration cannot be verified");
            }
        }

        /// <summary>
        /// Returns the HttpClientHandler at the bottom of the client's handler chain, or null when
        /// it cannot be reached; the constructor uses it only for logging.
        /// </summary>
        static HttpClientHandler? GetInnermostHttpClientHandler(HttpClient client)
        {
            try
            {
                // Reads the non-public handler field of HttpMessageInvoker; if the runtime has no
                // such field, handlerField is null, handler stays null and the method returns
                // null.
                var handlerField = typeof(HttpMessageInvoker).GetField("_handler", BindingFlags.NonPublic | BindingFlags.Instance);
                var handler = handlerField?.GetValue(client);

                // Unwraps each DelegatingHandler through InnerHandler; a chain of logging handler,
                // then retry handler, then HttpClientHandler takes two steps.
                while (handler is DelegatingHandler delegating)
                    handler = typeof(DelegatingHandler).GetProperty("InnerHandler", BindingFlags.Public | BindingFlags.Instance)?.GetValue(delegating);

                // Any other terminal handler type also yields null, which the constructor reports
                // as a warning.
                return handler as HttpClientHandler;
            }
            catch
            {
                // Any reflection failure yields null, so diagnostics never stop construction.
                return null;
            }
        }

        public async Task<Result> Download(AutoUpdateVersion newVersionToDownload, CancellationToken stoppingToken)
        {
            try
            {
                // An empty or whitespace URL aborts before any folder or network work and is
                // recorded in the history.
                if (string.IsNullOrWhiteSpace(newVersionToDownload.DownloadUrl))
                {
                    await _autoUpdateHistoryManager.AddHistory("Aborted", newVersionToDownload.Version, "No url specified.", stoppingToken);
                    return Result.Fail("No url specified.");
                }

                // The installers folder must be ready before any file path is written.
                _autoUpdateFileManager.InitializeInstallersPath();

                return await CollectPackagesForVersion(newVersionToDownload, stoppingToken);
            }
            catch (Exception ex)
            {
                // Catches exceptions from history writes, folder setup or checksum calls.
                // DownloadFile returns its own failures instead of throwing.
                await _autoUpdateHistoryManager.AddHistory("Aborted", newVersionToDownload.Version, "An unexpected error occurred while downloading the file.", stoppingToken, ex);
                return Result.Fail("Unable to download file.");
            }
        }

        async Task<Result> CollectPackagesForVersion(AutoUpdateVersion versionToDownload, CancellationToken stoppingToken)
        {
            var filesToDownload = await GetFilesToDownload(versionToDownload);
            var versionName = versionToDownload.Version;

            // An empty list means every file is on disk and verified; no history entry is written
            // in that case.
            if (filesToDownload.Count == 0)
            {
                _logger.LogDebug("{name}: Already downloaded and verified successfully.", versionName);
            }
            else
            {
                await _autoUpdateHistoryManager.AddHistory("Downloading", versionName, $"Downloading new version : {versionName}", stoppingToken);
                 
                // Files are processed in order, and the first failure returns at once. Files
                // already downloaded stay on disk and are re-verified on the next run rather than
                // fetched again.
                foreach (AutoUpdateFileInfo file in filesToDownload)
                {
                    var downloadResult = await DownloadFile(file.Url, file.FilePath, versionName, stoppingToken);
                    if (downloadResult.IsFailed)
                    {
                        return downloadResult;
                    }

                    _logger.LogInformation("Downloaded successfully.");
                    _logger.LogDebug("Verifying hash.");
                    var hashResult = await _verifier.VerifyChecksum(file.FilePath, file.Hash);
                    // IsFailed is checked first, so Value is read only on a successful result.
                    // Either a failed check or a mismatch deletes the file.
                    if (hashResult.IsFailed || !hashResult.Value)
                    {
                        _fileUtils.TryDeleteFile(file.FilePath);
                        await _autoUpdateHistoryManager.AddHistory("Aborted", versionName, $"Hash of download file did not match.", stoppingToken);
                        return Result.Fail("Hash of download file did not match.");
                    }
                }
           
                await _autoUpdateHistoryManager.AddHistory("Downloaded", versionName, $"{versionName} downloaded and verified successfully.", stoppingToken);
            }
            return Result.Ok();
        }

        async Task<List<AutoUpdateFileInfo>> GetFilesToDownload(AutoUpdateVersion versionToDownload)
        {
            var toDownload = new List<AutoUpdateFileInfo>();
            // Files not on disk go straight into the list, while files on disk are re-hashed
            // first.
            foreach (var file in _autoUpdateFileManager.GetFileInfoForVersion(versionToDownload))
            {
                if (file.AvailableOnDisk)
                {
                    var integrity = await _verifier.VerifyChecksum(file.FilePath, file.Hash);
                    // A null result, a failed check or a false value all count as corrupt.
                    if (integrity != null && integrity.IsSuccess && integrity.Value)
                        continue;

                    _logger.LogWarning("{FilePath} is missing, unreadable, or does not match its expected hash; downloading it again.", file.FilePath);
                    _fileUtils.TryDeleteFile(file.FilePath);
                }
                toDownload.Add(file);
            }
            return toDownload;
        }

        public async Task<Result> DownloadFile(string url, string targetFilePath, string version, CancellationToken stoppingToken)
        {
            try
            {
                _logger.LogInformation("Starting download from {@Url} to {@TargetPath}", url, targetFilePath);

                // AllowHttpStatus(404) makes a 404 return a response instead of throwing, while
                // other error statuses raise FlurlHttpException, handled below.
                // ResponseContentRead waits until the whole body has been received.
                using var response = await _client.Request(url).AllowHttpStatus(404).GetAsync(HttpCompletionOption.ResponseContentRead, stoppingToken);
                _logger.LogInformation("Received response ({@StatusCode}) when downloading from {@Url}", response.StatusCode, url);

                // The target file has not been opened yet at this point, so nothing needs
                // deleting.
                if (response.StatusCode == 404)
                {
                    await _autoUpdateHistoryManager.AddHistory("Aborted", version, $"Could not download file at {url}.", stoppingToken);
                    return Result.Fail($"No file was found at {url}.");
                }

                await using var responseStream = await response.GetStreamAsync();

                // FileMode.Create truncates any existing file at the target path.
                await using (var fileStream = _fileSystem.FileStream.New(targetFilePath, FileMode.Create, FileAccess.Write))
                {
                    await responseStream.CopyToAsync(fileStream, stoppingToken);
                    _logger.LogInformation("Successfully downloaded and saved file to {@TargetPath}", targetFilePath);
                    // Returning inside the using block disposes the file stream before the caller
                    // verifies the checksum.
                    return Result.Ok();
                }
            }
            catch (FlurlHttpException httpEx)
            {
                _logger.LogError(httpEx, "Flurl HTTP error downloading from {@Url}. Status: {@Status}, InnerException: {@InnerException}",
                    url, httpEx.StatusCode, httpEx.InnerException?.Message);
                _fileUtils.TryDeleteFile(targetFilePath);
                return Result.Fail($"Unable to download file from {url}. HTTP status: {httpEx.StatusCode}. Error: {httpEx.Message}");
            }
            catch (Exception ex)
            {
                // This also catches cancellation through stoppingToken, so a partly written file
                // is removed.
                _logger.LogError(ex, "Unexpected error downloading from {Url}", url);
                _fileUtils.TryDeleteFile(targetFilePath);
                return Result.Fail($"Unexpected error downloading file from {url}: {ex.Message}");
            }
        }

        public void Dispose()
        {
            // Repeated calls do nothing after the first.
            if (!_disposed)
            {
                _client?.Dispose();
                _disposed = true;
            }
        }
    }
}
