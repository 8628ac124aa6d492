// Members 128 sets and reads on the declared classes, typed from their use.
namespace PrineMex.DeviceDiscovery
{
    partial class SystemScanQueue
    {
        public string ScanTarget { get; set; }
        public string ServerName { get; set; }
        public object Type { get; set; }
    }
}
namespace PrineMex.DL.Infrastructure
{
    partial class AsServer
    {
        public int IsAssetRadarEnabled { get; set; }
    }
}
namespace PrineMex.Domain.ActiveDirectory
{
    partial class BitLockerRecoveryKey
    {
        public string RecoveryKey { get; set; }
    }
}
namespace PrineMex.Domain
{
    partial class Asset
    {
        public global::System.DateTime Firstseen { get; set; }
        public bool ManualMAC { get; set; }
        public string ServiceVersion { get; set; }
    }
}
namespace PrineMex.Domain
{
    partial class AssetMacAddress
    {
        public global::PrineMex.Domain.Enums.ScannedBy FoundByLastScanTypeBitmask { get; set; }
        public global::System.DateTime LastChanged { get; set; }
    }
}
namespace PrineMex.Domain.Bonjour
{
    partial class BonjourService
    {
        public string Name { get; set; }
        public global::System.Collections.Generic.List<string> Txt { get; set; }
    }
}
namespace PrineMex.Domain.DriverScanning
{
    partial class WmiScanningTarget
    {
        public string AssetName { get; set; }
        public string AssetUnique { get; set; }
        public string IpAddress { get; set; }
    }
}
namespace PrineMex.Domain.Echo
{
    partial class EchoAsset
    {
        public object ComputerUnique { get; set; }
        public object LastChanged { get; set; }
    }
}
namespace PrineMex.Domain.Helper
{
    partial class CleanupConfiguration
    {
        public object AdGroup { get; set; }
        public object AdUser { get; set; }
        public object AssetRadar { get; set; }
        public object AzureActiveDirectory { get; set; }
        public object DeleteAssetRadarLogs { get; set; }
        public object DeleteExpiredLaps { get; set; }
        public object DeleteOldHistory { get; set; }
        public object DeleteSccmAssets { get; set; }
        public object DuplicateAdComputers { get; set; }
        public object InactivateMachinesDisabledInAd { get; set; }
        public object InactivateMachinesNotInAd { get; set; }
        public object InactivateUnusedMachines { get; set; }
        public object IomtCleanup { get; set; }
        public object RefreshMachineAdInformation { get; set; }
        public object RemoveCheckedEvents { get; set; }
        public object RemoveCheckedNotifications { get; set; }
        public object RemoveConfigLogs { get; set; }
        public object RemoveHyperVLogs { get; set; }
        public object RemoveLoginLogs { get; set; }
        public object RemoveMachinesDisabledInAd { get; set; }
        public object RemoveMachinesNotInAd { get; set; }
        public object RemoveMachinesNotSeenForLong { get; set; }
        public object RemoveOldAssetChangeLogs { get; set; }
        public object RemoveOldCloudReferenceData { get; set; }
        public object RemoveOldErrors { get; set; }
        public object RemoveOldEventLogs { get; set; }
        public object RemoveOldEvents { get; set; }
        public object RemoveOldLocalInstallationNotifications { get; set; }
        public object RemoveOldNotifications { get; set; }
        public object RemoveOldRecognitionData { get; set; }
        public object RemoveOldScanHistory { get; set; }
        public object RemovePerformanceCounters { get; set; }
        public object RemoveRedundantNtLogMessages { get; set; }
        public object RemoveUpTimeHistory { get; set; }
        public object RemoveUserLogonHistory { get; set; }
        public object RemoveWindowsClusterLogs { get; set; }
        public object SqlServer { get; set; }
        public object UniTableHistory { get; set; }
    }
}
namespace PrineMex.Domain.Helper
{
    partial class EventAlertDefinition
    {
        public object Alertname { get; set; }
        public global::System.Collections.Generic.List<global::PrineMex.Domain.Helper.EventAlertFilter> Filters { get; set; }
        public object ID { get; set; }
        public object MailRecipients { get; set; }
    }
}
namespace PrineMex.Domain.Helper
{
    partial class EventAlertFilter
    {
        public object Compare { get; set; }
        public string Comparevalue { get; set; }
        public int TheOperator { get; set; }
    }
}
namespace PrineMex.Domain.Keyboard
{
    partial class KeyboardLayout
    {
        public string DisplayName { get; set; }
        public string FileName { get; set; }
        public string Identifier { get; set; }
    }
}
namespace PrineMex.Domain
{
    partial class LastScan
    {
        public int AssetID { get; set; }
        public int CFGcode { get; set; }
        public global::System.DateTime Lasttime { get; set; }
        public decimal Scantime { get; set; }
    }
}
namespace PrineMex.Domain.Mac
{
    partial class LinuxSystem
    {
        public int AssetId { get; set; }
        public int Id { get; set; }
        public global::System.DateTime LastChanged { get; set; }
        public string OsRelease { get; set; }
    }
}
namespace PrineMex.Domain.Mac
{
    partial class MacOsInfo
    {
        public int AssetId { get; set; }
        public int Id { get; set; }
        public global::System.DateTime LastChanged { get; set; }
        public string SystemVersion { get; set; }
    }
}
namespace PrineMex.Domain.Scanning
{
    partial class CiscoWirelessClient
    {
        public string ClientMacAddress { get; set; }
        public string Status { get; set; }
    }
}
namespace PrineMex.Domain.Softwares
{
    partial class SoftwareHistory
    {
        public int AssetId { get; set; }
        public bool? CurrentUser { get; set; }
        public global::System.DateTime? InstallDate { get; set; }
        public bool? Is32Bit { get; set; }
        public bool MSI { get; set; }
        public bool MsStore { get; set; }
        public string SoftwareVersion { get; set; }
    }
}
namespace PrineMex.Domain.Softwares
{
    partial class SoftwareUni
    {
        public global::System.DateTime Added { get; set; }
        public object ApplicationId { get; set; }
        public int Approved { get; set; }
        public int OSType { get; set; }
        public string SoftwareName { get; set; }
        public string SoftwarePublisher { get; set; }
    }
}
namespace PrineMex.Domain.vCenter
{
    partial class LocalInstallationNotification
    {
        public object Category { get; set; }
        public object Criticality { get; set; }
        public string CustomKbUrlTitle { get; set; }
        public string Description { get; set; }
        public string Icon { get; set; }
        public bool IsDismissable { get; set; }
        public string KbUrl { get; set; }
        public int PermissionId { get; set; }
        public string Title { get; set; }
    }
}
namespace PrineMex.Domain.vCenter
{
    partial class LoginPopup
    {
        public string Description { get; set; }
        public global::System.DateTime LastChangedUtc { get; set; }
        public object PermissionId { get; set; }
        public string Title { get; set; }
        public object Type { get; set; }
        public global::System.DateTime WhenToShowUtc { get; set; }
    }
}
namespace PrineMex.Domain.vCenter
{
    partial class WebsiteAdGroup
    {
        public bool FoundDuringLastScan { get; set; }
        public string GroupName { get; set; }
        public global::System.DateTime LastChanged { get; set; }
        public bool UacIssues { get; set; }
        public bool WebsiteAccess { get; set; }
    }
}
namespace PrineMex.Domain.Warranty
{
    partial class HpWarrantyDeviceData
    {
        public int AssetId { get; set; }
        public string Serialnumber { get; set; }
        public string Sku { get; set; }
    }
}
namespace PrineMex.Domain.Warranty
{
    partial class InvalidWarrantySerial
    {
        public string Serialnumber { get; set; }
    }
}
namespace PrineMex.IDL.PerformanceCounters
{
    partial class PerformanceCounterTargetScan
    {
        public object PerformanceCounterTargetId { get; set; }
        public string ScanServer { get; set; }
    }
}
namespace PrineMex.IDL.Warranty
{
    partial class DellWarrantyDeviceData
    {
        public int AssetId { get; set; }
        public string Serialnumber { get; set; }
    }
}
namespace PrineMex.IpScanning.Protocols
{
    partial class NetbiosData
    {
        public string HostName { get; set; }
        public string NameInDomain { get; set; }
    }
}
namespace PrineMex.IpScanning.Protocols.Portprobe
{
    partial class HttpInfo
    {
        public PrineMex.Utilities.IpScanning.HttpProtocol HttpProtocol { get; set; }
        public string HttpServer { get; set; }
        public object Port { get; set; }
    }
}
namespace PrineMex.Utilities.BaseClasses
{
    partial class ArpTableEntry
    {
        public object HostName { get; set; }
        public object InterfaceName { get; set; }
        public object Source { get; set; }
    }
}
namespace PrineMex.Utilities.BaseClasses
{
    partial class AssetError
    {
        public int AssetId { get; set; }
        public string ErrorText { get; set; }
        public global::PrineMex.Utilities.BaseClasses.AssetErrorType Errortype { get; set; }
    }
}
namespace PrineMex.Utilities.BaseClasses
{
    partial class IpAddressToScan
    {
        public bool Dontping { get; set; }
        public bool ForceFullRescan { get; set; }
        public bool IPIgnoreKnownWindows { get; set; }
        public bool IPIgnoreWindows { get; set; }
        public string MacAddress { get; set; }
        public bool NoSsh { get; set; }
        public int PingTimeOut { get; set; }
        public bool SavePingedIP { get; set; }
        public global::PrineMex.Utilities.BaseClasses.ScanMethod ScanMethod { get; set; }
        public string ScanMethodDescription { get; set; }
        public int SipPort { get; set; }
        public int SshPort { get; set; }
    }
}
namespace PrineMex.Utilities.BaseClasses
{
    partial class UpdateCatalogSoftwareDataJob
    {
        public static bool CatalogSoftwareJobWillNormalizeSoftwareMarkedForRescan { get; set; }
    }
}
namespace PrineMex.Utilities.Credentials
{
}
namespace PrineMex.Utilities.License
{
    partial class LecDigitalLicense
    {
        public object ErrorCode { get; set; }
    }
}
namespace PrineMex.Utilities
{
}
namespace PrineMex.Utilities.Sql
{
}
namespace PrineMex.Utilities.Strings
{
    partial class CloudConfiguration
    {
        public bool CanSyncToCloud { get; set; }
        public string DigitalLicenseInfo { get; set; }
    }
}
namespace PrineMex.Utilities.Strings
{
}
namespace PrineMex.Utilities.Strings
{
    partial class DeploymentConfig
    {
        public enum StepType { Condition = 5 }
        public enum Type { Installation = 1, Deployment = 2 }
    }
}
namespace PrineMex.Utilities.Strings
{
}
namespace PrineMex.Utilities.Strings
{
    partial class StringHelpers
    {
        public static global::System.Text.RegularExpressions.Regex DigitsOnlyRegex { get; } = new(@"^\d+$");
    }
}
namespace PrineMex.Utilities.Time
{
    partial class WindowsOs
    {
        public string Image { get; set; }
        public string OsCode { get; set; }
        public long OsCodeNumeric { get; set; }
        public string OsName { get; set; }
        public int SortOrder { get; set; }
    }
}
namespace PrineMex.Utilities.Wmi
{
    partial class FileVersion
    {
        public int AssetId { get; set; }
    }
}
namespace Service.Deployment
{
    partial class FileTransferModel
    {
        public object CustomCred { get; set; }
        public global::PrineMex.Utilities.BaseClasses.DeploymentLogging DeploymentLogging { get; set; }
        public string FileName { get; set; }
        public global::Miletra.Scanning.IFolderConnecter FolderConnecter { get; set; }
        public string LocalPackageShareFilePath { get; set; }
        public string RootPath { get; set; }
        public global::PrineMex.BL.IScanConfig ScanConfig { get; set; }
        public dynamic Target { get; set; }
        public dynamic ThisScanningAsset { get; set; }
    }
}
