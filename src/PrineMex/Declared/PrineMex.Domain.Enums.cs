// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.Enums;

public enum AssetChangeSource { CheckAsset, SNMP, DNS_SD, UPNP, SoftwareDetectionScan, Manual, Scan, Recognition }

public enum AssetCustomStateEnum { Active = 1, NotActive = 2 } // tblState.State

public enum AssetField { SerialNumber, Version, ASSET_TYPE, MODEL, MANUFACTURER, SERIAL_NUMBER, OS_BUILD, OS_NAME, OS_VERSION }

// stored in tsysASServers.IsAssetRadarEnabled: 0 off, 2 on (ServerConfigSync)
public enum AssetRadarMode { Off, Auto, On }

public static partial class GeneratedExtensions
{
    // the text with its XML/character entities (&lt; &gt; &amp; &quot; &apos; &#NN;) turned back into characters
    public static string XMLDecode(this string value) => System.Net.WebUtility.HtmlDecode(value);
}

// a section's mode (TsysWaittime.Mode): the start seeds 0 (Enabled) or 1 (Disabled), the only two the console sets; the sections' own
// names for a scanning mode (warranty Automatic, Hyper-V Normal, Hyper-V log MODE_WAITDAYS, Exchange All) are Enabled, printer drivers' None is Disabled
public enum ScanItemMode { Enabled, Disabled, Default, Interval, Automatic = Enabled, Immediate = 5, MODE_WAITDAYS = Enabled, MODE_CHANGEBASED = 7, None = Disabled, Some = 9, All = Enabled, Forced = 11, Normal = Enabled, OnlyWmiScanning = 13, OnlyLsAgentScanning = 14 }

/// <summary>Which scans found an asset: a bit mask stored in tblAssets.ScannedBy and tblAssetMacAddress.FoundByLastScanTypeBitmask.
/// AgentScan is bit 1: the computer scan's <c>ScannedBy | {(int)ScannedBy.AgentScan}</c> (ComputerScanner.6.cs) reads <c>ScannedBy | {1}</c> in
/// its other build (ComputerScanning.2.cs); IpScan takes the bit that frees.</summary>
[System.Flags]
public enum ScannedBy
{
    None = 0,
    Unknown = None,
    IpScan = 1 << 5,
    Domain = 1 << 1,
    Windows = 1 << 2,
    Adsi = 1 << 3,
    AD_Probe = 1 << 4,
    AgentScan = 1 << 0,
    AssetRadar = 1 << 6,
    ChromeOs = 1 << 7,
    Citrix = 1 << 8,
    DeviceDiscovery = 1 << 9,
    HyperV = 1 << 10,
    Intune = 1 << 11,
    Airwatch = 1 << 12,
    Laktop = 1 << 13,
    PrineMex = 1 << 14,
    Sccm = 1 << 15,
    SoftwareDetectionScan = 1 << 16,
    TSYSAPI_AAD = 1 << 17,
    SCAN = 1 << 18,
}

public static partial class WaitTimeType
{
    // the Hyper-V scan's time (tsysLastscan.CFGcode 85, as HypervScanning.SaveLastScans writes it)
    public static dynamic HypScantime { get; set; } = 85;
}

public enum SystemUpdate { MigrateToNetworkDiscovery, TsysWarrantyApiKey, LecServers, LecNarrow, LicenseChange, CloudConfiguration }
