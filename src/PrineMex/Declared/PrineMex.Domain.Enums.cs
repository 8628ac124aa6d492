// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.Enums;

public enum AssetChangeSource { CheckAsset, SNMP, DNS_SD, UPNP, SoftwareDetectionScan, Manual, Scan, Recognition }

public static partial class AssetCustomStateEnum
{
    public static int Active { get; set; }
    public static int NotActive { get; set; }
}

public enum AssetField { SerialNumber, Version, ASSET_TYPE, MODEL, MANUFACTURER, SERIAL_NUMBER, OS_BUILD, OS_NAME, OS_VERSION }

public enum AssetRadarMode { Auto, On, Off }

public static partial class GeneratedExtensions
{
    public static dynamic XMLDecode(this string value) => throw new NotImplementedException();
}

public enum ScanItemMode { Enabled, Disabled, Default, Interval, Automatic, Immediate, MODE_WAITDAYS, MODE_CHANGEBASED, None, Some, All, Forced, Normal, OnlyWmiScanning, OnlyLsAgentScanning }

public partial class ScannedBy
{
    public static System.Nullable<int> AD_Probe { get; set; }
    public static System.Nullable<int> Adsi { get; set; }
    public static int AgentScan { get; set; }
    public static int Airwatch { get; set; }
    public static PrineMex.Domain.Enums.ScannedBy AssetRadar { get; set; }
    public static int ChromeOs { get; set; }
    public static object Citrix { get; set; }
    public static object DeviceDiscovery { get; set; }
    public static object Domain { get; set; }
    public bool HasFlag(object laktop) => throw new NotImplementedException();
    public static dynamic HyperV { get; set; }
    public static int Intune { get; set; }
    public static System.Nullable<int> IpScan { get; set; }
    public static dynamic Laktop { get; set; }
    public static PrineMex.Domain.Enums.ScannedBy None { get; set; }
    public static object PrineMex { get; set; }
    public static int Sccm { get; set; }
    public static int SoftwareDetectionScan { get; set; }
    public static object TSYSAPI_AAD { get; set; }
    public static System.Nullable<int> Unknown { get; set; }
    public static object Windows { get; set; }
}

public static partial class WaitTimeType
{
    public static dynamic HypScantime { get; set; }
}

public enum SystemUpdate { MigrateToNetworkDiscovery }
