using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Text;
using Miletra.OnPremise.AutoUpdate.IBL;
using Miletra.OnPremise.AutoUpdate.Configuration.Options;
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.Utilities;
using Miletra.OnPremise.AutoUpdate.Utilities.Converters;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Miletra.OnPremise.AutoUpdate.BL;

/// <summary>
/// Checks if there is enough disk space to download and update.
/// Space is accumulated per <see cref="IVolumeIdentityResolver"/> volume identity, and the check fails if <i>any</i>
/// required drive is short on space.
/// </summary>
public class CheckDiskSpaceForUpdate : ICheckDiskSpaceForUpdate
{
    /// <summary>
    /// Safety margin in MB added once to every drive recorded so far, on top of the summed
    /// requirements.
    /// </summary>
    private const ulong BufferInMb = 1024;
    /// <summary>
    /// Used when the update reports zero required space, so the installation volume is never
    /// checked against 0 MB.
    /// </summary>
    private const int MinimumRequiredSpaceInMb = 512;

    private readonly IFileSystem _fileSystem;
    private readonly ILogger<CheckDiskSpaceForUpdate> _logger;
    private readonly IOptionsMonitor<DownloadOptions> _downloadOptions;
    private readonly IOptionsMonitor<BackupOptions> _backupOptions;
    private readonly IVolumeIdentityResolver _volumeIdentityResolver;

    public CheckDiskSpaceForUpdate(IFileSystem fileSystem, ILogger<CheckDiskSpaceForUpdate> logger, IOptionsMonitor<DownloadOptions> downloadOptions, IOptionsMonitor<BackupOptions> backupOptions, IVolumeIdentityResolver volumeIdentityResolver)
    {
        _fileSystem = fileSystem;
        _logger = logger;
        _downloadOptions = downloadOptions;
        _backupOptions = backupOptions;
        _volumeIdentityResolver = volumeIdentityResolver;
    }

    /// <summary>
    /// Checks whether there is enough free disk space at all three locations
    /// (the download folder, the Miletra installation folder and the backup target), and, when a
    /// <paramref name="databaseDemand"/> is given, on the Miletra SQL database volumes, as required for the planned backup and update.
    /// </summary>
    public bool HasEnoughFreeDiskSpace(MiletraInstallation miletraInstallation, AutoUpdateVersion autoUpdateVersion, DatabaseDiskSpaceDemand? databaseDemand, out IReadOnlyCollection<DiskSpaceRequired.Drive> drives)
    {
        var diskSpaceRequired = new DiskSpaceRequired();

        _logger.LogDebug("Checking disk space for download");
        AddDownloadSpace(diskSpaceRequired, autoUpdateVersion);

        _logger.LogDebug("Checking disk space for update");
        AddPatchSpace(diskSpaceRequired, miletraInstallation, autoUpdateVersion);

        _logger.LogDebug("Checking disk space for backup");
        AddBackupSpace(diskSpaceRequired, miletraInstallation);
        // The buffer is added before the database demand, so database volumes get no extra 1024
        // MB; a database volume that is also a local drive only gains the buffer if it was already
        // recorded under the same key.
        diskSpaceRequired.AddBufferForAllDrives(BufferInMb);

        if (databaseDemand is not null)
        {
            _logger.LogDebug("Checking disk space for the database");
            AddDatabaseDiskSpace(diskSpaceRequired, databaseDemand);
        }

        return diskSpaceRequired.HasEnoughFreeDiskSpace(out drives);
    }

    /// <summary>
    /// Creates an error message for the drives that do not have enough free disk space.
    /// Each drive is listed with its free and required space, as in <c>Drive 'name': free MB free, required MB required.</c>
    /// </summary>
    /// <param name="drivesWithInsufficientSpace">The drives that do not have enough free space.</param>
    public string CreateInsufficientDiskSpaceMessage(IReadOnlyCollection<DiskSpaceRequired.Drive> drivesWithInsufficientSpace)
    {
        return CreateInsufficientDiskSpaceMessage("Insufficient disk space available for the update.", drivesWithInsufficientSpace);
    }

    /// <summary>
    /// Creates an error message for the drives that do not have enough free disk space, starting with the given message.
    /// </summary>
    /// <param name="generalMessage">The message to start the error message with.</param>
    /// <param name="drivesWithInsufficientSpace">The drives that do not have enough free space.</param>
    public string CreateInsufficientDiskSpaceMessage(string generalMessage, IReadOnlyCollection<DiskSpaceRequired.Drive> drivesWithInsufficientSpace)
    {
        StringBuilder messageBuilder = new StringBuilder();
        messageBuilder.Append(generalMessage);

        foreach (var drive in drivesWithInsufficientSpace)
        {
            messageBuilder.Append($" Drive '{drive.DriveName}': {drive.FreeSpaceInMb} MB free, {drive.SpaceRequiredInMb} MB required.");
        }

        return messageBuilder.ToString();
    }

    /// <summary>
    /// Gets the space required to download the given update, including the buffer, for dry runs.
    /// </summary>
    public DiskSpaceRequired GetDiskSpaceRequiredForDownload(AutoUpdateVersion autoUpdateVersion)
    {
        var diskSpaceRequired = new DiskSpaceRequired();
        AddDownloadSpace(diskSpaceRequired, autoUpdateVersion);
        diskSpaceRequired.AddBufferForAllDrives(BufferInMb);
        return diskSpaceRequired;
    }

    /// <summary>
    /// Gets the space required to apply the given update to the given installation, including the buffer, for dry runs.
    /// </summary>
    public DiskSpaceRequired GetDiskSpaceRequiredForUpdate(MiletraInstallation miletraInstallation, AutoUpdateVersion autoUpdateVersion)
    {
        var diskSpaceRequired = new DiskSpaceRequired();
        AddPatchSpace(diskSpaceRequired, miletraInstallation, autoUpdateVersion);
        diskSpaceRequired.AddBufferForAllDrives(BufferInMb);
        return diskSpaceRequired;
    }

    /// <summary>
    /// Gets the space required to back up the given installation, including the buffer, for dry runs.
    /// </summary>
    public DiskSpaceRequired GetDiskSpaceRequiredForBackup(MiletraInstallation miletraInstallation)
    {
        var diskSpaceRequired = new DiskSpaceRequired();
        AddBackupSpace(diskSpaceRequired, miletraInstallation);
        diskSpaceRequired.AddBufferForAllDrives(BufferInMb);
        return diskSpaceRequired;
    }

    /// <summary>
    /// Adds the space required for the update in the Miletra installation folder.
    /// </summary>
    private void AddPatchSpace(DiskSpaceRequired required, MiletraInstallation miletraInstallation, AutoUpdateVersion autoUpdateVersion)
    {
        // A reported 0 becomes 512 MB and a negative value becomes 0, so the ulong cast below
        // never sees a negative number.
        int requiredInMb = Math.Max(0, autoUpdateVersion.SpaceRequiredInMb == 0 ? MinimumRequiredSpaceInMb : autoUpdateVersion.SpaceRequiredInMb);
        AddRequiredSpace(required, "update", miletraInstallation.InstallLocation, (ulong)requiredInMb);
    }

    /// <summary>
    /// Adds the space required to download the update files.
    /// </summary>
    private void AddDownloadSpace(DiskSpaceRequired required, AutoUpdateVersion autoUpdateVersion)
    {
        AddRequiredSpace(required, "download", _downloadOptions.CurrentValue.DownloadFolder, CalculateRequiredSpaceForDownloadedFilesInMb(autoUpdateVersion));
    }

    /// <summary>
    /// Adds the space required to back up the Miletra installation folder.
    /// </summary>
    private void AddBackupSpace(DiskSpaceRequired required, MiletraInstallation miletraInstallation)
    {
        AddRequiredSpace(required, "backup", _backupOptions.CurrentValue.TargetDirectory, GetDirectorySize(miletraInstallation.InstallLocation));
    }

    /// <summary>
    /// Records the required free space of the volume the given path resolves to.
    /// </summary>
    private void AddRequiredSpace(DiskSpaceRequired required, string purpose, string path, ulong requiredInMb)
    {
        // Requirements are keyed by the resolved volume, so download, update and backup folders on
        // the same drive add up: 300 MB download, 512 MB update and 2000 MB backup on one volume
        // need 2812 MB plus the buffer.
        VolumeIdentity volume = _volumeIdentityResolver.Resolve(path);
        // A non-positive byte count counts as 0 MB free rather than wrapping when cast to ulong.
        ulong freeInMb = ToMegabytes(volume.AvailableFreeBytes);
        _logger.LogDebug("{Required} MB required for {Purpose}, {Free} MB free on drive {Drive}", requiredInMb, purpose, freeInMb, volume.DisplayName);
        required.AddSpaceRequirement(volume.Key, volume.DisplayName, freeInMb, requiredInMb);
    }

    /// <summary>
    /// Adds the database space requirements: the data file volumes needing more space, and the backup volume.
    /// The backup volume is only checked when SQL Server runs on this machine.
    /// </summary>
    private void AddDatabaseDiskSpace(DiskSpaceRequired required, DatabaseDiskSpaceDemand databaseDemand)
    {
        IReadOnlyList<DatabaseFileSpace> fileSpaces = databaseDemand.Snapshot.Files;
        // Decides both whether the backup volume is checked and whether database volume ids are
        // prefixed as belonging to another server.
        bool serverIsLocal = Utils.IsThisMachine(databaseDemand.Snapshot.ServerMachineName);

        if (databaseDemand.GrowthRequiredInMb > 0)
        {
            DatabaseSpaceAssessment growth = DatabaseSpaceCalculator.Assess(fileSpaces, databaseDemand.GrowthRequiredInMb);
            // Volumes with no extra need are skipped so they do not appear as requirements at all.
            foreach (var volumeRequirement in growth.VolumeRequirements.Where(volumeRequirement => volumeRequirement.SpaceRequiredInMb != 0))
            {
                _logger.LogDebug("{Required} MB required for database growth, {Free} MB free on drive {Drive}", volumeRequirement.SpaceRequiredInMb, volumeRequirement.VolumeFreeSpaceInMb, volumeRequirement.VolumeMountPoint);
                required.AddSpaceRequirement(DatabaseSpaceVolumeKey(volumeRequirement.VolumeId, volumeRequirement.VolumeMountPoint, serverIsLocal), DatabaseSpaceDisplayName(volumeRequirement.VolumeMountPoint), volumeRequirement.VolumeFreeSpaceInMb, (ulong)volumeRequirement.SpaceRequiredInMb);
            }
        }

        if (!databaseDemand.IncludeBackupFile)
        {
            return;
        }

        // The backup target path is resolved on this machine, so its free space says nothing about
        // a remote server's disks.
        if (!serverIsLocal)
        {
            _logger.LogDebug("SQL Server is not on this machine; the database backup space is not checked here.");
            return;
        }

        // The backup is sized by the used pages of the data files, not their allocated size.
        AddRequiredSpace(required, "database backup", _backupOptions.CurrentValue.TargetDirectory, DatabaseSpaceCalculator.GetUsedSpaceInMb(fileSpaces));
    }

    /// <summary>
    /// Uses the volume mount point as display name, or a generic name when the mount point is unknown.
    /// </summary>
    private static string DatabaseSpaceDisplayName(string volumeMountPoint)
    {
        return !string.IsNullOrWhiteSpace(volumeMountPoint) ? volumeMountPoint : "database server volume";
    }

    /// <summary>
    /// Builds the key of a database volume. Volume ids of a database server that is not this machine are prefixed
    /// so that they are not mixed with the volumes of this machine. Without a volume id the mount point is used,
    /// and without either a fixed unresolved key.
    /// </summary>
    private static string DatabaseSpaceVolumeKey(string? volumeId, string? volumeMountPoint, bool serverIsLocal)
    {
        if (!string.IsNullOrWhiteSpace(volumeId))
        {
            string key = VolumeIdentity.NormalizeKey(volumeId);
            // Without the prefix a remote server's volume id could match a local volume key and
            // its requirements would be summed with local ones.
            return serverIsLocal ? key : $"database-server:{key}";
        }
        // All database volumes lacking both id and mount point share one key, so their
        // requirements add up on a single entry.
        return !string.IsNullOrWhiteSpace(volumeMountPoint) ? VolumeIdentity.UnresolvedKey(volumeMountPoint) : "unresolved:database-volume";
    }

    private static ulong ToMegabytes(long bytes)
    {
        return bytes > 0 ? (ulong)ByteConversion.ConvertByteToSize(bytes, ByteConversion.SizeUnits.MB) : 0;
    }

    /// <summary>
    /// Gets the size of a given folder in megabytes.
    /// </summary>
    /// <param name="path">The path to the folder.</param>
    public ulong GetDirectorySize(string path)
    {
        // The byte total is converted to MB only once, after the full recursive sum, so small
        // files are not each rounded away.
        return (ulong)ByteConversion.ConvertByteToSize(GetDirectorySize(_fileSystem.DirectoryInfo.New(path)), ByteConversion.SizeUnits.MB);
    }

    /// <summary>
    /// Gets the size of a given folder in bytes including the size of all subfolders and files recursively.
    /// </summary>
    /// <param name="currentDirectory">The directory from which to start counting the size.</param>
    private static ulong GetDirectorySize(IDirectoryInfo currentDirectory)
    {
        ulong currentSize = 0;

        foreach (IDirectoryInfo subDirectory in currentDirectory.EnumerateDirectories())
        {
            // Recursion follows every subdirectory; a very deep tree can exhaust the stack.
            currentSize += GetDirectorySize(subDirectory);
        }

        foreach (IFileInfo file in currentDirectory.EnumerateFiles())
        {
            currentSize += (ulong)file.Length;
        }

        return currentSize;
    }

    /// <summary>
    /// Gets the name of the drive of the given path together with its free space in MB.
    /// </summary>
    /// <param name="path">The path from which to get the drive name and free space.</param>
    public (string DriveName, int FreeSpaceInMb) GetDriveFreeSpaceInMbForPath(string path)
    {
        VolumeIdentity volume = _volumeIdentityResolver.Resolve(path);
        // Clamped to int.MaxValue so a very large volume does not overflow the int result.
        return (volume.DisplayName, (int)Math.Min(ToMegabytes(volume.AvailableFreeBytes), int.MaxValue));
    }

    /// <summary>
    /// Calculates the space required for all files that get downloaded for the update, including its subcomponents.
    /// Only files that are not already present in the download folder are taken into consideration.
    /// </summary>
    /// <param name="autoUpdateVersion">The update being downloaded.</param>
    /// <returns>Space required in MB.</returns>
    private ulong CalculateRequiredSpaceForDownloadedFilesInMb(AutoUpdateVersion autoUpdateVersion)
    {
        var downloadFolder = _downloadOptions.CurrentValue.DownloadFolder;
        ulong spaceRequiredForDownload = 0;

        // if a file is not yet downloaded, use the file size to calculate the space required
        if (FileNotAlreadyDownloaded(downloadFolder, autoUpdateVersion.FileName))
        {
            spaceRequiredForDownload += (ulong)Utils.BytesToMegabytes(Convert.ToDecimal(autoUpdateVersion.FileSizeInBytes));
        }

        foreach (var subcomponent in autoUpdateVersion.Subcomponents)
        {
            if (FileNotAlreadyDownloaded(downloadFolder, subcomponent.FileName))
            {
                spaceRequiredForDownload += (ulong)Utils.BytesToMegabytes(Convert.ToDecimal(subcomponent.FileSizeInBytes));
            }
        }

        return spaceRequiredForDownload;
    }

    /// <summary>
    /// Checks if a file is already downloaded.
    /// </summary>
    /// <param name="downloadedFilesFolder">The folder where downloaded files are stored.</param>
    /// <param name="fileNameSegments">The name of the file to check, split into its segments (folder and file name).</param>
    /// <returns>True if the file is not already downloaded, false otherwise.</returns>
    private bool FileNotAlreadyDownloaded(string downloadedFilesFolder, params string[] fileNameSegments)
    {
        // The folder and file segments are joined into one path, so a file name holding a
        // subfolder is looked up inside it.
        return !_fileSystem.File.Exists(_fileSystem.Path.Combine([downloadedFilesFolder, .. fileNameSegments]));
    }
}
