/*
 * Moves update installer files between a local download folder and a database table, in both
 * directions. AddFilesToDb reads a version's files from the folder and stores the missing ones as
 * rows after a database space check, while GetFromDB streams stored rows back into the folder
 * after a free disk space check. FilesExistsInDbForVersion and FilesExistOnDiskForVersion compare
 * the expected names from GetFileInfoForVersion with what each store holds. Every local path is
 * built from the configured DownloadFolder plus a file name, so that option is state shared by all
 * methods. Space shortfalls in both copy directions end in an "Aborted" history entry and a false
 * result, not an exception.
 */
using System.IO.Abstractions;
using System.Runtime.ExceptionServices;

using Miletra.OnPremise.AutoUpdate.Configuration.Options;
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.FileHandling;
using Miletra.OnPremise.AutoUpdate.IBL;
using Miletra.OnPremise.AutoUpdate.IBL.Helper;
using Miletra.OnPremise.AutoUpdate.IPersistence;
using Miletra.OnPremise.AutoUpdate.Shared.FileHandling;
using Miletra.OnPremise.AutoUpdate.Utilities;
using Miletra.OnPremise.AutoUpdate.Utilities.Converters;

using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Miletra.OnPremise.AutoUpdate.BL
{
    public class AutoUpdateFileManager(IDatabaseMethods databaseMethods, IAutoUpdateFileRepository autoUpdateFileRepository, ILogger<AutoUpdateFileManager> logger,
        IFileSystem fileSystem, IOptions<DownloadOptions> options, IAutoUpdateHistoryManager autoUpdateHistoryManager, IDateTimeService dateTimeService,
        IFileCleaner fileCleaner, IFileUtils fileUtils)
            : IAutoUpdateFileManager

    {
        private readonly IDatabaseMethods _databaseMethods = databaseMethods;
        private readonly IAutoUpdateFileRepository _autoUpdateFileRepository = autoUpdateFileRepository;
        private readonly ILogger<AutoUpdateFileManager> _logger = logger;
        private readonly IFileSystem _fileSystem = fileSystem;
        private readonly IOptions<DownloadOptions> _options = options;
        private readonly IAutoUpdateHistoryManager _autoUpdateHistoryManager = autoUpdateHistoryManager;
        private readonly IDateTimeService _dateTimeService = dateTimeService;
        private readonly IFileCleaner _fileCleaner = fileCleaner;
        private readonly IFileUtils _fileUtils = fileUtils;

        /// <summary>
        /// Returns false only when the space check fails; it returns true even when every file was
        /// already stored and nothing was added. Files are read from the download folder, so they
        /// must be on disk before this is called.
        /// </summary>
        public async Task<bool> AddFilesToDb(AutoUpdateVersion version, SqlConnectionStringBuilder connStrBuilder, CancellationToken stoppingToken)
        {
            var filesInDb = await _autoUpdateFileRepository.GetFileNamesByVersionAsync(version.AutoUpdateVersionId, stoppingToken);

            if (!version.AreAllFilesIn(filesInDb))
            {
                // The space check runs only when at least one file of the version is missing from
                // the database.
                var status = _databaseMethods.GetDatabaseSpace(connStrBuilder);

                // When the space query does not succeed, the check is skipped and the inserts go
                // ahead anyway.
                if (status.IsSuccess)
                {
                    var targetSize = DatabaseSpaceCalculator.GetRequiredSpaceForUpdateFilesInMb(version);

                    var result = DatabaseSpaceCalculator.Check(status.Value, targetSize);

                    if (result.IsFailed)
                    {
                        // Only the first error's message is recorded in the history entry.
                        await _autoUpdateHistoryManager.AddHistory("Aborted", version.Version, result.Errors[0].Message, stoppingToken);

                        return false;
                    }
                }
            }

            // Names are matched case-insensitively here, so a stored "Setup.EXE" counts as
            // "setup.exe".
            if (!filesInDb.Contains(version.FileName, StringComparer.InvariantCultureIgnoreCase))
            {
                // The whole file is read into memory before the row is inserted.
                var installerFile = FileConverter.GetBinaryFile(GetLocalPathForFile(version.FileName), _fileSystem);

                await _autoUpdateFileRepository.AddUpdateFileAsync(new AutoUpdateFile
                {
                    AutoUpdateVersionId = version.AutoUpdateVersionId,
                    AutoUpdateFileType = (int)AutoUpdateFileType.UpdateInstallation,
                    File = installerFile,
                    FileName = version.FileName,
                    DownloadTimestamp = _dateTimeService.GetDatabaseDateTime()
                }, stoppingToken);
            }

            foreach (var subcomponent in version.Subcomponents)
            {
                if (filesInDb.Contains(subcomponent.FileName, StringComparer.InvariantCultureIgnoreCase))
                {
                    continue;
                }

                // Each subcomponent gets its own insert, in list order.
                var installerFile = FileConverter.GetBinaryFile(GetLocalPathForFile(subcomponent.FileName), _fileSystem);

                await _autoUpdateFileRepository.AddUpdateFileAsync(new AutoUpdateFile
                {
                    AutoUpdateVersionId = version.AutoUpdateVersionId,
                    AutoUpdateFileType = GetFileTypeForSubcomponent(subcomponent),
                    File = installerFile,
                    FileName = subcomponent.FileName,
                    DownloadTimestamp = _dateTimeService.GetDatabaseDateTime()
                }, stoppingToken);
            }

            return true;
        }

        /// <summary>
        /// Returns true only when the version is present, at least one row exists, and every
        /// expected file name is among the stored names.
        /// </summary>
        public async Task<bool> FilesExistsInDbForVersion(StartUpdateInformation startUpdateInformation, CancellationToken cancellationToken)
        {
            if (startUpdateInformation.AutoUpdateVersion is null)
            {
                _logger.LogWarning("Missing autoUpdateVersion");
                return false;
            }
            var autoUpdateVersionId = startUpdateInformation.AutoUpdateVersion.AutoUpdateVersionId;

            var filesInDb = await _autoUpdateFileRepository.GetFileNamesByVersionAsync(autoUpdateVersionId, cancellationToken);

            // An empty result would also fail in the loop below, but returning here logs a message
            // naming the empty case.
            if (filesInDb.Count == 0)
            {
                _logger.LogWarning("No files found for AutoUpdateVersionId {@AutoUpdateVersionId}", autoUpdateVersionId);
                return false;
            }

            // Only FileName is used, though GetFileInfoForVersion also probes the disk for each
            // file. Contains here is the collection's own, without the case-insensitive comparer
            // used in AddFilesToDb.
            foreach (var file in GetFileInfoForVersion(startUpdateInformation.AutoUpdateVersion).Select(x => x.FileName))
            {
                if (!filesInDb.Contains(file))
                {
                    _logger.LogWarning("File {@File} not found for AutoUpdateVersionId {@AutoUpdateVersionId}", file, autoUpdateVersionId);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Exact, case-sensitive match on the component string, so for example "Selfupdate" throws
        /// rather than mapping to NewSelfupdate.
        /// </summary>
        private static int GetFileTypeForSubcomponent(AutoUpdateSubcomponent subcomponent) => subcomponent.Component switch
        {
            "autoupdate" => (int)AutoUpdateFileType.Autoupdate,
            "selfupdate" => (int)AutoUpdateFileType.NewSelfupdate,
            _ => throw new ArgumentOutOfRangeException("Cannot determine file type for component " + subcomponent.Component),
        };

        /// <summary>
        /// Checks names only, not hashes or sizes. Returns true only when every expected file name
        /// is present in the download folder.
        /// </summary>
        public bool FilesExistOnDiskForVersion(AutoUpdateVersion autoUpdateVersion)
        {
            var versionId = autoUpdateVersion.Version;
            // Creating the folder first keeps GetFiles from throwing on a missing directory.
            InitializeInstallersPath();

            // GetFiles returns full paths of top-level files only; stripping them to bare names
            // lets them compare with the expected file names.
            var filesInFolder = _fileSystem.Directory.GetFiles(_options.Value.DownloadFolder)
                                            .Select(GetLocalFileName)
                                            .ToList();

            if (filesInFolder.Count == 0)
            {
                _logger.LogInformation("No files found for {@version}", versionId);
                return false;
            }

            // The loop keeps going after a miss so that each missing file is logged, rather than
            // returning at the first one.
            var allFilesFound = true;
            foreach (var file in GetFileInfoForVersion(autoUpdateVersion).Select(x => x.FileName))
            {
                if (!filesInFolder.Contains(file))
                {
                    _logger.LogInformation("File {@File} not found for AutoUpdateVersionId {@version}", file, versionId);
                    allFilesFound = false;
                }
            }
            return allFilesFound;
        }

        /// <summary>
        /// Steps run in a fixed order: clean old downloads, check disk space, load row metadata
        /// without bytes, ensure the folder exists, check names, then stream each row to disk.
        /// </summary>
        public async Task<bool> GetFromDB(StartUpdateInformation startUpdateInformation, CancellationToken cancellationToken)
        {
            if (startUpdateInformation.AutoUpdateVersion is null)
            {
                _logger.LogWarning("Missing autoUpdateVersion");
                return false;
            }
            _fileCleaner.CleanupOldDownloadFiles(startUpdateInformation.AutoUpdateVersion);
            // Negative values are clamped to zero because Convert.ToUInt64 would throw on them.
            var spaceRequiredInMb = Math.Max(0, startUpdateInformation.AutoUpdateVersion.SpaceRequiredInMb);

            if (!HasSufficientDiskSpace(Convert.ToUInt64(spaceRequiredInMb)))
            {
                await _autoUpdateHistoryManager.AddHistory("Aborted", startUpdateInformation.AutoUpdateVersion.Version, "Not enough free disk space to download the update.", cancellationToken);
                return false;
            }

            var autoUpdateVersionId = startUpdateInformation.AutoUpdateVersion.AutoUpdateVersionId;

            var files = await _autoUpdateFileRepository.GetByVersionWithoutFileBytesAsync(autoUpdateVersionId, cancellationToken);
            InitializeInstallersPath();

            var autoUpdateVersion = startUpdateInformation.AutoUpdateVersion;
            // Aborts only when none of the expected names is stored. For example, with an
            // installer and two subcomponents expected and only the installer stored, the check
            // passes and the one stored row is written.
            if (!GetFileInfoForVersion(autoUpdateVersion).Select(x => x.FileName).Any(files.Select(f => f.FileName).Contains))
            {
                await _autoUpdateHistoryManager.AddHistory("Aborted", autoUpdateVersion.Version, "The required files was not found in the database.", cancellationToken);
                return false;
            }

            // Every returned row is written, including rows whose names are not in the expected
            // list.
            foreach (var file in files)
            {
                var filePath = GetLocalPathForFile(file.FileName);

                try
                {
                    // FileMode.Create overwrites any file of the same name left from an earlier
                    // run.
                    await using var fileStream = _fileSystem.FileStream.New(filePath, FileMode.Create, FileAccess.Write);

                    await _autoUpdateFileRepository.StreamAutoUpdateFile(file.AutoUpdateFileId, fileStream, cancellationToken);
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, "Error saving file {@fileName} for AutoUpdateVersionId {@AutoUpdateVersionId} to the file system",
                        file.FileName, autoUpdateVersionId);

                    // The partial file is removed so a later name-only disk check does not treat a
                    // truncated file as present.
                    _fileUtils.TryDeleteFile(filePath);

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Safe to call repeatedly: it creates the folder only when missing and logs in both cases.
        /// </summary>
        public void InitializeInstallersPath()
        {
            var downloadFolder = _options.Value.DownloadFolder;

            if (!_fileSystem.Directory.Exists(downloadFolder))
            {
                _fileSystem.Directory.CreateDirectory(downloadFolder);
                _logger.LogInformation("Directory {@downloadFolder} created.", downloadFolder);
            }
            else
            {
                _logger.LogInformation("Directory {@downloadFolder} already exists.", downloadFolder);
            }
        }
        /// <summary>
        /// The out path is the combined path as given, while the existence test uses its full form,
        /// so a relative DownloadFolder resolves against the current working directory.
        /// </summary>
        public bool FilePathAlreadyExist(string fileName, out string filePath)
        {
            var localDownloadPath = _options.Value.DownloadFolder;
            filePath = _fileSystem.Path.Combine(localDownloadPath, fileName);
            var localFilePath = _fileSystem.Path.GetFullPath(filePath);
            if (_fileSystem.File.Exists(localFilePath))
            {
                return true;
            }

            _logger.LogDebug("File needs to be downloaded.");
            return false;
        }

        /// <summary>
        /// The main installer is always the first entry, followed by subcomponents in their list
        /// order. Each call builds a new list and checks the disk once per file.
        /// </summary>
        public ICollection<AutoUpdateFileInfo> GetFileInfoForVersion(AutoUpdateVersion autoUpdateVersion)
        {
            var autoUpdateFileInfos = new List<AutoUpdateFileInfo>()
            {
                new()
                {
                    Url = autoUpdateVersion.DownloadUrl,
                    Hash = autoUpdateVersion.Hash,
                    FileName = autoUpdateVersion.FileName,
                    AvailableOnDisk = FilePathAlreadyExist(autoUpdateVersion.FileName, out var filePath),
                    FilePath = filePath
                }
            };
            autoUpdateFileInfos.AddRange(autoUpdateVersion.Subcomponents.Select(a => new AutoUpdateFileInfo
            {
                Url = a.Url,
                Hash = a.Hash,
                FileName = a.FileName,
                AvailableOnDisk = FilePathAlreadyExist(a.FileName, out var filePath),
                FilePath = filePath
            }));
            return autoUpdateFileInfos;
        }

        private bool HasSufficientDiskSpace(ulong minimumRequiredSpaceInMb)
        {
            var freeSpaceInMb = GetAvailableDiskSpaceInMb();
            // Needs twice the stated size plus a 300 MB margin: 500 MB required gives 500 * 2 +
            // 300 = 1300 MB that must be free.
            var requiredSpaceInMb = minimumRequiredSpaceInMb * 2 + 300UL;

            return freeSpaceInMb >= requiredSpaceInMb;
        }

        private decimal GetAvailableDiskSpaceInMb()
        {
            var localDownloadFolderPath = _fileSystem.Path.GetFullPath(_options.Value.DownloadFolder);
            var downloadFolder = _fileSystem.DirectoryInfo.New(localDownloadFolderPath);
            // Free space is read for the drive that holds the resolved download folder, found
            // through its root directory name.
            var driveInfo = _fileSystem.DriveInfo.New(downloadFolder.Root.Name);

            // AvailableFreeSpace is the space open to the current user, which can be lower than
            // the drive's total free space when quotas apply.
            return ByteConversion.ConvertByteToSize(driveInfo.AvailableFreeSpace, ByteConversion.SizeUnits.MB);
        }

        private string GetLocalPathForFile(string fileName)
        {
            // Returns an absolute path, so relative DownloadFolder settings resolve the same way
            // as in FilePathAlreadyExist.
            return _fileSystem.Path.GetFullPath(_fileSystem.Path.Combine(_options.Value.DownloadFolder, fileName));
        }

        private string GetLocalFileName(string filePath)
        {
            // Keeps only the part after the last directory separator.
            return _fileSystem.Path.GetFileName(filePath);
        }
    }
}
