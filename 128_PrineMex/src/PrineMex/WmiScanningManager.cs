/*
 * Collects operating system, uptime, domain role and hardware inventory from Windows assets over
 * WMI and writes the results to the asset database. GetWindowsVersion is the main OS path: it
 * reads Win32_OperatingSystem, system uptime and Win32_ComputerSystem in a fixed order, builds an
 * OS code on the asset, stores it in tblAssets, and then passes it to UpdateTsysOsList.
 * UpdateTsysOsList turns a 10.0 code into a WindowsOs row and saves it through the repository,
 * using the shared ServiceStart.CaseInsensitiveCache so each code is saved only once while that
 * cache holds it. The LS* methods each check OkToScan for their section, then hand a WQL query and
 * a target table to GetWMI or a more specific helper. GetLocalOsInfo queries the local machine
 * instead of an asset.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using PrineMex.Interfaces;
using PrineMex.BL;
using PrineMex.CommonPortScanning;
using PrineMex.Domain;
using PrineMex.Domain.Scanning;
using PrineMex.Domain.Wmi;
using PrineMex.IBL;
using PrineMex.IBL.WindowsCluster;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Helpers;
using PrineMex.Utilities.Time;
using PrineMex.Utilities.WinNative;
using PrineMex.Utilities.Wmi.Extensions;
using PrineMex.IDL;
using PrineMex.DL;
using PrineMex.Utilities.Wmi.Excepions;
using Miletra.Scanning.Extensions;
using PrineMex.IDL.Base;

namespace PrineMex;

public sealed partial class WmiScanningManager : IWmiScanningManager
{
        #region Constructors

        /// <summary>
        /// Every one of the nine dependencies is required; passing null for any of them throws
        /// ArgumentNullException, so the fields below are never null after construction.
        /// </summary>
        public WmiScanningManager(IScanConfig scanConfig, IDB db, IScanningBase scanningCore, IRegistryScanning registryScanning, IEventLogScanning eventLogScanning, ISqlServerManager sqlServerManager, IWindowsClusterNodeManager windowsClusterNodeManager, IDateTimeService dateTimeService, IWindowsOsRepository windowsOsRepository)
        {
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            database = db ?? throw new ArgumentNullException(nameof(db));
            scanningBase = scanningCore ?? throw new ArgumentNullException(nameof(scanningCore));
            RegistryScanning = registryScanning ?? throw new ArgumentNullException(nameof(registryScanning));
            this.eventLogScanning = eventLogScanning ?? throw new ArgumentNullException(nameof(eventLogScanning));
            this.sqlServerManager = sqlServerManager ?? throw new ArgumentNullException(nameof(sqlServerManager));
            this.windowsClusterNodeManager = windowsClusterNodeManager ?? throw new ArgumentNullException(nameof(windowsClusterNodeManager));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            this.windowsOsRepository = windowsOsRepository ?? throw new ArgumentNullException(nameof(windowsOsRepository));
        }

        #endregion
        /// <summary>
        /// Injected collaborators, set once in the constructor. The database, repository and config
        /// are used by the scan methods; the rest are held for use by the other methods of this
        /// partial class.
        /// </summary>
        private readonly IScanConfig scanConfig;
        private readonly IDB database;
        private readonly IScanningBase scanningBase;
        private readonly IRegistryScanning RegistryScanning;
        private readonly IEventLogScanning eventLogScanning;
        private readonly ISqlServerManager sqlServerManager;
        private readonly IWindowsClusterNodeManager windowsClusterNodeManager;
        private readonly IDateTimeService dateTimeService;
        private readonly IWindowsOsRepository windowsOsRepository;

        /// <summary>
        /// Static lookup from ushort keys to byte values; keys 6005 and 12 share value 1, and keys
        /// 6006 and 13 share value 2, so a reverse lookup by value would not be unique.
        /// </summary>
        private static readonly Dictionary<ushort, byte> eventCodeMap = new()
        {
            { 6005, 1 },
            { 6006, 2 },
            { 42, 3 },
            { 1, 4 },
            { 6008, 5 },
            { 12, 1 },
            { 13, 2 }
        };

        /// <summary>
        /// Queries Win32_OperatingSystem on the local machine (null scope) and copies four
        /// properties into a new info object. Any exception, including ToString on a null property,
        /// is caught and the partly filled object is returned, so callers always get a non-null
        /// object whose fields may be null.
        /// </summary>
        private static OperatingSystemAndServicePackInfo GetLocalOsInfo()
        {
            var oInfo = new OperatingSystemAndServicePackInfo();
            try
            {
                using var disposer = new ManagementObjectDisposer();
                foreach (var dObj in disposer.Get("select OSLanguage, Name, Version, ServicePackMajorVersion from Win32_OperatingSystem", null, ManagementObjectDisposer.DefaultEnumerationSettings).OfType<ManagementObject>())
                {
                    // When the reported language code equals the LCID of the installed UI culture,
                    // the culture's English name is stored; otherwise the raw numeric code stays,
                    // e.g. "1033" becomes the English culture name only if the local UI culture
                    // also has LCID 1033.
                    if (!string.IsNullOrEmpty(dObj["OSLanguage"].ToString()))
                    {
                        oInfo.OsLanguage = dObj["OSLanguage"].ToString() == CultureInfo.InstalledUICulture.LCID.ToString() ? CultureInfo.InstalledUICulture.EnglishName : dObj["OSLanguage"].ToString();
                    }
                    if (!string.IsNullOrEmpty(dObj["Name"].ToString()))
                    {
                        // WMI returns Name as several parts joined by '|'; only the part before
                        // the first '|' is kept as the OS name.
                        oInfo.OsName = dObj["Name"].ToString()?.Split('|')[0];
                    }
                    if (!string.IsNullOrEmpty(dObj["Version"].ToString()))
                    {
                        oInfo.VersionString = dObj["Version"].ToString();
                    }
                    if (!string.IsNullOrEmpty(dObj["ServicePackMajorVersion"].ToString()))
                    {
                        oInfo.ServicePackVersion = dObj["ServicePackMajorVersion"].ToString();
                    }

                    // The loop stops only when the current object set none of the four fields; if
                    // any field was filled it goes on, and later objects overwrite earlier values.
                    if (string.IsNullOrWhiteSpace(oInfo.OsLanguage) &&
                        string.IsNullOrWhiteSpace(oInfo.OsName) &&
                        string.IsNullOrWhiteSpace(oInfo.VersionString) &&
                        string.IsNullOrWhiteSpace(oInfo.ServicePackVersion))
                    {
                        break;
                    }
                }
                return oInfo;
            }
            catch
            {
                return oInfo;
            }
        }

        /// <summary>
        /// Formats the four local OS fields into one readable line; fields that could not be read
        /// appear as empty text.
        /// </summary>
        public string GetLocalOSandSPVersionAsString()
        {
            var result = GetLocalOsInfo();
            return $"Operating System: {result.OsName} (OS language: {result.OsLanguage}, OS version: {result.VersionString}), Service Pack version: {result.ServicePackVersion}";
        }

        /// <summary>
        /// Returns only the local Version string, which is null if the WMI query failed.
        /// </summary>
        public string GetLocalOsVersion()
        {
            return GetLocalOsInfo().VersionString;
        }

        /// <summary>
        /// Reads OS data from the asset over WMI and stores it. The order matters:
        /// ReadWindowsOsInfo fills cOS before it is turned into WindowsVersion, and ReadDomainRole
        /// must set WindowsProductType before the "S" suffix is decided. Any exception, including
        /// one from UpdateTsysOsList, is logged per asset and not rethrown.
        /// </summary>
        public void GetWindowsVersion(ScanningAsset myScanningAsset, IDbConnection sqlconLSWIndowsversion, LogSection logSection, bool deployment = false)
        {
            var cOS = string.Empty;
            try
            {
                ReadWindowsOsInfo(myScanningAsset, ref cOS, logSection);

                myScanningAsset.WindowsVersion = Utils.GetWindowsVersion(cOS);

                ReadSystemUptime(myScanningAsset, sqlconLSWIndowsversion, logSection);

                ReadDomainRole(myScanningAsset, logSection);

                // The OS code is built from the raw version string plus suffixes, e.g. version
                // "10.0.20348" with no other-type description and product type 3 becomes
                // "10.0.20348S".
                myScanningAsset.OScode = cOS;

                // A null OtherTypeDescription also passes this test, and appending null adds
                // nothing, so only a non-empty description changes the code.
                if (myScanningAsset.OtherTypeDescription != string.Empty)
                {
                    myScanningAsset.OScode += myScanningAsset.OtherTypeDescription;
                }

                if (myScanningAsset.WindowsProductType is 2 or 3)
                {
                    myScanningAsset.OScode += "S";
                }

                // Updates oscode and service pack on the asset row; the description is overwritten
                // only when Descriptionlock is not 1, and the new value is cast to nvarchar(300).
                using (var oCoOS = database.NewDbCommand("update tblAssets set oscode=@oscode, sp=@sp, description=case when Descriptionlock=1 then Description else cast(@description AS nvarchar(300)) end where AssetID=@AssetID"))
                {
                    try
                    {
                        oCoOS.Connection = (DbConnection)sqlconLSWIndowsversion;
                        database.AddParameterWithValue(oCoOS, "@oscode", myScanningAsset.OScode);
                        database.AddParameterWithValue(oCoOS, "@sp", myScanningAsset.WindowsServicePack);
                        database.AddParameterWithValue(oCoOS, "@description", myScanningAsset.Description);
                        database.AddParameterWithValue(oCoOS, "@AssetID", myScanningAsset.AssetIdNumeric);
                        oCoOS.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        // A failed update is only logged at debug level, so UpdateTsysOsList still
                        // runs with the code built in memory.
                        Logger.DBG(ex, "Error updating oscode service pack during get windows version");
                    }
                }

                UpdateTsysOsList(myScanningAsset.OScode, sqlconLSWIndowsversion, myScanningAsset);
            }
            catch (Exception ex)
            {
                Logger.Info(myScanningAsset, ex, "Error during get windows version of wmi");
            }
        }

        /// <summary>
        /// Reads only the first Win32_OperatingSystem object. If the query returns none, cOS and
        /// the asset stay as they were; errors are logged and swallowed, leaving cOS at whatever
        /// was assigned before the failure.
        /// </summary>
        private static void ReadWindowsOsInfo(ScanningAsset asset, ref string cOS, LogSection logSection)
        {
            try
            {
                using var disposer = new ManagementObjectDisposer();
                Logger.LogSection(logSection, LogLevel.Debug, asset, "Getting OS info", LoggingType.Wmi);
                string? otherTypeDescription = null;
                string? description = null;
                string? servicePack = null;

                var found = false;
                foreach (var mObj in disposer.Get("select version, ServicePackMajorVersion, OtherTypeDescription, description from Win32_OperatingSystem", asset.WmiInfo.OmsWMI, ManagementObjectDisposer.DefaultEnumerationSettings).OfType<ManagementObject>())
                {
                    found = true;
                    // The "as string" casts give null rather than throwing when a property is
                    // missing or not a string.
                    cOS = mObj["version"] as string;
                    otherTypeDescription = mObj["OtherTypeDescription"] as string;
                    description = mObj["Description"] as string;
                    servicePack = mObj["ServicePackMajorVersion"]?.ToString();
                    break;
                }

                if (!found)
                {
                    return;
                }

                if (!string.IsNullOrEmpty(otherTypeDescription))
                {
                    asset.OtherTypeDescription = otherTypeDescription;
                }

                if (!string.IsNullOrEmpty(description))
                {
                    asset.Description = description;
                }

                // A missing or empty ServicePackMajorVersion is stored as "0", so
                // WindowsServicePack is always set once an OS object was found.
                if (servicePack != null)
                {
                    asset.WindowsServicePack = servicePack == string.Empty ? "0" : servicePack;
                }
                else
                {
                    asset.WindowsServicePack = "0";
                }
            }
            catch (Exception ex)
            {
                Logger.DBG(asset, ex, null);
            }
        }

        /// <summary>
        /// Maps Win32_ComputerSystem.DomainRole to the asset's product type and domain flag using
        /// only the first object returned.
        /// </summary>
        private static void ReadDomainRole(ScanningAsset asset, LogSection logSection)
        {
            try
            {
                using var disposer = new ManagementObjectDisposer();
                Logger.LogSection(logSection, LogLevel.Debug, asset, "Getting domain role", LoggingType.Wmi);
                string? role = null;
                var found = false;
                foreach (var mObj in disposer.Get("select domainrole from Win32_Computersystem", asset.WmiInfo.OmsWMI, ManagementObjectDisposer.DefaultEnumerationSettings).OfType<ManagementObject>())
                {
                    found = true;
                    role = mObj["domainrole"]?.ToString();
                    break;
                }
                if (!found)
                {
                    return;
                }
                // Roles "0" and "2" clear PartOfDomain; every other role leaves the flag unchanged
                // rather than setting it to true.
                if (role == "0" || role == "2")
                {
                    asset.PartOfDomain = false;
                }
                // Roles 0–1 give product type 1, 2–3 give 3 and 4–5 give 2; any other value, or
                // null, leaves WindowsProductType untouched. Types 2 and 3 later add the "S"
                // suffix to the OS code, so a role of "4" marks the asset as a server.
                switch (role)
                {
                    case "0":
                    case "1":
                        asset.WindowsProductType = 1;
                        break;
                    case "2":
                    case "3":
                        asset.WindowsProductType = 3;
                        break;
                    case "4":
                    case "5":
                        asset.WindowsProductType = 2;
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.DBG(ex, "Error getting WindowsProducttype during get windows version");
            }
        }

        /// <summary>
        /// Skipped for assets flagged as Windows 2000. Otherwise it stores the first systemuptime
        /// value that can be parsed and saved, on the asset and in tblAssets.
        /// </summary>
        private void ReadSystemUptime(IScanningAsset asset, IDbConnection sqlConnection, LogSection logSection)
        {
            if (asset.IsWin2000)
            {
                return;
            }

            using var disposer = new ManagementObjectDisposer();
            try
            {
                Logger.LogSection(logSection, LogLevel.Debug, asset, "Getting system uptime", LoggingType.Wmi);
                var result = disposer.Get("select systemuptime from Win32_PerfFormattedData_PerfOS_System", asset.WmiInfo.OmsWMI, ManagementObjectDisposer.DefaultEnumerationSettings);
                foreach (ManagementBaseObject mObj in result)
                {
                    if (mObj is not null)
                    {
                        // Parse or database errors for one object are swallowed so the next object
                        // is tried; the break runs only after a successful save, so at most one
                        // update is written.
                        try
                        {
                            asset.Uptime = Convert.ToInt64(mObj["systemuptime"].ToString());
                            database.ExecuteNonQuery(sqlConnection, "update tblassets set uptime=@uptime where assetid=@assetid",
                                database.NewDBParameter("@uptime", asset.Uptime),
                                database.NewDBParameter("@assetid", asset.AssetIdNumeric));
                            break;
                        }
                        catch
                        {
                            // ignored
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBG(asset, ex, "systemuptime");
            }
        }

        /// <summary>
        /// Only codes starting with "10.0." are handled; older codes return at once with no record
        /// and no change to the asset.
        /// </summary>
        public void UpdateTsysOsList(string osCode, IDbConnection sqlConnection, IScanningAsset asset = null) //Get OS name from code
        {
            if (!osCode.StartsWith(@"10.0."))
            {
                return;
            }

            // The numeric form drops dots and the letters S and R, e.g. "10.0.20348S" becomes
            // 10020348. Any other non-digit left in the code makes long.Parse throw, and the
            // exception goes to the caller.
            var osCodeNumeric = long.Parse(osCode.Replace(".", string.Empty).Replace("S", string.Empty).Replace("R", string.Empty));

            // A trailing "S" picks the server naming table; anything else is treated as a client
            // build.
            WindowsOs osTsysRecord = osCode.EndsWith('S')
                ? CreateServerOs( osCode, osCodeNumeric)
                : CreateClientOs( osCode, osCodeNumeric);

            if (osTsysRecord == null)
            {
                return;
            }

            // IsWindows10OrLater is set before the cache check, so it is set even when the code
            // was already saved earlier.
            if (asset != null)
            {
                asset.IsWindows10OrLater = true;
            }

            // The shared cache keeps each OS code from being written more than once; a code added
            // by a concurrent caller between the check and the add makes TryAdd return false, and
            // the record is still saved here.
            if (ServiceStart.CaseInsensitiveCache.ContainsKey(osCode))
            {
                return;
            }

            try
            {
                ServiceStart.CaseInsensitiveCache.TryAdd(osCode, string.Empty);
            }
            catch {
                //Ignore
            }

            // A new DatabaseContext is built on the caller's connection for this single save and
            // is disposed when the method returns.
            using var dbContext = new DatabaseContext(sqlConnection);
            windowsOsRepository.AddAndSave(osTsysRecord, dbContext);
        }

        /// <summary>
        /// Removes the "S" markers and chooses a server name from the build number. A code with no
        /// build part, such as "10.0S", has Build -1 and yields null, so no record is saved for it.
        /// </summary>
        private static WindowsOs? CreateServerOs(string osCode, long osCodeNumeric )
        {
            if (string.IsNullOrEmpty(osCode) || !osCode.EndsWith('S'))
            {
                return null;
            }

            // Trim removes 'S' from both ends, so "10.0.20348S" becomes "10.0.20348" before
            // Version parses it; a code with other letters makes the Version constructor throw.
            var trimmedOsCode = osCode.Trim('S');
            var version = new Version(trimmedOsCode);
            if (version.Build <= 0)
            {
                return null;
            }

            // Builds are checked in rising order, so only the first matching range applies, e.g.
            // build 15000 gives Win 2016, 19000 gives Win 2019, 22000 gives Win 2022, and 26100 or
            // higher falls through to Win 2025.
            if (version.Build < 17623)
            {
                return new WindowsOs
                {
                    OsCode = osCode,
                    OsName = "Win 2016",
                    OsCodeNumeric = osCodeNumeric,
                    Image = "ten10.png",
                    SortOrder = 19,
                };
            }

            if (version.Build < 20000)
            {
                return new WindowsOs
                {
                    OsCode = osCode,
                    OsName = "Win 2019",
                    OsCodeNumeric = osCodeNumeric,
                    Image = "ten10.png",
                    SortOrder = 20,
                };
            }

            if (version.Build < 26100)
            {
                return new WindowsOs
                {
                    OsCode = osCode,
                    OsName = "Win 2022",
                    OsCodeNumeric = osCodeNumeric,
                    Image = "eleven10.png",
                    SortOrder = 22,
                };
            }

            return new WindowsOs
            {
                OsCode = osCode,
                OsName = "Win 2025",
                OsCodeNumeric = osCodeNumeric,
                Image = "server202510.png",
                SortOrder = 23,
            };
        }

        /// <summary>
        /// Client codes are parsed as they are, so any suffix left on the code makes the Version
        /// constructor throw. Build 20000 or higher is named Win 11 and everything below is Win 10,
        /// e.g. "10.0.19045" gives Win 10 and "10.0.22631" gives Win 11.
        /// </summary>
        private static WindowsOs CreateClientOs(string osCode, long osCodeNumeric)
        {
            //We use the build number to find win 10 or 11 workstation version
            var version = new Version(osCode);
            if (version.Build >= 20000)
            {
                return new WindowsOs
                {
                    OsCode = osCode,
                    OsName = "Win 11",
                    OsCodeNumeric = osCodeNumeric,
                    Image = "eleven10.png",
                    SortOrder = 21,
                };
            }

            return new WindowsOs
            {
                OsCode = osCode,
                OsName = "Win 10",
                OsCodeNumeric = osCodeNumeric,
                Image = "ten10.png",
                SortOrder = 18,
            };
        }

        #region Scan Process
        /// <summary>
        /// Gets info about all running processes on a scanned computer.
        /// </summary>
        public void LSProcess(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            // The query's columns go to GetWMI together with the target table tblProcesses; the
            // section name is passed on as well.
            GetWMI("select Caption,ExecutablePath,Threadcount,Priority FROM Win32_Process", "tblProcesses", myScanningAsset, section, sqlConnection);
        }

        /// <summary>
        /// Gets info about the DCOM applications on a scanned computer.
        /// </summary>
        public void LSDCOMApplication(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }
            GetWMI("select AppID, Caption FROM Win32_DCOMApplication", "tblDCOMapplication", myScanningAsset, section, sqlConnection);
        }

        #endregion
        #region Scan Memory
        /// <summary>
        /// Starts get WMI Memory.
        /// </summary>
        public void LSMemory(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            // Comparing the enum values as ints relies on WindowsVersion members being ordered by
            // release. Vista or later adds ConfiguredClockSpeed, ConfiguredVoltage and
            // SMBIOSMemoryType to the query; older systems get the shorter column list.
            var columns = (int)myScanningAsset.WindowsVersion >= (int)WindowsVersion.WindowsVista
                ? "select Capacity,DataWidth,DeviceLocator,FormFactor,InterleaveDataDepth,InterleavePosition,MemoryType,PositionInRow,Speed,TotalWidth,TypeDetail,Manufacturer,PartNumber,SerialNumber,SKU,ConfiguredClockSpeed,ConfiguredVoltage,SMBIOSMemoryType FROM Win32_PhysicalMemory"
                : "select Capacity,DataWidth,DeviceLocator,FormFactor,InterleaveDataDepth,InterleavePosition,MemoryType,PositionInRow,Speed,TotalWidth,TypeDetail,Manufacturer,PartNumber,SerialNumber,SKU FROM Win32_PhysicalMemory";

            // Memory goes through GetWMIMemory rather than GetWMI; the target table is not passed
            // here.
            GetWMIMemory(columns, myScanningAsset, section, sqlConnection);
        }
        /// <summary>
        /// Get number of memory slots.
        /// </summary>
        public void LSMemoryArray(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            // AssetID and Location are passed as additional key fields for the memory array rows.
            GetWMI("select Location,MaxCapacity,MemoryDevices,MemoryErrorCorrection,Tag,Use FROM Win32_PhysicalMemoryArray", "tblPhysicalMemoryArray", myScanningAsset, section, sqlConnection, additionalKeyFields: new[] { "AssetID", "Location" });
        }
        #endregion

        #region Scan System Enclosure
        /// <summary>
        /// Starts get WMI System Enclosure.
        /// </summary>
        public void LSSystemEnclosure(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            GetWMI("select ChassisTypes,LockPresent,Manufacturer,SecurityStatus,SerialNumber,SMBIOSAssetTag,Version from Win32_SystemEnclosure", "tblSystemEnclosure", myScanningAsset, section, sqlConnection);
        }

        #endregion

        #region Scan Services
        /// <summary>
        /// Get WMI Services
        /// </summary>
        public void LSServices(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }
            // Services are passed to SyncServices instead of GetWMI, with no table name in the
            // call.
            SyncServices("select Acceptpause,Acceptstop,Caption,Desktopinteract,Name,Pathname,Started,Startmode,Startname,State from Win32_Service", myScanningAsset, section, sqlConnection);
        }
        /// <summary>
        /// Get WMI Codec File.
        /// </summary>
        public void LSCodec(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            GetWMI("select Archive,Caption,Compressed,CompressionMethod,Description,Drive,Encrypted,EncryptionMethod,Extension,FileName,FileSize,FileType,FSName,Group,Hidden,InstallDate,Manufacturer,Status,System,Version FROM Win32_CodecFile", "tblCodecFile", myScanningAsset, section, sqlConnection);
        }
        /// <summary>
        /// Get WMI Monitorinfo.
        /// </summary>
        public void LSDesktopMonitor(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }
            GetWMI("select Availability,Caption,DeviceID,MonitorManufacturer,PixelsPerXLogicalInch,PixelsPerYLogicalInch,ScreenHeight,ScreenWidth,PNPDeviceID FROM Win32_DesktopMonitor", "tblDesktopMonitor", myScanningAsset, section, sqlConnection);
        }
        /// <summary>
        /// Get WMI Desktop info.
        /// </summary>
        public void LSDesktop(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            GetWMI("select BorderWidth,CoolSwitch,CursorBlinkRate,DragFullWindows,GridGranularity,IconSpacing,IconTitleFaceName,IconTitleSize,IconTitleWrap,Name,Pattern,ScreenSaverActive,ScreenSaverExecutable,ScreenSaverSecure,ScreenSaverTimeout,Wallpaper,WallpaperStretched,WallpaperTiled FROM Win32_Desktop", "tblDesktop", myScanningAsset, section, sqlConnection);
        }

        /// <summary>
        /// Get WMI Baseboard info.
        /// </summary>
        public void LSBaseboard(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            GetWMI("select HostingBoard,Manufacturer,Product,SerialNumber,Version FROM Win32_BaseBoard", "tblBaseboard", myScanningAsset, section, sqlConnection);
        }

        /// <summary>
        /// Get WMI Battery info.
        /// </summary>
        public void LSBattery(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            GetWMI("select Availability,BatteryStatus,Chemistry,DesignCapacity,DeviceID,Name,PowerManagementCapabilities,PowerManagementSupported,SmartBatteryVersion FROM Win32_Battery", "tblBattery", myScanningAsset, section, sqlConnection);
        }
        /// <summary>
        /// Get Scan WMI CD-Rom.
        /// </summary>
        public void LSCDrom(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            GetWMI("select Capabilities,Caption,Drive,Manufacturer,SCSIBus,SCSILogicalUnit,SCSIPort,SCSITargetId FROM Win32_CDROMDrive", "tblCDROMdrive", myScanningAsset, section, sqlConnection);
        }

        /// <summary>
        /// Get Scan WMI COM Application.
        /// </summary>
        public void LSCOMApplication(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            GetWMI("select Caption FROM Win32_COMApplication", "tblCOMApplication", myScanningAsset, section, sqlConnection);
        }

        /// <summary>
        /// Get Scan WMI Comonent category.
        /// </summary>
        public void LSComponentcat(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            GetWMI("select caption,categoryID FROM Win32_ComponentCategory", "tblComponentCategory", myScanningAsset, section, sqlConnection);
        }

        /// <summary>
        /// Get Scan WMI Computer system product.
        /// </summary>
        public void LSCompsysprod(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            // Because the two conditions are joined with &&, the product query still runs when the
            // section is not due, as long as this server has renamed-computer detection enabled;
            // it returns early only when both are off.
            if (!myScanningAsset.OkToScan(section) && scanConfig.TsysAsServersCache.ThisServer.renamedComputerDetection == false)
            {
                return;
            }
            GetWmiComputerSystemProduct("select IdentifyingNumber,UUID,Version FROM Win32_ComputerSystemProduct", myScanningAsset, section, sqlConnection);
        }

        /// <summary>
        /// Get Scan WMI BIOS info.
        /// </summary>
        public void LSBios(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            GetWMI("select BiosCharacteristics,Caption,CurrentLanguage,InstallableLanguages,Manufacturer,PrimaryBIOS,ReleaseDate,SerialNumber,SMBIOSBIOSVersion,SMBIOSMajorVersion,SMBIOSMinorVersion,SMBIOSPresent,Version FROM Win32_Bios", "tblbios", myScanningAsset, section, sqlConnection);
        }

        /// <summary>
        /// Get WMI Boot configuration info.
        /// </summary>
        public void LSBootconfiguration(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }
            // Boot configuration is handled by its own helper, which gets only the query, asset,
            // section and connection.
            GetWmiBootConfiguration("select BootDirectory,Caption,ConfigurationPath,ScratchDirectory,TempDirectory FROM Win32_BootConfiguration", myScanningAsset, section, sqlConnection);
        }

        /// <summary>
        /// Get Scan WMI BUS.
        /// </summary>
        public void LSBus(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            GetWMI("select BusNum,BusType,DeviceID FROM Win32_Bus", "tblbus", myScanningAsset, section, sqlConnection);
        }

        /// <summary>
        /// Starts scan network and add the results to the SQL database.
        /// </summary>

        public void LSNetwork(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            // SaveAssetNetworkData runs even when ScanNetwork returned early because the section
            // was not due, so network data already on the asset is still saved.
            ScanNetwork(myScanningAsset, section, sqlConnection);
            IpScanner.SaveAssetNetworkData(myScanningAsset, sqlConnection, scanConfig);
        }

        public void ScanNetwork(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            // The Windows 2000 query leaves out DomainDNSRegistrationEnabled,
            // FullDNSRegistrationEnabled, IPConnectionMetric and TcpipNetbiosOptions. Both
            // branches write to tblNetwork and pass AssetID and Index as additional key fields.
            if (myScanningAsset.IsWin2000)
            {
                GetWMI("select Databasepath,DefaultIPGateway,Description,DHCPenabled,DHCPserver,DNSDomain,DNSDomainSuffixSearchOrder,DNSEnabledForWinsResolution,DNSHostname,DNSServerSearchOrder,GatewayCostMetric,IPAddress,IPEnabled,IPFiltersecurityEnabled,IPPortSecurityEnabled,IPSecPermitIPProtocols,IPSecPermitTCPPorts,IPSubnet,MACaddress,ServiceName,WINSEnableLMHostsLookup,WINSPrimaryserver,WINSScopeID,WINSSecondaryserver,Index from Win32_NetworkAdapterConfiguration", "tblNetwork", myScanningAsset, section, sqlConnection, additionalKeyFields: new List<string> { "AssetID", "Index" });
            }
            else
            {
                GetWMI("select Databasepath,DefaultIPGateway,Description,DHCPenabled,DHCPserver,DNSDomain,DNSDomainSuffixSearchOrder,DNSEnabledForWinsResolution,DNSHostname,DNSServerSearchOrder,DomainDNSRegistrationEnabled,FullDNSRegistrationEnabled,GatewayCostMetric,IPAddress,IPConnectionMetric,IPEnabled,IPFiltersecurityEnabled,IPPortSecurityEnabled,IPSecPermitIPProtocols,IPSecPermitTCPPorts,IPSubnet,MACaddress,ServiceName,TcpipNetbiosOptions,WINSEnableLMHostsLookup,WINSPrimaryserver,WINSScopeID,WINSSecondaryserver,Index from Win32_NetworkAdapterConfiguration", "tblNetwork", myScanningAsset, section, sqlConnection, additionalKeyFields: new List<string> { "AssetID", "Index" });
            }
        }
        #endregion
}
