/*
 * Runs one IP address through a fixed chain of probes, classifies the asset from what answers, and
 * stores the result. The steps run in order: a stop check, an ARP lookup for the MAC, a Windows
 * port scan, then SNMP, SSH, Telnet, WMI, DnsSd, UPnP, SSDP and hardware checks, with most of the
 * later probes running only while the local succeeded flag is false. That flag then picks one of
 * two persistence paths: Windows asset update or generic device processing. Both paths share one
 * DB connection and command context, a fingerprint collection and a map of which source changed
 * which asset field. The service-stopping check is repeated between steps so that shutdown
 * interrupts the scan with an exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using PrineMex.IpScanning.Protocols;
using Miletra.Protocols.Smb;
using PrineMex.BL;
using PrineMex.BL.Jobs;
using PrineMex.BL.Recognition;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Recognition;
using PrineMex.Domain.Scanning;
using PrineMex.IBL;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.Strings;
using PrineMex.Utilities.PrineMexLifetime;
using Miletra.PassiveScanning.Domain;
using Newtonsoft.Json;

/// <summary>
/// This class provides the implementations for IP scanning. It is responsible for triggering the IP scan itself.
/// </summary>
internal sealed partial class IpScanner : IIpScan
{
	/// <summary>
	/// Scans the IP address.
	/// </summary>
	/// <param name="asset">The asset to scan.</param>
	/// <param name="scanConfig">The scan config.</param>
	/// <param name="dateTimeService">The date time service.</param>
	public static void ScanIpAddress(ScanningAsset asset, IScanConfig scanConfig, IDateTimeService dateTimeService)
	{
		// A null asset returns before any connection or logging, so callers get no error for it.
		if (asset == null)
		{
			return;
		}

		var fingerPrintCollection = new FingerPrintCollection();
		// The stop check runs before a connection is opened; if asset creation must stop, the
		// pending scan entry for this IP is deleted and nothing is probed.
		PrineMexLifetime.ThrowIfServiceIsStopping();
		using (var conn = DB.Instance.NewDbConnection())
		{
			DB.Instance.OpenConn(conn);
			if (scanConfig.ShouldStopAssetCreation(conn))
			{
				ScanDeleter.DeleteScan(asset.ScanReference, asset.IpAddress);
				return;
			}
		}

		// Addresses reserved for agent-based scanning end the IP scan here, before any port is
		// touched.
		if (SkipIfLsAgentExclusiveIp(asset))
		{
			return;
		}

		PrineMexLifetime.ThrowIfServiceIsStopping();
		Logger.LogSection(LogSection.GENERAL, LogLevel.DEBUG, asset, "Starting IP scan");
		Logger.LogSection(LogSection.LSIP_SCANNING, LogLevel.DEBUG, asset, "Starting IP scan");
		Dictionary<AssetField, AssetChangeSource> assetUpdateSources = new Dictionary<AssetField, AssetChangeSource>();
		// The asset type is reset so that classification starts fresh for every scan, even when
		// the asset object already carries a type.
		asset.ResetAssetType();

		// A SIP port of zero or below falls back to 5060; the port is used later in the broadcast
		// port list.
		if (asset.SipPort <= 0)
		{
			asset.SipPort = 5060;
		}

		// One port scanner per asset keeps the open-port results from every probe;
		// GetCheckedOpenPorts reads them back near the end.
		asset.PortScanner = new PrineMex.Utilities.IpScanning.PortScanner(asset.IpAddress, asset.PingTimeoutSeconds);

		//fast port scan
		asset.PortScanner.ScanOpenPortTCP(135);

		PrineMexLifetime.ThrowIfServiceIsStopping();
		// The ARP lookup only runs when no MAC is known yet, so SameSubnet is only recomputed in
		// that case.
		if (string.IsNullOrWhiteSpace(asset.Mac))
		{
			//get the MAC in the first place.
			string mac = DeviceScanHelpers.GetMacFromArpTable(IPAddress.Parse(asset.IpAddress), out bool isBroadCast);
			// The ARP result is put at the front of the asset's MAC list.
			asset.MacAddresses.AddFirst(mac);
			Logger.LogSection(LogSection.GENERAL, LogLevel.DEBUG, asset, "Set Mac Addr to " + mac);
			// When ARP reports a broadcast and the asset still has no MAC, the listed TCP ports
			// are probed and the ARP table is queried again, using the ports as traffic that can
			// fill the table.
			if (isBroadCast && string.IsNullOrWhiteSpace(asset.Mac))
			{
				asset.PortScanner.ScanOpenPortTCP(
					[
						135,
						139,
						445,
						21,
						asset.SshPort <= 0 ? 22 : asset.SshPort,
						23,
						25,
						80,
						443,
						8080,
						8443,
						8008,
						62078,
						asset.SipPort,
						9100
					]);
				DeviceScanHelpers.GetMacFromArpTable(IPAddress.Parse(asset.IpAddress), out isBroadCast, 3, true);
			}

			// SameSubnet is true exactly when a MAC is known after the lookups; for example, an
			// empty MAC after both lookups marks the asset as not on the scan server's subnet.
			asset.SameSubnet = !string.IsNullOrWhiteSpace(asset.Mac);
			Logger.LogSection(LogSection.IP_NETWORK, LogLevel.DEBUG, asset, "ARP result: " + asset.Mac);
		}

		Logger.LogSection(LogSection.GENERAL, LogLevel.DEBUG, asset, $"Asset on same subnet as scan server: {asset.SameSubnet}");

		PrineMexLifetime.ThrowIfServiceIsStopping();
		// The manufacturer lookup and the first NetBIOS fingerprint need a MAC; without one both
		// are skipped here, and the manufacturer is retried after the other probes.
		if (!string.IsNullOrWhiteSpace(asset.Mac))
		{
			PrineMexLifetime.ThrowIfServiceIsStopping();
			asset.Manufacturer = DeviceScanHelpers.GetManufacturerFromMAC(asset.Mac, scanConfig);
			Logger.LogSection(LogSection.IP_NETWORK, LogLevel.DEBUG, asset, "MAC manufacturer: " + asset.Manufacturer);
			NetbiosData netbiosInfo = new NetbiosData { HostName = asset.Hostname, NameInDomain = asset.NetbiosName };
			fingerPrintCollection.AddOrUpdate(CaptureProtocol.NetbiosData, JsonConvert.SerializeObject(netbiosInfo));
		}

		PrineMexLifetime.ThrowIfServiceIsStopping();
		// Credentials are chosen by IP and MAC, so they must be loaded after the MAC is known and
		// before any authenticated probe.
		asset.Credentials.AddAll(scanConfig.CredentialManager.GetAllCredentialsForIp(asset.IpAddress, LogSection.IP_NETWORK, asset.Mac));

		NetBiosAndSmbScanData dnsNetBiosAndSmbScanData;
		// succeeded reports whether the Windows port scan recognised the host; the NetBIOS and SMB
		// data it returns is sent on at the end of the scan.
		bool succeeded = ScanWindowsPorts(asset, out dnsNetBiosAndSmbScanData);
		PrineMexLifetime.ThrowIfServiceIsStopping();
		using (IDbConnection connection = DB.Instance.NewDbConnection())
		{
			using (var dbContext = CommandFactory.Create(connection))
			{
				DB.Instance.OpenConn(connection);

				// The NetBIOS fingerprint is recorded again so that it reflects any name the
				// Windows port scan found.
				if (!string.IsNullOrWhiteSpace(asset.NetbiosName))
				{
					NetbiosData netbiosData = new NetbiosData { HostName = asset.Hostname, NameInDomain = asset.NetbiosName };
					fingerPrintCollection.AddOrUpdate(CaptureProtocol.NetbiosData, JsonConvert.SerializeObject(netbiosData));
				}

				PrineMexLifetime.ThrowIfServiceIsStopping();
				bool forceRefresh = false;
				// SNMP runs first for hosts that are not yet recognised, so its asset type is set
				// before later probes add their data; forceRefresh passes this to the later SNMP
				// rescan.
				if (!succeeded)
				{
					//if a snmp scan was done, then the asset type
					//have been filled already and for example SMB 
					//scanning might already discover much confusing data
					TrackSerialNumberChange(asset, assetUpdateSources, AssetChangeSource.SNMP, () => DoSnmpScanAndSetAssetType(asset, connection, dbContext));
					forceRefresh = true;
					if (asset.SnmpInfo != null)
					{
						fingerPrintCollection.AddOrUpdate(CaptureProtocol.SnmpData, JsonConvert.SerializeObject(asset.SnmpInfo));
					}
				}

				PrineMexLifetime.ThrowIfServiceIsStopping();
				// ScanAsset may change succeeded, and every later gate reads that new value.
				succeeded = ScanAsset(asset, succeeded, connection, scanConfig, dbContext);

				bool windowsScannedAlready = false;
				// Servers found this early get the VMware scan now; windowsScannedAlready prevents
				// a second run further down.
				if (asset.AssetType == AssetTypes.Server || asset.AssetType == AssetTypes.VmWareServer)
				{
					windowsScannedAlready = true;
					ScanVMware(asset, scanConfig, asset, fingerPrintCollection, dbContext);
				}

				PrineMexLifetime.ThrowIfServiceIsStopping();
				// A non-empty object ID marks the asset as SNMP-capable, even when its OID is on
				// the ignore list and RetrieveV2 is skipped.
				if (asset.ObjectID != string.Empty)
				{
					if (!IsIgnoredSysOid(asset.ObjectID))
					{
						DeviceScanHelpers.RetrieveV2(asset.ObjectID, asset);
					}

					asset.SNMP = true;
				}

				PrineMexLifetime.ThrowIfServiceIsStopping();
				ScanSsh(asset, succeeded, connection);
				if (!string.IsNullOrWhiteSpace(asset.SSHServer))
				{
					fingerPrintCollection.AddOrUpdate(CaptureProtocol.RawSshBanner, asset.SSHServer);
				}

				PrineMexLifetime.ThrowIfServiceIsStopping();
				//if at this conn, telnet will answer us with a banner to read
				if (asset.PortScanner.CheckOpenPortTcp(23))
				{
                    // The banner is only stored when it is non-blank, cut to its first 2000
                    // characters.
                    if(Telnet.GetTelnetBanner(asset.IpAddress, 23, LogSection.GENERAL) is string telnetBanner && !string.IsNullOrWhiteSpace(telnetBanner))
					    fingerPrintCollection.AddOrUpdate(CaptureProtocol.RawTelnetBanner, MyStrings.Left(telnetBanner, 2000));
				}

				Logger.LogSection(LogSection.GENERAL, LogLevel.DEBUG, asset, "Starting manufacturer scan");
				PrineMexLifetime.ThrowIfServiceIsStopping();
				// The second manufacturer lookup covers a MAC that was set after the first lookup,
				// or a lookup that returned nothing.
				if (!string.IsNullOrWhiteSpace(asset.Mac) && string.IsNullOrWhiteSpace(asset.Manufacturer))
				{
					asset.Manufacturer = DeviceScanHelpers.GetManufacturerFromMAC(asset.Mac, scanConfig);
				}

				PrineMexLifetime.ThrowIfServiceIsStopping();
				// Because && binds tighter than ||, WMI is tried either when the host was
				// recognised but has no domain, or when it was not recognised and its type is
				// still unknown.
				if (succeeded && string.IsNullOrWhiteSpace(asset.Domain) || !succeeded && asset.AssetType == AssetTypes.Unknown)
				{
					//try wmi if possible
					if (DeviceScanHelpers.IsAssetAWindowsMachineViaWmi(asset, connection, scanConfig, DB.Instance))
					{
						succeeded = true;
					}
				}

				PrineMexLifetime.ThrowIfServiceIsStopping();
				if (!succeeded)
				{
					Logger.LogSection(LogSection.GENERAL, LogLevel.DEBUG, asset, "Starting DnsSd scan");
					// Each discovery step runs through TrackSerialNumberChange with its own change
					// source, so a serial number that changes is credited to that protocol in
					// assetUpdateSources.
					TrackSerialNumberChange(asset, assetUpdateSources, AssetChangeSource.DNS_SD, () => PerformDnsSdScans(asset));
					Logger.LogSection(LogSection.GENERAL, LogLevel.DEBUG, asset, "Asset type is now " + asset.AssetType);
					if (!asset.DnsSdServices.IsNullOrEmpty())
					{
						fingerPrintCollection.AddOrUpdate(CaptureProtocol.DnsSdServices, JsonConvert.SerializeObject(asset.DnsSdServices));
					}
				}

				PrineMexLifetime.ThrowIfServiceIsStopping();
				bool ssdpFound = false;
				if (!succeeded)
				{
					Logger.LogSection(LogSection.GENERAL, LogLevel.DEBUG, asset, "Starting UPNP scan");
					TrackSerialNumberChange(asset, assetUpdateSources, AssetChangeSource.UPNP, () => ssdpFound = PerformUpnpScans(asset));
					Logger.LogSection(LogSection.GENERAL, LogLevel.DEBUG, asset, "Asset type is now " + asset.AssetType);
					if (ssdpFound && asset.UpnpInfo != null)
					{
						fingerPrintCollection.AddOrUpdate(CaptureProtocol.UPNPData, JsonConvert.SerializeObject(asset.UpnpInfo));
					}
				}

				PrineMexLifetime.ThrowIfServiceIsStopping();
				// SSDP is a fallback: it runs only when UPnP found nothing, and it records under
				// the same UPNP change source.
				if (!succeeded && !ssdpFound)
				{
					Logger.LogSection(LogSection.GENERAL, LogLevel.DEBUG, asset, "Starting SSDP scan");
					TrackSerialNumberChange(asset, assetUpdateSources, AssetChangeSource.UPNP, () => PerformSimpleServiceDiscoveryProtocolScans(asset));
					Logger.LogSection(LogSection.GENERAL, LogLevel.DEBUG, asset, "Asset type is now " + asset.AssetType);
					if (asset.UpnpInfo != null)
					{
						fingerPrintCollection.AddOrUpdate(CaptureProtocol.UPNPData, JsonConvert.SerializeObject(asset.UpnpInfo));
					}
				}


				PrineMexLifetime.ThrowIfServiceIsStopping();
				if (!succeeded)
				{
					// The special hardware check is skipped for assets that SNMP has already
					// classified.
					if (!asset.SNMP || asset.AssetType == AssetTypes.Unknown)
					{
						Logger.LogSection(LogSection.GENERAL, LogLevel.DEBUG, asset, "Starting hardware scan");
						PrineMex.IpScanning.Hardware.Hardware.CheckSpecialHardware(asset, scanConfig, dateTimeService);
						Logger.LogSection(LogSection.GENERAL, LogLevel.DEBUG, asset, "Asset type is now " + asset.AssetType);
					}

					Logger.LogSection(LogSection.GENERAL, LogLevel.DEBUG, asset, "Starting final checks");
					if (asset.AssetType == AssetTypes.Chromecast)
					{
						ChromecastProbe.TryReadChromecast(asset);
					}

					if (asset.AssetType == AssetTypes.Unknown)
					{
						DetermineAssetType(asset, scanConfig, dateTimeService);
					}

					// For non-Cisco devices with no model, the HTTP server string is used as the
					// model.
					if (string.IsNullOrWhiteSpace(asset.Model) && !asset.IsCisco && !string.IsNullOrWhiteSpace(asset.HttpServer))
					{
						asset.Model = asset.HttpServer;
					}
				}

				// This catches assets whose type became Server or VmWareServer only after the
				// probes above.
				if (!windowsScannedAlready
					&& (asset.AssetType == AssetTypes.Server || asset.AssetType == AssetTypes.VmWareServer))
				{
					ScanVMware(asset, scanConfig, asset, fingerPrintCollection, dbContext);
				}

				PrineMexLifetime.ThrowIfServiceIsStopping();
				// A name such as "printer.local." has its trailing ".local." removed, giving
				// "printer".
				if (!string.IsNullOrEmpty(asset.AssetName) && asset.AssetName.EndsWith(".local."))
				{
					asset.AssetName = MyStrings.Mid(asset.AssetName, 0, asset.AssetName.Length - 7);
				}

				// From here succeeded picks the persistence path: true takes the Windows branch,
				// false takes the generic device branch.
				succeeded = ShouldRunFinalWindowsCheck(asset, succeeded);

				PrineMexLifetime.ThrowIfServiceIsStopping();
				if (!succeeded)
				{
					if (asset.IsCisco && string.IsNullOrWhiteSpace(asset.ObjectID))
					{
						asset.AssetErrors.Add(new AssetError
						{
							Errortype = AssetErrorType.NoObjectIDSnmp,
							ErrorText = Constants.SnmpCiscoErrorMessage,
						});
					}

					asset.AssetUnique = asset.IpAddress + "\\" + scanConfig.SiteId;
					AssetUniqueSetter.SetAssetUnique(asset);
					Logger.LogSection(LogSection.GENERAL, LogLevel.DEBUG, asset, "Starting update");
					asset.DNSName = DnsNameResolver.ResolveDnsName(asset);
					try
					{
						RecognitionSender.ReplaceFieldsFromRecognition(asset, assetUpdateSources);
					}
					catch (Exception e)
					{
						Logger.LogSection(LogSection.SNMP_RECOGNITION, LogLevel.ERROR, e.GetInnermostException());
					}

					// This check runs after recognition, once the key and MACs are final; a true
					// result ends the scan with nothing saved.
					if (CheckFinalGateLsAgentExclusivity(asset, asset.AssetUnique, asset.IpAddress, asset.MacAddresses, echoGroupManager, dbContext))
					{
						return;
					}

					asset.AssetName = GetDisplayName(asset);
					// A device is stored only when some evidence exists: a known type, MAC, DNS
					// name, manufacturer or model, a saved ping result, or an IP-only scan method.
					if (asset.AssetType != AssetTypes.Unknown 
					    || !string.IsNullOrWhiteSpace(asset.Mac)
					    || !string.IsNullOrWhiteSpace(asset.DNSName)
					    || !string.IsNullOrWhiteSpace(asset.Manufacturer)
					    || !string.IsNullOrWhiteSpace(asset.Model) 
					    || (asset.SavePingedIP && !asset.DontPing)
					    || asset.ScanMethod == ScanMethod.IPScanOnly)
					{
						SetProvisionalAssetType(asset);
						ProcessAsset(asset, connection, dateTimeService, false, false, assetUpdateSources, fingerPrintCollection);

						try
						{
							RecognitionSender.SendToRecognition(asset);
						}
						catch (Exception e)
						{
							Logger.LogSection(LogSection.SNMP_RECOGNITION, LogLevel.ERROR, e.GetInnermostException());
						}

						// The SNMP rescan runs only when no PingOk error was recorded for the
						// asset; its data is written through the same context.
						if (asset.AssetErrors.All(ae => ae.Errortype != AssetErrorType.PingOk))
						{
							TrackSerialNumberChange(asset, assetUpdateSources, AssetChangeSource.SNMP, () => DoSnmpScanAndSetAssetType(asset, connection, dbContext, forceRefresh));
							if (asset.SnmpInfo != null)
							{
								DeviceDataUpdater.UpdateDeviceData(asset, CaptureProtocol.SnmpData,
									JsonConvert.SerializeObject(asset.SnmpInfo),
									dbContext);
							}
						}
					} 
					else if (!asset.DontPing)
					{
						Logger.LogSection(LogSection.IP_SCANNER, LogLevel.DEBUG, asset, "Skipping: ping ok, no open ports");
						DbLogging.LogToDB(ScanningErrorType.PingOk, asset.IpAddress + " Ping OK, no open ports", scanConfig.ThisServer);
					}
					else
					{
						Logger.LogSection(LogSection.IP_SCANNER, LogLevel.DEBUG, asset, "Skipping unknown device");
					}
				}
				else
				{
					// An IP-based key is replaced by domain, name and site once a name is known,
					// for example "CORP\PC01\1".
					if (asset.AssetUnique.StartsWith("IP") && !string.IsNullOrWhiteSpace(asset.AssetName))
					{
						asset.AssetUnique = asset.Domain + "\\" + asset.AssetName + "\\" + ServiceStart.ScanConfig.SiteId;
					}

					if (CheckFinalGateLsAgentExclusivity(asset, asset.AssetUnique, asset.IpAddress, asset.MacAddresses, echoGroupManager, dbContext))
					{
						return;
					}

					Logger.LogSection(LogSection.GENERAL, LogLevel.DEBUG, asset, "Handing off to Windows scanning");
					UpdateWindowsAsset(asset, scanConfig, connection, dateTimeService, assetUpdateSources, fingerPrintCollection);
					RunRecognition(asset, assetUpdateSources);
				}

				PrineMexLifetime.ThrowIfServiceIsStopping();
				// This runs on both branches, so packages are sent and the asset ID is fetched
				// whichever path stored the asset.
				ScanPostProcessor.SendPackagesAndRetrieveAssetId(asset, dnsNetBiosAndSmbScanData, dbContext);

				PrineMexLifetime.ThrowIfServiceIsStopping();
				if (asset.AssetType == AssetTypes.XenServer)
				{
					ScanXenManagementApi(asset, scanConfig);
				}
				else if (asset.AssetType == AssetTypes.Unknown)
				{
					// Unknown devices only get the pool's last-tried mark for their IP.
					IpPoolTracker.SetPoolLastTried(asset.IpAddress, dbContext);
				}

				PrineMexLifetime.ThrowIfServiceIsStopping();
				// All open ports seen by every probe are saved as one serialised fingerprint.
				DeviceDataUpdater.UpdateDeviceData(asset, CaptureProtocol.OpenPortData,
					JsonConvert.SerializeObject(asset.PortScanner.GetCheckedOpenPorts()),
					dbContext);

				PrineMexLifetime.ThrowIfServiceIsStopping();
				CredentialSaver.SaveScannedCredentials(asset, connection, LogSection.GENERAL);

				PrineMexLifetime.ThrowIfServiceIsStopping();
				// Cached credential fingerprints are only updated for assets reached over SSH.
				if (asset.SSH)
				{
					UpdateFingerprintData(asset, connection, CaptureProtocol.DomainCachedCredential);
					UpdateFingerprintData(asset, connection, CaptureProtocol.LocalCachedCredential);
				}

				var lanmanOverRpcAssetTypes = new List<AssetTypes>(capacity: 3)
				{
					AssetTypes.Windows,
					AssetTypes.Printer,
					AssetTypes.NetworkDevice
				};
				// Software is marked for rescan only for stored assets of the listed types that
				// were scanned by IP only, and only when the catalog job will normalise marked
				// software.
				if (!string.IsNullOrWhiteSpace(asset.AssetID) &&
				    UpdateCatalogSoftwareDataJob.CatalogSoftwareJobWillNormalizeSoftwareMarkedForRescan
				    && asset.ScanMethod == ScanMethod.IPScanOnly && lanmanOverRpcAssetTypes.Contains(asset.AssetType))
				{
					SoftwareRescanMarker.MarkAssetSoftwareForRescan(asset.AssetID, asset.AssetType);
				}

				// The early returns above skip this explicit close, the closing log lines and the
				// release of memory-heavy data.
				DB.Instance.CloseConn(connection);
			}
		}

		Logger.LogSection(LogSection.GENERAL, LogLevel.DEBUG, asset, "Ending IP scan");
		Logger.LogSection(LogSection.LSIP_SCANNING, LogLevel.DEBUG, asset, "Ending IP scan");

		//try a little garbage collecting to prevent memory issues
		asset.MyPrinterInfo = null;
		// Printer info and disk data are dropped at the end of the scan so the asset object stops
		// holding them.
		asset.HardDisks = null;
	}
}
