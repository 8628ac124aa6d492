/*
 * Copies a scanned asset's values into its tblAssets DataRow and saves its related SNMP tables.
 * Most field writers leave a column alone when its lock column is set, unless the caller passes
 * force, and cut strings to the column width with MyStrings.Left. When no row is already loaded,
 * the row lookup tries radar-flagged assets by MAC, then by IPv4 join, then by IPv6 join, and
 * stops at the first match. The SNMP save loads the existing interface and MAC rows, builds new
 * ones, copies stored port names across, upserts and writes both tables back. It then saves ARP
 * and Cisco rows and queues ARP entries for discovery when that feature toggle is on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Miletra.EF.Toolkit;
using Miletra.FeatureToggles;
using Miletra.Scanning.Linux.Parsers;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Scanning;
using PrineMex.IBL;
using PrineMex.IBL.DatabaseCache;
using PrineMex.IBL.Linux;
using PrineMex.IBL.Softwares;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Strings;
using PrineMex;
using PrineMex.Jobs;
using PrineMex.Linux;
using PrineMex.SnmpScanning;

internal sealed partial class IpScanner : IIpScan
{
	/// <summary>
	/// On a merged duplicate a stored non-empty OID is kept; DBNull turns into an empty string, so
	/// a missing OID is overwritten. Otherwise the trimmed OID is stored, cut to 150 characters.
	/// </summary>
	private static void WriteSnmpOid(ScanningAsset asset, DataRow row, DuplicateCheckResult? duplicateCheckResult)
	{
		if (duplicateCheckResult == DuplicateCheckResult.MergedDuplicate && !string.IsNullOrEmpty(row["SnmpOID"].ToString()))
		{
			return;
		}
		row["SnmpOID"] = MyStrings.Left(asset.ObjectID.Trim(), 150);
	}

	/// <summary>
	/// A blank or invalid scanned code leaves the stored value as it is rather than clearing it.
	/// </summary>
	private static void WriteVesaManufacturerCode(ScanningAsset asset, DataRow row)
	{
		string code = NormalizeVesaManufacturerCode(asset.VesaManufacturerCode);
		if (code == null)
		{
			return;
		}
		row["VesaManufacturerCode"] = code;
	}

	/// <summary>
	/// Returns the trimmed code when Asset.IsVesaManufacturerCode accepts it, otherwise null; " X "
	/// is checked and returned as "X".
	/// </summary>
	internal static string NormalizeVesaManufacturerCode(string code)
	{
		if (string.IsNullOrWhiteSpace(code))
		{
			return null;
		}
		string trimmed = code.Trim();
		if (!Asset.IsVesaManufacturerCode(trimmed))
		{
			return null;
		}
		return trimmed;
	}

	private static void WriteSystemSku(ScanningAsset asset, bool force, DataRow row)
	{
		// The SKU lock is ignored when force is set.
		if (!force && Utils.Locked(row["LockSystemSKU"]))
		{
			return;
		}
		if (!string.IsNullOrEmpty(asset.SystemSKU))
		{
			row["SystemSku"] = MyStrings.Left(asset.SystemSKU.Trim(), 200);
			return;
		}
		// With no scanned SKU, the stored value is cleared only when the ClearSkuIfNotFound
		// setting is 1. The default is 0, so an old SKU normally stays.
		if (ConfigurationReader.GetIntSetting("ClearSkuIfNotFound", 0, null) == 1)
		{
			row["SystemSku"] = string.Empty;
		}
	}

	private static void WriteSerialNumber(IScanningAsset asset, IDictionary<AssetField, AssetChangeSource> changeSources, bool force, DataRow row)
	{
		string serialNumber = asset.SerialNumber == null ? string.Empty : asset.SerialNumber.Trim();
		// && binds tighter than ||, so force writes even an empty serial, while a normal write
		// needs an unlocked row and a non-blank serial.
		if (force || !Utils.Locked(row["serialnumberlock"]) && !string.IsNullOrWhiteSpace(serialNumber))
		{
			row["Serialnumber"] = MyStrings.Left(serialNumber, 100);
		}
		// SerialNumberScanned is left alone when nothing was scanned or when the serial number was
		// last changed manually.
		if (string.IsNullOrEmpty(serialNumber) || changeSources != null && changeSources.ContainsKey(AssetField.SerialNumber) && changeSources[AssetField.SerialNumber] == AssetChangeSource.Manual)
		{
			return;
		}
		// Serials longer than 100 characters are logged because MyStrings.Left cuts them in both
		// columns.
		if (serialNumber.Length > 100)
		{
			Logger.Warn("Serial number for " + asset.AssetUnique + " will be truncated: " + serialNumber);
		}
		row["SerialNumberScanned"] = MyStrings.Left(serialNumber, 100);
	}

	/// <summary>
	/// Model, contact, manufacturer and location all follow the same rule: the lock column is
	/// respected unless force is set, and the value is trimmed before truncation.
	/// </summary>
	private static void WriteModel(ScanningAsset asset, bool force, DataRow row)
	{
		if (force || !Utils.Locked(row["Modellock"]))
		{
			row["Model"] = MyStrings.Left(asset.Model.Trim(), 200);
		}
	}

	private static void WriteContact(ScanningAsset asset, bool force, DataRow row)
	{
		if (force || !Utils.Locked(row["Contactlock"]))
		{
			row["Contact"] = MyStrings.Left(asset.Contact.Trim(), 200);
		}
	}

	private static void WriteManufacturer(ScanningAsset asset, bool force, DataRow row)
	{
		if (force || !Utils.Locked(row["Manufacturerlock"]))
		{
			row["Manufacturer"] = MyStrings.Left(asset.Manufacturer.Trim(), 200);
		}
	}

	private static void WriteLocation(ScanningAsset asset, bool force, DataRow row)
	{
		if (force || !Utils.Locked(row["Locationlock"]))
		{
			row["Location"] = MyStrings.Left(asset.Location.Trim(), 300);
		}
	}

	private static void WritePrintedMonoPages(ScanningAsset asset, DataRow row)
	{
		// int.TryParse accepts surrounding spaces and leading zeros, so " 0042" is stored as "42".
		// Text that is not a number or is out of int range stores DBNull and clears the old count.
		if (int.TryParse(asset.MyPrinterInfo.PrintedMonoPages, out int pages))
		{
			row["PrintedMonoPages"] = pages.ToString();
			return;
		}
		row["PrintedMonoPages"] = DBNull.Value;
	}

	private static void WritePrintedColorPages(ScanningAsset asset, DataRow row)
	{
		if (int.TryParse(asset.MyPrinterInfo.PrintedColorPages, out int pages))
		{
			row["PrintedColorPages"] = pages.ToString();
			return;
		}
		row["PrintedColorPages"] = DBNull.Value;
	}

	private static void WritePrintedPages(ScanningAsset asset, DataRow row)
	{
		if (int.TryParse(asset.MyPrinterInfo.PrintedPages, out int pages))
		{
			row["Printedpages"] = pages.ToString();
			return;
		}
		row["Printedpages"] = DBNull.Value;
	}

	private static void WriteDnsName(ScanningAsset asset, DataRow row)
	{
		if (!asset.DNSName.IsNullOrEmpty())
		{
			// Embedded NUL characters are removed before trimming and truncating to 500
			// characters.
			row["DNSName"] = MyStrings.Left(asset.DNSName.Replace("\0", string.Empty).Trim(), 500);
			return;
		}
		row["DNSName"] = MyStrings.Left(asset.DNSName.Trim(), 500);
	}

	private static void WriteLastSeen(ScanningAsset asset, DataRow row, DateTime databaseDateTime)
	{
		// A login is expected when SSH is not disabled and either an SSH server was recorded or
		// the type is Linux, Unix, ESXi, Mac or vCenter.
		bool needsLogin = !asset.NoSsh
			&& (asset.SSHServer != string.Empty
				|| asset.AssetType == AssetTypes.Linux
				|| asset.AssetType == AssetTypes.Unix
				|| asset.AssetType == AssetTypes.VMwareEsxi
				|| asset.AssetType == AssetTypes.AppleMac
				|| asset.AssetType == AssetTypes.VCenter);
		// Such assets only get LastSeen and ScanSuccessful after a successful login. All other
		// assets always get them.
		if (needsLogin && !asset.LoginSucceeded)
		{
			return;
		}
		row["LastSeen"] = databaseDateTime;
		asset.ScanSuccessful = true;
	}

	private static void WriteServiceVersion(bool isNewAsset, DataRow row)
	{
		// ServiceVersion is stamped only when the asset is created.
		if (isNewAsset)
		{
			row["ServiceVersion"] = ServiceStart.ScanConfig.ServiceVersion;
		}
	}

	private static void WriteLastTriggered(ScanningAsset asset, DataRow row, DateTime databaseDateTime)
	{
		if (asset.ScanMethod == ScanMethod.ApiTrigger || asset.ScanMethod == ScanMethod.ScanNow)
		{
			row["LastTriggered"] = databaseDateTime;
		}
	}

	private static void WriteUptime(ScanningAsset asset, DataRow row)
	{
		// An uptime of 0 is treated as unknown and stored as DBNull.
		if (asset.Uptime != 0L)
		{
			row["uptime"] = asset.Uptime;
			return;
		}
		row["uptime"] = DBNull.Value;
	}

	private static void WriteLastIpScan(bool isIpScan, DataRow row, DateTime databaseDateTime, ScanMethod scanMethod)
	{
		// ScanNow scans do not move LastIPScan, even when they are IP scans.
		if (isIpScan && scanMethod != ScanMethod.ScanNow)
		{
			row["LastIPScan"] = databaseDateTime;
		}
	}

	private static void WriteScanServer(bool isNewAsset, bool isIpScan, DataRow row)
	{
		// Other scan types on existing assets keep the previously recorded scan server.
		if (isNewAsset || isIpScan)
		{
			row["Scanserver"] = ServiceStart.ScanConfig.ThisServer;
		}
	}

	private static void WriteLastSeenIfReachable(ScanningAsset asset, DataRow row, DateTime databaseDateTime)
	{
		// Unlike WriteLastSeen, Unix is not in this list, so a Unix asset without an SSH server
		// string falls to the reachability checks below.
		bool needsLogin = !asset.NoSsh
			&& (asset.SSHServer != string.Empty
				|| asset.AssetType == AssetTypes.Linux
				|| asset.AssetType == AssetTypes.AppleMac
				|| asset.AssetType == AssetTypes.VMwareEsxi
				|| asset.AssetType == AssetTypes.VCenter);
		if (needsLogin)
		{
			if (!asset.LoginSucceeded)
			{
				return;
			}
			row["LastSeen"] = databaseDateTime;
			asset.ScanSuccessful = true;
			return;
		}
		// Without a login, some sign of a live device is required: a MAC, a manufacturer, a model,
		// a saved ping when pinging is allowed, or a web server with HTTP data.
		if (!string.IsNullOrWhiteSpace(asset.Mac)
			|| !string.IsNullOrWhiteSpace(asset.Manufacturer)
			|| !string.IsNullOrWhiteSpace(asset.Model)
			|| asset.SavePingedIP && !asset.DontPing
			|| asset.AssetType == AssetTypes.WebServer && asset.HttpData.Any())
		{
			row["LastSeen"] = databaseDateTime;
			asset.ScanSuccessful = true;
		}
	}

	private static void WriteSiteId(DataRow row)
	{
		if (!string.IsNullOrEmpty(ServiceStart.ScanConfig.SiteId))
		{
			row["siteID"] = ServiceStart.ScanConfig.SiteId;
		}
	}

	private static void WriteDomain(ScanningAsset asset, DataRow row)
	{
		// Windows assets always get Domain written, even an empty one; other types only when a
		// domain was scanned.
		if (asset.AssetType == AssetTypes.Windows || !string.IsNullOrEmpty(asset.Domain))
		{
			row["Domain"] = asset.Domain;
		}
	}

	/// <summary>
	/// There is no force override here, so a set lock always wins.
	/// </summary>
	private static void WriteDescription(ScanningAsset asset, DataRow row)
	{
		if (!Utils.Locked(row["Descriptionlock"]))
		{
			row["Description"] = MyStrings.Left(asset.Description.Trim(), 250);
		}
	}

	private static void WriteAssetName(ScanningAsset asset, DataRow row)
	{
		if (!Utils.Locked(row["Assetnamelock"]))
		{
			row["Assetname"] = MyStrings.Left(asset.AssetName.Trim(), 200);
		}
	}

	private static void WriteAssetType(ScanningAsset asset, DataRow row)
	{
		if (Utils.Locked(row["AssetTypeLock"]))
		{
			return;
		}
		// The stored type is parsed from the row's text; a null or unparsable value counts as
		// Unknown.
		AssetTypes existingType = Enum.TryParse(row["AssetType"]?.ToString(), out AssetTypes parsedType) ? parsedType : AssetTypes.Unknown;
		if (DeduplicationManager.IsExistingDataMoreImportant(asset.AssetIdNumeric, existingType))
		{
			return;
		}
		if (FeatureTogglesProvider.IsMedicalProtocolsEnabled && existingType == AssetTypes.MedicalDevice)
		{
			return;
		}
		// A scanned NetworkDevice replaces only a stored NetworkDevice or GenericOtDevice. For
		// example, a stored Windows type is kept, while a stored GenericOtDevice becomes
		// NetworkDevice. Any other scanned type is written.
		if (existingType == AssetTypes.NetworkDevice || existingType == AssetTypes.GenericOtDevice || asset.AssetType != AssetTypes.NetworkDevice)
		{
			row["AssetType"] = asset.AssetType;
		}
	}

	private static void WriteMac(ScanningAsset asset, DataRow row)
	{
		// A MAC flagged as manually set is never replaced, and a blank scanned MAC never clears
		// the stored one.
		if (!Utils.FixDbNull<bool>(row["ManualMAC"]) && !string.IsNullOrWhiteSpace(asset.Mac))
		{
			row["Mac"] = asset.Mac;
		}
	}

	private static void WriteUserName(ScanningAsset asset, DataRow row)
	{
		// Userdomain is written together with Username, even if the domain is empty.
		if (asset.AssetType == AssetTypes.AppleMac && !string.IsNullOrEmpty(asset.UserName))
		{
			row["Username"] = asset.UserName;
			row["Userdomain"] = asset.UserDomain;
		}
	}

	internal static void WriteLinuxVersion(IScanningAsset asset, DataRow row, IDictionary<AssetField, AssetChangeSource> changeSources)
	{
		if (asset.AssetType != AssetTypes.Linux)
		{
			return;
		}
		// The agent version check decides whether the current or the deprecated Linux scan result
		// supplies the OS release text.
		string osRelease = AgentVersionChecker.CheckAgentVersion(asset)
			? asset.LinuxScanResult?.System?.OsRelease
			: asset.DeprecatedLinuxScanResult?.System?.OsRelease;
		if (string.IsNullOrWhiteSpace(osRelease))
		{
			return;
		}
		string version = SystemParser.ParseVersionFromOsRelease(osRelease);
		if (version == null)
		{
			// Line breaks are escaped so the whole release text appears on one log line.
			string escapedRelease = osRelease.Replace("\r", "\\r").Replace("\n", "\\n");
			Logger.LogSection(LogSection.AssetSaving, LogLevel.Debug, asset, "No usable version found in OS release '" + escapedRelease + "', asset version is kept", LoggingType.Normal);
			return;
		}
		row["Version"] = version;
		// The change source is recorded only when the caller passes a dictionary.
		if (changeSources != null)
		{
			changeSources[AssetField.Version] = AssetChangeSource.Scan;
		}
	}

	private static void SaveLinuxInfo2(ScanningAsset asset, IDbConnection con, IDateTimeService dateTimeService)
	{
		// The agent version check chooses the manager or the repository as the Linux saver.
		if (AgentVersionChecker.CheckAgentVersion(asset))
		{
			DiContainer.GetInstance<ILinuxScanningManager>().SaveLinuxInfo(asset, con);
			return;
		}
		new LinuxScanningRepository(dateTimeService, DiContainer.GetInstance<ISoftwareUniManager>()).SaveLinuxInfo(asset, con);
	}

	internal static void LoadExistingAssetRows(ScanningAsset asset, IDbConnection con, DataTable assetRows, DbDataAdapter adapter)
	{
		int radarScannedBy = 4096;
		// Acts only when the caller found no row. It matches a radar-flagged asset by MAC and
		// prefers the most recently seen radar device.
		if (assetRows.Rows.Count == 0 && !string.IsNullOrWhiteSpace(asset.Mac))
		{
			adapter.SelectCommand = DB.Instance.NewDbCommand($@"SELECT TOP 1 tblAssets.* FROM tblAssets
                                                            INNER JOIN tblAssetRadarDevice ON tblAssets.Mac = tblAssetRadarDevice.MacAddress
                                                            WHERE tblAssets.Mac=@Mac AND (tblAssets.ScannedBy & {radarScannedBy}) <> 0
                                                            ORDER BY tblAssetRadarDevice.LastSeen DESC", con);
			DB.Instance.AddParameterWithValue(adapter.SelectCommand, "@Mac", asset.Mac);
			adapter.Fill(assetRows);
		}
		// Each stage fills the same table, so the lookup stops as soon as a row exists or when
		// there is no IP to try.
		if (assetRows.Rows.Count != 0 || string.IsNullOrWhiteSpace(asset.IpAddress))
		{
			return;
		}
		LoadAssetRowsByAddressColumn(asset, "Ipv4Address", con, assetRows, adapter);
		if (assetRows.Rows.Count != 0)
		{
			return;
		}
		LoadAssetRowsByAddressColumn(asset, "Ipv6Address", con, assetRows, adapter);
	}

	private static void LoadAssetRowsByAddressColumn(ScanningAsset asset, string addressColumn, IDbConnection con, DataTable assetRows, DbDataAdapter adapter)
	{
		int radarScannedBy = 4096;
		bool hasMac = !string.IsNullOrWhiteSpace(asset.Mac);
		// With a MAC, a candidate must have no MAC or the same MAC. Without one, the IP must
		// belong to exactly one radar-flagged asset, so an ambiguous IP matches nothing.
		string matchFilter = hasMac
			? "AND (ISNULL(tblAssets.Mac, '') = '' OR tblAssets.Mac = @Mac)"
			: $"AND (SELECT COUNT(*) FROM tblAssets candidates WHERE candidates.IPAddress = @IpAddress AND (candidates.ScannedBy & {radarScannedBy}) <> 0) = 1";
		// addressColumn comes from the caller's fixed column names; the IP and MAC values are
		// bound as parameters.
		adapter.SelectCommand = DB.Instance.NewDbCommand($@"SELECT TOP 1 tblAssets.* FROM tblAssets
                                                            INNER JOIN tblAssetRadarDevice ON tblAssets.IPAddress = tblAssetRadarDevice.{addressColumn}
                                                            WHERE tblAssets.IpAddress=@IpAddress AND (tblAssets.ScannedBy & {radarScannedBy}) <> 0
                                                            {matchFilter}
                                                            ORDER BY tblAssetRadarDevice.LastSeen DESC", con);
		DB.Instance.AddParameterWithValue(adapter.SelectCommand, "@IpAddress", asset.IpAddress);
		if (hasMac)
		{
			DB.Instance.AddParameterWithValue(adapter.SelectCommand, "@Mac", asset.Mac);
		}
		adapter.Fill(assetRows);
	}

	internal static void SetProvisionalAssetType(ScanningAsset asset)
	{
		// Only an undetermined Unknown asset gets the provisional NetworkDevice type.
		if (asset.AssetTypeDetermined || asset.AssetType != AssetTypes.Unknown)
		{
			return;
		}
		asset.SetProvisionalAssetType(AssetTypes.NetworkDevice);
	}

	internal static bool IsAssetTypeExcluded(ScanningAsset asset, ITsysAssetTypeExcludeCache excludeCache)
	{
		// Undetermined types are never excluded, so the asset can still be saved.
		if (!asset.AssetTypeDetermined)
		{
			Logger.LogSection(LogSection.AssetSaving, LogLevel.Debug, asset, $"Asset type {asset.AssetType} was not determined: exclusions not applied so the asset can be saved and recognized", LoggingType.Normal);
			return false;
		}
		// Falls back to the shared cache when none is passed. A type counts as excluded when the
		// cache returns an entry for its numeric value.
		excludeCache = excludeCache ?? ServiceStart.Repositories2.TsysAssetTypeExclude;
		return excludeCache.GetData((int)asset.AssetType) != null;
	}

	/// <summary>
	/// Same lookup as above, without the determination check.
	/// </summary>
	public bool AssetTypeIsExcluded(AssetTypes assetType)
	{
		return ServiceStart.Repositories2.TsysAssetTypeExclude.GetData((int)assetType) != null;
	}

	public static int GetAssetIdByUnique(string assetUnique, IDbConnection con)
	{
		try
		{
			return Utils.FixDbNullInt(DB.Instance.ExecuteScalar(con, "select AssetID from tblAssets where AssetUnique=@AssetUnique", new IDbDataParameter[1]
			{
				DB.Instance.NewDBParameter("@AssetUnique", assetUnique)
			}));
		}
		catch (Exception exception)
		{
			// Any query error is logged and reported as 0, so 0 covers both not found and failure.
			Logger.DBG(exception, "Error during get assetid from asset unique");
		}
		return 0;
	}

	private static void SaveSnmpInfo(ScanningAsset asset, IDbConnection con, IDateTimeService dateTimeService)
	{
		// Without interface info nothing is saved, and ARP and wireless queueing are also skipped.
		if (asset.SnmpInterfaceInfo == null)
		{
			return;
		}
		using (IDbContext db = dbContextFactory.Create(con))
		{
			AsServer scanServer = AsServerManager.GetAsServerByName(ServiceStart.ScanConfig.ThisServer, db);
			try
			{
				using DbDataAdapter infoAdapter = DB.Instance.NewDbDataAdapter();
				using DbDataAdapter macAdapter = DB.Instance.NewDbDataAdapter();
				using DbCommand infoCommand = DB.Instance.NewDbCommand("SELECT * FROM tblSNMPInfo where Assetid=@Assetid", con);
				using DbCommand macCommand = DB.Instance.NewDbCommand("SELECT * FROM tblSNMPAssetMac where Assetid=@Assetid", con);
				infoAdapter.SelectCommand = infoCommand;
				DB.Instance.AddParameterWithValue(infoAdapter.SelectCommand, "@Assetid", asset.AssetIdNumeric);
				DataTable existingInfo = new DataTable();
				infoAdapter.Fill(existingInfo);
				// Clone copies only the schema; SaveInterfaceRows fills newInfo and newMacs.
				DataTable newInfo = existingInfo.Clone();
				newInfo.Clear();
				macAdapter.SelectCommand = macCommand;
				DB.Instance.AddParameterWithValue(macAdapter.SelectCommand, "@Assetid", asset.AssetIdNumeric);
				DataTable existingMacs = new DataTable();
				macAdapter.Fill(existingMacs);
				DataTable newMacs = existingMacs.Clone();
				SaveInterfaceRows(asset, dateTimeService, scanServer, newInfo, newMacs, existingMacs, con, db);
				foreach (DataRow newRow in newInfo.Rows)
				{
					foreach (DataRow existingRow in existingInfo.Rows)
					{
						// as int? gives null for DBNull, so rows that both lack an IfIndex also
						// count as a match.
						int? newIfIndex = newRow["IfIndex"] as int?;
						int? existingIfIndex = existingRow["IfIndex"] as int?;
						// A stored non-blank port name is carried over to the rescanned interface,
						// so the new row does not overwrite it.
						if (newIfIndex == existingIfIndex && !string.IsNullOrWhiteSpace(existingRow["PortName"] as string))
						{
							newRow["PortName"] = existingRow["PortName"];
							break;
						}
					}
				}
				RemoveMovedConnectedDevices(asset, newMacs);
				// Rows are matched on AssetID and IfIndex before the adapters write the changes
				// back.
				DatasetSynchronizer.UpsertRows(existingInfo, newInfo, new List<string> { "AssetID", "IfIndex" }, new string[] { "PortName" });
				DatasetSynchronizer.UpsertRows(existingMacs, newMacs, MacColumns.names, null);
				DataTableUpdater.UpdateTable(infoAdapter, "SaveSNMPInfo", existingInfo, con, false, null);
				DataTableUpdater.UpdateTable(macAdapter, "SavetblSNMPAssetMac", existingMacs, con, false, null);
				SaveConnectedDeviceArpTable(asset, con, dateTimeService);
				SaveCiscoAccessPoints(asset, con, dateTimeService);
				newMacs.Dispose();
				existingInfo.Dispose();
			}
			catch (Exception exception)
			{
				Logger.Info(asset, exception, null);
			}
		}
		if (FeatureTogglesProvider.IsConnectedDeviceDiscoveryEnabled && asset.SnmpArpTable != null && asset.SnmpArpTable.Count > 0)
		{
			List<ArpTableEntry> arpEntries = SnmpInterfaceScanner.RemoveVirtualArpEntries(asset.SnmpArpTable, asset.SnmpInterfaceInfo);
			// For example, 10 ARP rows with 8 kept logs 2 filtered gateway rows.
			int filteredCount = asset.SnmpArpTable.Count - arpEntries.Count;
			if (filteredCount > 0)
			{
				Logger.LogSection(LogSection.General, LogLevel.Debug, asset, $"Filtered {filteredCount} SVI gateway ARP row(s) before Connected Device Discovery", LoggingType.Normal);
			}
			Logger.LogSection(LogSection.General, LogLevel.Debug, asset, $"Queueing {arpEntries.Count} ARP table entries for processing", LoggingType.Normal);
			DeviceDiscoveryProcessingJob.QueueEntries(arpEntries);
		}
		QueueCiscoWirelessClients(asset);
	}

	private static void SaveConnectedDeviceArpTable(ScanningAsset asset, IDbConnection con, IDateTimeService dateTimeService)
	{
		if (!FeatureTogglesProvider.IsConnectedDeviceDiscoveryEnabled)
		{
			return;
		}
		// One database time is used for every ARP row in this save.
		DateTime databaseDateTime = dateTimeService.GetDatabaseDateTime();
		SaveAssetRows<ArpTableEntry>(asset, con, databaseDateTime, asset.SnmpArpTable, "tblSNMPArp", new string[] { "AssetID", "IfIndex", "IpAddress" }, FillArpRow);
	}

	private static void SaveCiscoAccessPoints(ScanningAsset asset, IDbConnection con, IDateTimeService dateTimeService)
	{
		if (!FeatureTogglesProvider.IsConnectedDeviceDiscoveryEnabled)
		{
			return;
		}
		// Access point rows and wireless client rows share the same timestamp.
		DateTime databaseDateTime = dateTimeService.GetDatabaseDateTime();
		SaveAssetRows<CiscoAccessPoint>(asset, con, databaseDateTime, asset.CiscoAccessPoints, "tblSNMPCiscoAP", new string[] { "AssetID", "ApMacAddress" }, (accessPoint, row) =>
		{
			row["ApMacAddress"] = accessPoint.ApMacAddress;
			// Missing optional values are stored as DBNull.
			row["ApName"] = (object)accessPoint.ApName ?? DBNull.Value;
			row["ApLocation"] = (object)accessPoint.ApLocation ?? DBNull.Value;
			row["EthernetMac"] = (object)accessPoint.EthernetMac ?? DBNull.Value;
			row["ClientCount"] = (object)accessPoint.ClientCount ?? DBNull.Value;
		});
		SaveAssetRows<CiscoWirelessClient>(asset, con, databaseDateTime, asset.CiscoWirelessClients, "tblSNMPCiscoWirelessClient", new string[] { "AssetID", "ClientMacAddress" }, FillCiscoWirelessRow);
	}
}
