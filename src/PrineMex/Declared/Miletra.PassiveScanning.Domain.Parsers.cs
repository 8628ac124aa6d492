// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace Miletra.PassiveScanning.Domain.Parsers;

public partial class AssetRadarDevicesContainer : Miletra.PassiveScanning.Domain.Parsers.IAssetRadarDevicesContainer
{
}

public partial class AssetTypeFieldStrategy
{
}

public partial class AssetTypeMapper : Miletra.PassiveScanning.Domain.Parsers.IAssetTypeMapper
{
}

public partial class AzureAdAgent : Miletra.PassiveScanning.Domain.Parsers.IAzureAdAgent
{
}

public partial class AzureAdScanning : Miletra.Scanning.Windows.AzureAd.IAzureAdScanning
{
}

public partial class BaseboardOrchestrator : Miletra.IScanning.Linux.Orchestrators.IBaseboardOrchestrator
{
}

public partial class BaseboardParser : Miletra.PassiveScanning.Domain.Parsers.IBaseboardParser
{
}

public partial class BiosCommands : Miletra.IScanning.Linux.Commands.IBiosCommands
{
}

public partial class BiosOrchestrator : Miletra.PassiveScanning.Domain.Parsers.IBiosOrchestrator
{
}

public partial class BiosParser : Miletra.PassiveScanning.Domain.Parsers.IBiosParser
{
}

public partial class CatalogSoftwareFetcher : Miletra.PassiveScanning.Domain.Parsers.ICatalogSoftwareFetcher
{
}

public partial class CdpParser : Miletra.PassiveScanning.Domain.Parsers.ICdpParser
{
}

public partial class ChromeOsServiceAgent : Miletra.PassiveScanning.Domain.Parsers.IChromeOsServiceAgent
{
}

public partial class ClientProxySettingsProvider : Miletra.PassiveScanning.Domain.Parsers.IClientProxySettingsProvider
{
}

public partial class CommonCommandsValidator : Miletra.PassiveScanning.Domain.Parsers.ICommonCommandsValidator
{
}

public partial class ComputerWaitQueue : PrineMex.Queue.IComputerWaitQueue
{
    // the assets waiting for a scan thread, with their priority (lower first, then in arrival order); callers lock LockObject
    private readonly System.Collections.Generic.List<(global::PrineMex.Domain.Scanning.ScanningAsset Item, int Priority)> items = new();
    public bool AlreadyInQueue(System.Func<global::PrineMex.Domain.Scanning.ScanningAsset, bool> arg0) => items.Any(i => arg0(i.Item));
    public void Clear() => items.Clear();
    public int Count { get => items.Count; set { } }
    public global::PrineMex.Domain.Scanning.ScanningAsset Dequeue() { var next = items.OrderBy(i => i.Priority).First(); items.Remove(next); return next.Item; }
    public void Enqueue(global::PrineMex.Domain.Scanning.ScanningAsset myScanningAsset, int arg1) => items.Add((myScanningAsset, arg1));
}

public partial class CreateLicenseTokenServiceAgent : Miletra.PassiveScanning.Domain.Parsers.ICreateLicenseTokenServiceAgent
{
}

public partial class DateTimeService : PrineMex.Utilities.IDateTimeService
{
    // hours the service's (local) clock and the database's clock are ahead of UTC
    public double GetCurrentServiceAndUtcTimeDifference() => System.TimeZoneInfo.Local.GetUtcOffset(GetServiceDateTime()).TotalHours;
    public double GetDatabaseAndUtcTimeDifference() => databaseUtcOffset.TotalHours;
    private System.TimeSpan databaseUtcOffset;
    public System.DateTime GetDatabaseDateTime() => System.DateTime.UtcNow + databaseUtcOffset;
    public System.DateTime GetServiceDateTime() => System.DateTime.Now;
    public System.DateTime GetUtcDateTime() => System.DateTime.UtcNow;

    /// <summary>Reads the database clock's offset to UTC again (whole minutes).</summary>
    public void Reset()
    {
        System.Data.DataRow row = PrineMex.DL.Infrastructure.DB.Instance.ExecuteDataset("SELECT GETDATE() AS DbNow, GETUTCDATE() AS DbUtc").Rows[0];
        databaseUtcOffset = System.TimeSpan.FromMinutes(System.Math.Round((System.Convert.ToDateTime(row["DbNow"]) - System.Convert.ToDateTime(row["DbUtc"])).TotalMinutes));
    }
}

public partial class DefaultLogging : Miletra.PassiveScanning.Domain.Parsers.ILogging
{
}

public partial class DhcpHandler : Miletra.PassiveScanning.Domain.Parsers.IDhcpHandler
{
}

public partial class DhcpHostnameResolver : PrineMex.IBL.Aix.IDhcpHostnameResolver
{
    public string Resolve(object mac, Miletra.EF.Toolkit.IDbContext arg1) => throw new NotImplementedException();
}

public partial class DnsOrchestrator : Miletra.PassiveScanning.Domain.Parsers.IDnsOrchestrator
{
}

public partial class EmailQueue : Miletra.PassiveScanning.Domain.Parsers.IEmailQueue
{
}

public partial class EnclosureOrchestrator : Miletra.PassiveScanning.Domain.Parsers.IEnclosureOrchestrator
{
}

public partial class EnclosureParser : Miletra.PassiveScanning.Domain.Parsers.IEnclosureParser
{
}

public partial class EnterpriseServiceAgent : global::PrineMex.LECServiceAgent.Interfaces.ISA.IEnterpriseServiceAgent
{
    public dynamic CreateClient(object edgeGraphQLUrl, PrineMex.BL.IScanConfig scanConfig) => throw new NotImplementedException();
    public PrineMex.LECServiceAgent.Domain.Enterprise.LecReadInstallation ReadInstallation(PrineMex.LECServiceAgent.Interfaces.ISA.IGraphQLClient client, object cloudConfiguration, bool arg2) => throw new NotImplementedException();
}

public partial class ExchangeClient : Miletra.PassiveScanning.Domain.Parsers.IExchangeClient
{
}

public partial class FileInfoCommands : Miletra.IScanning.Linux.Commands.IFileInfoCommands
{
}

public partial class FileInfoCommandsValidator : Miletra.PassiveScanning.Domain.Parsers.IFileInfoCommandsValidator
{
}

public partial class FileInfoOrchestrator : Miletra.PassiveScanning.Domain.Parsers.IFileInfoOrchestrator
{
}

public partial class FileInfoParser : Miletra.PassiveScanning.Domain.Parsers.IFileInfoParser
{
}

public partial class FirstRunHelper(PrineMex.BL.IScanConfig scanConfig) : PrineMex.IBL.Helper.IFirstRunHelper
{
    // as ServiceStart.RunFirstrunIfNeeded: a Default installation whose tsysConfig FirstRun is not yet cleared
    public bool IsSystemInFirstRunMode() => scanConfig.TsysConfig?.Config?.InstallationMode == PrineMex.Utilities.Strings.InstallationMode.Default && (scanConfig.TsysConfig?.Config?.FirstRun ?? true);
    // the first-run wizard clears FirstRun in tsysConfig; the config refresh reloads the cached row this polls
    public async System.Threading.Tasks.Task WaitForFirstRun()
    {
        while (IsSystemInFirstRunMode() && !PrineMex.Utilities.PrineMexLifetime.PrineMexLifetime.IsServiceStopping)
            await System.Threading.Tasks.Task.Delay(1000).ConfigureAwait(false);
    }
}

public partial class GraphicsCardCommandsValidator : Miletra.PassiveScanning.Domain.Parsers.IGraphicsCardCommandsValidator
{
}

public partial class GraphicsCardOrchestrator : Miletra.PassiveScanning.Domain.Parsers.IGraphicsCardOrchestrator
{
}

public partial class GraphicsCardParser : Miletra.PassiveScanning.Domain.Parsers.IGraphicsCardParser
{
}

public partial class GroupCommands : Miletra.IScanning.Linux.Commands.IGroupCommands
{
}

public partial class GroupCommandsValidator : Miletra.PassiveScanning.Domain.Parsers.IGroupCommandsValidator
{
}

public partial class GroupOrchestrator : Miletra.PassiveScanning.Domain.Parsers.IGroupOrchestrator
{
}

public partial class GroupParser : Miletra.PassiveScanning.Domain.Parsers.IGroupParser
{
}

public partial class GrpcChannelFactory : PrineMex.IBL.Aix.IGrpcChannelFactory
{
}

public partial class HalCommandParsersCommon : Miletra.PassiveScanning.Domain.Parsers.IHalCommandParsersCommon
{
}

public partial class HardDiskCommands : Miletra.IScanning.Linux.Commands.IHardDiskCommands
{
}

public partial class HardDiskCommandsValidator : Miletra.PassiveScanning.Domain.Parsers.IHardDiskCommandsValidator
{
}

public partial class HardDiskOrchestrator : Miletra.PassiveScanning.Domain.Parsers.IHardDiskOrchestrator
{
}

public partial class HardDiskParser : Miletra.PassiveScanning.Domain.Parsers.IHardDiskParser
{
}

public partial class HelpdeskConfig : Miletra.PassiveScanning.Domain.Parsers.IHelpdeskConfig
{
}

public partial class HelpdeskLogging : Miletra.PassiveScanning.Domain.Parsers.IHelpdeskLogging
{
}

public partial class HyperVLogClient : Miletra.PassiveScanning.Domain.Parsers.IHyperVLogClient
{
}

public partial interface IAssetRadarDevicesContainer
{
}

public partial interface IAssetTypeMapper
{
}

public partial interface IAzureAdAgent
{
}

public partial interface IBaseboardParser
{
}

public partial interface IBiosOrchestrator
{
}

public partial interface IBiosParser
{
}

public partial interface ICatalogSoftwareFetcher
{
}

public partial interface ICdpParser
{
}

public partial interface IChromeOsServiceAgent
{
}

public partial interface IClientProxySettingsProvider
{
}

public partial interface ICommonCommandsValidator
{
}

public partial interface ICreateLicenseTokenServiceAgent
{
}

public partial interface IDhcpHandler
{
}

public partial interface IDnsOrchestrator
{
}

public partial interface IDriverScanner
{
}

public partial interface IEmailQueue
{
}

public partial interface IEnclosureOrchestrator
{
}

public partial interface IEnclosureParser
{
}

public partial interface IEncodedLicenseInformationSource
{
}

public partial interface IExchangeClient
{
}

public partial interface IFileInfoCommandsValidator
{
}

public partial interface IFileInfoOrchestrator
{
}

public partial interface IFileInfoParser
{
}

public partial interface IGraphicsCardCommandsValidator
{
}

public partial interface IGraphicsCardOrchestrator
{
}

public partial interface IGraphicsCardParser
{
}

public partial interface IGroupCommandsValidator
{
}

public partial interface IGroupOrchestrator
{
}

public partial interface IGroupParser
{
}

public partial interface IHalCommandParsersCommon
{
}

public partial interface IHardDiskCommandsValidator
{
}

public partial interface IHardDiskOrchestrator
{
}

public partial interface IHardDiskParser
{
}

public partial interface IHelpdeskConfig
{
}

public partial interface IHelpdeskLogging
{
}

public partial interface IHyperVLogClient
{
}

public partial interface IInternetAccessHelper
{
}

public partial interface IIntuneAgent
{
}

public partial interface IIntuneV2Agent
{
}

public partial interface ILdapConnectionLogger
{
}

public partial interface ILdapConnectionTester
{
}

public partial interface ILinuxScanning
{
}

public partial interface ILinuxScanningClient
{
}

public partial interface ILldpParser
{
}

public partial interface ILogging
{
}

public partial interface IMacScanningHelperFunctions
{
}

public partial interface IMemoryControllerOrchestrator
{
}

public partial interface IMemoryControllerParser
{
}

public partial interface IMemoryDeviceOrchestrator
{
}

public partial interface IMemoryDeviceParser
{
}

public partial interface IMemoryModuleOrchestrator
{
}

public partial interface IMemoryModuleParser
{
}

public partial interface IMetricsCloudCommunicator
{
}

public partial interface IMsCloudServiceHelper
{
}

public partial interface INetworkDetectionOrchestrator
{
}

public partial interface INetworkDetectionParser
{
}

public partial class InternetAccessHelper : Miletra.PassiveScanning.Domain.Parsers.IInternetAccessHelper
{
}

public partial class IntuneAgent : Miletra.PassiveScanning.Domain.Parsers.IIntuneAgent
{
}

public partial class IntuneV2Agent : Miletra.PassiveScanning.Domain.Parsers.IIntuneV2Agent
{
}

public partial interface IOAuthTokenServiceAgent
{
}

public partial interface IOffice365Client
{
}

public partial interface IOffice365V2Agent
{
}

public partial interface IOffice365V2Client
{
}

public partial interface IOpticalDriveCommandsValidator
{
}

public partial interface IOpticalDriveOrchestrator
{
}

public partial interface IOpticalDriveParser
{
}

public partial interface IPassiveScanner
{
}

public partial interface IPciCardCommandsValidator
{
}

public partial interface IPciCardOrchestrator
{
}

public partial interface IPciCardParser
{
}

public partial interface IPciCardParsersCommon
{
}

public partial interface IProcessorCommandsValidator
{
}

public partial interface IProcessorOrchestrator
{
}

public partial interface IProcessorParser
{
}

public partial class IpWaitQueue : PrineMex.Queue.IIpWaitQueue
{
    // the IPs waiting for a scan thread, with their priority (lower first, then in arrival order); callers lock LockObject
    private readonly System.Collections.Generic.List<(PrineMex.Utilities.BaseClasses.IpAddressToScan Item, int Priority)> items = new();
    public void Clear() => items.Clear();
    public int Count { get => items.Count; set { } }
    public global::PrineMex.Utilities.BaseClasses.IpAddressToScan Dequeue() { var next = items.OrderBy(i => i.Priority).First(); items.Remove(next); return next.Item; }
    public void Enqueue(PrineMex.Utilities.BaseClasses.IpAddressToScan newItem, int arg1) => items.Add((newItem, arg1));
    public System.Collections.Generic.IEnumerator<PrineMex.Utilities.BaseClasses.IpAddressToScan> GetEnumerator() => items.OrderBy(i => i.Priority).Select(i => i.Item).GetEnumerator();
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
}

public partial interface IRecognitionApiCommunicator
{
}

public partial interface IRecognitionDataDispatcher
{
}

public partial interface IRecognitionResultApplier
{
}

public partial interface IRelayCredentialProvider
{
}

public partial interface IScanLogging
{
}

public partial interface IScanServerNetworkAdapters
{
}

public partial interface ISccmServiceAgent
{
}

public partial interface ISmbiosCommandsCommonValidator
{
}

public partial interface ISmbiosCommandsOrchestrator
{
}

public partial interface ISmbiosCommandsParsersCommon
{
}

public partial interface ISoftwareCommandsValidator
{
}

public partial interface ISoftwareOrchestrator
{
}

public partial interface ISoftwareParser
{
}

public partial interface ISoundCardCommandsValidator
{
}

public partial interface ISoundCardOrchestrator
{
}

public partial interface ISoundCardParser
{
}

public partial interface ISshOrchestrator
{
}

public partial interface ISystemCommandsValidator
{
}

public partial interface ISystemOrchestrator
{
}

public partial interface ISystemParser
{
}

public partial interface ISystemWebCalls
{
}

public partial interface ITelemetry
{
}

public partial interface IUrlChecker
{
}

public partial interface IUserCommandsValidator
{
}

public partial interface IUserLogonOrchestrator
{
}

public partial interface IUserLogonParser
{
}

public partial interface IUserOrchestrator
{
}

public partial interface IUserParser
{
}

public partial interface IVolumeCommandsValidator
{
}

public partial interface IVolumeOrchestrator
{
}

public partial interface IVolumeParser
{
}

public partial interface IWindowsClusterLogClient
{
}

public partial class JobExecutorFactory : PrineMex.IBL.Aix.IRoundTripJobExecutorFactory, PrineMex.IBL.Aix.IStatusJobExecutorFactory
{
}

public partial class LdapConnectionLogger : Miletra.PassiveScanning.Domain.Parsers.ILdapConnectionLogger
{
}

public partial class LdapConnectionTester : Miletra.PassiveScanning.Domain.Parsers.ILdapConnectionTester
{
}

public partial class LicenseInformationDecoder : PrineMex.Utilities.Encryption.ILicenseInformationSource
{
    public PrineMex.Utilities.License.LicenseInformation GetLicenseInformation(object digitalLicense, bool bypassCache) => throw new NotImplementedException();
}

public partial class LinuxScanningClient : Miletra.PassiveScanning.Domain.Parsers.ILinuxScanningClient
{
}

public partial class LldpParser : Miletra.PassiveScanning.Domain.Parsers.ILldpParser
{
}

public partial class MachinfoCommandCommon : Miletra.IScanning.Linux.Commands.Common.IMachinfoCommandCommon
{
}

public partial class MacScanningHelperFunctions : Miletra.PassiveScanning.Domain.Parsers.IMacScanningHelperFunctions
{
}

public partial class MemoryControllerOrchestrator : Miletra.PassiveScanning.Domain.Parsers.IMemoryControllerOrchestrator
{
}

public partial class MemoryControllerParser : Miletra.PassiveScanning.Domain.Parsers.IMemoryControllerParser
{
}

public partial class MemoryDeviceOrchestrator : Miletra.PassiveScanning.Domain.Parsers.IMemoryDeviceOrchestrator
{
}

public partial class MemoryDeviceParser : Miletra.PassiveScanning.Domain.Parsers.IMemoryDeviceParser
{
}

public partial class MemoryHelper : Miletra.Scanning.IMemoryHelper
{
    public void ForceGarbageCollector()
    {
        GC.Collect();
        GC.WaitForPendingFinalizers();
    }
}

public partial class MemoryModuleOrchestrator : Miletra.PassiveScanning.Domain.Parsers.IMemoryModuleOrchestrator
{
}

public partial class MemoryModuleParser : Miletra.PassiveScanning.Domain.Parsers.IMemoryModuleParser
{
}

public partial class MsCloudServiceHelper : Miletra.PassiveScanning.Domain.Parsers.IMsCloudServiceHelper
{
}

public partial class NetworkDetectionCommands : Miletra.IScanning.Linux.Commands.INetworkDetectionCommands
{
}

public partial class NetworkDetectionOrchestrator : Miletra.PassiveScanning.Domain.Parsers.INetworkDetectionOrchestrator
{
}

public partial class NetworkDetectionParser : Miletra.PassiveScanning.Domain.Parsers.INetworkDetectionParser
{
}

public partial class OAuthTokenServiceAgent : Miletra.PassiveScanning.Domain.Parsers.IOAuthTokenServiceAgent
{
}

public partial class Office365Client : Miletra.PassiveScanning.Domain.Parsers.IOffice365Client
{
}

public partial class Office365V2Agent : Miletra.PassiveScanning.Domain.Parsers.IOffice365V2Agent
{
}

public partial class Office365V2Client : Miletra.PassiveScanning.Domain.Parsers.IOffice365V2Client
{
}

public partial class OpticalDriveCommands : Miletra.IScanning.Linux.Commands.IOpticalDriveCommands
{
}

public partial class OpticalDriveCommandsValidator : Miletra.PassiveScanning.Domain.Parsers.IOpticalDriveCommandsValidator
{
}

public partial class OpticalDriveOrchestrator : Miletra.PassiveScanning.Domain.Parsers.IOpticalDriveOrchestrator
{
}

public partial class OpticalDriveParser : Miletra.PassiveScanning.Domain.Parsers.IOpticalDriveParser
{
}

public partial class PassiveScanner : Miletra.PassiveScanning.Domain.Parsers.IPassiveScanner
{
}

public partial class PciCardCommands : Miletra.IScanning.Linux.Commands.IPciCardCommands
{
}

public partial class PciCardCommandsValidator : Miletra.PassiveScanning.Domain.Parsers.IPciCardCommandsValidator
{
}

public partial class PciCardOrchestrator : Miletra.PassiveScanning.Domain.Parsers.IPciCardOrchestrator
{
}

public partial class PciCardParser : Miletra.PassiveScanning.Domain.Parsers.IPciCardParser
{
}

public partial class PciCardParsersCommon : Miletra.PassiveScanning.Domain.Parsers.IPciCardParsersCommon
{
}

public partial class PepperRotator : PrineMex.Domain.LocalInstallationNotifications.IPepperRotator
{
}

public partial class ProcessorCommands : Miletra.IScanning.Linux.Commands.IProcessorCommands
{
}

public partial class ProcessorCommandsValidator : Miletra.PassiveScanning.Domain.Parsers.IProcessorCommandsValidator
{
}

public partial class ProcessorOrchestrator : Miletra.PassiveScanning.Domain.Parsers.IProcessorOrchestrator
{
}

public partial class ProcessorParser : Miletra.PassiveScanning.Domain.Parsers.IProcessorParser
{
}

public partial class PrtconfCommandCommon : Miletra.IScanning.Linux.Commands.Common.IPrtconfCommandCommon
{
}

public partial class RecognitionApiCommunicator : Miletra.PassiveScanning.Domain.Parsers.IRecognitionApiCommunicator
{
}

public partial class RecognitionApiCommunicatorOptions
{
    public RecognitionApiCommunicatorOptions(string arg0) { }
}

public partial class RecognitionDataDispatcher : Miletra.PassiveScanning.Domain.Parsers.IRecognitionDataDispatcher
{
}

public partial class RecognitionResultApplier : Miletra.PassiveScanning.Domain.Parsers.IRecognitionResultApplier
{
}

public partial class RelayCredentialProvider : Miletra.PassiveScanning.Domain.Parsers.IRelayCredentialProvider
{
}

public partial class RelayEnrolmentState : PrineMex.Jobs.IRelayEnrolmentState
{
    // set once the relay job's first enrolment attempt has run (whatever its outcome)
    private volatile bool firstAttemptFinished;
    public void MarkFirstAttemptFinished() => firstAttemptFinished = true;
}

public partial class S3ServiceAgentFactory : PrineMex.IBL.Aix.IS3ServiceAgentFactory
{
}

public partial class ScanHistory : PrineMex.IScanHistory
{
    // one tblScanHistory row per scan of an asset: its time is the asset's LoggedOn when the caller set it (ChromeOS), else now
    public void LogScan(object e, System.Data.IDbConnection i)
    {
        var asset = (global::PrineMex.Domain.Scanning.IScanningAsset)e;
        var db = global::PrineMex.DL.Infrastructure.DB.Instance;
        db.ExecuteNonQuery(i, "INSERT INTO tblScanHistory (AssetId, ScanTime) VALUES (@AssetId, COALESCE(@ScanTime, GETDATE()))",
            db.NewDBParameter("@AssetId", asset.AssetIdNumeric), db.NewDBParameter("@ScanTime", asset.LoggedOn == default ? System.DBNull.Value : asset.LoggedOn));
    }
}

public partial class ScanLogger : Miletra.PassiveScanning.Domain.Parsers.IScanLogging
{
}

public partial class ScanServerNetworkAdapters : Miletra.PassiveScanning.Domain.Parsers.IScanServerNetworkAdapters
{
}

public partial class SccmServiceAgent : Miletra.PassiveScanning.Domain.Parsers.ISccmServiceAgent
{
}

public partial class SmbiosCommandsCommon : Miletra.IScanning.Linux.Commands.Common.ISmbiosCommandsCommon
{
}

public partial class SmbiosCommandsCommonValidator : Miletra.PassiveScanning.Domain.Parsers.ISmbiosCommandsCommonValidator
{
}

public partial class SmbiosCommandsOrchestrator : Miletra.PassiveScanning.Domain.Parsers.ISmbiosCommandsOrchestrator
{
}

public partial class SmbiosCommandsParsersCommon : Miletra.PassiveScanning.Domain.Parsers.ISmbiosCommandsParsersCommon
{
}

public partial class SoftwareCommands : Miletra.IScanning.Linux.Commands.ISoftwareCommands
{
}

public partial class SoftwareCommandsValidator : Miletra.PassiveScanning.Domain.Parsers.ISoftwareCommandsValidator
{
}

public partial class SoftwareOrchestrator : Miletra.PassiveScanning.Domain.Parsers.ISoftwareOrchestrator
{
}

public partial class SoftwareParser : Miletra.PassiveScanning.Domain.Parsers.ISoftwareParser
{
}

public partial class SoundCardCommandsValidator : Miletra.PassiveScanning.Domain.Parsers.ISoundCardCommandsValidator
{
}

public partial class SoundCardOrchestrator : Miletra.PassiveScanning.Domain.Parsers.ISoundCardOrchestrator
{
}

public partial class SoundCardParser : Miletra.PassiveScanning.Domain.Parsers.ISoundCardParser
{
}

public partial class SqlDistributedLockProvider : PrineMex.Utilities.DistributedLocking.IDistributedLockProvider
{
    public PrineMex.Utilities.Sql.SqlDistributedLock Create(string name, PrineMex.Domain.AzureAd.DistributedLockMode mode) => new(PrineMex.DL.Infrastructure.DB.Instance.ConnectionString, name, mode);
}

public partial class SshOrchestrator : Miletra.PassiveScanning.Domain.Parsers.ISshOrchestrator
{
}

public partial class SystemCommands : Miletra.IScanning.Linux.Commands.ISystemCommands
{
}

public partial class SystemCommandsValidator : Miletra.PassiveScanning.Domain.Parsers.ISystemCommandsValidator
{
}

public partial class SystemInfoHelper : PrineMex.IBL.Helper.ISystemInfoHelper
{
    public bool IsEnoughDiskSpaceAvailable(string file, int arg1) => throw new NotImplementedException();
    // the relay's agent scans are processed only with 500MB of physical memory free (SynchronizeEchoAssetsJob's check); the free memory
    // is the kernel's MemAvailable on Linux, elsewhere what the runtime's last GC saw (the machine's total less what is in use)
    private const long RequiredFreeMemoryBytes = 500L * 1024 * 1024;
    public bool IsEnoughMemoryAvailable(System.Action<string> info)
    {
        var memory = System.GC.GetGCMemoryInfo();
        var free = memory.TotalAvailableMemoryBytes - memory.MemoryLoadBytes;
        if (System.IO.File.Exists("/proc/meminfo"))
            foreach (var line in System.IO.File.ReadLines("/proc/meminfo"))
                if (line.StartsWith("MemAvailable:")) free = long.Parse(line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries)[1]) * 1024;
        info?.Invoke($"Available memory: {free / (1024 * 1024)}MB, required: {RequiredFreeMemoryBytes / (1024 * 1024)}MB.");
        return free >= RequiredFreeMemoryBytes;
    }
}

public partial class SystemOrchestrator : Miletra.PassiveScanning.Domain.Parsers.ISystemOrchestrator
{
}

public partial class SystemWebCalls : Miletra.PassiveScanning.Domain.Parsers.ISystemWebCalls
{
}

public partial class TsysConfigLicenseInformationSource : Miletra.PassiveScanning.Domain.Parsers.IEncodedLicenseInformationSource
{
}

public partial class UrlChecker : Miletra.PassiveScanning.Domain.Parsers.IUrlChecker
{
}

public partial class UserCommands : Miletra.IScanning.Linux.Commands.IUserCommands
{
}

public partial class UserCommandsValidator : Miletra.PassiveScanning.Domain.Parsers.IUserCommandsValidator
{
}

public partial class UserLogonCommands : Miletra.IScanning.Linux.Commands.IUserLogonCommands
{
}

public partial class UserLogonOrchestrator : Miletra.PassiveScanning.Domain.Parsers.IUserLogonOrchestrator
{
}

public partial class UserLogonParser : Miletra.PassiveScanning.Domain.Parsers.IUserLogonParser
{
}

public partial class UserOrchestrator : Miletra.PassiveScanning.Domain.Parsers.IUserOrchestrator
{
}

public partial class UserParser : Miletra.PassiveScanning.Domain.Parsers.IUserParser
{
}

public partial class VolumeCommands : Miletra.IScanning.Linux.Commands.IVolumeCommands
{
}

public partial class VolumeCommandsValidator : Miletra.PassiveScanning.Domain.Parsers.IVolumeCommandsValidator
{
}

public partial class VolumeOrchestrator : Miletra.PassiveScanning.Domain.Parsers.IVolumeOrchestrator
{
}

public partial class VolumeParser : Miletra.PassiveScanning.Domain.Parsers.IVolumeParser
{
}

public partial class WindowsClusterLogClient : Miletra.PassiveScanning.Domain.Parsers.IWindowsClusterLogClient
{
}

