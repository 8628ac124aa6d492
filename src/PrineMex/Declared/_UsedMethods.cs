// Methods 128 calls on the declared classes, typed from their arguments and use; bodies not yet written throw NotImplementedException.
namespace PrineMex.DL.Repositories.Azure
{
    partial class AzureNetworkInterfaceRepository
    {
        public void UnlinkVirtualMachineInterfaces(global::System.Collections.Generic.IEnumerable<int> arg0) => throw new NotImplementedException();
        public void UnlinkResourceGroupInterfaces(global::System.Collections.Generic.IEnumerable<int> arg0) => throw new NotImplementedException();
    }
}
namespace PrineMex.Domain.Helper
{
    partial class TsysAsSitesCache
    {
        public global::PrineMex.Domain.Helper.TsysAsSitesCachedRow GetData(string netbiosDomain)
        {
            var sites = GetData().Where(x => string.Equals(x.Domain, netbiosDomain, StringComparison.OrdinalIgnoreCase)).Select(x => x.Site).ToList();
            return sites.Count == 0 ? null : new TsysAsSitesCachedRow { Relations = sites };
        }
    }
}
namespace PrineMex.Domain.Helper
{
    partial class TsysDomainControllersCache
    {
        public global::PrineMex.Utilities.DateSources.TsysDomainControllersCachedRow GetData(string netbiosDomain) => GetData().FirstOrDefault(x => string.Equals(x.DomainNetbios, netbiosDomain, StringComparison.OrdinalIgnoreCase));
    }
}
namespace PrineMex.Domain.Helper
{
    partial class TsysWaitTimeCache
    {
        public global::PrineMex.Domain.ScannedItemInterval GetData(int arg0) => System.Linq.Enumerable.FirstOrDefault(GetData(), x => x.Id == arg0);
    }
}
namespace PrineMex.Domain.Scanning
{
    partial class DeviceScanHelpers
    {
        public static string GetMacAddress(global::System.Net.IPAddress arg0, out bool arg1, int arg2, bool arg3) => throw new NotImplementedException();
        // the NT version (major, minor) the computer of this NetBIOS name reports (NetWkstaGetInfo level 100); empty when it does not answer
        public static void NetbiosInfoToNt(string arg0, out string arg1, out string arg2)
        {
            var info = global::PrineMex.Win32.Winapi.GetWorkstationInfo(arg0);
            arg1 = info?.VersionMaj.ToString() ?? string.Empty;
            arg2 = info?.VersionMin.ToString() ?? string.Empty;
        }
        public static void ApplySnmpObjectId(string arg0, global::PrineMex.Domain.Scanning.IScanningAsset arg1) => throw new NotImplementedException();
        public static void MitigateOrInitializeSshAssetByProbeIfApplicable(global::PrineMex.Domain.Scanning.ScanningAsset arg0, int arg1) => throw new NotImplementedException();
        public static void ProbeSshByFingerprintAndLookupCredentials(global::PrineMex.Domain.Scanning.ScanningAsset arg0, global::System.Data.IDbConnection arg1, object arg2) => throw new NotImplementedException();
        public static string GetMacFromArpTable(global::System.Net.IPAddress arg0, out bool arg1) => throw new NotImplementedException();
        public static void GetMacFromArpTable(global::System.Net.IPAddress arg0, out bool arg1, int arg2, bool arg3) => throw new NotImplementedException();
        public static string GetManufacturerFromMAC(string arg0, global::PrineMex.BL.IScanConfig arg1) => throw new NotImplementedException();
        public static void RetrieveV2(string arg0, global::PrineMex.Domain.Scanning.ScanningAsset arg1) => throw new NotImplementedException();
        public static bool IsAssetAWindowsMachineViaWmi(global::PrineMex.Domain.Scanning.ScanningAsset arg0, global::System.Data.IDbConnection arg1, global::PrineMex.BL.IScanConfig arg2, global::PrineMex.DL.Infrastructure.DB arg3) => throw new NotImplementedException();
        public static string GetManufacturerByMac(string arg0, global::PrineMex.BL.IScanConfig arg1) => throw new NotImplementedException();
        public static object FormatMacAddress(string arg0) => throw new NotImplementedException();
        public static void DiscoverEsxi(global::PrineMex.Domain.Scanning.IScanningAsset arg0, global::PrineMex.Utilities.Credentials.ICredential arg1, out global::System.Exception arg2) => throw new NotImplementedException();
        public static void DiscoverVCenter(global::PrineMex.Domain.Scanning.IScanningAsset arg0, global::PrineMex.Utilities.Credentials.ICredential arg1, out global::System.Exception arg2) => throw new NotImplementedException();
        public static bool RpcProbe(string arg0) => throw new NotImplementedException();
        public static void ScanSshServer(global::PrineMex.Domain.Scanning.IScanningAsset arg0, int arg1) => throw new NotImplementedException();
        public static bool gej(string arg0, int arg1, out object arg2) => throw new NotImplementedException();
        public static bool Ping(string arg0, int arg1, out object arg2) => throw new NotImplementedException();
        public static string DnsLookUp(global::System.Net.IPAddress arg0, out object arg1, int arg2, bool arg3) => throw new NotImplementedException();
        public static string GetManufacturerNoAkzMan(string arg0, global::PrineMex.BL.IScanConfig arg1) => throw new NotImplementedException();
        public static string SelectManufacturerNameHelper(string arg0, global::PrineMex.BL.IScanConfig arg1) => throw new NotImplementedException();
        public static string GetManufacturer(string arg0, global::PrineMex.BL.IScanConfig arg1) => throw new NotImplementedException();
        public static bool PingHost(string arg0, int arg1, out int arg2) => throw new NotImplementedException();
        public static string GetMACtoIPDirect(global::System.Net.IPAddress arg0, out object arg1, int arg2, bool arg3) => throw new NotImplementedException();
    }
}
namespace PrineMex.Domain.vCenter
{
    partial class ExceptionExtension
    {
        public static string GetInnermostExceptionMessage(global::System.Exception arg0, string arg1) => arg1 + " " + global::PrineMex.Logging.Extensions.GetInnermostExceptionMessage(arg0);
    }
}
namespace PrineMex.LECServiceAgent.Interfaces.ApiModels.MigrateToNetworkDiscovery
{
    partial class LicensedAssetCounter
    {
        public object Count(global::System.Data.IDbConnection arg0) => throw new NotImplementedException();
    }
}
namespace PrineMex
{
    partial class SimpleUtils
    {
        public static string ConvertArray(global::System.Array arg0, string arg1) => throw new NotImplementedException();
    }
}
namespace PrineMex.Utilities.DateSources
{
    partial class DateTimeServiceHelper
    {
        public static global::System.DateTime GetDatabaseDateTime() => instance.GetDatabaseDateTime();
    }
}
namespace PrineMex.Utilities.IpScanning
{
    partial class PortScanner
    {
        public bool CheckOpenPortTcp(int arg0) => throw new NotImplementedException();
        public void ScanOpenPortTCP(params int[] arg0) => throw new NotImplementedException();
        public dynamic GetPortHeader(string arg0, int arg1, dynamic arg2) => throw new NotImplementedException();
        public bool CheckOpenPortUdp(int arg0, int arg1) => throw new NotImplementedException();
    }
}
namespace PrineMex.Utilities.Sql
{
    partial class SqlUtils
    {
        public static string GenerateSpLevelForSqlServer2016(string arg0) => throw new NotImplementedException();
        public static bool IsValidSqlDate(dynamic arg0) => throw new NotImplementedException();
        public static string RemoveComments(string arg0, bool arg1, bool arg2) => throw new NotImplementedException();
        public static string QuoteName(string arg0) => "[" + arg0.Replace("]", "]]") + "]";
    }
}
namespace PrineMex.Utilities.Strings
{
    partial class DeploymentConfig
    {
        public static void WriteDeploymentLog(global::PrineMex.Utilities.BaseClasses.DeploymentLogging arg0, global::PrineMex.Utilities.Data.IDB arg1, global::PrineMex.Utilities.IDateTimeService arg2) => throw new NotImplementedException();
        public static object ProcessScanDestination(dynamic arg0, string arg1) => throw new NotImplementedException();
        public static void EndDeployment(global::PrineMex.Domain.Deployment.DeploymentPackage arg0, global::PrineMex.Utilities.Data.IDB arg1, global::PrineMex.BL.IScanConfig arg2, global::PrineMex.Utilities.IDateTimeService arg3) => throw new NotImplementedException();
        public static void ServiceReset(global::PrineMex.Domain.Deployment.DeploymentPackage arg0, global::PrineMex.Utilities.BaseClasses.DeploymentLogging arg1, global::PrineMex.BL.IScanConfig arg2) => throw new NotImplementedException();
        public static string FailErrorMsg(int arg0) => throw new NotImplementedException();
        // false while the same package is already being processed for the same asset (then the deployer puts it back)
        public static bool CheckPackageList(global::System.Collections.Generic.List<global::PrineMex.Domain.Deployment.DeploymentPackage> arg0, global::PrineMex.Domain.Deployment.DeploymentPackage arg1) =>
            !arg0.Any(e => Equals(e.PackageID, arg1.PackageID) && e.ThisScanningAsset?.AssetID == arg1.ThisScanningAsset.AssetID);
        public static bool IsDeployerPresent(global::PrineMex.Domain.Deployment.DeploymentPackage arg0, global::PrineMex.Utilities.BaseClasses.DeploymentLogging arg1, global::PrineMex.BL.IScanConfig arg2, global::PrineMex.Utilities.IDateTimeService arg3) => throw new NotImplementedException();
        public static bool ServiceCheck(global::PrineMex.Domain.Deployment.DeploymentPackage arg0, global::PrineMex.Utilities.BaseClasses.DeploymentLogging arg1, global::PrineMex.BL.IScanConfig arg2) => throw new NotImplementedException();
        public static string FileTransfer(global::Service.Deployment.FileTransferModel arg0) => throw new NotImplementedException();
        public static global::PrineMex.Deployment.PackageShare GetShareName(dynamic arg0, dynamic arg1, global::PrineMex.Utilities.Data.IDB arg2) => throw new NotImplementedException();
    }
}
namespace PrineMex.Utilities.Strings
{
    partial class EnumHelper
    {
        public static string GetDescription(System.Enum value) => global::PrineMex.Utilities.EnumExtensions.GetDescription(value);
    }
}
namespace PrineMex.Utilities.Strings
{
    partial class MyStrings
    {
        public static string Replace(string arg0, string arg1, string arg2) => throw new NotImplementedException();
        public static string Mid(string arg0, int arg1, int arg2) => throw new NotImplementedException();
        public static string Right(string arg0, int arg1) => throw new NotImplementedException();
        public static string Trim(object arg0) => throw new NotImplementedException();
        public static string Mid(string arg0, int arg1) => throw new NotImplementedException();
        public static System.Security.SecureString StringToSecureString(this string value) => new System.Net.NetworkCredential(string.Empty, value).SecurePassword;
    }
}
namespace PrineMex.Utilities.Strings
{
    partial class StringExtensions
    {
        public static bool CaseInsensitiveEquals(this string value, string other) => string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
    }
}
namespace PrineMex.Utilities.Strings
{
    partial class StringHelpers
    {
        public static string RemoveJunk(dynamic arg0) => throw new NotImplementedException();
        public static string ConvertDnsToAdsi(string arg0) => throw new NotImplementedException();
        public static string RemoveInvisibleChars(this string arg0) => throw new NotImplementedException();
        public static string FixAdsiPath(string arg0) => throw new NotImplementedException();
        public static string GetDnsDomainFromAdsiPath(string arg0) => throw new NotImplementedException();
    }
}
namespace PrineMex.Utilities
{
    partial class Utils
    {
        public static IEnumerable<List<T>> Chunk<T>(List<T> items, int size) => items.Chunk(size).Select(c => c.ToList());
    }
}
