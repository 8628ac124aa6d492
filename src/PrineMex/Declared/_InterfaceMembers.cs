// Interface members the declared classes implement; bodies not yet written throw NotImplementedException.
    partial class ComputerScanner
    {
        public object GetClosestLocalIP(global::System.Net.IPAddress @remoteIP) => throw new NotImplementedException();
        public global::System.Net.IPAddress GetNextHop(global::System.Net.IPAddress @destination) => throw new NotImplementedException();
        public global::PrineMex.Utilities.BaseClasses.DeploymentAccess DeploymentCheckWmi(string @wmisection, global::PrineMex.Domain.Scanning.ScanningAsset @myScanningAsset, global::System.Data.IDbConnection @sqlcon, global::System.Func<global::PrineMex.Domain.Scanning.ScanningAsset, bool> @checkFunction, global::PrineMex.Domain.Deployment.DeploymentPackage @deploymentPackage, global::PrineMex.Utilities.BaseClasses.DeploymentLogging @deploymentLogging) => throw new NotImplementedException();
    }
    partial class DatabaseInitializer
    {
        // the class does two things (its summary): ClearStaleData seeds TsysWaittime, this restores the "Undefined" IP location
        public void RemoveObsoleteData(global::System.Data.IDbConnection @connection) => RestoreDefaultIpLocation(@connection);
    }
    partial class FileVersionScanner
    {
        public void RunStep(global::PrineMex.Domain.Scanning.ScanningAsset @scanningAsset, string @section, global::System.Data.IDbConnection @connection) => throw new NotImplementedException();
    }
    partial class NetBiosSmbScanner
    {
        // the NetBIOS/SMB scan of the asset's IP (Execute): the flag as the scan leaves it, with the data found
        public bool TryScanNetBios(global::PrineMex.Domain.Scanning.IScanningAsset @scanningAsset, global::PrineMex.BL.IScanConfig @scanConfig, bool @flag, out global::Miletra.Protocols.Smb.NetBiosAndSmbScanData @data) => Execute(@scanningAsset, @scanConfig, @flag, out @data);
    }
namespace Miletra.PassiveScanning.Domain.Parsers
{
    public partial class BaseboardOrchestrator
    {
        public global::PrineMex.Domain.Linux.LinuxBaseboard GetBaseBoardInfo(global::PrineMex.Utilities.DataSource.IDataSource @dataSource, bool @isSolaris, global::PrineMex.Domain.Linux.SmbiosCommandsInfo @smbiosCommandsInfo, global::System.Collections.Generic.List<global::Miletra.IScanning.Linux.Orchestrators.LinuxSectionInfo> @sectionInfos) => throw new NotImplementedException();
    }
}
namespace Miletra.PassiveScanning.Domain.Parsers
{
    public partial class BiosCommands
    {
        public global::PrineMex.Domain.Linux.LinuxBios GetAixBiosWithLsmcode(global::PrineMex.Utilities.DataSource.IDataSource @dataSource) => throw new NotImplementedException();
    }
}
namespace Miletra.PassiveScanning.Domain.Parsers
{
    public partial class FileInfoCommands
    {
        public global::PrineMex.Domain.Linux.LinuxFileInfo GetFileInfo(global::PrineMex.Utilities.DataSource.IDataSource @dataSource, string @filePath) => throw new NotImplementedException();
        public global::System.Collections.Generic.List<string> GetExecutablesInAIX(global::PrineMex.Utilities.DataSource.IDataSource @dataSource, string @path) => throw new NotImplementedException();
        public int? GetFileSize(global::PrineMex.Utilities.DataSource.IDataSource @dataSource, string @filePath, string @fileType) => throw new NotImplementedException();
        public bool DoesPathExist(global::PrineMex.Utilities.DataSource.IDataSource @dataSource, string @path) => throw new NotImplementedException();
    }
}
namespace Miletra.PassiveScanning.Domain.Parsers
{
    public partial class GroupCommands
    {
        public global::System.Collections.Generic.List<global::PrineMex.Domain.Linux.LinuxGroup> GetGroupsWithCatGroup(global::PrineMex.Utilities.DataSource.IDataSource @dataSource) => throw new NotImplementedException();
    }
}
namespace Miletra.PassiveScanning.Domain.Parsers
{
    public partial class HardDiskCommands
    {
        public global::System.Collections.Generic.List<global::PrineMex.Domain.Linux.LinuxPhysicalHardDisk> GetPhysicalHardDisksWithLsblk(global::PrineMex.Utilities.DataSource.IDataSource @dataSource) => throw new NotImplementedException();
    }
}
namespace Miletra.PassiveScanning.Domain.Parsers
{
    public partial class MachinfoCommandCommon
    {
        public string GetUsrContribBinMachinfoData(global::PrineMex.Utilities.DataSource.IDataSource @dataSource) => throw new NotImplementedException();
    }
}
namespace Miletra.PassiveScanning.Domain.Parsers
{
    public partial class NetworkDetectionCommands
    {
        public global::System.Collections.Generic.List<global::PrineMex.Domain.Linux.LinuxNetworkDetection> GetNetworkInterfacesWithSbinIfconfigA(global::PrineMex.Utilities.DataSource.IDataSource @dataSource) => throw new NotImplementedException();
        public global::System.Collections.Generic.List<global::PrineMex.Domain.Linux.LinuxNetworkDetection> GetNetworkInterfacesWithUsrSbinIfconfigA(global::PrineMex.Utilities.DataSource.IDataSource @dataSource) => throw new NotImplementedException();
        public string GetMacInfoWithUsrSbinArp(global::PrineMex.Utilities.DataSource.IDataSource @dataSource, string @ip) => throw new NotImplementedException();
        public string GetMacAddressWithUsrSbinArpAndIp(global::PrineMex.Utilities.DataSource.IDataSource @dataSource, string @deviceIpAddress) => throw new NotImplementedException();
        public bool GetAndMapDefaultGatewayWithNetstatRn(global::PrineMex.Utilities.DataSource.IDataSource @dataSource, global::System.Collections.Generic.List<global::PrineMex.Domain.Linux.LinuxNetworkDetection> @networkDetections) => throw new NotImplementedException();
    }
}
namespace Miletra.PassiveScanning.Domain.Parsers
{
    public partial class OpticalDriveCommands
    {
        public global::System.Collections.Generic.List<global::PrineMex.Domain.Linux.LinuxOpticalDrive> GetOpticalDrivesWithSbinHwinfo(global::PrineMex.Utilities.DataSource.IDataSource @dataSource) => throw new NotImplementedException();
        public global::System.Collections.Generic.List<global::PrineMex.Domain.Linux.LinuxOpticalDrive> GetOpticalDrivesWithUdevadm(global::PrineMex.Utilities.DataSource.IDataSource @dataSource) => throw new NotImplementedException();
        public string GetMountPointForDevice(global::PrineMex.Utilities.DataSource.IDataSource @dataSource, string @devicePath) => throw new NotImplementedException();
    }
}
namespace Miletra.PassiveScanning.Domain.Parsers
{
    public partial class PciCardCommands
    {
        public global::System.Collections.Generic.List<global::PrineMex.Domain.Linux.LinuxPciCard> GetAixPciCardsWithLsdev(global::PrineMex.Utilities.DataSource.IDataSource @dataSource) => throw new NotImplementedException();
        public global::System.Collections.Generic.List<global::PrineMex.Domain.Linux.LinuxPciCard> GetPciCardsWithSbinLspciVm(global::PrineMex.Utilities.DataSource.IDataSource @dataSource, bool @useSudo = false) => throw new NotImplementedException();
    }
}
namespace Miletra.PassiveScanning.Domain.Parsers
{
    public partial class ProcessorCommands
    {
        public global::System.Collections.Generic.List<global::PrineMex.Domain.Linux.LinuxPhysicalProcessor> GetPhysicalProcessorsWithUsrSbinPrtconf(global::PrineMex.Utilities.DataSource.IDataSource @dataSource) => throw new NotImplementedException();
        public global::System.Collections.Generic.List<global::PrineMex.Domain.Linux.LinuxPhysicalProcessor> GetAixPhysicalProcessorsWithPrtconf(global::PrineMex.Utilities.DataSource.IDataSource @dataSource) => throw new NotImplementedException();
        public int? GetAixSmtThreadsWithLsattr(global::PrineMex.Utilities.DataSource.IDataSource @dataSource) => throw new NotImplementedException();
        public string GetPhysicalProcessorModelNameWithUsrSbinPsrinfoPv(global::PrineMex.Utilities.DataSource.IDataSource @dataSource) => throw new NotImplementedException();
        public global::System.Collections.Generic.List<global::PrineMex.Domain.Linux.LinuxPhysicalProcessor> GetPhysicalProcessorsWithUsrContribBinMachinfo(global::PrineMex.Utilities.DataSource.IDataSource @dataSource) => throw new NotImplementedException();
    }
}
namespace Miletra.PassiveScanning.Domain.Parsers
{
    public partial class PrtconfCommandCommon
    {
        public string GetPrtconfData(global::PrineMex.Utilities.DataSource.IDataSource @dataSource) => throw new NotImplementedException();
        public string GetUsrSbinPrtconfData(global::PrineMex.Utilities.DataSource.IDataSource @dataSource) => throw new NotImplementedException();
    }
}
namespace Miletra.PassiveScanning.Domain.Parsers
{
    public partial class SmbiosCommandsCommon
    {
        public string GetSmbiosData(global::PrineMex.Utilities.DataSource.IDataSource @dataSource, string @dmidecodepath, global::PrineMex.Domain.Linux.Enums.DmiType @type, bool @useSudo) => throw new NotImplementedException();
        public void CheckSmbiosPath(global::PrineMex.Utilities.DataSource.IDataSource @dataSource, string @smbiosCommandPath, string @parameterForCheck, bool @useSudo) => throw new NotImplementedException();
    }
}
namespace Miletra.PassiveScanning.Domain.Parsers
{
    public partial class SoftwareCommands
    {
    }
}
namespace Miletra.PassiveScanning.Domain.Parsers
{
    public partial class SystemCommands
    {
        public string GetModelWithUsrSbinPrtconf(global::PrineMex.Utilities.DataSource.IDataSource @dataSource) => throw new NotImplementedException();
        public string GetModelWithUsrSbinPrtdiagV(global::PrineMex.Utilities.DataSource.IDataSource @dataSource) => throw new NotImplementedException();
        public string GetModelWithUsrContribBinMachinfo(global::PrineMex.Utilities.DataSource.IDataSource @dataSource) => throw new NotImplementedException();
        public string GetSerialWithUsrSbinPrtconf(global::PrineMex.Utilities.DataSource.IDataSource @dataSource) => throw new NotImplementedException();
        public string GetSerialWithUsrContribBinMachinfo(global::PrineMex.Utilities.DataSource.IDataSource @dataSource) => throw new NotImplementedException();
        public string GetSerialWithDmidecodeSysSerialNumber(global::PrineMex.Utilities.DataSource.IDataSource @dataSource, string @dmidecodeCommandPath) => throw new NotImplementedException();
        public string GetTotalMemoryWithUsrSbinPrtconf(global::PrineMex.Utilities.DataSource.IDataSource @dataSource) => throw new NotImplementedException();
        public string GetTotalMemoryWithUsrContribBinMachinfo(global::PrineMex.Utilities.DataSource.IDataSource @dataSource) => throw new NotImplementedException();
        public string GetFirmwareWithUsrSbinPrtconf(global::PrineMex.Utilities.DataSource.IDataSource @dataSource) => throw new NotImplementedException();
        public bool IsSudoUsable(global::PrineMex.Utilities.DataSource.IDataSource @dataSource) => throw new NotImplementedException();
    }
}
namespace Miletra.PassiveScanning.Domain.Parsers
{
    public partial class UserCommands
    {
        public global::System.Collections.Generic.List<global::PrineMex.Domain.Linux.Dto.LinuxUser> GetUsersWithCatPasswd(global::PrineMex.Utilities.DataSource.IDataSource @dataSource, global::PrineMex.Domain.Linux.Dto.UserUidMinMaxDto @userUidMinMax) => throw new NotImplementedException();
        public global::PrineMex.Domain.Linux.Dto.UserUidMinMaxDto GetUserUidMinMax(global::PrineMex.Utilities.DataSource.IDataSource @dataSource) => throw new NotImplementedException();
    }
}
namespace Miletra.PassiveScanning.Domain.Parsers
{
    public partial class UserLogonCommands
    {
        public global::System.Collections.Generic.List<global::PrineMex.Domain.Linux.LinuxUserLogon> GetUsersWithLastLog(global::PrineMex.Utilities.DataSource.IDataSource @dataSource) => throw new NotImplementedException();
    }
}
namespace Miletra.PassiveScanning.Domain.Parsers
{
    public partial class VolumeCommands
    {
        public global::System.Collections.Generic.List<global::PrineMex.Domain.Linux.LinuxLogicalVolume> GetLogicalVolumesWithLvs(global::PrineMex.Utilities.DataSource.IDataSource @dataSource) => throw new NotImplementedException();
        public global::System.Collections.Generic.List<global::PrineMex.Domain.Linux.LinuxPhysicalVolume> GetPhysicalVolumesWithPvs(global::PrineMex.Utilities.DataSource.IDataSource @dataSource) => throw new NotImplementedException();
        public global::System.Collections.Generic.List<global::PrineMex.Domain.Linux.LinuxVolumeGroup> GetVolumeGroupsWithVgs(global::PrineMex.Utilities.DataSource.IDataSource @dataSource) => throw new NotImplementedException();
    }
}
namespace PrineMex.BL.Aix
{
    public partial class AsServerManager
    {
        /// <summary>This server's row of tsysASServers (null when the server is not registered), read on the context's connection.</summary>
        public global::PrineMex.DL.Infrastructure.AsServer GetAsServerByName(string @thisServer, global::Miletra.EF.Toolkit.IDbContext @dbContext)
        {
            var conn = global::Microsoft.EntityFrameworkCore.RelationalDatabaseFacadeExtensions.GetDbConnection(((global::Microsoft.EntityFrameworkCore.DbContext)dbContext).Database);
            var db = global::PrineMex.DL.Infrastructure.DB.Instance;
            var rows = db.ExecuteDataset(conn, "SELECT ServerName, NumberOfDevicesToSetInterfaceAsUplink FROM tsysASServers WHERE ServerName = @ServerName", db.NewDBParameter("@ServerName", thisServer)).Rows;
            if (rows.Count == 0) return null;
            return new global::PrineMex.DL.Infrastructure.AsServer
            {
                ServerName = (string)rows[0]["ServerName"],
                NumberOfDevicesToSetInterfaceAsUplink = rows[0]["NumberOfDevicesToSetInterfaceAsUplink"] is global::System.DBNull ? null : global::System.Convert.ToInt32(rows[0]["NumberOfDevicesToSetInterfaceAsUplink"]),
            };
        }
    }
}
namespace PrineMex.BL.Aix
{
    public partial class AssetCustomManager
    {
        public void SetAssetCustomState(int @assetIds, int @notActive, global::PrineMex.DL.DatabaseContext @context) => throw new NotImplementedException();
    }
}
namespace PrineMex.BL.Aix
{
    public partial class AssetManager
    {
        public System.Collections.Generic.Dictionary<int, dynamic> GetLastScannedTimes(int @assetIdNumeric, global::Miletra.EF.Toolkit.IDbContext @dbCxt) => GetLastScannedTimes((object)@assetIdNumeric, (global::PrineMex.DL.DatabaseContext)@dbCxt);
    }
}
namespace PrineMex.BL.DriverScanning
{
    public partial class DriverScanningManager
    {
    }
}
namespace PrineMex.BL.Recognition
{
    public partial class RecognitionManager
    {
        public dynamic UpdateDeviceData(global::PrineMex.Domain.Scanning.IScanningAsset @waf, global::Miletra.PassiveScanning.Domain.CaptureProtocol @smb, string @arg2, global::PrineMex.DL.DatabaseContext @dbContext) => throw new NotImplementedException();
        public dynamic UpdateDeviceData(global::PrineMex.Domain.Scanning.ScanningAsset @waf, global::Miletra.PassiveScanning.Domain.CaptureProtocol @smb, string @arg2, global::PrineMex.DL.DatabaseContext @dbContext) => throw new NotImplementedException();
    }
}
namespace PrineMex.IDL.Lec
{
    public partial class SqlRepository
    {
        public int GetCloudConfigurationCount(global::PrineMex.Utilities.Data.IDB @db, global::System.Data.IDbConnection @connection) => System.Convert.ToInt32(@db.ExecuteScalar(@connection, "SELECT COUNT(*) FROM tsysCloudConfiguration"));
    }
}
namespace PrineMex.IDL.Lec
{
    public partial class TsysIPLocationsCache
    {
        // the first location whose range holds the address, else the 'Undefined' location -1
        public int GetLocationIdForIp(object @ipAddress) => ToNumber(@ipAddress) is uint ip && data.Find(l => l.Start <= ip && ip <= l.End) is var l && l.Id != 0 ? l.Id : -1;
    }
}
namespace PrineMex.Utilities.IpAddresses
{
    public partial class IpAddressDataProvider
    {
    }
}
// Interface members the declared classes implement; bodies not yet written throw NotImplementedException.
// Interface members the declared classes implement; bodies not yet written throw NotImplementedException.
// Interface members the declared classes implement; bodies not yet written throw NotImplementedException.
namespace PrineMex.Jobs
{
    partial class SynchronizeEchoAssetsJob
    {
        // No licence, or one without relay access: logged, and no scans are pulled. Else the relay config is synced (Sync).
        public override void Execute(global::PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e)
        {
            if (!scanConfig.LicenseCache.HasLicense) { LogMissingLicense(); return; }
            if (!LicenseHasAccessToLsAgentRelay()) { LogInvalidLicense(); return; }
            using var dbContext = dbContextFactory.Create();
            using global::PrineMex.IBL.Echo.IEchoRelayConfigManager manager = echoRelayConfigManagerFactory.Create(scanConfig.TsysAsServersCache.ThisServer, scanConfig.CredentialEncryption);
            using var connection = db.NewDbConnection();
            db.OpenConn(connection);
            var echoRelayConfig = manager.GetEchoRelayConfig(dbContext, scanConfig.ThisServer);
            if (echoRelayConfig == null) LogRelaySync("Relay not enabled.");
            else Sync(echoRelayConfig, manager, dbContext, connection);
        }
    }
}
namespace PrineMex
{
    partial class EventLogScanning
    {
        // EventLogScanning names a Domain of its own (inside namespace PrineMex the name PrineMex.Domain is the namespace).
        private sealed class Domain : global::PrineMex.Utilities.BaseClasses.Domain { }
    }
}
namespace PrineMex.AD
{
    /// <summary>The domain the AD search model carries (inside namespace PrineMex the name Domain is the namespace).</summary>
    public class Domain : global::PrineMex.Utilities.BaseClasses.Domain { }
}
// Interface members the declared classes implement; bodies not yet written throw NotImplementedException.
namespace Miletra.PassiveScanning.Domain.Parsers
{
    partial class ComputerWaitQueue
    {
        public object LockObject { get; set; } = new();
    }
}
namespace Miletra.PassiveScanning.Domain.Parsers
{
    partial class IpWaitQueue
    {
        public object LockObject { get; set; } = new();
    }
}
namespace PrineMex.BL.Aix
{
    partial class LsFallBackListManager
    {
        public object LockLsFallBackList { get; set; } = new();
    }
}
namespace PrineMex.BL.Aix
{
    partial class ThreadListManager
    {
        public object LockIpThreadList { get; set; } = new();
        public object LockMyThreadList { get; set; } = new();
    }
}
namespace PrineMex.IDL.Lec
{
    partial class SqlRepository
    {
        public string GetCurrentDateSql => "GETDATE()"; // the database's current time, as SQL text
    }
}
namespace PrineMex.LECServiceAgent.BL
{
    partial class ProcessTableManager
    {
        public object LockProcessTable { get; set; } = new();
    }
}
// Interface members the declared classes implement; bodies not yet written throw NotImplementedException.
// Interface members the declared classes implement; bodies not yet written throw NotImplementedException.
// Interface members the declared classes implement; bodies not yet written throw NotImplementedException.
// Interface members the declared classes implement; bodies not yet written throw NotImplementedException.
// Interface members the declared classes implement; bodies not yet written throw NotImplementedException.
// Interface members the declared classes implement; bodies not yet written throw NotImplementedException.
// Interface members the declared classes implement; bodies not yet written throw NotImplementedException.
// Interface members the declared classes implement; bodies not yet written throw NotImplementedException.
// Interface members the declared classes implement; bodies not yet written throw NotImplementedException.
