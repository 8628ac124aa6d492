/*
 * Download settings with one folder path, which SetDefaultIfEmpty fills with
 * CommonApplicationData\Miletra\Downloads when it is empty.
 */
using System.IO.Abstractions;

namespace Miletra.OnPremise.AutoUpdate.Configuration.Options;

public class DownloadOptions
{
    public const string DownloadOptionsSection = "DownloadOptions";

    public string DownloadFolder { get; set; } = string.Empty;

    public DownloadOptions SetDefaultIfEmpty(IFileSystem fileSystem)
    {
        // Only null or empty triggers the default, so a whitespace-only path is kept; the method
        // returns the same instance.
        if (string.IsNullOrEmpty(DownloadFolder))
        {
            var commonAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            DownloadFolder = fileSystem.Path.Combine(commonAppDataPath, "Miletra", "Downloads");
        }

        return this;
    }
}
