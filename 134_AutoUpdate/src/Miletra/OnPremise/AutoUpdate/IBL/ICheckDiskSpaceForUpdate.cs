/*
 * Declares disk space checks for an update: the overall free-space test, free space and directory
 * size for a path, the space needed for download, update and backup, and messages that name drives
 * lacking space.
 */
using Miletra.OnPremise.AutoUpdate.BL;
using Miletra.OnPremise.AutoUpdate.Domain;

namespace Miletra.OnPremise.AutoUpdate.IBL;

public interface ICheckDiskSpaceForUpdate
{
    /// <summary>
    /// Besides the bool, passes the drives out; CreateInsufficientDiskSpaceMessage takes the same
    /// drive collection type.
    /// </summary>
    public bool HasEnoughFreeDiskSpace(MiletraInstallation miletraInstallation, AutoUpdateVersion autoUpdateVersion, DatabaseDiskSpaceDemand databaseDemand, out IReadOnlyCollection<DiskSpaceRequired.Drive> drives);
    (string DriveName, int FreeSpaceInMb) GetDriveFreeSpaceInMbForPath(string path);
    /// <summary>
    /// Directory size is a ulong, unlike the int megabytes above.
    /// </summary>
    ulong GetDirectorySize(string path);
    DiskSpaceRequired GetDiskSpaceRequiredForDownload(AutoUpdateVersion autoUpdateVersion);
    DiskSpaceRequired GetDiskSpaceRequiredForUpdate(MiletraInstallation miletraInstallation, AutoUpdateVersion autoUpdateVersion);
    DiskSpaceRequired GetDiskSpaceRequiredForBackup(MiletraInstallation miletraInstallation);
    string CreateInsufficientDiskSpaceMessage(IReadOnlyCollection<DiskSpaceRequired.Drive> drivesWithInsufficientSpace);
    string CreateInsufficientDiskSpaceMessage(string generalMessage, IReadOnlyCollection<DiskSpaceRequired.Drive> drivesWithInsufficientSpace);
}
