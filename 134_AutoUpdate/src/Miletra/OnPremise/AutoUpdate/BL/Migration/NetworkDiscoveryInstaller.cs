/*
 * Downloads the network discovery installer into a Downloads folder under the common application
 * data directory and runs it unattended with the migration's cloud linking token; it can also run
 * a given uninstaller unattended. InstallNetworkDiscovery first deletes any file already at the
 * target path, then DownloadInstallerFile creates the folder, checks free disk space and
 * downloads. Only after a successful download does RunInstaller start the file and turn its exit
 * code into a Result. Failures come back as FluentResults values, with exceptions caught and
 * converted, and an exit code of 0 is the only one treated as success.
 */
using System.Diagnostics;
using System.IO.Abstractions;
using System.Text;
using FluentResults;
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.Domain.Migration;
using Miletra.OnPremise.AutoUpdate.FileHandling;
using Miletra.OnPremise.AutoUpdate.IBL;
using Miletra.OnPremise.AutoUpdate.IBL.Migration;
using Miletra.OnPremise.AutoUpdate.Shared.FileHandling;
using Miletra.OnPremise.AutoUpdate.Utilities;
using Microsoft.Extensions.Logging;

namespace Miletra.OnPremise.AutoUpdate.BL.Migration;

public class NetworkDiscoveryInstaller(
    ILogger<NetworkDiscoveryInstaller> logger, 
    IFileSystem fileSystem, 
    ICheckDiskSpaceForUpdate checkDiskSpaceForUpdate,
    IFileDownloadManager fileDownloadManager,
    IFileUtils fileUtils)
    : INetworkDiscoveryInstaller
{
    public async Task<Result> InstallNetworkDiscovery(NetworkDiscoveryMigration migration, AutoUpdateVersion autoUpdateVersion,
        CancellationToken cancellationToken)
    {
        try
        {
            var programdataFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

            var downloadFolderLocation = fileSystem.Path.Combine(programdataFolder, "Miletra", "Downloads");
            // The target path depends only on the version's file name, so repeated runs for the
            // same version reuse one path.
            var downloadTempInstallerPath = fileSystem.Path.Combine(downloadFolderLocation, autoUpdateVersion.FileName);

            // A file already at this path is removed before downloading, so the installer that
            // runs comes from this download.
            if (fileSystem.File.Exists(downloadTempInstallerPath))
            {
                logger.LogInformation("Installer already exists at {InstallerPath}, deleting it before download.", downloadTempInstallerPath);
                fileUtils.TryDeleteFile(downloadTempInstallerPath);
            }

            var downloadResult = await DownloadInstallerFile(autoUpdateVersion, downloadFolderLocation, downloadTempInstallerPath, cancellationToken);
            if (downloadResult.IsFailed)
            {
                // Download errors are passed through unchanged, and the installer never runs in
                // this case.
                return Result.Fail(downloadResult.Errors);
            }

            return await RunInstaller(migration, downloadTempInstallerPath);
        }
        catch (Exception ex)
        {
            // Any exception from the download or the installer process ends here, is logged with
            // its details, and is reported to the caller only as a generic failure message.
            logger.LogError(ex,
                "An unexpected exception occurred while installing {MiletraNetworkDiscovery}.", Constants.MiletraNetworkDiscovery);
            return Result.Fail($"Could not install {Constants.MiletraNetworkDiscovery}.");
        }
    }
    
    public async Task<Result> UninstallNetworkDiscovery(string uninstallPath, CancellationToken cancellationToken)
    {
        try
        {
            // This check and the process launch use System.IO directly rather than the injected
            // IFileSystem, so they always look at the real disk.
            if (!File.Exists(uninstallPath))
            {
                return Result.Fail("Cannot locate uninstaller");
            }

            logger.LogInformation("Starting uninstall of {MiletraNetworkDiscovery} from {UninstallPath}", Constants.MiletraNetworkDiscovery, uninstallPath);
            var uninstallerArgs = new StringBuilder("--mode unattended");

            var uninstallProcess = new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    FileName = uninstallPath,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    Arguments = uninstallerArgs.ToString()
                },
            };

            uninstallProcess.Start();
            // ExitCode can only be read after the process has exited, so it must be awaited first.
            await uninstallProcess.WaitForExitAsync();
            
            logger.LogInformation("Process {Location} exited with code {Code}: {Message}", uninstallPath, uninstallProcess.ExitCode,
                NetworkDiscoveryInstallerExitCodes.GetMessageForCode(uninstallProcess.ExitCode));

            // The mapped exit-code message appears only in the log; the failed Result carries just
            // the numeric code.
            return uninstallProcess.ExitCode == 0 ? Result.Ok() : Result.Fail($"Uninstall failed with exit code {uninstallProcess.ExitCode}");
        }
        catch (Exception ex)
        {
            // Failures such as the executable being unable to start become a failed Result holding
            // the exception message, and nothing is logged here.
            return Result.Fail(ex.Message);
        }
    }

    private async Task<Result> RunInstaller(NetworkDiscoveryMigration migration, string downloadTempInstallerPath)
    {
        // This repeats the existence check right before launching, so a missing installer fails
        // cleanly instead of throwing from Process.Start.
        if (!File.Exists(downloadTempInstallerPath))
        {   
            return Result.Fail("Cannot locate installer");
        }
        
        var cloudLinkToken = migration.CloudLinkingToken;

        logger.LogInformation("Starting installation of {MiletraNetworkDiscovery} from {InstallerPath}", Constants.MiletraNetworkDiscovery, downloadTempInstallerPath);
        var installerArgs = new StringBuilder();
        // The token goes through QuoteArgument so that spaces or quotes in it stay a single
        // argument, and a null token becomes an empty quoted argument.
        installerArgs.Append($"--mode unattended --accepteula 1 --components hub,itsensor --installnpcapdriver 1 --dcomautoconfig 1 --cloudtoken {QuoteArgument(cloudLinkToken)}");

        var process = new Process
        {
            StartInfo = new ProcessStartInfo
            {
                FileName = downloadTempInstallerPath,
                WindowStyle = ProcessWindowStyle.Hidden,
                Arguments = installerArgs.ToString()
            },
        };

        process.Start();
        await process.WaitForExitAsync();
        
        
        logger.LogInformation("Process {location} exited with code {code}: {Message}", downloadTempInstallerPath, process.ExitCode,
            NetworkDiscoveryInstallerExitCodes.GetMessageForCode(process.ExitCode));

        return process.ExitCode == 0 ? Result.Ok() : Result.Fail($"Installation failed with exit code {process.ExitCode}");
    }

    /// <summary>
    /// Wraps the value in double quotes using the Windows command-line escaping convention, where
    /// backslashes are literal unless they come before a double quote. Runs of backslashes are
    /// counted and held back until the next character shows whether they need doubling. For
    /// example, a\"b becomes "a\\\"b", with three backslashes before the quote, and C:\dir\ becomes
    /// "C:\dir\\".
    /// </summary>
    private static string QuoteArgument(string? value)
    {
        var quoted = new StringBuilder("\"");
        var backslashes = 0;
        foreach (var c in value ?? string.Empty)
        {
            if (c == '\\')
            {
                backslashes++;
                continue;
            }

            // Before a quote, the held backslashes are doubled and one more is added to escape the
            // quote itself. Before any other character, they are written unchanged.
            quoted.Append('\\', c == '"' ? backslashes * 2 + 1 : backslashes);
            quoted.Append(c);
            backslashes = 0;
        }

        // Trailing backslashes are doubled so the closing quote is not read as escaped.
        quoted.Append('\\', backslashes * 2).Append('"');
        return quoted.ToString();
    }

    private async Task<Result> DownloadInstallerFile(AutoUpdateVersion autoUpdateVersion, string downloadFolderLocation,
        string downloadTempInstallerPath, CancellationToken cancellationToken)
    {
        try
        {
            // The folder must exist before the download can write into it.
            if (!fileSystem.Directory.Exists(downloadFolderLocation))
            {
                logger.LogInformation("Creating download directory at {DownloadDirectory}", downloadFolderLocation);
                fileSystem.Directory.CreateDirectory(downloadFolderLocation);
            }

            // Verify that enough space is free before downloading the update
            var diskSpaceRequired = checkDiskSpaceForUpdate.GetDiskSpaceRequiredForDownload(autoUpdateVersion);

            // The out parameter lists the disks that fall short, and these feed into the failure
            // message.
            if (!diskSpaceRequired.HasEnoughFreeDiskSpace(out var disks))
            {
                return Result.Fail(checkDiskSpaceForUpdate
                    .CreateInsufficientDiskSpaceMessage("Insufficient disk space available for download.", disks));
            }

            logger.LogInformation("Sufficient disk space available for download.");

            return await fileDownloadManager.DownloadFile(autoUpdateVersion.DownloadUrl, downloadTempInstallerPath, autoUpdateVersion.Version, cancellationToken);
        }
        catch (OperationCanceledException ex)
        {
            // Cancellation is logged and falls through to the same generic failure as other
            // errors, so the caller cannot tell the two apart.
            logger.LogError(ex, "Cancellation received.");
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "An unexpected error occurred while checking for new versions.");
        }

        return Result.Fail("An unexpected error occurred while checking for new versions.");
    }
}
