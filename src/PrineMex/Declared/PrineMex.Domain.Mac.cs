// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.Mac;

public partial class ApplicationRule
{
    public object Name { get; set; }
    public object State { get; set; }
}

public partial class ComputerScanResult
{
    public dynamic LsAgentVersion { get; set; }
    public System.Collections.Generic.LinkedList<string> MacAddresses { get; set; }
    public PrineMex.BL.Echo.Enums.ScanResultType ScanResultType { get; set; }
}

public partial class DeprecatedLinuxScanResult
{
}

public partial interface IHasLoggingDescription
{
}

public partial interface IMacApplicationRepository
{
    void BulkDeleteAndSave(System.Collections.Generic.IEnumerable<PrineMex.Domain.Mac.MacApplication> macApplicationsToDelete, Miletra.EF.Toolkit.IDbContext context);
    void BulkInsertAndSave(System.Collections.Generic.List<PrineMex.Domain.Mac.MacApplication> macApplicationsToInsert, Miletra.EF.Toolkit.IDbContext context);
    void BulkUpdateAndSave(System.Collections.Generic.List<PrineMex.Domain.Mac.MacApplication> macApplicationsToUpdate, Miletra.EF.Toolkit.IDbContext context);
    dynamic GetByAssetIdWithSoftwareUnis(int assetId, Miletra.EF.Toolkit.IDbContext context);
}

public partial interface IRecognitionData
{
    string Brand { get; set; }
    string MacAddress { get; set; }
    string Model { get; set; }
    string OsBuild { get; set; }
    dynamic OsId { get; set; }
    string OsName { get; set; }
    string OsVersion { get; set; }
    string Serial { get; set; }
    dynamic Type { get; set; }
}

public static partial class LinuxScanMapper
{
    public static global::PrineMex.Domain.Scanning.ScanningAsset MapLinuxScanResultToAsset(PrineMex.Domain.Mac.LinuxScanResult scanner, global::PrineMex.Domain.Scanning.ScanningAsset asset) => throw new NotImplementedException();
    public static global::PrineMex.Domain.Scanning.ScanningAsset MapLinuxScanResultToAsset(PrineMex.Domain.Mac.DeprecatedLinuxScanResult scanner, PrineMex.Domain.Scanning.IScanningAsset asset) => throw new NotImplementedException();
}

public partial class LinuxScanResult
{
}

public partial class LinuxSMBiosInfoConverter : Newtonsoft.Json.JsonConverter
{
    public LinuxSMBiosInfoConverter() { }
    public override bool CanConvert(System.Type objectType) => throw new NotImplementedException();
    public override object ReadJson(Newtonsoft.Json.JsonReader reader, System.Type objectType, object existingValue, Newtonsoft.Json.JsonSerializer serializer) => throw new NotImplementedException();
    public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, Newtonsoft.Json.JsonSerializer serializer) => throw new NotImplementedException();
}

public partial class LinuxSystem
{
}

public partial class LsAgentConfig
{
}

public partial class MacApplication
{
    public int AssetId { get; set; }
    public object CatalogSoftwareId { get; set; }
    public string Description { get; set; }
    public object Has64BitIntelCode { get; set; }
    public object InstallDate { get; set; }
    public object LastChanged { get; set; }
    public string Path { get; set; }
    public string RuntimeEnvironment { get; set; }
    public PrineMex.Domain.Softwares.SoftwareUni SoftwareUni { get; set; }
    public object SoftwareUniId { get; set; }
    public string Version { get; set; }
}

public partial class MacApplicationComparer
{
}

public partial class MacDiscBurning
{
    public object BurnSupport { get; set; }
    public dynamic BurnUnderrunProt { get; set; }
    public object Cache { get; set; }
    public object CDWrite { get; set; }
    public object DVDWrite { get; set; }
    public object Firmware { get; set; }
    public object Interconnect { get; set; }
    public dynamic Media { get; set; }
    public object Name { get; set; }
    public dynamic ReadDVD { get; set; }
    public object WriteStrategies { get; set; }
}

public partial class MacDisplay
{
    public string BuiltIn { get; set; }
    public object CoreImage { get; set; }
    public object Depth { get; set; }
    public object DeviceType { get; set; }
    public object DisplayType { get; set; }
    public string Main { get; set; }
    public object Mirror { get; set; }
    public string Online { get; set; }
    public object QuartzExtreme { get; set; }
    public object Resolution { get; set; }
}

public partial class MacFirewall
{
    public System.Collections.Generic.IEnumerable<PrineMex.Domain.Mac.ApplicationRule> ApplicationRules { get; set; }
    public System.Collections.Generic.IEnumerable<PrineMex.Domain.Mac.ServiceRule> ServiceRules { get; set; }
}

public partial class MacHardDisk
{
    public object Available { get; set; }
    public object Filesystem { get; set; }
    public object MountedOn { get; set; }
    public object Percentage { get; set; }
    public object Size { get; set; }
    public object Used { get; set; }
}

public partial class MacLastUser
{
    public object IpAddress { get; set; }
    public object Login { get; set; }
    public object Name { get; set; }
}

public partial class MacMemory
{
    public object Name { get; set; }
    public string Size { get; set; }
    public object Speed { get; set; }
    public object Status { get; set; }
    public object Type { get; set; }
}

public partial class MacNetwork
{
    public object BSDDeviceName { get; set; }
    public dynamic Ethernet { get; set; }
    public object Hardware { get; set; }
    public dynamic IPv4 { get; set; }
    public dynamic IPv6 { get; set; }
    public object Name { get; set; }
    public bool ServiceOrder { get; set; }
    public object Type { get; set; }
}

public partial class MacNetworkVolume
{
    public dynamic AutoMounted { get; set; }
    public object Fsmtnonname { get; set; }
    public object Fstypename { get; set; }
    public object mntfromname { get; set; }
    public object Name { get; set; }
}

public partial class MacOsInfo
{
}

public static partial class MacScanMapper
{
    public static global::PrineMex.Domain.Scanning.ScanningAsset MapMacScanResultToAsset(PrineMex.Domain.Mac.MacScanResult scanner, object asset) => throw new NotImplementedException();
}

public partial class MacScanResult
{
    public string LsAgentVersion { get; set; }
}

public enum OperatingSystemFamily { Windows, Mac, Linux }

public enum OsType { Mac, None }

public enum RequestAction { Invalid, None }

public enum RequestFile { ScanFile }

public enum RequestParam { Action, Company, Asset, ClientVersion, OperatingSystem }

public partial class RequestVariable
{
    public PrineMex.Domain.Mac.RequestAction Action { get; set; }
    public System.Guid AssetKey { get; set; }
    public string ClientVersion { get; set; }
    public System.Guid CompanyKey { get; set; }
    public object OperatingSystem { get; set; }
    public object ScanFile { get; set; }
}

public partial class ServiceRule
{
    public object Name { get; set; }
    public object State { get; set; }
}

public partial class SMBiosItemConverter : Newtonsoft.Json.JsonConverter
{
    public SMBiosItemConverter() { }
    public override bool CanConvert(System.Type objectType) => throw new NotImplementedException();
    public override object ReadJson(Newtonsoft.Json.JsonReader reader, System.Type objectType, object existingValue, Newtonsoft.Json.JsonSerializer serializer) => throw new NotImplementedException();
    public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, Newtonsoft.Json.JsonSerializer serializer) => throw new NotImplementedException();
}

public partial class SoftwareUniComparer
{
}
