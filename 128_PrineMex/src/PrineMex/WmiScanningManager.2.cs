/*
 * Gathers Windows inventory from one asset over WMI, with one public method per inventory section.
 * Each method takes the asset, the section name and an open database connection, and skips its
 * section when the asset's OkToScan refuses it. The one exception is the computer-system method,
 * which can still run when the server's renamedComputerDetection flag is set, and a few methods
 * return early on OS flags before asking. Each method then picks a WQL query from asset flags such
 * as IsWin2000 or IsVistaOrLater, or by probing with WMIQueryValid, and passes it to GetWMI with a
 * table name or to a dedicated helper. Asset names placed inside WQL text go through
 * EscapeWqlString first.
 */
using System.Data;
using System.Linq;
using Miletra.Protocols.Wmi.Core;
using Miletra.Scanning.Extensions;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.Scanning;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Core;
using System.Collections.Generic;
using PrineMex.BL;
using Microsoft.Extensions.DependencyInjection;
using PrineMex.IDL;
using PrineMex.Interfaces;

namespace PrineMex
{
    public sealed partial class WmiScanningManager : IWmiScanningManager
    {
        /// <summary>
        /// Reads physical network adapters into tblNetworkAdapter, with a different query per OS
        /// family; an asset flagged IsWin2000 but not IsVistaOrLater falls through both branches
        /// and gets no adapter query at all.
        /// </summary>
        public void LSNetworkAdapter(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            // The first branch also reads NetEnabled and filters on physicaladapter=true. It drops
            // adapters whose manufacturer is Microsoft, unless their PNPDeviceID starts with
            // VMBUS\ (the doubled backslash in the WQL text stands for one literal backslash in
            // the LIKE pattern).
            if (myScanningAsset.IsVistaOrLater)
            {
                GetWMI("select MACAddress,Manufacturer,Name,NetConnectionID,NetEnabled,Speed from Win32_NetworkAdapter where physicaladapter=true and (Manufacturer != 'Microsoft' or PNPdeviceID like 'VMBUS\\\\%')", "tblNetworkAdapter", myScanningAsset, section, sqlConnection
                    , false, false, "", new List<string> { "AssetID", "NetConnectionID" });
            }
            else if (!myScanningAsset.IsWin2000)
            {
                // The older-OS query has no NetEnabled column and no physicaladapter filter. It
                // drops Microsoft adapters and any device whose PNPDeviceID starts with ROOT\
                // instead.
                GetWMI("select MACAddress,Manufacturer,Name,NetConnectionID,Speed FROM Win32_NetworkAdapter WHERE Manufacturer != 'Microsoft' AND NOT PNPDeviceID LIKE 'ROOT\\\\%'", "tblNetworkAdapter", myScanningAsset, section, sqlConnection
                    , false, false, "", new List<string> { "AssetID", "NetConnectionID" });
            }
        }

        /// <summary>
        /// Reads Win32_ComputerSystem through GetWmiComputerSystem, using one of three column sets
        /// that differ only in which newer properties they request.
        /// </summary>
        public void LSCompSystem(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            // Unlike the other sections, this one still runs when OkToScan refuses, provided this
            // server's renamedComputerDetection setting is on. Because of the short-circuit ||,
            // that setting is read only when OkToScan returns false.
            if (myScanningAsset.OkToScan(section) || scanConfig.TsysAsServersCache.ThisServer.renamedComputerDetection)
            {
                // The IsWin2000 column set omits EnableDaylightSavingsTime,
                // NumberOfLogicalProcessors and PartOfDomain.
                if (myScanningAsset.IsWin2000)
                {
                    GetWmiComputerSystem("SELECT AdminPasswordStatus,AutomaticResetBootOption,AutomaticResetCapability,BootOptionOnLimit,BootoptionOnWatchDog,BootRomSupported,ChassisBootupState,CurrentTimeZone,DaylightInEffect,Domainrole,FrontPanelResetStatus,Infraredsupported,KeyboardPasswordStatus,Manufacturer,Model,NetworkServerModeEnabled,NumberOfProcessors,PauseAfterReset,PowerOnPasswordStatus,Powerstate,PowerSupplyState,ResetCapability,ResetCount,Resetlimit,Roles,SystemStartupDelay,SystemStartupSetting,SystemType,ThermalState,TotalPhysicalMemory,Wakeuptype FROM Win32_ComputerSystem", myScanningAsset, section, sqlConnection);
                }
                else if (WMIQueryValid("select NumberOfLogicalProcessors from Win32_ComputerSystem", myScanningAsset.WmiInfo.OmsWMI))
                {
                    // This branch is reached only when a probe query for NumberOfLogicalProcessors
                    // passes WMIQueryValid on the asset's WMI connection, so the full column set
                    // is sent only when the target is known to accept it.
                    GetWmiComputerSystem("SELECT AdminPasswordStatus,AutomaticResetBootOption,AutomaticResetCapability,BootOptionOnLimit,BootoptionOnWatchDog,BootRomSupported,ChassisBootupState,CurrentTimeZone,DaylightInEffect,Domainrole,EnableDaylightSavingsTime,FrontPanelResetStatus,Infraredsupported,KeyboardPasswordStatus,Manufacturer,Model,NetworkServerModeEnabled,NumberOfProcessors,NumberOfLogicalProcessors,PartOfDomain,PauseAfterReset,PowerOnPasswordStatus,Powerstate,PowerSupplyState,ResetCapability,ResetCount,Resetlimit,Roles,SystemStartupDelay,SystemStartupSetting,SystemType,ThermalState,TotalPhysicalMemory,Wakeuptype FROM Win32_ComputerSystem", myScanningAsset, section, sqlConnection);
                }
                else
                {
                    // The fallback is the previous query with only NumberOfLogicalProcessors
                    // removed; it keeps EnableDaylightSavingsTime and PartOfDomain.
                    GetWmiComputerSystem("SELECT AdminPasswordStatus,AutomaticResetBootOption,AutomaticResetCapability,BootOptionOnLimit,BootoptionOnWatchDog,BootRomSupported,ChassisBootupState,CurrentTimeZone,DaylightInEffect,Domainrole,EnableDaylightSavingsTime,FrontPanelResetStatus,Infraredsupported,KeyboardPasswordStatus,Manufacturer,Model,NetworkServerModeEnabled,NumberOfProcessors,PartOfDomain,PauseAfterReset,PowerOnPasswordStatus,Powerstate,PowerSupplyState,ResetCapability,ResetCount,Resetlimit,Roles,SystemStartupDelay,SystemStartupSetting,SystemType,ThermalState,TotalPhysicalMemory,Wakeuptype FROM Win32_ComputerSystem", myScanningAsset, section, sqlConnection);
                }

            }
        }

        /// <summary>
        /// Reads groups through GetWmiGroups, but only for assets whose WindowsProductType is
        /// neither 0 nor 2. Any other value, including 1 or 3, lets the query run.
        /// </summary>
        public void LSGroups(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (myScanningAsset.OkToScan(section))
            {
                if (myScanningAsset.WindowsProductType != 0 && myScanningAsset.WindowsProductType != 2)
                {
                    // On IsWin2000 assets the groups are filtered by domain equal to the escaped
                    // asset name. For example, an AssetName of PC'1 becomes domain = 'PC\'1'. All
                    // other assets are filtered with LocalAccount='True' instead.
                    GetWmiGroups(myScanningAsset.IsWin2000 ? ("SELECT Name,SID from Win32_Group where domain = '" + EscapeWqlString(myScanningAsset.AssetName) + "'") : "SELECT Name,SID from Win32_Group where LocalAccount='True'", myScanningAsset, section, sqlConnection);
                }
            }
        }

        /// <summary>
        /// Reads the single Win32_OperatingSystem object into tblOperatingsystem, choosing among
        /// three column sets by OS code, product type and service pack.
        /// </summary>
        public void LSOperatingSystem(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            // The IsWin2000 set lacks EncryptionLevel, LargeSystemCache, OtherTypeDescription,
            // ProductType, Suitemask, SystemDrive and every DataExecutionPrevention column.
            if (myScanningAsset.IsWin2000)
            {
                GetWMI("SELECT BuildType,Caption,Codeset,Countrycode,Currenttimezone,Debug,ForegroundApplicationBoost,InstallDate,MaxProcessMemorySize,NumberOfLicensedUsers,Organization,OSLanguage,OSProductSuite,OSType,PlusProductID,PlusVersionNumber,RegisteredUser,SerialNumber,ServicePackMajorVersion,ServicePackMinorVersion,SizeStoredInPagingFiles,SystemDevice,TotalVirtualMemorysize,TotalVisibleMemorySize,Version,WindowsDirectory FROM Win32_OperatingSystem", "tblOperatingsystem", myScanningAsset, section, sqlConnection
                    , false, false, "", null);
            }
            else if ((myScanningAsset.OScode == "5.2.3790" && myScanningAsset.WindowsProductType < 2 && int.Parse(myScanningAsset.WindowsServicePack) < 2)
                     || (myScanningAsset.OScode == "5.2.3790" && myScanningAsset.WindowsProductType > 1 && int.Parse(myScanningAsset.WindowsServicePack) < 1)
                     || (myScanningAsset.OScode == "5.1.2600" && myScanningAsset.WindowsProductType < 2 && int.Parse(myScanningAsset.WindowsServicePack) < 2))
            {
                // Same columns as the last branch except the four DataExecutionPrevention
                // properties.
                GetWMI("SELECT BuildType,Caption,Codeset,Countrycode,Currenttimezone,Debug,EncryptionLevel,ForegroundApplicationBoost,InstallDate,LargeSystemCache,MaxProcessMemorySize,NumberOfLicensedUsers,Organization,OSLanguage,OSProductSuite,OSType,OtherTypeDescription,PlusProductID,PlusVersionNumber,ProductType,RegisteredUser,SerialNumber,ServicePackMajorVersion,ServicePackMinorVersion,SizeStoredInPagingFiles,Suitemask,SystemDevice,SystemDrive,TotalVirtualMemorysize,TotalVisibleMemorySize,Version,WindowsDirectory FROM Win32_OperatingSystem", "tblOperatingsystem", myScanningAsset, section, sqlConnection
                    , false, false, "", null);
            }
            else
            {
                // This is the default for every asset that is not IsWin2000 and matches none of
                // the three conditions above, and it is the only set that requests
                // DataExecutionPrevention_* fields.
                GetWMI("SELECT BuildType,Caption,Codeset,Countrycode,Currenttimezone,DataExecutionPrevention_32BitApplications,DataExecutionPrevention_Available,DataExecutionPrevention_Drivers,DataExecutionPrevention_Supportpolicy,Debug,EncryptionLevel,ForegroundApplicationBoost,InstallDate,LargeSystemCache,MaxProcessMemorySize,NumberOfLicensedUsers,Organization,OSLanguage,OSProductSuite,OSType,OtherTypeDescription,PlusProductID,PlusVersionNumber,ProductType,RegisteredUser,SerialNumber,ServicePackMajorVersion,ServicePackMinorVersion,SizeStoredInPagingFiles,Suitemask,SystemDevice,SystemDrive,TotalVirtualMemorysize,TotalVisibleMemorySize,Version,WindowsDirectory FROM Win32_OperatingSystem", "tblOperatingsystem", myScanningAsset, section, sqlConnection
                    , false, false, "", null);
            }
        }

        /// <summary>
        /// Reads user accounts into tblUsers with the same WindowsProductType gate as LSGroups, so
        /// product types 0 and 2 get no user rows.
        /// </summary>
        public void LSUsers(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (myScanningAsset.OkToScan(section))
            {
                if (myScanningAsset.WindowsProductType != 0 && myScanningAsset.WindowsProductType != 2)
                {
                    // Unlike LSGroups, the query always filters on domain equal to the escaped
                    // asset name, whatever the OS. It passes AssetID and SID as the final list
                    // argument.
                    GetWMI("SELECT Accounttype,Disabled,Fullname,Lockout,Name,PasswordChangeable,PasswordExpires,PasswordRequired,SID,Status from Win32_UserAccount where domain = '" + EscapeWqlString(myScanningAsset.AssetName) + "'", "tblUsers", myScanningAsset, section, sqlConnection
                        , false, false, "", new List<string> { "AssetID", "SID" });
                }
            }
        }

        /// <summary>
        /// Reads Win32_Proxy into tblProxy only for assets that are neither IsWin2000 nor
        /// IsVistaOrLater. For those two families the method returns before OkToScan is even
        /// called.
        /// </summary>
        public void LSProxy(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (myScanningAsset.IsWin2000)
            {
                return;
            }

            if (myScanningAsset.IsVistaOrLater)
            {
                return;
            }

            if (myScanningAsset.OkToScan(section))
            {
                GetWMI("SELECT Proxyportnumber,Proxyserver FROM Win32_Proxy", "tblProxy", myScanningAsset, section, sqlConnection
                    , false, false, "", null);
            }
        }

        /// <summary>
        /// Reads Win32_DiskDrive into the tblFloppy table. Only the column set changes by OS, and
        /// the same AssetID plus Name list is passed to GetWMI in both branches.
        /// </summary>
        public void LSFloppy(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            // The IsVistaOrLater query adds FirmwareRevision, SerialNumber and Index to the older
            // column list.
            if (myScanningAsset.IsVistaOrLater)
            {
                GetWMI("select bytespersector,InterfaceType,Manufacturer,Model,Name,Partitions,Sectorspertrack,Size,Status,Totalcylinders,Totalheads,Totalsectors,Totaltracks,TracksperCylinder,FirmwareRevision,SerialNumber,Index FROM Win32_DiskDrive", "tblFloppy", myScanningAsset, section,
                    sqlConnection, false, false, "", new List<string> { "AssetID", "Name" });
            }
            else
            {
                GetWMI("select bytespersector,InterfaceType,Manufacturer,Model,Name,Partitions,Sectorspertrack,Size,Status,Totalcylinders,Totalheads,Totalsectors,Totaltracks,TracksperCylinder FROM Win32_DiskDrive", "tblFloppy", myScanningAsset, section,
                    sqlConnection, false, false, "", new List<string> { "AssetID", "Name" });
            }
        }

        /// <summary>
        /// Thin gate around ScanShares, which does all of the share work once OkToScan allows the
        /// section.
        /// </summary>
        public void LSShares(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            ScanShares(myScanningAsset, section, sqlConnection);
        }

        /// <summary>
        /// Reads startup commands only when RegistryScanning.CheckAutorun accepts the asset.
        /// Otherwise it writes a database log entry and does not query WMI.
        /// </summary>
        public void LSAutorun(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            if (RegistryScanning.CheckAutorun(myScanningAsset))
            {
                // Entries whose command is exactly desktop.ini are filtered out in the WQL itself,
                // so GetWmiAutorun never receives them.
                GetWmiAutorun("select Caption,Command,Location FROM Win32_StartupCommand where command <> 'desktop.ini'", myScanningAsset, section, sqlConnection);
            }
            else
            {
                // The message is built from AssetUnique and logged under
                // ScanningErrorType.TimingException against this server's configuration.
                DbLogging.LogToDB(ScanningErrorType.TimingException, myScanningAsset.AssetUnique + " is incorrectly configured to allow autorun scanning", scanConfig.ThisServer);
            }
        }

        /// <summary>
        /// Reads logical disks from Win32_LogicalDisk into tblDiskdrives, passing AssetID and
        /// Caption as the final list. The query is the same for all OS versions.
        /// </summary>
        public void LSHarddisk(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            GetWMI("select Caption,Compressed,Description,DriveType,FileSystem,Freespace,Size,Volumename,Volumeserialnumber FROM Win32_LogicalDisk", "tblDiskdrives", myScanningAsset, section, sqlConnection
                , false, false, "", new List<string> { "AssetID", "Caption" });
        }

        /// <summary>
        /// Reads Win32_Printer into tblPrinters with an OS-dependent column list.
        /// </summary>
        public void LSPrinters(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            // The IsWin2000 query omits Comment, EnableBIDI, Local, Network and DeviceId. The
            // second query requests all five.
            if (myScanningAsset.IsWin2000)
            {
                GetWMI("select Capabilitydescriptions,Caption,Horizontalresolution,Location,Portname,Printjobdatatype,Printprocessor,Sharename,Status,verticalresolution FROM Win32_Printer", "tblPrinters", myScanningAsset, section, sqlConnection
                    , false, false, "", null);
            }
            else
            {
                GetWMI("select Capabilitydescriptions,Caption,Comment,EnableBIDI,Horizontalresolution,Local,Location,Network,Portname,Printjobdatatype,Printprocessor,Sharename,Status,verticalresolution,DeviceId FROM Win32_Printer", "tblPrinters", myScanningAsset, section, sqlConnection
                    , false, false, "", null);
            }
        }

        /// <summary>
        /// Reads Win32_VideoController into tblVideoController with one query for every OS,
        /// including DriverVersion and PNPDeviceID.
        /// </summary>
        public void LSVideoController(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            GetWMI("select AdapterCompatibility,AdapterRAM,Availability,Caption,CurrentBitsPerPixel,CurrentHorizontalResolution,CurrentNumberOfColors,CurrentRefreshRate,CurrentScanMode,CurrentVerticalResolution,DeviceID,DeviceSpecificPens,DriverVersion,MaxRefreshRate,MinRefreshRate,Monochrome,NumberOfColorPlanes,VideoArchitecture,VideoMemoryType,VideoModeDescription,PNPDeviceID FROM Win32_VideoController", "tblVideoController", myScanningAsset, section, sqlConnection
                , false, false, "", null);
        }

        /// <summary>
        /// Reads Win32_USBController caption, manufacturer and protocol into tblUSBController.
        /// </summary>
        public void LSUSBController(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            GetWMI("select Caption,Manufacturer,ProtocolSupported FROM Win32_USBController", "tblUSBController", myScanningAsset, section, sqlConnection
                , false, false, "", null);
        }

        /// <summary>
        /// Reads Win32_TapeDrive block-size, media and capability fields into tblTapeDrive.
        /// </summary>
        public void LSTapeDrive(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            GetWMI("select Availability,Capabilities,Caption,Compression,DefaultBlockSize,DeviceID,Manufacturer,MaxBlockSize,MaxMediaSize,MaxPartitionCount,MediaType,MinBlockSize,NeedsCleaning,NumberOfMediaSupported,Padding FROM Win32_TapeDrive", "tblTapeDrive", myScanningAsset, section, sqlConnection
                , false, false, "", null);
        }

        /// <summary>
        /// Reads only caption and manufacturer from Win32_SoundDevice into tblSoundDevice.
        /// </summary>
        public void LSSoundDevice(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            GetWMI("select Caption,Manufacturer FROM Win32_SoundDevice", "tblSoundDevice", myScanningAsset, section, sqlConnection
                , false, false, "", null);
        }

        /// <summary>
        /// Reads Win32_SerialPort buffer sizes, baud rate and provider type into tblSerialPort.
        /// </summary>
        public void LSSerialPort(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            GetWMI("select Availability,Binary,DeviceID,MaxBaudRate,MaximumInputBufferSize,MaximumOutputBufferSize,OSAutoDiscovered,ProviderType FROM Win32_SerialPort", "tblSerialPort", myScanningAsset, section, sqlConnection
                , false, false, "", null);
        }

        /// <summary>
        /// Reads Win32_SCSIController availability, caption, manufacturer and protocol into
        /// tblSCSIController.
        /// </summary>
        public void LSSCSIController(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            GetWMI("select Availability,Caption,Manufacturer,ProtocolSupported FROM Win32_SCSIController", "tblSCSIController", myScanningAsset, section, sqlConnection
                , false, false, "", null);
        }

        /// <summary>
        /// Passes the hotfix query to SyncQuickFixes rather than GetWMI, so how the rows are stored
        /// is decided there.
        /// </summary>
        public void LSQuickFixEngineering(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            SyncQuickFixes("select Description,FixComments,HotFixID,InstalledBy,InstalledOn,ServicePackInEffect FROM Win32_QuickFixEngineering", myScanningAsset, section, sqlConnection);
        }

        /// <summary>
        /// Passes the reliability-record query to SaveReliabilityRecords together with
        /// LogSection.ReliabilityRecords. That is the only call in this file that names a log
        /// section explicitly.
        /// </summary>
        public void LSReliabilityRecords(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            SaveReliabilityRecords("select EventIdentifier,InsertionStrings,Logfile,Message,ProductName,RecordNumber,SourceName,TimeGenerated,user FROM Win32_ReliabilityRecords", myScanningAsset, section, sqlConnection, LogSection.ReliabilityRecords);
        }

        /// <summary>
        /// Reads Win32_POTSModem fields into tblPOTSModem with the same GetWMI flags as the other
        /// plain device sections.
        /// </summary>
        public void LSPOTSModem(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            GetWMI("select AttachedTo,Caption,CountrySelected,DeviceType,MaxBaudRateToPhone,MaxBaudRateToSerialPort,ProviderName FROM Win32_POTSModem", "tblPOTSModem", myScanningAsset, section, sqlConnection, false, false, "", null);
        }

        /// <summary>
        /// Reads processors through ScanProcessors, first probing whether the target accepts the
        /// newer core-count properties.
        /// </summary>
        public void LSProcessor(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            // The probe asks for both NumberOfLogicalProcessors and NumberOfCores. If
            // WMIQueryValid rejects it, neither column is requested in the real query.
            if (WMIQueryValid("select NumberOfLogicalProcessors,NumberOfCores from Win32_Processor", myScanningAsset.WmiInfo.OmsWMI))
            {
                ScanProcessors("select AddressWidth,Architecture,Availability,Caption,CpuStatus,DataWidth,DeviceID,ExtClock,Family,L2CacheSize,L2CacheSpeed,Level,Manufacturer,MaxClockSpeed,Name,NumberOfLogicalProcessors,NumberOfCores,ProcessorId,ProcessorType,Revision,SocketDesignation,Stepping,UniqueId,UpgradeMethod,Version,VoltageCaps FROM Win32_Processor", myScanningAsset, section, sqlConnection);
            }
            else
            {
                // The fallback query is the full list minus NumberOfLogicalProcessors and
                // NumberOfCores.
                ScanProcessors("select AddressWidth,Architecture,Availability,Caption,CpuStatus,DataWidth,DeviceID,ExtClock,Family,L2CacheSize,L2CacheSpeed,Level,Manufacturer,MaxClockSpeed,Name,ProcessorId,ProcessorType,Revision,SocketDesignation,Stepping,UniqueId,UpgradeMethod,Version,VoltageCaps FROM Win32_Processor", myScanningAsset, section, sqlConnection);
            }
        }

        /// <summary>
        /// Reads Win32_PortConnector connector and port types into tblPortConnector.
        /// </summary>
        public void LSPortConnector(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            GetWMI("select ConnectorType,ExternalReferenceDesignator,InternalReferenceDesignator,PortType FROM Win32_PortConnector", "tblPortConnector", myScanningAsset, section, sqlConnection
                , false, false, "", null);
        }

        /// <summary>
        /// Reads Win32_PortableBattery design and chemistry fields into tblPortableBattery.
        /// </summary>
        public void LSPortableBattery(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            GetWMI("select CapacityMultiplier,Chemistry,DesignCapacity,DesignVoltage,DeviceID,Location,ManufactureDate,Manufacturer,MaxBatteryError,Name,SmartBatteryVersion FROM Win32_PortableBattery", "tblPortableBattery", myScanningAsset, section, sqlConnection
                , false, false, "", null);
        }

        /// <summary>
        /// Reads Win32_PointingDevice button, interface and speed-threshold fields into
        /// tblPointingDevice.
        /// </summary>
        public void LSPointingDevice(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            GetWMI("select Caption,DeviceInterface,DoubleSpeedThreshold,Handedness,Manufacturer,NumberOfButtons,PointingType,QuadSpeedThreshold FROM Win32_PointingDevice", "tblPointingDevice", myScanningAsset, section, sqlConnection
                , false, false, "", null);
        }

        /// <summary>
        /// Reads Win32_PCMCIAController fields, including ConfigManager codes, into
        /// tblPCMCIAController.
        /// </summary>
        public void LSPCMCIAController(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            GetWMI("select Caption,ConfigManagerErrorCode,ConfigManagerUserConfig,Manufacturer,ProtocolSupported FROM Win32_PCMCIAController", "tblPCMCIAController", myScanningAsset, section, sqlConnection
                , false, false, "", null);
        }

        /// <summary>
        /// Reads Win32_ParallelPort availability and power-management fields into tblParallelPort.
        /// </summary>
        public void LSParallelPort(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            GetWMI("select Availability,ConfigManagerErrorCode,ConfigManagerUserConfig,OSAutoDiscovered,PowerManagementSupported,ProtocolSupported FROM Win32_ParallelPort", "tblParallelPort", myScanningAsset, section, sqlConnection
                , false, false, "", null);
        }

        /// <summary>
        /// Reads Win32_PageFile sizes, path and attribute flags into tblPageFile.
        /// </summary>
        public void LSPageFile(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            GetWMI("select Archive,Caption,CreationDate,FileSize,Hidden,InitialSize,InstallDate,MaximumSize,Path,Readable,System,Writeable FROM Win32_PageFile", "tblPageFile", myScanningAsset, section, sqlConnection
                , false, false, "", null);
        }

        /// <summary>
        /// Reads Win32_OSRecoveryConfiguration into tblOSRecoveryConfiguration, with a shorter
        /// column list for IsWin2000 assets.
        /// </summary>
        public void LSOSRecoveryConfiguration(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            if (myScanningAsset.IsWin2000)
            {
                GetWMI("select AutoReboot,DebugFilePath,KernelDumpOnly,OverwriteExistingDebugFile,SendAdminAlert,WriteDebugInfo,WriteToSystemLog FROM Win32_OSRecoveryConfiguration", "tblOSRecoveryConfiguration", myScanningAsset, section, sqlConnection
                    , false, false, "", null);
            }
            else
            {
                // Compared with the IsWin2000 query, this one adds DebugInfoType and
                // MiniDumpDirectory.
                GetWMI("select AutoReboot,DebugFilePath,DebugInfoType,KernelDumpOnly,MiniDumpDirectory,OverwriteExistingDebugFile,SendAdminAlert,WriteDebugInfo,WriteToSystemLog FROM Win32_OSRecoveryConfiguration", "tblOSRecoveryConfiguration", myScanningAsset, section, sqlConnection
                    , false, false, "", null);
            }
        }

        /// <summary>
        /// Reads Win32_OnBoardDevice description, type, enabled state and tag into
        /// tblOnBoardDevice.
        /// </summary>
        public void LSOnBoardDevice(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            GetWMI("select Description,DeviceType,Enabled,Tag FROM Win32_OnBoardDevice", "tblOnBoardDevice", myScanningAsset, section, sqlConnection
                , false, false, "", null);
        }

        /// <summary>
        /// Reads Win32_NetworkClient caption, manufacturer and name into tblNetworkClient.
        /// </summary>
        public void LSNetworkClient(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            GetWMI("select Caption,Manufacturer,Name FROM Win32_NetworkClient", "tblNetworkClient", myScanningAsset, section, sqlConnection
                , false, false, "", null);
        }

        /// <summary>
        /// Reads Win32_Keyboard layout and function-key count into tblKeyboard.
        /// </summary>
        public void LSKeyboard(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            GetWMI("select Description,ConfigManagerErrorCode,ConfigManagerUserConfig,Layout,NumberOfFunctionKeys FROM Win32_Keyboard", "tblKeyboard", myScanningAsset, section, sqlConnection
                , false, false, "", null);
        }

        /// <summary>
        /// Reads Win32_InfraredDevice fields into tblInfraredDevice.
        /// </summary>
        public void LSInfraredDevice(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            GetWMI("select Availability,Caption,ConfigManagerErrorCode,ConfigManagerUserConfig,DeviceID,Manufacturer,ProtocolSupported FROM Win32_InfraredDevice", "tblInfraredDevice", myScanningAsset, section, sqlConnection
                , false, false, "", null);
        }

        /// <summary>
        /// Reads Win32_IDEController caption, manufacturer and protocol into tblIDEController.
        /// </summary>
        public void LSIDEController(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            GetWMI("select Caption,Manufacturer,ProtocolSupported FROM Win32_IDEController", "tblIDEController", myScanningAsset, section, sqlConnection
                , false, false, "", null);
        }

        /// <summary>
        /// Reads Win32_Environment variables, both system and per-user, into tblEnvironment.
        /// </summary>
        public void LSEnvironment(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            GetWMI("select Caption,Name,SystemVariable,UserName,VariableValue FROM Win32_Environment", "tblEnvironment", myScanningAsset, section, sqlConnection
                , false, false, "", null);
        }

        /// <summary>
        /// Reads Win32_DisplayControllerConfiguration resolution, colour and refresh fields into
        /// tblDisplayControllerConfiguration.
        /// </summary>
        public void LSDisplaycontrconf(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            GetWMI("select BitsPerPixel,Caption,ColorPlanes,DeviceEntriesInAColorTable,DeviceSpecificPens,HorizontalResolution,RefreshRate,VerticalResolution,VideoMode FROM Win32_DisplayControllerConfiguration", "tblDisplayControllerConfiguration", myScanningAsset, section, sqlConnection
                , false, false, "", null);
        }

        /// <summary>
        /// Reads Win32_DisplayConfiguration pixel, frequency and driver fields into
        /// tblDisplayConfiguration.
        /// </summary>
        public void LSDisplayconf(ScanningAsset myScanningAsset, string section, IDbConnection sqlConnection)
        {
            if (!myScanningAsset.OkToScan(section))
            {
                return;
            }

            GetWMI("select BitsPerPel,Caption,DisplayFlags,DisplayFrequency,DriverVersion,LogPixels,PelsHeight,PelsWidth,SpecificationVersion FROM Win32_DisplayConfiguration", "tblDisplayConfiguration", myScanningAsset, section, sqlConnection
                , false, false, "", null);
        }

        /// <summary>
        /// Makes a value fit inside a single-quoted WQL string literal. A null value becomes the
        /// empty string, so the query text never contains null.
        /// </summary>
        private static string EscapeWqlString(string value)
        {
            // Backslashes are doubled before quotes are prefixed with a backslash. If the steps
            // were swapped, the backslash added before each quote would itself be doubled. Trace:
            // a'b\c first becomes a'b\\c, then a\'b\\c.
            return (value ?? "").Replace("\\", "\\\\").Replace("'", "\\'");
        }
    }
}
