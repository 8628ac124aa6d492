/*
 * Reconciles an asset's stored file version rows with the configured list of file paths, reading
 * each file's details from the asset over WMI. ProcessFiles loads the configured paths and the
 * asset's stored rows, and drops duplicate stored rows. It then splits everything into paths to
 * add, rows to refresh and rows to delete, comparing expanded paths without regard to case. Adding
 * and refreshing both go through GetFileVersionFromAsset, which queries CIM_Datafile by full path,
 * and every row is saved on its own.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Management;
using PrineMex.Interfaces;
using Miletra.EF.Toolkit;
using PrineMex.BL;
using PrineMex.BL.DatabaseCache;
using PrineMex.Domain;
using PrineMex.Domain.Scanning;
using PrineMex.IDL;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Strings;
using PrineMex.Utilities.Wmi;
using PrineMex.Utilities.ELinq;
using Miletra.Scanning.Extensions;

internal sealed partial class FileVersionScanner(IScanConfig scanConfig, IDB db, IScanningBase scanningCore, IDateTimeService dateTimeService, IFileVersionRepository fileVersionRepository, IDbContextFactory dbContextFactory) : IAssetStepRunner
{
    private readonly IScanConfig scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));

    private readonly IDB db = db ?? throw new ArgumentNullException(nameof(db));

    private readonly IScanningBase scanningCore = scanningCore ?? throw new ArgumentNullException(nameof(scanningCore));

    private readonly IDateTimeService dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));

    private readonly IFileVersionRepository fileVersionRepository = fileVersionRepository ?? throw new ArgumentNullException(nameof(fileVersionRepository));
    private readonly IDbContextFactory dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));

    /// <summary>
    /// Skips any asset that OkToScan rejects for this dateTime. The last-scan mark is written when
    /// no paths are configured and after a full pass, but not when the exception goes to
    /// HandleConnectionError.
    /// </summary>
    public void ProcessFiles(ScanningAsset asset, string dateTime, IDbConnection con)
    {
        if (!asset.OkToScan(dateTime))
        {
            return;
        }

        // One timestamp from the database clock is used as LastChanged for every row touched in
        // this pass and also as the last-scan time.
        var utcNow = dateTimeService.GetDatabaseDateTime();
        try
        {
            var fileVersions = new List<TsysFilesCachedRow>(scanConfig.TsysFiles.GetData());
            if (!fileVersions.Any())
            {
                asset.UpdateLastScan(dateTime, utcNow, con, db);

                return;
            }

            using (IDbContext dbContext = dbContextFactory.Create(con, 51, "LSFiles", "C:\\Users\\builduser\\project\\Service\\FileScanning.cs"))
            {
                var assetFileVersions = fileVersionRepository.FindByAsNoTracking((FileVersion x) => x.AssetId == asset.AssetIdNumeric, dbContext);

                // Must run before the three queries below are enumerated. It removes the extra
                // rows from assetFileVersions itself, so a path stored twice is neither refreshed
                // twice nor kept.
                RemoveMultipleDbEntries(assetFileVersions, dbContext);

                // These queries are deferred and only run when the Add, Update and Remove loops
                // enumerate them. A configured path whose expansion matches no stored
                // FilePathfull, ignoring case, is new. A stored row that matches no expansion is
                // removed, and a stored row that matches one is refreshed.
                var newFileVersions = fileVersions.Where((TsysFilesCachedRow i) => !assetFileVersions.Select((FileVersion i) => i.FilePathfull).CaseInsensitiveContains(ExpandPathVariables(i.Path, asset)));

                var toRemove = assetFileVersions.Where((FileVersion i) => !fileVersions.Select((TsysFilesCachedRow i) => ExpandPathVariables(i.Path, asset)).CaseInsensitiveContains(i.FilePathfull));

                var toUpdate = assetFileVersions.Where((FileVersion i) => fileVersions.Select((TsysFilesCachedRow i) => ExpandPathVariables(i.Path, asset)).CaseInsensitiveContains(i.FilePathfull));

                // Adds run before updates and removals, and each entry is saved separately, so a
                // failure partway through keeps the earlier saves.
                AddNewEntries(newFileVersions, asset, utcNow, dbContext);
                UpdateExistingEntries(toUpdate, asset, utcNow, dbContext);
                RemoveDeletedEntries(toRemove, dbContext);

                asset.UpdateLastScan(dateTime, utcNow, con, db);
            }
        }
        catch (Exception error)
        {
            scanningCore.HandleConnectionError(error, asset, dateTime, con);
        }
    }

    private void RemoveDeletedEntries(IEnumerable<FileVersion> entriesToRemove, IDbContext dbContext)
    {
        foreach (FileVersion version in entriesToRemove)
        {
            fileVersionRepository.RemoveAndSave(version, dbContext);
        }
    }


    /// <summary>
    /// An error on one row is logged and that row is skipped, so the remaining rows are still
    /// processed.
    /// </summary>
    private void UpdateExistingEntries(IEnumerable<FileVersion> entriesToUpdate, ScanningAsset asset, DateTime utcNow, IDbContext dbContext)
    {
        foreach (FileVersion entry in entriesToUpdate)
        {
            try
            {
                if (entry == null)
                {
                    continue;
                }

                // Comparing against this snapshot taken before the WMI read lets unchanged rows
                // skip the save and keep their old LastChanged. A failed read that flips Found
                // still counts as a change.
                FileVersion oldData = entry.DeepClone();
                try
                {
                    GetFileVersionFromAsset(asset, entry);
                }
                catch
                {
                    entry.Found = false;
                }

                if (entry.NonKeyValuesAreEqual(oldData, entry))
                {
                    continue;
                }

                entry.LastChanged = utcNow;

                fileVersionRepository.UpdateAndSave(entry, dbContext);
            }
            catch (Exception ex)
            {
                Logger.DBG(ex, "Error during update of file version:" + entry.FilePathfull);
            }
        }
    }

    private void AddNewEntries(IEnumerable<TsysFilesCachedRow> entriesToAdd, ScanningAsset asset, DateTime utcNow, IDbContext dbContext)
    {
        foreach (TsysFilesCachedRow info in entriesToAdd)
        {
            try
            {
                // New rows start as not found, so a path that is missing on the asset, or a query
                // that fails, is still stored with Found false.
                FileVersion entry = new FileVersion
                {
                    AssetId = asset.AssetIdNumeric,
                    FilePathfull = ExpandPathVariables(info.Path, asset),
                    Found = false
                };
                try
                {
                    GetFileVersionFromAsset(asset, entry);
                }
                catch
                {
                    entry.Found = false;
                }

                entry.LastChanged = utcNow;

                fileVersionRepository.AddAndSave(entry, dbContext);
            }
            catch (Exception ex)
            {
                Logger.DBG(ex, "Error during creation of file version:" + info.Path);
            }
        }
    }

    private static void GetFileVersionFromAsset(ScanningAsset asset, FileVersion entry)
    {
        using ManagementObjectDisposer managementObjectDisposer = new ManagementObjectDisposer();

        var wmiQueryCache = ManagementObjectDisposer.DefaultEnumerationSettings;
        
        // The path is escaped for the WQL string literal. Backslashes are doubled first and then
        // single quotes get a backslash, so the backslashes added for quotes are not doubled
        // again; C:\a\o'b.dll becomes C:\\a\\o\'b.dll.
        string value = MyStrings.Replace(ExpandPathVariables(entry.FilePathfull, asset), "\\", "\\\\");
        value = MyStrings.Replace(value, "'", "\\'");
        
        // Found stays false unless the query returns an object. If several objects come back, the
        // last one's values are kept.
        entry.Found = false;

        foreach (ManagementObject managementObject in managementObjectDisposer
                     .Get("Select Version,Manufacturer,Filesize,CreationDate,LastAccessed,LastModified from CIM_Datafile Where Name = '" + value + "'", asset.WmiInfo.OmsWMI, wmiQueryCache)
                     .OfType<ManagementObject>())
        {
            entry.Found = true;
            entry.FileVersionString = managementObject["Version"]?.ToString();
            entry.CompanyName = managementObject["Manufacturer"]?.ToString();
            // A missing size stays null instead of becoming zero.
            entry.Filesize = ((managementObject["FileSize"] != null) ? ((decimal?)Convert.ToDecimal(managementObject["FileSize"])) : ((decimal?)null));

            entry.CreationDate = WmiUtils.WmiDateToDate(managementObject["CreationDate"]?.ToString());
            entry.LastAccessed = WmiUtils.WmiDateToDate(managementObject["LastAccessed"]?.ToString());
            entry.LastModified = WmiUtils.WmiDateToDate(managementObject["LastModified"]?.ToString());
        }
    }

    private void RemoveMultipleDbEntries(ICollection<FileVersion> fileVersions, IDbContext dbContext)
    {
        // Groups by plain string equality, so paths that differ only in case are not duplicates
        // here, even though the later matching ignores case.
        List<IGrouping<string, FileVersion>> multiple = (from i in fileVersions
                                                         group i by i.FilePathfull
                                                         into d
                                                         where d.Count() > 1
                                                         select d).ToList();
        if (!multiple.Any())
        {
            return;
        }

        FileVersion newst;
        foreach (IGrouping<string, FileVersion> item in multiple)
        {
            // Keeps the row with the latest LastChanged, so for times 1, 3 and 2 the row at 3
            // survives. Ties keep the earliest row because OrderByDescending is stable.
            newst = item.OrderByDescending((FileVersion db) => db.LastChanged).First();

            foreach (FileVersion fileVersion in item)
            {
                // Matches by Id, so every row except the survivor is deleted from the database and
                // from the caller's collection.
                if (fileVersion.Id != newst.Id)
                {
                    fileVersionRepository.RemoveAndSave(fileVersion, dbContext);

                    fileVersions.Remove(fileVersion);
                }
            }
        }
    }

    /// <summary>
    /// Normalizes the spelling variants of each placeholder, then lowercases the whole path before
    /// substituting the asset's folders. For example, %Program Files%\App\a.exe becomes
    /// %programfiles%\app\a.exe and then the asset's Programfiles value followed by \app\a.exe.
    /// Each ReplaceFirst call fixes only the first occurrence of its variant.
    /// </summary>
    public static string ExpandPathVariables(string input, IScanningAsset server)
    {
        input = MyStrings.ReplaceFirst(input, "%win dir%", "%windir%", StringComparison.InvariantCultureIgnoreCase);
        input = MyStrings.ReplaceFirst(input, "%program files%", "%programfiles%", StringComparison.InvariantCultureIgnoreCase);
        input = MyStrings.ReplaceFirst(input, "%program files(x86)%", "%programfiles(x86)%", StringComparison.InvariantCultureIgnoreCase);
        input = MyStrings.ReplaceFirst(input, "%programfiles (x86)%", "%programfiles(x86)%", StringComparison.InvariantCultureIgnoreCase);
        input = MyStrings.ReplaceFirst(input, "%program files (x86)%", "%programfiles(x86)%", StringComparison.InvariantCultureIgnoreCase);

        input = MyStrings.Replace(input.ToLower(), "%programfiles%".ToLower(), server.Programfiles).Trim();
        // On a 32-bit asset the x86 placeholder falls back to the plain Programfiles folder.
        if (server.Is64Bit)
        {
            input = MyStrings.Replace(input.ToLower(), "%programfiles(x86)%".ToLower(), server.ProgramfilesX86);
        }
        else
        {
            input = MyStrings.Replace(input.ToLower(), "%programfiles(x86)%".ToLower(), server.Programfiles);
        }

        input = MyStrings.Replace(input.ToLower(), "%windir%".ToLower(), server.Windir);

        return input;
    }

    public static bool IsInternetExplorerPresent(IScanningAsset server)
    {
        // The x86 location is tried first. On a 32-bit asset both calls resolve to the same path.
        if (!IsIeInstalled("%programfiles(x86)%\\Internet Explorer\\iexplore.exe", server))
        {
            return IsIeInstalled("%programfiles%\\Internet Explorer\\iexplore.exe", server);
        }

        return true;
    }

    private static bool IsIeInstalled(string file, IScanningAsset server)
    {
        string value = MyStrings.Replace(ExpandPathVariables(file, server), "\\", "\\\\");
        value = MyStrings.Replace(value, "'", "\\'");
        using (ManagementObjectDisposer managementObjectDisposer = new ManagementObjectDisposer())
        {
            EnumerationOptions wmiQueryCache = ManagementObjectDisposer.DefaultEnumerationSettings;
            // Any WMI failure is caught here and treated as not installed.
            try
            {
                return managementObjectDisposer.Get("Select Version,Manufacturer,Filesize,CreationDate,LastAccessed,LastModified from CIM_Datafile Where Name = '" + value + "'", server.WmiInfo.OmsWMI, wmiQueryCache).ToList().Count > 0;
            }
            catch
            {
            }
        }

        return false;
    }
}
