/*
 * Declares update file handling between disk and database: storing a version's files in the
 * database, checking for and fetching them for a start-update request, checking disk, and listing
 * file info. The database operations are async and cancellable, while the disk checks are
 * synchronous.
 */
using Miletra.OnPremise.AutoUpdate.Domain;
using Microsoft.Data.SqlClient;

namespace Miletra.OnPremise.AutoUpdate.IBL;

public interface IAutoUpdateFileManager
{
    public Task<bool> AddFilesToDb(AutoUpdateVersion version, SqlConnectionStringBuilder connStrBuilder,
        CancellationToken stoppingToken);

    public Task<bool> FilesExistsInDbForVersion(StartUpdateInformation startUpdateInformation,
        CancellationToken cancellationToken);

    public Task<bool> GetFromDB(StartUpdateInformation startUpdateInformation,
        CancellationToken cancellationToken);

    /// <summary>
    /// Returns a bool and passes a path out through filePath; C# requires out parameters to be
    /// assigned even when false is returned.
    /// </summary>
    public bool FilePathAlreadyExist(string fileName, out string filePath);
    public void InitializeInstallersPath();
    ICollection<AutoUpdateFileInfo> GetFileInfoForVersion(AutoUpdateVersion autoUpdateVersion);
    bool FilesExistOnDiskForVersion(AutoUpdateVersion autoUpdateVersion);
}
