/*
 * Declares two cancellable downloads: one for a whole version, and one for a single URL to a
 * target path tagged with a version string. Both return a Result.
 */
using Miletra.OnPremise.AutoUpdate.Domain;
using FluentResults;

namespace Miletra.OnPremise.AutoUpdate.FileHandling;

public interface IFileDownloadManager
{
    public Task<Result> Download(AutoUpdateVersion newVersionToDownload, CancellationToken stoppingToken);
    public Task<Result> DownloadFile(string url, string targetFilePath, string version, CancellationToken stoppingToken);
}
