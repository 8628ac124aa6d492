/*
 * Declares one part of the IpScanner class, which implements IIpScan, and holds the services and
 * shared state its other parts draw on. Every service is a static readonly field resolved from
 * DiContainer during type initialization, so all instances and threads use the same objects for
 * the life of the process. Two lock objects and a fixed list of dotted identifier strings are also
 * static and shared. The one exception is the SNMP interface manager, which is fetched from the
 * container on each call instead of being stored.
 */
using PrineMex;
using PrineMex.Helper;
using PrineMex.Interfaces;
using PrineMex.Mac;
using Miletra.EF.Toolkit;
using PrineMex.BL.MacAddress;
using PrineMex.IBL;
using PrineMex.IBL.Aix;
using PrineMex.IBL.AssetChangeLog;
using PrineMex.IBL.CatalogSoftware;
using PrineMex.IBL.Credentials;
using PrineMex.IBL.DuplicateMerging;
using PrineMex.IBL.Echo;
using PrineMex.IBL.NetworkDiscovery.OT;
using PrineMex.IBL.Recognition;
using PrineMex.IBL.SNMP;
using PrineMex.IBL.Vmware;
using PrineMex.IDL;
using PrineMex.IDL.Lec;

internal sealed partial class IpScanner : IIpScan
{
	/// <summary>
	/// Static field initializers run once, in textual order, before the type is first used. If any
	/// container lookup in this block throws, the type fails to initialize and every later use of
	/// IpScanner throws TypeInitializationException, so one missing registration disables the whole
	/// class.
	/// </summary>
	private static readonly IScanProgressManager scanProgressManager = DiContainer.GetInstance<IScanProgressManager>();
	private static readonly ISsdpDiscovery ssdpDiscovery = DiContainer.GetInstance<ISsdpDiscovery>();
	private static readonly IScanConfigApplier networkScanHelper = DiContainer.GetInstance<IScanConfigApplier>();

	private static readonly IWarrantyScanning warrantyScanning = DiContainer.GetInstance<IWarrantyScanning>();

	private static readonly IVCenterManager vCenterManager = DiContainer.GetInstance<IVCenterManager>();
	private static readonly IEsxiManager esxiManager = DiContainer.GetInstance<IEsxiManager>();
	private static readonly ICitrixScanning citrixScanning = DiContainer.GetInstance<ICitrixScanning>();
	private static readonly ICredentialScanner scanCoordinator = DiContainer.GetInstance<ICredentialScanner>();
	private static readonly IDbContextFactory dbContextFactory = DiContainer.GetInstance<IDbContextFactory>();
	private static readonly IComputerScanning computerScanning = DiContainer.GetInstance<IComputerScanning>();

	private static readonly IRecognitionManager recognitionManager = DiContainer.GetInstance<IRecognitionManager>();
	private static readonly IScannedAssetRecognitionManager scannedAssetRecognitionManager = DiContainer.GetInstance<IScannedAssetRecognitionManager>();
	private static readonly INetBiosScanner networkProbe = DiContainer.GetInstance<INetBiosScanner>();
	private static readonly IDhcpHostnameResolver dhcpHostnameResolver = DiContainer.GetInstance<IDhcpHostnameResolver>();
	private static readonly IAssetChangeTracker assetChangeTracker = DiContainer.GetInstance<IAssetChangeTracker>();
	private static readonly IScannedCredentialsManager scannedCredentialsManager = DiContainer.GetInstance<IScannedCredentialsManager>();
	private static readonly IDuplicateChecker duplicateChecker = DiContainer.GetInstance<IDuplicateChecker>();
	private static readonly IAsServerManager AsServerManager = DiContainer.GetInstance<IAsServerManager>();
	private static readonly IAssetMacAddressManager assetMacAddressManager = DiContainer.GetInstance<IAssetMacAddressManager>();
	/// <summary>
	/// This field is resolved by its concrete class rather than by an interface, so the container
	/// has to be able to supply that exact class type.
	/// </summary>
	private static readonly WindowsPrimaryMacAddressSelector primaryMacSelector = DiContainer.GetInstance<WindowsPrimaryMacAddressSelector>();
	private static readonly ISystemScanQueueRepository systemScanQueueRepository = DiContainer.GetInstance<ISystemScanQueueRepository>();
	private static readonly IAssetRepository assetRepository = DiContainer.GetInstance<IAssetRepository>();
	private static readonly IScanningQueueStatusRepository scanningQueueStatusRepository = DiContainer.GetInstance<IScanningQueueStatusRepository>();
	private static readonly IEchoGroupManager echoGroupManager = DiContainer.GetInstance<IEchoGroupManager>();
	private static readonly IDeduplicationManagerOT DeduplicationManager = DiContainer.GetInstance<IDeduplicationManagerOT>();
	private static readonly ICatalogSoftwareManager catalogSoftwareManager = DiContainer.GetInstance<ICatalogSoftwareManager>();
	private static readonly IMacRepository macRepository = DiContainer.GetInstance<IMacRepository>();
	private static readonly IAixManager aixManager = DiContainer.GetInstance<IAixManager>();

	/// <summary>
	/// Because this object is static, locking on it excludes code across all IpScanner instances in
	/// the process, not just within one instance.
	/// </summary>
	private static readonly object scanLock = new();
    /// <summary>
    /// This lock is kept separate from scanLock so that sections guarded by one do not wait on
    /// holders of the other. Code that takes both must always take them in the same order, or two
    /// threads can deadlock.
    /// </summary>
    private static readonly object esxiLock = new();

    /// <summary>
    /// The readonly modifier fixes only the array reference, not its contents. Any code in the
    /// class can still overwrite elements, and because the array is static, such a change would be
    /// seen by every instance.
    /// </summary>
    private static readonly string[] knownSysOids = new[]
    {
        "1.3.6.1.4.1.8072.3.2.1",
        "1.3.6.1.4.1.8072.3.2.2",
        "1.3.6.1.4.1.8072.3.2.3",
        "1.3.6.1.4.1.8072.3.2.4",
        "1.3.6.1.4.1.8072.3.2.5",
        "1.3.6.1.4.1.8072.3.2.6",
        "1.3.6.1.4.1.8072.3.2.7",
        "1.3.6.1.4.1.8072.3.2.8",
        "1.3.6.1.4.1.8072.3.2.9",
        "1.3.6.1.4.1.8072.3.2.10",
        "1.3.6.1.4.1.8072.3.2.11",
        "1.3.6.1.4.1.8072.3.2.12",
        "1.3.6.1.4.1.8072.3.2.14",
        "1.3.6.1.4.1.8072.3.2.15",
        "1.3.6.1.4.1.8072.3.2.16",
        "1.3.6.1.4.1.11.2.3.2.1",
        "1.3.6.1.4.1.11.2.3.2.2",
        "1.3.6.1.4.1.11.2.3.2.3",
        "1.3.6.1.4.1.11.2.3.2.4",
        "1.3.6.1.4.1.11.2.3.2.5",
        "1.3.6.1.4.1.11.2.3.2.6",
        "1.3.6.1.4.1.2.3.1.2.1",
        "1.3.6.1.4.1.2.3.1.2.1.1.2",
        "1.3.6.1.4.1.2.3.1.2.1.1.3",
    };

    /// <summary>
    /// Asks the container on every call instead of caching the result in a static field. Whether
    /// callers get a fresh or a shared instance therefore depends on how ISnmpInterfaceManager is
    /// registered, and a failed lookup surfaces at the call site rather than during type
    /// initialization.
    /// </summary>
    private static ISnmpInterfaceManager GetSnmpInterfaceManager()
    {
        return DiContainer.GetInstance<ISnmpInterfaceManager>();
    }
}
