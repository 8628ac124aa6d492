/*
 * Carries an address-found asset through the later stages of an IP scan. Gate checks can skip the
 * scan when the address, asset key or MACs are reserved for LsAgent. A first-match chain of checks
 * assigns the asset type, and SSH, VMware and Xen probes follow, each logging why it ran or was
 * skipped. Windows-looking hosts are either queued for a full Windows scan or saved as unknown
 * assets. The fieldChanges dictionary passed between helpers records which source changed which
 * asset field. Scan problems end up in computer.AssetErrors instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using Miletra.EF.Toolkit;
using Miletra.PassiveScanning.Domain;
using PrineMex.BL;
using PrineMex.BL.Recognition;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Extensions;
using PrineMex.Domain.Recognition;
using PrineMex.Domain.Scanning;
using PrineMex.Domain.Wmi;
using PrineMex.DL;
using PrineMex.DL.Infrastructure;
using PrineMex.IBL;
using PrineMex.IBL.Echo;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Extensions;
using Newtonsoft.Json;
using FeatureToggles = Miletra.FeatureToggles.FeatureTogglesProvider;

#pragma warning disable CS1591, CS8073, CS0168, CS0169, CS0219, CS8321, CA1031

///<summary>Visits IP addresses for asset discovery and scanning</summary>
internal sealed partial class IpScanner : IIpScan
{
	/// <summary>
	/// Can only turn a false result into true, never the reverse. The asset must still be Unknown,
	/// with both Domain and AssetName set, a PingTTL in 64..128 or exactly 0, and the
	/// DoFinalWindowsCheck app setting equal to "1". For example, TTL 128 qualifies, TTL 200 does
	/// not.
	/// </summary>
	public static bool ShouldRunFinalWindowsCheck(ScanningAsset asset, bool result)
	{
		if (!result && asset.AssetType == AssetTypes.Unknown && !string.IsNullOrEmpty(asset.Domain) && !string.IsNullOrEmpty(asset.AssetName))
		{
			var noWmiValues = asset.PingTTL >= 64 && asset.PingTTL <= 128 || asset.PingTTL == 0;
			if (noWmiValues)
			{
				if (ConfigurationManager.AppSettings["DoFinalWindowsCheck"] == "1")
				{
					result = true;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// First gate: asks about the IP alone, passing empty strings for the asset key and source.
	/// Opens its own connection and context, which are disposed when the method returns.
	/// </summary>
	private static bool SkipIfLsAgentExclusiveIp(IScanningAsset computer)
	{
		using var dbConnection = DB.Instance.NewDbConnection();
		using var ctx = dbContextFactory.Create(dbConnection);
		if (echoGroupManager.GetIsExclusive(string.Empty, computer.IpAddress, string.Empty, ctx))
		{
			Logger.LogSection(LogSection.ACT, LogLevel.Info, computer, $"IP scan skipped (LsAgent only: IP address {computer.IpAddress})");
			return true;
		}

		return false;
	}

	/// <summary>
	/// Final gate, run after the asset key and MACs are known. The first query combines asset key,
	/// IP and the first MAC. Each remaining MAC is then checked on its own, with empty key and IP.
	/// A null or empty MAC list gives one query with an empty source.
	/// </summary>
	internal static bool CheckFinalGateLsAgentExclusivity(IScanningAsset computer, string assetUniqe, string ipAddress, IEnumerable<string>? macAddresses, IEchoGroupManager echoGroupManager, IDbContext ctx)
	{
		var macList = macAddresses != null ? macAddresses.ToList() : null;
		if (macList == null)
		{
			macList = new List<string>();
		}

		var macs = macList;
		var source = macs.FirstOrDefault() ?? string.Empty;

		if (echoGroupManager.IsExclusiveToLsAgent(assetUniqe, ipAddress, source, ctx, out var agentName, out var agentId))
		{
			Logger.LogSection(LogSection.ACT, LogLevel.Info, computer, $"IP scan skipped at final gate (LsAgent only: {agentName}). " +
				$"Gate 1 (IP-only check) did not exclude IP={ipAddress}; final gate evaluated AssetUnique={assetUniqe}, MACs=[{string.Join(",", macs)}].");
			return true;
		}
		else
		{
			// The first MAC was already covered by the combined query above, so it is skipped
			// here.
			foreach (var mac in macs.Skip(1))
			{
				if (echoGroupManager.IsExclusiveToLsAgent(string.Empty, string.Empty, mac, ctx, out agentName, out agentId))
				{
					Logger.LogSection(LogSection.ACT, LogLevel.Info, computer, $"IP scan skipped at final gate (LsAgent only: {agentName}). " +
						$"Gate 1 (IP-only check) did not exclude IP={ipAddress}; final gate matched on MAC={mac} (AssetUnique/IP not re-checked this pass). All MACs=[{string.Join(",", macs)}].");
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Sending to recognition comes before replacing fields so replacement can use what was just
	/// sent. Any failure is logged and swallowed so the scan goes on.
	/// </summary>
	private static void RunRecognition(IScanningAsset computer, Dictionary<AssetField, AssetChangeSource> fieldChanges)
	{
		try
		{
			scannedAssetRecognitionManager.SendToRecognition(computer);
			scannedAssetRecognitionManager.ReplaceFieldsFromRecognition(computer, fieldChanges);
		}
		catch (Exception ex)
		{
			Logger.LogSection(LogSection.Service, LogLevel.Error, computer, ex, "Error during recognition");
		}
	}

	/// <summary>
	/// Runs the action and credits the source only if SerialNumber actually changed. When a later
	/// tracked action changes it again, its source overwrites the earlier one.
	/// </summary>
	private static void TrackSerialNumberChange(
		ScanningAsset computer,
		Dictionary<AssetField, AssetChangeSource> fieldChanges,
		AssetChangeSource source,
		Action action)
	{
		var previousSerial = computer.SerialNumber;
		action();

		if (computer.SerialNumber != previousSerial)
		{
			fieldChanges[AssetField.SerialNumber] = source;
		}
	}

	/// <summary>
	/// Scans only with a license that HasAccessToFeatures, and stops when the asset-type exclusion
	/// lookup returns data for the id checked here.
	/// </summary>
	private static void ScanXenManagementApi(IScanningAsset computer, IScanConfig scanConfig)
	{
		if (scanConfig.LicenseCache.License.HasAccessToFeatures())
		{
			if (scanConfig.TsysAssetTypeExclude.GetData(71) != null)
			{
				Logger.LogSection(LogSection.Exclusions, LogLevel.Info, computer, "Skipping Xen Management API scan: Citrix Pool asset type excluded");
				return;
			}

			Logger.LogSection(LogSection.ACT, LogLevel.Info, computer, "Starting Xen Management API scan");
			citrixScanning.ScanXenserver(computer, computer.Credentials);
		}
		else
		{
			Logger.LogSection(LogSection.OutOfLicenses, LogLevel.Info, computer, "Skipping Xen Management API scan due to outdated unlimited asset license...");
		}
	}

	/// <summary>
	/// Either queues the asset for a Windows scan or saves it as unknown. Errors are logged at Info
	/// level and not rethrown.
	/// </summary>
	private static void UpdateWindowsAsset(ScanningAsset computer, IScanConfig scanConfig, IDbConnection conn, IDateTimeService dateService, Dictionary<AssetField, AssetChangeSource> fieldChanges, FingerPrintCollection fingerPrints)
	{
		var addedToQueue = false;
		try
		{
			if (!computer.IPIgnoreWindows)
			{
				QueueOrSaveUnknownWindowsAsset(ref addedToQueue, computer, scanConfig, conn, dateService, fieldChanges, fingerPrints);
			}
			else
			{
				Logger.LogSection(LogSection.Scan, LogLevel.Info, computer, "Ignoring Windows during update windows");
			}

			// An open WMI connection from probing is disposed and replaced with a fresh
			// AssetWmiInfo before the queue decision.
			if (computer.WmiInfo.OmsWMI?.IsConnected == true)
			{
				computer.WmiInfo.Dispose();
				computer.WmiInfo = new AssetWmiInfo();
			}

			QueueWindowsScanIfNeeded(addedToQueue, computer, conn);
		}
		catch (Exception ex)
		{
			Logger.Info(ex, "Error during update windows");
		}
	}

	/// <summary>
	/// addedToQueue is set when the asset is this server or already has a domain. Otherwise
	/// TryFindWindowsAssetForQueue may set it. When nothing queues it, the asset is saved here as a
	/// non-Windows asset.
	/// </summary>
	private static void QueueOrSaveUnknownWindowsAsset(
		ref bool addedToQueue,
		ScanningAsset computer,
		IScanConfig scanConfig,
		IDbConnection conn,
		IDateTimeService dateService,
		Dictionary<AssetField, AssetChangeSource> fieldChanges,
		FingerPrintCollection fingerPrints)
	{
		if (string.Equals(computer.AssetName, scanConfig.ThisServer, StringComparison.InvariantCultureIgnoreCase) || computer.Domain != string.Empty)
		{
			addedToQueue = true;
			Logger.LogSection(LogSection.Scan, LogLevel.Info, computer, "Adding to queue (1) during update windows");
		}

		if (!addedToQueue)
		{
			TryFindWindowsAssetForQueue(ref addedToQueue, computer, conn);
		}

		if (addedToQueue)
		{
			return;
		}

		Logger.LogSection(LogSection.Scan, LogLevel.Info, computer, "Could not connect, save unknown asset during update windows");
		// The type is kept when a CheckAsset step already set a field, so that result is not lost.
		if (!fieldChanges.Any(x => x.Value == AssetChangeSource.CheckAsset))
		{
			computer.ResetAssetType();
		}

		computer.AssetName = computer.Hostname;
		computer.AssetUnique = computer.IpAddress + "\\" + scanConfig.SiteId;
		if (string.IsNullOrWhiteSpace(computer.Model) && !string.IsNullOrWhiteSpace(computer.HttpServer))
		{
			computer.Model = computer.HttpServer;
		}

		if (string.IsNullOrWhiteSpace(computer.AssetName))
		{
			computer.DNSName = DnsNameResolver.ResolveDnsName(computer);
			computer.AssetName = computer.DNSName;
		}

		if (string.IsNullOrWhiteSpace(computer.AssetName))
		{
			computer.AssetName = computer.IpAddress;
		}

		// Resolved again even if done above, so DNSName is always refreshed before the asset is
		// processed.
		computer.DNSName = DnsNameResolver.ResolveDnsName(computer);
		ProcessAsset(computer, conn, dateService, false, false, null, fingerPrints);
	}

	/// <summary>
	/// Needs port 135 open, because the WMI access check may fill in Domain. With no domain and a
	/// known MAC, an existing Windows asset with that MAC takes over the identity.
	/// </summary>
	private static void TryFindWindowsAssetForQueue(ref bool addedToQueue, ScanningAsset computer, IDbConnection conn)
	{
		if (computer.Port135Open)
		{
			computerScanning.CheckWMIAccessIP(computer, c => computerScanning.CheckWMIInitialAccessOK(c));

			if (computer.Domain != string.Empty)
			{
				addedToQueue = true;
				Logger.LogSection(LogSection.Scan, LogLevel.Info, computer, $"Found domain {computer.Domain}, adding to queue (2) during update windows");
			}

			if (addedToQueue == false && !string.IsNullOrWhiteSpace(computer.Mac))
			{
				DB.Instance.OpenConn(conn);
				using var dt = DB.Instance.ExecuteDataset(conn, "SELECT AssetUnique, Domain, AssetName FROM tblAssets WHERE Mac=@mac AND Assettype=@win",
															   DB.Instance.NewDBParameter("@mac", computer.Mac),
															   DB.Instance.NewDBParameter("@win", (int) AssetTypes.Windows));
				DB.Instance.CloseConn(conn);

				if (dt.Rows.Count > 0)
				{
					addedToQueue = true;
					// Only the first matching row is used when several Windows assets share the
					// MAC.
					computer.AssetUnique = dt.Rows[0]["AssetUnique"] as string;
					computer.AssetName = dt.Rows[0]["AssetName"] as string;
					computer.Domain = dt.Rows[0]["Domain"] as string;
					Logger.LogSection(LogSection.Scan, LogLevel.Info, computer, "Found existing Windows asset, adding to queue (3) during update windows");
				}
			}
		}
		else
		{
			Logger.LogSection(LogSection.Scan, LogLevel.Info, computer, "Port 135 closed, logging RPC error during update windows");
			// The IP is stored as the error text.
			computer.AssetErrors.Add(new AssetError { Errortype = AssetErrorType.ServiceUnavailable, ErrorText = computer.IpAddress });
		}
	}

	/// <summary>
	/// addedToQueue is a by-value copy, so clearing it for a known asset only affects this method.
	/// A known asset is one whose AssetUnique already exists in tblAssets while
	/// IPIgnoreKnownWindows is set.
	/// </summary>
	private static void QueueWindowsScanIfNeeded(bool addedToQueue, ScanningAsset computer, IDbConnection conn)
	{
		if (addedToQueue && computer.IPIgnoreKnownWindows)
		{
			DB.Instance.OpenConn(conn);
			var alreadyExists = DB.Instance.ExecuteScalar(conn, "SELECT 1 FROM tblAssets WHERE AssetUnique=@AssetUnique",
														DB.Instance.NewDBParameter("@AssetUnique", computer.AssetUnique)) as int? ?? 0;

			DB.Instance.CloseConn(conn);
			if (alreadyExists > 0)
			{
				Logger.LogSection(LogSection.Scan, LogLevel.Info, computer, "Ignoring known Windows asset during update windows");
				addedToQueue = false;
			}
		}

		if (addedToQueue)
		{
			// The type is forced to Windows and the WMI info is flagged as queued before the asset
			// joins the computer queue.
			computer.AssetType = AssetTypes.Windows;
			Logger.LogSection(LogSection.Scan, LogLevel.Info, computer, "All checks done, adding to Windows queue during update windows");
			computer.WmiInfo.AddedToComputerQueue = true;
			scanProgressManager.AddComputerToQueue(computer, false);
		}
	}

	/// <summary>
	/// Checks run in a fixed order and the first match wins. A printer flag therefore beats an
	/// Apple manufacturer, which beats network, SIP, port 9100, and so on. If nothing matches and
	/// the Wifi fallback fails, the existing type is left as it is.
	/// </summary>
	private static void DetermineAssetType(IScanningAsset computer, IScanConfig scanConfig, IDateTimeService clock)
	{
		if (computer.IsPrinter)
		{
			computer.AssetType = AssetTypes.Printer;
			return;
		}

		if (string.Equals(computer.Manufacturer, "apple computer", StringComparison.InvariantCultureIgnoreCase))
		{
			computer.AssetType = AssetTypes.MacOSX;
			return;
		}

		if (computer.IsNetwork)
		{
			computer.AssetType = AssetTypes.Node;
			return;
		}

		if (IsSipDevice(computer, scanConfig, clock))
		{
			computer.SIP = true;
			computer.AssetType = AssetTypes.Telephone;
			return;
		}

		if (computer.PortScanner.CheckOpenPortTcp(9100))
		{
			computer.JetDirect = true;
			computer.AssetType = AssetTypes.Printer;
			return;
		}

		// Port 139 only makes it a Server when no SSH banner was seen. Otherwise the SSH branch
		// below decides.
		if (computer.Port139Open && computer.SSHServer == string.Empty)
		{
			computer.AssetType = AssetTypes.Server;
			return;
		}

		// Any SSH banner sends the asset to HandleSnmpAsset, which defaults it to Linux.
		if (computer.SSHServer != string.Empty)
		{
			HandleSnmpAsset(computer);
			return;
		}

		if (computer.HttpData.Any())
		{
			computer.AssetType = AssetTypes.Webserver;
			return;
		}

		if (computer.SMTP)
		{
			computer.AssetType = AssetTypes.SMTP;
			return;
		}

		if (computer.FTP)
		{
			computer.AssetType = AssetTypes.FTP;
			return;
		}

		if (computer.SNMP)
		{
			computer.AssetType = AssetTypes.Node;
			return;
		}

		if (computer.PortScanner.CheckOpenPortTcp(23))
		{
			computer.AssetType = AssetTypes.Node;
			return;
		}

		if (IsFallbackDevice(computer))
		{
			computer.AssetType = AssetTypes.Wifi;
		}
	}

	/// <summary>
	/// Only probes when the asset's SIP port is open. Certificate issuers and WWW-Authenticate
	/// values from all HTTP responses are flattened and passed to the phone detector.
	/// </summary>
	private static bool IsSipDevice(IScanningAsset computer, IScanConfig scanConfig, IDateTimeService clock)
	{
		if (computer.PortScanner.CheckOpenPortTcp(computer.SipPort))
		{
			return SipDeviceDetector.IdentifyPhoneAsset(
				computer,
				scanConfig,
				clock,
				computer.HttpData.SelectMany(GetCertificateIssuers).ToList(),
				computer.HttpData.SelectMany(GetWwwAuthenticate).ToList());
		}

		return false;
	}

	/// <summary>
	/// A non-empty ObjectID always sets SNMP. It changes the type only when it is not a
	/// network-device OID. Anything still Unknown afterwards becomes Linux.
	/// </summary>
	private static void HandleSnmpAsset(IScanningAsset computer)
	{
		if (computer.ObjectID != string.Empty)
		{
			if (!IsNetworkDeviceOid(computer.ObjectID))
			{
				DeviceScanHelpers.ApplySnmpObjectId(computer.ObjectID, computer);
			}

			computer.SNMP = true;
		}

		if (computer.AssetType == AssetTypes.Unknown)
		{
			computer.AssetType = AssetTypes.Linux;
		}
	}

	/// <summary>
	/// True only when the Chromecast read fails and the Apple detector matches.
	/// </summary>
	private static bool IsFallbackDevice(IScanningAsset computer)
	{
		return !ChromecastProbe.TryReadChromecast(computer) && AppleDeviceDetector.IsAppleDevice(computer);
	}

	/// <summary>
	/// Runs when the first group holds (no WMI, no SNMP, not Cisco, not VMware server or vCenter,
	/// not a printer) or when the second holds (Linux, MacOSX or Unix type, a network or Dell OID,
	/// or "openbsd" in the description or manufacturer). A SshPort of 0 or below falls back to 22.
	/// </summary>
	private static void ScanSsh(ScanningAsset computer, bool hasWmiConnection, IDbConnection conn)
	{
		Logger.LogSection(LogSection.ACT, LogLevel.Info, computer, "Starting SSH scan");
		if (!hasWmiConnection && !computer.SNMP && !computer.IsCisco && computer.AssetType != AssetTypes.VMwareServer && computer.AssetType != AssetTypes.VMwareVCenter && !computer.IsPrinter
			|| (computer.AssetType == AssetTypes.Linux || computer.AssetType == AssetTypes.MacOSX || computer.AssetType == AssetTypes.Unix ||
				(!string.IsNullOrWhiteSpace(computer.ObjectID) && (IsNetworkDeviceOid(computer.ObjectID) || IsDellOid(computer.ObjectID)) ||
				(computer.Description.ToLowerInvariant().Contains("openbsd") || computer.Manufacturer.ToLowerInvariant().Contains("openbsd")))))
		{
			int port;
			if (computer.SshPort <= 0)
			{
				port = 22;
			}
			else
			{
				port = computer.SshPort;
			}

			ScanSshPort(computer, conn, port);
		}
		else
		{
			var skipReason = DescribeAssetForSsh(computer, hasWmiConnection);
			Logger.LogSection(LogSection.SYN, LogLevel.Info, $"Skipping SSH scan for {computer.IpAddress}: {skipReason}");
		}
	}

	/// <summary>
	/// Builds the skip reason from the flags that blocked SSH. For example, a Linux asset with SNMP
	/// and OID "x" gives "type=Linux, SNMP, OID=x" once the trailing comma and space are trimmed.
	/// </summary>
	private static string DescribeAssetForSsh(ScanningAsset computer, bool hasWmiConnection)
	{
		var detailParts = "type=";
		detailParts = detailParts + computer.AssetType + ",";

		if (hasWmiConnection)
		{
			detailParts += " Windows,";
		}

		if (computer.SNMP)
		{
			detailParts += " SNMP,";
		}

		if (computer.IsCisco)
		{
			detailParts += " Cisco,";
		}

		switch (computer.AssetType)
		{
			case AssetTypes.VMwareServer:
				detailParts += " VMware server,";
				break;
			case AssetTypes.VMwareVCenter:
				detailParts += " VMware vCenter,";
				break;
		}

		if (computer.IsPrinter)
		{
			detailParts += " printer,";
		}

		if (!string.IsNullOrWhiteSpace(computer.ObjectID))
		{
			detailParts = detailParts + " OID=" + computer.ObjectID + ",";
		}

		detailParts = detailParts.Trim(',', ' ');

		var detail = detailParts;
		return detail;
	}

	/// <summary>
	/// NoSsh is checked before any port probe. A closed port only logs.
	/// </summary>
	private static void ScanSshPort(ScanningAsset computer, IDbConnection conn, int port)
	{
		if (computer.NoSsh)
		{
			Logger.LogSection(LogSection.SYN, LogLevel.Info, $"Skipping SSH scan for {computer.IpAddress}: SSH scan disabled");
			return;
		}

		if (computer.PortScanner.CheckOpenPortTcp(port))
		{
			DeviceScanHelpers.MitigateOrInitializeSshAssetByProbeIfApplicable(computer, port);
			// The probe above may set SSHServer. A Cisco banner marks the asset IsCisco and stops
			// before fingerprinting and credential lookup.
			if (!string.IsNullOrWhiteSpace(computer.SSHServer) && computer.SSHServer.ToLowerInvariant().Contains("cisco"))
			{
				Logger.LogSection(LogSection.SYN, LogLevel.Info, $"Skipping SSH scan for {computer.IpAddress}: detected Cisco network device");
				computer.IsCisco = true;
				return;
			}

			DeviceScanHelpers.ProbeSshByFingerprintAndLookupCredentials(computer, conn, ServiceStart.Repositories2.CredentialManager);
		}
		else
		{
			Logger.LogSection(LogSection.SYN, LogLevel.Info, $"Skipping SSH scan for {computer.IpAddress}: port {port} closed");
		}
	}

	/// <summary>
	/// Does nothing unless the credentialfull fingerprinting toggle is on. Stored recognition data
	/// for the asset and protocol is serialized to JSON and saved. A null result or any exception
	/// ends the call, and exceptions are only logged at debug level.
	/// </summary>
	public static void UpdateFingerprintData(IScanningAsset computer, IDbConnection conn, CaptureProtocol captureProt)
    {
        if (!FeatureToggles.IsCredentialfullFingerprintingEnabled)
        {
            return;
        }

        try
        {
            var recognitionData = recognitionManager.GetSystemRecognitionData(computer.AssetIdNumeric, captureProt, conn);
            if (recognitionData is null)
            {
                return;
            }

            using var context = new DatabaseContext(conn);
            recognitionManager.UpdateDeviceData(computer, captureProt, JsonConvert.SerializeObject(recognitionData), context);
        }
        catch (Exception ex)
        {
            Logger.DBG(computer, $"Error getting {captureProt} recognition data for asset '{computer.AssetUnique}' (Id: {computer.AssetIdNumeric}): {ex.Message}");
        }
    }

	/// <summary>
	/// The scanAsEsxi decision picks which VMware credentials FilterCredentials keeps and how
	/// errors are worded. Success needs both a SOAP reply and a populated Esxi or VCenter result.
	/// Any other outcome records an asset error.
	/// </summary>
	private static void ScanVMware(IScanningAsset computer, IScanConfig scanConfig, ScanningAsset credAsset, FingerPrintCollection fingerPrints, IDbContext context)
	{
		Logger.LogSection(LogSection.ACT, LogLevel.Info, computer, "Starting VMware scan");
		try
		{
			if (computer.AssetType == AssetTypes.VMwareVCenter)
			{
				// vCenter assets are given a hostname built from the IP before scanning.
				computer.Hostname = "VMware " + computer.IpAddress;
			}

			Exception? exception = null;
			var hasUnlimitedLicense = scanConfig.LicenseCache.License.HasAccessToFeatures();
			if (computer.AssetType == AssetTypes.VMwareVCenter && !hasUnlimitedLicense)
			{
				Logger.LogSection(LogSection.ACT, LogLevel.Info, computer, "Replaced VMware vCenter with VMware ESXi scan due to obsolete unlimited asset license...");
			}

			var scanAsEsxi = IsVmwareAsset(computer.AssetType, hasUnlimitedLicense);

			var typedValues = computer.Credentials.Get(CredentialFamily.VMware);
			var orderedVmwareCredentials = FilterCredentials(scanAsEsxi, typedValues);

			var gotSoap = false;
			exception = ScanVMwareCredentials(computer, scanConfig, orderedVmwareCredentials, exception, ref gotSoap, scanAsEsxi);

			if (gotSoap)
			{
				// Fingerprints are taken from credAsset, not computer. Each part present adds or
				// updates its own capture protocol entry.
				if (computer.Esxi is not null || computer.VCenter is not null)
				{
					// ESXi
					if (credAsset.Esxi is not null)
					{
						var eventData = credAsset.Esxi.ConvertToSystemRecognitionData();
						fingerPrints.AddOrUpdate(CaptureProtocol.VmwareEsxi, JsonConvert.SerializeObject(eventData));
					}

					// VCenter
					if (credAsset.VCenter is not null)
					{
						var eventData = credAsset.VCenter.ConvertToSystemRecognitionData();
						fingerPrints.AddOrUpdate(CaptureProtocol.VmwareVcenter, JsonConvert.SerializeObject(eventData));
					}

					return;
				}
			}

			AddVMwareScanError(computer, orderedVmwareCredentials, exception, scanAsEsxi);
		}
		catch (Exception ex)
		{
			Logger.DBG(computer, ex, "VMware");
		}
	}

	/// <summary>
	/// Chooses a single error. No credentials gives MissingCredential. An authentication message
	/// from the exception gives BadCredential listing the tried credentials. Any other exception
	/// gives its message as GeneralScanError. No exception at all gives a generic retry notice.
	/// </summary>
	internal static void AddVMwareScanError(IScanningAsset computer, List<ICredential> values, Exception? exception, bool scanAsEsxi)
	{
		if (values.Count == 0)
		{
			var missingCredentialMessage = scanAsEsxi ? "No Vmware ESXi credentials defined." : "No VCenter credentials defined.";
			computer.AssetErrors.Add(new AssetError { Errortype = AssetErrorType.MissingCredential, ErrorText = missingCredentialMessage });
		}
		else
		{
			if (exception != null)
			{
				// The match is case-insensitive, done by lowercasing the message.
				if (exception.Message.ToLowerInvariant().Contains("incorrect user name or password")
					|| exception.Message.ToLowerInvariant().Contains("bad username or password"))
				{
					var tried = scanAsEsxi ? "Could not scan VMware ESXi with credentials" : "Could not scan VCenter with credentials";
					tried = AppendCredentialList(values, tried);

					computer.AssetErrors.Add(new AssetError { Errortype = AssetErrorType.BadCredential, ErrorText = tried.Trim(',') });
					return;
				}
			}

			if (exception != null)
			{
				computer.AssetErrors.Add(new AssetError { Errortype = AssetErrorType.GeneralScanError, ErrorText = exception.Message });
			}
			else
			{
				var vmwareTarget = scanAsEsxi ? "VMware ESXi" : "VCenter";
				computer.AssetErrors.Add(new AssetError
				{
					Errortype = AssetErrorType.GeneralScanError,
					ErrorText = $"The {vmwareTarget} scan for {computer.IpAddress} completed without returning data and without a specific error. " +
								"The scan may have been incomplete; please retry.",
				});
			}
		}
	}

	/// <summary>
	/// Tries credentials in their given order and stops at the first success. The exception is
	/// shared by ref, so the last failure is returned. gotSoap is reassigned on every try, so it
	/// reflects the last credential tried. With no credentials it returns the incoming exception
	/// and leaves gotSoap untouched.
	/// </summary>
	private static Exception? ScanVMwareCredentials(IScanningAsset computer, IScanConfig scanConfig, List<ICredential>? orderedCredentials, Exception? exception, ref bool gotSoap, bool scanAsEsxi)
	{
		if (orderedCredentials == null || orderedCredentials.Count == 0)
		{
			Logger.LogSection(LogSection.ACT, LogLevel.Info, computer, "No " + (scanAsEsxi ? "VMware ESXi" : "VCenter") + " credentials available for " + computer.IpAddress);
			return exception;
		}

		foreach (var credential in orderedCredentials)
		{
			if (TryCredential(computer, scanConfig, ref exception, out gotSoap, credential, scanAsEsxi))
			{
				break;
			}
		}

		return exception;
	}
}

#pragma warning restore CS1591, CS0168, CS0169, CS0219, CS8321, CA1031
