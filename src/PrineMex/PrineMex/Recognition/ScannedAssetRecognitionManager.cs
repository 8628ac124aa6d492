// The constructor the first commit's ScannedAssetRecognitionManager (128 Recognition/) lacks: its services, as DiContainer
// registers them, and the sets of asset types and OS names its rules read (from its comments and names).
using System;
using System.Collections.Generic;
using Miletra.EF.Toolkit;
using PrineMex.Domain.Enums;
using PrineMex.IBL.AssetChangeLog;
using PrineMex.IBL.Recognition;
using PrineMex.IDL;
using PrineMex.IDL.ChromeOs;
using PrineMex.IDL.Linux;
using PrineMex.IDL.Mac;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.Recognition
{
	public partial class ScannedAssetRecognitionManager
	{
		public ScannedAssetRecognitionManager(IRecognitionManager recognitionManager, IDateTimeService dateTimeService, IDbContextFactory dbContextFactory,
			IAssetRepository assetRepository, IAssetCustomRepository assetCustomRepository, ILinuxSystemRepository linuxSystemRepository,
			IMacOsInfoRepository macOsInfoRepository, IChromeOsRepository chromeOsRepository, IAssetChangeTracker assetChangeTracker,
			ICatalogOsRepository catalogOsRepository)
		{
			this.recognitionManager = recognitionManager;
			this.dateTimeService = dateTimeService;
			this.dbContextFactory = dbContextFactory;
			this.assetRepository = assetRepository;
			this.assetCustomRepository = assetCustomRepository;
			this.linuxSystemRepository = linuxSystemRepository;
			this.macOsInfoRepository = macOsInfoRepository;
			this.chromeOsRepository = chromeOsRepository;
			this.assetChangeTracker = assetChangeTracker;
			this.catalogOsRepository = catalogOsRepository;

			// (AssetTypes)(-1) is the type ChangeMiletraAssetTypeByRecognition gives on Windows evidence (tsysAssetTypes -1 'Windows')
			windowsTypes = new HashSet<AssetTypes> { AssetTypes.Windows, AssetTypes.WindowsServer, (AssetTypes)(-1) };
			// devices whose model and manufacturer recognition knows better than a scan (IsDeviceLike)
			assetsWithModelOrManufacturer = new HashSet<AssetTypes>
			{
				AssetTypes.Printer, AssetTypes.printer, AssetTypes.Switch, AssetTypes.Router, AssetTypes.Firewall, AssetTypes.Gateway, AssetTypes.WirelessAccessPoint,
				AssetTypes.Nas, AssetTypes.UPS, AssetTypes.ipcamera, AssetTypes.VoIP, AssetTypes.Pbx, AssetTypes.Telephone, AssetTypes.Phone, AssetTypes.MobilePhone,
				AssetTypes.MobileDevice, AssetTypes.Monitor, AssetTypes.MediaDevice, AssetTypes.MediaServer, AssetTypes.MediaRenderer, AssetTypes.AvDevice,
				AssetTypes.Chromecast, AssetTypes.ChromecastAsset, AssetTypes.SmartSpeakerAsset, AssetTypes.Playstation, AssetTypes.Hvac, AssetTypes.Accessory,
				AssetTypes.RemoteManagementUnit, AssetTypes.OutOfBand, AssetTypes.MedicalDevice, AssetTypes.GenericOtDevice, AssetTypes.OtherNetworkEquipment
			};
			// the types a scan gives a device it could not place, which recognition may turn into the physical device it is
			physicalDeviceTypes = new HashSet<AssetTypes>
			{
				AssetTypes.Unknown, AssetTypes.UnknownAsset, AssetTypes.UNDEFINED, AssetTypes.NoDeviceType, AssetTypes.Node, AssetTypes.IPDevice, AssetTypes.NetworkDevice,
				AssetTypes.UnknownNetwork, AssetTypes.Network, AssetTypes.NetworkEndpoint, AssetTypes.AgentlessDevice, AssetTypes.Webserver, AssetTypes.WebServer,
				AssetTypes.SMTP, AssetTypes.FTP, AssetTypes.Wifi
			};
			// types recognition never gives an asset: no type, operating systems (the OS step handles those), virtual and cloud items
			assetsWithImmutableType = new HashSet<AssetTypes>
			{
				AssetTypes.Unknown, AssetTypes.UnknownAsset, AssetTypes.UNDEFINED, AssetTypes.NoDeviceType, AssetTypes.Windows, AssetTypes.WindowsServer, (AssetTypes)(-1),
				AssetTypes.Linux, AssetTypes.LINUX, AssetTypes.Unix, AssetTypes.HpUx, AssetTypes.MacOS, AssetTypes.MacOSX, AssetTypes.Mac, AssetTypes.MAC, AssetTypes.AppleMac,
				AssetTypes.CHROME_OS, AssetTypes.VMwareServer, AssetTypes.VmWareServer, AssetTypes.VmwareESX, AssetTypes.VMwareEsxi, AssetTypes.VmwareHost, AssetTypes.VMwareVCenter,
				AssetTypes.VCenter, AssetTypes.Vcsa, AssetTypes.XenServer, AssetTypes.XenHypervisor, AssetTypes.Hyperv, AssetTypes.HyperV, AssetTypes.HYPERVGUEST,
				AssetTypes.AZUREHYPERVGUEST, AssetTypes.AzureVirtualMachine, AssetTypes.AmazonWebServicesAwsInstance, AssetTypes.AmazonWebServicesAwsContainer,
				AssetTypes.AzureActiveDirectorygroup, AssetTypes.AzureActiveDirectoryUser, AssetTypes.EmptyVirtualMachineShell, AssetTypes.EmptyComputerShell,
				AssetTypes.VIRTUAL_MACHINE, AssetTypes.VM
			};
			// the OS names recognition gives, by family
			knownRecognizedOsses = new Dictionary<string, OsFamily>(StringComparer.OrdinalIgnoreCase)
			{
				["Windows"] = OsFamily.Windows, ["Linux"] = OsFamily.Linux, ["macOS"] = OsFamily.Mac, ["Mac OS X"] = OsFamily.Mac, ["OS X"] = OsFamily.Mac,
				["Chrome OS"] = OsFamily.ChromeOS, ["ChromeOS"] = OsFamily.ChromeOS, ["iOS"] = OsFamily.IOS, ["iPadOS"] = OsFamily.IOS, ["Android"] = OsFamily.Android
			};
			// a serial number set last by recognition or one of the network probes may be replaced by recognition's
			assetChangeSources = new[] { AssetChangeSource.Recognition, AssetChangeSource.SNMP, AssetChangeSource.UPNP, AssetChangeSource.DNS_SD };
		}
	}
}
