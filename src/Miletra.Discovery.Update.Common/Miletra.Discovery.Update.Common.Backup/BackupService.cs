// Missing product code: the IBackupService 223's ServiceUpdateManager takes a backup with before it installs. The
// backup is a zip of the component's folder in BackupOptions.TargetDirectory; its path is what RollbackService
// extracts back.
using System.IO.Abstractions;
using Miletra.Discovery.Communication.CommunicationMessages;
using Miletra.Discovery.Update.Common.FileHandling;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Miletra.Discovery.Update.Common.Backup;

public class BackupService(IFileSystem fileSystem, IZipFile zipFile, IOptions<BackupOptions> options, ILogger<BackupService> logger) : IBackupService
{
    public Result<string> TakeBackup(InstalledComponent componentToBackup)
    {
        var folder = fileSystem.Path.GetDirectoryName(componentToBackup.Path);
        if (string.IsNullOrWhiteSpace(folder) || !fileSystem.Directory.Exists(folder))
            return Result.Fail("Component folder not found for " + componentToBackup.Path);
        var target = options.Value.TargetDirectory ?? fileSystem.Path.Combine(fileSystem.Path.GetTempPath(), "Backup");
        fileSystem.Directory.CreateDirectory(target);
        var archive = fileSystem.Path.Combine(target, $"{componentToBackup.ComponentService}_{componentToBackup.ComponentVersion}_{DateTime.UtcNow:yyyyMMddHHmmss}.zip");
        var result = zipFile.Zip(folder, archive);
        if (result.IsFailed)
            return result;
        logger.LogInformation("Backed up {Folder} to {Archive}", folder, archive);
        return Result.Ok(archive);
    }
}
