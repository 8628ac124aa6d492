// Methods 128 calls on the declared classes, typed from their arguments and use; bodies not yet written throw NotImplementedException.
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
        // the NT version (major, minor) the computer of this NetBIOS name reports (NetWkstaGetInfo level 100); empty when it does not answer
        public static void NetbiosInfoToNt(string arg0, out string arg1, out string arg2)
        {
            var info = global::PrineMex.Win32.Winapi.GetWorkstationInfo(arg0);
            arg1 = info?.VersionMaj.ToString() ?? string.Empty;
            arg2 = info?.VersionMin.ToString() ?? string.Empty;
        }
        public static string GetManufacturerByMac(string arg0, global::PrineMex.BL.IScanConfig arg1) => throw new NotImplementedException();
        // the server's identification line ("SSH-2.0-OpenSSH_9.2p1 Debian-2"), which it sends first on connect
        public static void ScanSshServer(global::PrineMex.Domain.Scanning.IScanningAsset arg0, int arg1) =>
            arg0.SSHServer = arg0.PortScanner.GetPortHeader(arg0.IpAddress, arg1, null)?.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.StartsWith("SSH-")) ?? arg0.SSHServer;
        public static string GetManufacturerNoAkzMan(string arg0, global::PrineMex.BL.IScanConfig arg1) => throw new NotImplementedException();
        // one ICMP echo to the address, waiting the range's ping timeout (seconds); the reply's TTL when it answers, else 0
        // (an ICMP error back, e.g. unreachable, is no answer either)
        public static bool PingHost(string arg0, int arg1, out int arg2)
        {
            using var ping = new global::System.Net.NetworkInformation.Ping();
            global::System.Net.NetworkInformation.PingReply reply;
            try { reply = ping.Send(arg0, arg1 * 1000); }
            catch (global::System.Net.NetworkInformation.PingException) { arg2 = 0; return false; }
            arg2 = reply.Status == global::System.Net.NetworkInformation.IPStatus.Success ? reply.Options?.Ttl ?? 0 : 0;
            return reply.Status == global::System.Net.NetworkInformation.IPStatus.Success;
        }
        // the MAC that answers an ARP request for the address ("" when none does): Linux asks when a datagram goes to an address
        // on a local link and lists the answer in /proc/net/arp (flags 0x2, complete); arg2 tries, a second apart (the caller
        // discards arg1)
        public static string GetMACtoIPDirect(global::System.Net.IPAddress arg0, out object arg1, int arg2, bool arg3)
        {
            arg1 = null;
            for (int i = 0; i < global::System.Math.Max(1, arg2); i++)
            {
                using (var udp = new global::System.Net.Sockets.UdpClient()) udp.Send(new byte[1], 1, new global::System.Net.IPEndPoint(arg0, 9));
                global::System.Threading.Thread.Sleep(1000);
                var entry = global::System.IO.File.ReadLines("/proc/net/arp").Skip(1).Select(l => l.Split(' ', global::System.StringSplitOptions.RemoveEmptyEntries))
                    .FirstOrDefault(f => f[0] == arg0.ToString() && f[2] == "0x2");
                if (entry != null) return entry[3].ToUpperInvariant();
            }
            return string.Empty;
        }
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
        // a WMI array property's items joined by arg1
        public static string ConvertArray(global::System.Array arg0, string arg1) => string.Join(arg1, arg0.Cast<object>());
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
        public bool CheckOpenPortTcp(int arg0) => checkedTcp.GetOrAdd(arg0, ConnectTcp);
        public void ScanOpenPortTCP(params int[] arg0) => System.Threading.Tasks.Parallel.ForEach(arg0, port => CheckOpenPortTcp(port));
        public string GetPortHeader(string arg0, int arg1, string arg2) => ReadHeader(arg0, arg1, arg2);
    }
}
namespace PrineMex.Utilities.Sql
{
    partial class SqlUtils
    {
        // within SQL Server's datetime range (1753-01-01 .. 9999-12-31)
        public static bool IsValidSqlDate(dynamic arg0) => arg0 is System.DateTime date && date >= System.Data.SqlTypes.SqlDateTime.MinValue.Value && date <= System.Data.SqlTypes.SqlDateTime.MaxValue.Value;
        public static string QuoteName(string arg0) => "[" + arg0.Replace("]", "]]") + "]";
    }
}
namespace PrineMex.Utilities.Strings
{
    partial class DeploymentConfig
    {
        // false while the same package is already being processed for the same asset (then the deployer puts it back)
        public static bool CheckPackageList(global::System.Collections.Generic.List<global::PrineMex.Domain.Deployment.DeploymentPackage> arg0, global::PrineMex.Domain.Deployment.DeploymentPackage arg1) =>
            !arg0.Any(e => Equals(e.PackageID, arg1.PackageID) && e.ThisScanningAsset?.AssetID == arg1.ThisScanningAsset.AssetID);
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
        public static string Replace(string arg0, string arg1, string arg2) => arg0 == null ? string.Empty : arg0.Replace(arg1, arg2);
        // 0-based start; past the end gives "", the length is cut to what is left (as 134's MyStrings.Mid)
        public static string Mid(string arg0, int arg1, int arg2) => arg0 == null || arg1 >= arg0.Length ? string.Empty : arg0.Substring(arg1, System.Math.Min(arg2, arg0.Length - arg1));
        public static string Right(string arg0, int arg1) => arg0 == null ? string.Empty : arg0.Length <= arg1 ? arg0 : arg0.Substring(arg0.Length - arg1);
        public static string Trim(object arg0) => arg0?.ToString().Trim() ?? string.Empty;
        public static string Mid(string arg0, int arg1) => arg0 == null || arg1 >= arg0.Length ? string.Empty : arg0.Substring(arg1);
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
        public static string ConvertDnsToAdsi(string arg0) => global::PrineMex.ActiveDirectory.ConvertDnsToAdsi(arg0);
        // without control and format (zero-width, direction mark ...) characters
        public static string RemoveInvisibleChars(this string arg0) => string.Concat(arg0.Where(c => !char.IsControl(c) && char.GetUnicodeCategory(c) != System.Globalization.UnicodeCategory.Format));
        // the dc= parts in the one spelling GetDnsDomainFromAdsiPath splits on: "OU=x, DC=corp, DC=local" -> "OU=x,dc=corp,dc=local"
        public static string FixAdsiPath(string arg0) => System.Text.RegularExpressions.Regex.Replace(arg0, @"\s*\bdc\s*=\s*", "dc=", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        public static string GetDnsDomainFromAdsiPath(string arg0) => global::PrineMex.ActiveDirectory.GetDnsDomainFromAdsiPath(arg0);
    }
}
namespace PrineMex.Utilities
{
    partial class Utils
    {
        public static IEnumerable<List<T>> Chunk<T>(List<T> items, int size) => items.Chunk(size).Select(c => c.ToList());
    }
}
