#region Using Directives

using Miletra.GatherLogs.DL;
using Miletra.GatherLogs.Domain;
using Miletra.GatherLogs.Encryption;
using Miletra.GatherLogs.Enums;
using Miletra.GatherLogs.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

#endregion Using Directives

namespace Miletra.GatherLogs.BL
{
    internal class Gatherer
    {
        private readonly string _destination;
        private readonly string _installLocation;
        private readonly List<InputParameter> _inputParameters;
        private readonly Database _database;

        private readonly string[] _lsAgent = { "lsagent.log", "lsrci.log", "lsexec.log", "lsagent.exe.configuration.json" };
        private readonly List<ScanItem> _miletraRequiredItems = new List<ScanItem>
        {
            ScanItem.ServiceErrorLog,
            ScanItem.WebsiteErrorLog,
            ScanItem.SyncErrorLog,
            ScanItem.LocalDbLogs,
            ScanItem.InstallLogs
        };

        private readonly List<ScanItem> _requiredDbItems = new List<ScanItem>
        {
            ScanItem.LargestTables,
            ScanItem.ConfigurationInformation,
            ScanItem.LicenseInformation
        };

        private List<LogFileResult> _filesDictionary = new List<LogFileResult>();

        private Dictionary<string, DataTable> _dbDictionary = new Dictionary<string, DataTable>();

        private List<Tuple<string, string>> _tempLogFiles = new List<Tuple<string, string>>();

        private static readonly Logger Log = new Logger();
        private static readonly Print Printer = new Print();
        private static readonly ConfigFileMethods ConfigFileMethods = new ConfigFileMethods();
        private static readonly LogFilesFetcher LogFilesFetcher = new LogFilesFetcher();
        private static readonly ZipStreamMethods ZipStreamMethods = new ZipStreamMethods();
        private static readonly RegistryMethods RegistryMethods = new RegistryMethods();
        private static readonly EventViewer EventViewer = new EventViewer();
        private static readonly DataEncryption DataEncryption = new DataEncryption();

        internal Gatherer(string destination, List<InputParameter> inputParameters)
        {
            _destination = destination;
            _installLocation = RegistryMethods.GetMiletraInstallLocation();
            _inputParameters = inputParameters;

            var connectionString = ConfigFileMethods.FetchConnectionString(_installLocation);

            _database = !string.IsNullOrEmpty(connectionString) ? new Database(connectionString) : null;
        }

        internal void PerformScans()
        {
            _filesDictionary = new List<LogFileResult>();
            _dbDictionary = new Dictionary<string, DataTable>();

            Printer.ConsoleMessage(string.Empty);

            foreach (var item in _inputParameters)
            {
                if (!IsItemValidToScan(item)) continue;

                Printer.Info("Scanning: " + item.Name + "...");

                var scanned = false;

                try
                {
                    switch (item.ScanItem)
                    {
                        case ScanItem.ServiceErrorLog:
                            scanned = FetchLogFile(Path.Combine(_installLocation, @"LsAgent.exe_Error.log"), @"PrineMex", false);
                            FetchLogFile(Path.Combine(_installLocation, @"LsSchedule.exe_Error.log"), @"PrineMex", false);
                            break;

                        case ScanItem.WebsiteErrorLog:
                            scanned = FetchLogFile(Path.Combine(_installLocation, @"Website\ErrorLog.htm"), @"MiletraWebsite", false);
                            break;

                        case ScanItem.SyncErrorLog:
                            scanned = FetchLogFile(Path.Combine(_installLocation, @"Sync.exe_Error.log"), @"PrineMex", false);
                            break;

                        case ScanItem.LicenseInformation:
                            scanned = FetchLicenseInformation();
                            break;

                        case ScanItem.LargestTables:
                            scanned = FetchLargestTables();
                            break;

                        case ScanItem.LocalDbLogs:
                            scanned = FetchLogFile(Path.Combine(_installLocation, @"Tools\Agent\LssLocalDB.log"), @"PrineMex", false);
                            break;

                        case ScanItem.InstallLogs:
                            scanned = FetchInstallLogs();
                            break;

                        case ScanItem.EventViewerLogs:
                            scanned = FetchEventViewerLogs();
                            break;

                        case ScanItem.ConfigurationInformation:
                            scanned = FetchConfigurationInformation();
                            break;

                        case ScanItem.LsAgentLogs:
                            scanned = FetchLsAgentLogs();
                            break;

                        case ScanItem.TestToolsLog:
                            scanned = FetchLogFile(Path.Combine(_installLocation, @"Tools\TestTools.log"), @"PrineMex", false);
                            break;

                        case ScanItem.AutoUpdate:
                            scanned = FetchAutoUpdateLogs();
                            break;
                    }

                    if (scanned)
                    {
                        Printer.Success("Done Scanning: " + item.Name + "...");
                    }

                    Printer.ConsoleMessage(string.Empty);
                }
                catch (Exception e)
                {
                    Printer.Error(e);
                }
            }
        }

        internal void SaveScans()
        {
            var file = Path.Combine(_destination, "Miletra Logs " + Environment.MachineName + " - " + Utils.GetFormattedDate() + ".zip");

            var destination = Path.GetFullPath(file);
            Printer.Info("Generating Miletra Log File: " + destination);

            ZipStreamMethods.SaveToZipFile(destination, _filesDictionary, _dbDictionary, Log.GetLogFileLocation(), _tempLogFiles);
        }

        private bool IsItemValidToScan(InputParameter inputParameter)
        {
            if (!inputParameter.IsSetToScan || inputParameter.ScanItem == ScanItem.NotSet) return false;

            if (string.IsNullOrEmpty(_installLocation) && (_miletraRequiredItems.Contains(inputParameter.ScanItem) || _requiredDbItems.Contains(inputParameter.ScanItem)))
            {
                Printer.Warning("Miletra installation path is required for: " + inputParameter.Name + "(missing registry key), skipping.");
                return false;
            }

            if (_database == null && _requiredDbItems.Contains(inputParameter.ScanItem))
            {
                Printer.Warning("Database connection is required for: " + inputParameter.Name + " (Cannot retrieve info from web.config), skipping.");
                return false;
            }
            return true;
        }

        private bool FetchLogFile(string path, string folder, bool isAutoUpdateFile)
        {
            var isPatched = false;
            path = path.Replace('\\', Path.DirectorySeparatorChar);
            if (!File.Exists(path))
            {
                Printer.Warning(path + " could not be found, skipping.");
            }
            else
            {
                var sizeBytes = new FileInfo(path).Length;
                if (sizeBytes > 15728640)
                {
                    isPatched = ZipLargeLogFile(path, folder, sizeBytes);
                }
                else
                {
                    var file = LogFilesFetcher.FetchSingleFile(path, folder, isAutoUpdateFile);
                    if (file != null)
                    {
                        isPatched = true;
                        _filesDictionary.Add(file);
                    }
                }
            }
            return isPatched;
        }

        private bool ZipLargeLogFile(string path, string folder, long sizeBytes)
        {
            var isPatched = false;
            var sizeKb = Math.Abs(sizeBytes / 1024);
            var isLargerThen150Mb = sizeBytes > (150 * 1024 * 1024);
            Printer.Info($"{sizeKb} KB, File larger then {(isLargerThen150Mb ? "150" : "15")} MB. Zipping file: {path}");
            if (isLargerThen150Mb)
            {
                Printer.Info("Unable to Zip File: " + path + "...");
            }

            foreach (var zippedFile in ZipStreamMethods.AddTempZipFile(path, isLargerThen150Mb).Where(zipped => !string.IsNullOrEmpty(zipped)))
            {
                _tempLogFiles.Add(new Tuple<string, string>(zippedFile, folder));
                isPatched = true;
            }
            return isPatched;
        }

        private bool FetchInstallLogs()
        {
            var patched = false;
            foreach (var file in LogFilesFetcher.FetchMultipleFiles(_installLocation, @"Install", @"Install"))
            {
                _filesDictionary.Add(file);
                patched = true;
            }

            return patched;
        }

        private bool FetchConfigurationInformation()
        {
            var patched = false;
            foreach (var keyValuePair in _database.GetConfigInfo())
            {
                if (keyValuePair.Value.Columns.Contains("smtppassword"))
                {
                    keyValuePair.Value.Rows[0]["smtppassword"] = DataEncryption.Encrypt(keyValuePair.Value.Rows[0]["smtppassword"].ToString());
                }
                _dbDictionary.Add(@"ConfigurationInformation - " + keyValuePair.Key, keyValuePair.Value);
                patched = true;
            }
            return patched;
        }

        private bool FetchLsAgentLogs()
        {
            var patched = false;
            var lsAgentInstallationPath = RegistryMethods.GetLsAgentInstallLocation();
            if (!string.IsNullOrEmpty(lsAgentInstallationPath))
            {
                foreach (var logFile in _lsAgent)
                {
                    var file = FetchLogFile(Path.Combine(lsAgentInstallationPath, logFile), @"MiletraAgent", false);
                    if (!patched)
                    {
                        patched = file;
                    }
                }
            }

            return patched;
        }

        private bool FetchEventViewerLogs()
        {
            var tempDir = Utils.GetTempDirectory();
            var applicationLog = Path.Combine(tempDir, @"ApplicationEvents.log");
            var systemLogs = Path.Combine(tempDir, @"SystemEvents.log");

            Printer.Info(@"Fetching System Event Logs...");
            EventViewer.GetSystemEventLogs(systemLogs);
            var systemSuccess = FetchLogFile(systemLogs, @"EventViewerLogs", false);

            Printer.Info(@"Fetching Application Event Logs...");
            EventViewer.GetApplicationEventLogs(applicationLog);
            var applicationSuccess = FetchLogFile(applicationLog, @"EventViewerLogs", false);

            return systemSuccess || applicationSuccess;
        }

        private bool FetchLicenseInformation()
        {
            var success = false;
            var key = _database.GetLicenseKey();
            if (string.IsNullOrEmpty(key))
            {
                Printer.Warning("License not found in database.");
            }
            else
            {
                var license = new License(key);
                var table = new DataTable();
                table.Columns.Add("LicenseStatus");
                table.Columns.Add("OrderReference");
                table.Columns.Add("OrderedBy");
                table.Columns.Add("ValidToDate");
                table.Columns.Add("GraceDaysLeft");
                table.Columns.Add("AssetLimit");
                table.Columns.Add("AssetCount");

                var row = table.NewRow();
                row["LicenseStatus"] = license.Status;
                row["OrderReference"] = license.OrderReference;
                row["OrderedBy"] = license.Orderedby;
                row["ValidToDate"] = Utils.GetFormattedDate(license.Validto);
                row["GraceDaysLeft"] = license.Validto <= DateTime.Now.Date ? license.GraceDaysLeft : (license.Validto - DateTime.Now).Days.ToString();
                row["AssetLimit"] = license.GetAssetLimit();
                row["AssetCount"] = _database.GetLicensedAssets();

                table.Rows.Add(row);
                _dbDictionary.Add("LicenseInformation", table);

                success = true;
            }

            return success;
        }

        private bool FetchLargestTables()
        {
            var tableSizes = _database.GetTableSizes();
            if (tableSizes.Rows.Count > 0)
            {
                _dbDictionary.Add("LargestTables", tableSizes);
                return true;
            }

            return false;
        }

        private bool FetchAutoUpdateLogs()
        {
            if (!FetchAutoUpdateInformation()) return false;
            if (!FetchAutoUpdateNewFile()) return false;
            if (!FetchAutoUpdateRevertFile()) return false;

            return true;
        }

        private bool FetchAutoUpdateNewFile()
        {
            var updateAgentBinFolder = new DirectoryInfo(Path.Combine(_installLocation, @"Tools\UpdateAgent\bin".Replace('\\', Path.DirectorySeparatorChar)));
            var newerExe = GetSingleFile(updateAgentBinFolder.GetFiles(@"new UpdateAgent.exe"));

            if (newerExe != null)
            {
                return FetchLogFile(Path.Combine(_installLocation, newerExe.FullName), @"UpdateAgent", true);
            }

            Printer.Warning("Autoupdate new file could not be found, skipping.");
            return false;
        }

        private bool FetchAutoUpdateRevertFile()
        {
            var updateAgentBinFolder = new DirectoryInfo(Path.Combine(_installLocation, @"Tools\UpdateAgent\bin".Replace('\\', Path.DirectorySeparatorChar)));
            var revertExe = GetSingleFile(updateAgentBinFolder.GetFiles(@"Revert - new UpdateAgent*.exe"));

            if (revertExe != null)
            {
                return FetchLogFile(Path.Combine(_installLocation, revertExe.FullName), @"UpdateAgent", true);
            }

            Printer.Warning("Autoupdate revert file could not be found, skipping.");
            return false;
        }

        private static FileInfo GetSingleFile(FileInfo[] files)
        {
            FileInfo result = null;
            foreach (var fileInfo in files)
            {
                if (result == null || fileInfo.LastWriteTime > result.LastWriteTime)
                {
                    result = fileInfo;
                }
            }

            return result;
        }

        private bool FetchAutoUpdateInformation()
        {
            var patched = false;
            foreach (var keyValuePair in _database.GetAutoUpdateInfo())
            {
                _dbDictionary.Add(@"AutoUpdateInformation - " + keyValuePair.Key, keyValuePair.Value);
                patched = true;
            }
            return patched;
        }
    }
}
