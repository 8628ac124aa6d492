/*
 * Holds several independent helpers from the scanning side of the program. ScanSession is a plain
 * holder for one session's asset, database connection, cached row and adapter state. UpnpDiscovery
 * probes one target address, parses the reply's header lines and either hands them on as SSDP
 * device data or flags them as coming from a security proxy. Pair2 is an immutable two-value pair
 * with value equality. DatabaseInitializer seeds missing default rows (the 'Undefined' IP location
 * and the per-item scan wait times) and can flatten a DataTable into tab-separated text.
 */
#pragma warning disable CS8618, CA1836, CS0067, CS0169, CS8073, CS8632, CS8600, CS0219, CA2000, CS8603

using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Text;
using PrineMex.BL;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Scanning;
using PrineMex.IBL;
using PrineMex.Logging;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.IpScanning;
using PrineMex.Utilities.Strings;
using PrineMex.IpScanning.Protocols.Portprobe;

/// <summary>
/// Each getter returns exactly what the matching setter last stored. There is no validation, no
/// side effect and no link between the fields, so callers must keep values such as the adapter and
/// the table consistent themselves.
/// </summary>
internal sealed class ScanSession
{
	private ScanningAsset asset;
	private IDbConnection connection;
	private bool cached;
	private DataRow dataRow;
	private DateTime lastRefresh;
	private bool dirty;
	private DbDataAdapter adapter;
	private DataTable table;

	public ScanningAsset GetAsset()
	{
		return asset;
	}

	public void SetAsset(ScanningAsset value)
	{
		asset = value;
	}

	public IDbConnection GetConnection()
	{
		return connection;
	}

	public void SetConnection(IDbConnection value)
	{
		connection = value;
	}

	public bool IsCached()
	{
		return cached;
	}

	public void SetCached(bool value)
	{
		cached = value;
	}

	public DataRow GetDataRow()
	{
		return dataRow;
	}

	public void SetDataRow(DataRow value)
	{
		dataRow = value;
	}

	public DateTime GetLastRefresh()
	{
		return lastRefresh;
	}

	public void SetLastRefresh(DateTime value)
	{
		lastRefresh = value;
	}

	public bool IsDirty()
	{
		return dirty;
	}

	public void SetDirty(bool value)
	{
		dirty = value;
	}

	public DbDataAdapter GetAdapter()
	{
		return adapter;
	}

	public void SetAdapter(DbDataAdapter value)
	{
		adapter = value;
	}

	public DataTable GetTable()
	{
		return table;
	}

	public void SetTable(DataTable value)
	{
		table = value;
	}
}

internal sealed class UpnpDiscovery
{
	private readonly string subnet;
	private readonly int port;
	private string location;
	private string server;
	/// <summary>
	/// Sent as the third part of the probe definition, after the target address and port. The text
	/// is passed on as it stands and is never parsed here.
	/// </summary>
	private readonly string enableStandardUpnpQuery = "UDP UPNP 4d2d534541524348202a20485454502f312e310d0a486f73743a3233392e3235352e3235352e3235303a313930300d0a53543a75706e703a726f6f746465766963650d0a4d616e3a22737364703a646973636f766572220d0a4d583a330d0a0d0a";
	/// <summary>
	/// Filled by Discover from the reply lines, with upper-cased names and trimmed values. The same
	/// instance is reused across calls and cleared at the start of each one.
	/// </summary>
	private Dictionary<string, string> headers = new Dictionary<string, string>();
	private string xmlDetail = string.Empty;

	/// <summary>
	/// The subnet string is the address that gets probed. Discover also uses it to replace the host
	/// part of the LOCATION header, so the stored base URL always points at the probed address.
	/// </summary>
	public UpnpDiscovery(string subnet, int port = 1900)
	{
		this.port = port;
		this.subnet = subnet;
	}

	public Dictionary<string, string> GetHeaders()
	{
		return headers;
	}

	public void SetHeaders(Dictionary<string, string> value)
	{
		headers = value;
	}

	public string GetBaseUrl()
	{
		return location;
	}

	public void SetBaseUrl(string value)
	{
		location = value;
	}

	public string GetServerHeader()
	{
		return server;
	}

	public void SetServerHeader(string value)
	{
		server = value;
	}

	public string GetXmlDetail()
	{
		return xmlDetail;
	}

	public void SetXmlDetail(string value)
	{
		xmlDetail = value;
	}

	/// <summary>
	/// Produces one "NAME : value" line per header, in the dictionary's enumeration order. It
	/// returns an empty string before Discover has run or when the reply carried no headers.
	/// </summary>
	public string FormatHeaders()
	{
		StringBuilder response = new StringBuilder();
		foreach (KeyValuePair<string, string> header in GetHeaders())
		{
			response.AppendLine($"{header.Key} : {header.Value}");
		}

		return response.ToString();
	}

	/// <summary>
	/// Returns false on an empty reply or on any exception, and true otherwise. True also covers
	/// replies with no LOCATION header and replies judged to come from a security proxy. Only the
	/// non-proxy LOCATION path fills the XML detail and adds HTTP data to the asset.
	/// </summary>
	public bool Discover(IScanningAsset scanningAsset, ISsdpDiscovery UpnpDevice)
	{
		// Clears the results of any previous call first, so that a failed call leaves no stale
		// data behind for the getters.
		SetBaseUrl(string.Empty);
		SetXmlDetail(string.Empty);
		SetServerHeader(string.Empty);
		GetHeaders().Clear();

		try
		{
			// The probe definition is one space-separated string: address, port, then the query
			// text.
			ProbeDefinition probe = new ProbeDefinition(subnet + " " + port + " " + enableStandardUpnpQuery);
			string data = probe.Probe(ProbeDefinition.OutputType.Utf8String);

			if (string.IsNullOrEmpty(data))
				return false;

			// Blank lines vanish because of RemoveEmptyEntries, so the counter below counts only
			// non-empty lines.
			string[] rows = data.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
			int counter = 0;
			foreach (string rowsLines in rows)
			{
				counter++;
				// The first non-empty line is the response's status line, not a header, so it is
				// skipped.
				if (counter <= 1)
					continue;

				string[] keyvalue = rowsLines.Split(new[] { ':' }, 2);
				GetHeaders().Add(keyvalue[0].ToUpperInvariant(), keyvalue[1].Trim());
			}

			if (GetHeaders().ContainsKey("SERVER")) SetServerHeader(GetHeaders()["SERVER"]);
			if (GetHeaders().ContainsKey("LOCATION"))
			{
				string[] spt = GetHeaders()["LOCATION"].Split(new[] { ':' }, 3);
				if (spt.Length == 1)
				{
					GetHeaders()["LOCATION"] = "http://" + subnet;
				}

				SetBaseUrl(spt[0] + "://" + subnet + ":" + spt[2]);
				// The exclusions are loaded from the "SecurityProxyExclusions" app setting on
				// every call, before IsFromSecurityProxy is consulted on the HttpInfo built from
				// the rewritten URL.
				HttpInfo.InitializeExclusionsFromConfig(ConfigurationManager.AppSettings["SecurityProxyExclusions"]);
				HttpInfo httpInfo = new HttpInfo
				{
					Port = GetBaseUrl().GetPortFromUrl(),
					HttpProtocol = GetBaseUrl().StartsWith("https://", StringComparison.InvariantCultureIgnoreCase) ? HttpProtocol.Https : HttpProtocol.Http,
					HttpServer = GetServerHeader()
				};

				// In the proxy case, nothing about the device is recorded. Only a file log entry
				// and a GeneralFault asset error are added, and the method still returns true.
				if (httpInfo.IsFromSecurityProxy())
				{
					Logger.LogSection(LogSection.SnmpDataWork, LogLevel.Warning, scanningAsset,
						$"UPnP response from {subnet} appears to be from a security proxy (server: '{GetServerHeader()}'). " +
						"Discarding fingerprint data. Check if a security proxy (e.g. ZScaler) is intercepting local network traffic.",
						LoggingType.File);
					scanningAsset.AssetErrors.Add(new AssetError
					{
						Errortype = AssetErrorType.GeneralFault,
						ErrorText = $"A security proxy is intercepting UPnP traffic to this device ({subnet}). " +
								  $"Device identification may be incorrect. Check your proxy/firewall exclusions."
					});
				}
				else
				{
					// The device is keyed by its IpAddress, which is the subnet value. That is why
					// the lookup by subnet after GetAssetInfo finds the same subdevice.
					SsdpDevice device = new SsdpDevice
					{
						IpAddress = subnet,
						Server = GetServerHeader()
					};

					SsdpSubDevice subdevice = new SsdpSubDevice
					{
						Headers = GetHeaders(),
						Location = GetBaseUrl()
					};

					device.Subdevices.Add(device.IpAddress, subdevice);

					// GetAssetInfo is expected to fill XmlDetailString on the subdevice, which is
					// read back straight after this call.
					UpnpDevice.GetAssetInfo(scanningAsset, device);

					SetXmlDetail(device.Subdevices[subnet].XmlDetailString);

					scanningAsset.HttpData.Add(httpInfo);
				}
			}
		}
		catch (Exception ex)
		{
			// Any failure in probing, parsing or asset handling ends here. It is logged at debug
			// level and reported only as false.
			Logger.DBG(ex, "Error during query upnp");
			return false;
		}

		return true;
	}
}

/// <summary>
/// An immutable pair whose equality and hash depend on both values, so it can serve as a dictionary
/// key or in a set.
/// </summary>
internal sealed class Pair2<T0, T1>
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly T0 module;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly T1 version;

	[DebuggerHidden]
	public Pair2(T0 module, T1 version)
	{
		this.module = module;
		this.version = version;
	}

	public T0 GetFirst()
	{
		return module;
	}

	public T1 GetSecond()
	{
		return version;
	}

	[DebuggerHidden]
	public override bool Equals(object? obj)
	{
		Pair2<T0, T1> other = obj as Pair2<T0, T1>;
		// Equal when the references are the same, or when the other object is the same closed
		// generic type and both components match under their default comparers. A Pair2 with other
		// type arguments gives null from the cast and compares unequal.
		return (object)this == (object)other || other != null && EqualityComparer<T0>.Default.Equals(module, other.module) && EqualityComparer<T1>.Default.Equals(version, other.version);
	}

	[DebuggerHidden]
	public override int GetHashCode()
	{
		// Combines both component hashes with fixed multipliers, so pairs that are equal under
		// Equals always get the same hash.
		return (1126036554 + EqualityComparer<T0>.Default.GetHashCode(module)) * -1521134295 + EqualityComparer<T1>.Default.GetHashCode(version);
	}

	[DebuggerHidden]
	public override string ToString()
	{
		return $"{{ module = {module}, version = {version} }}";
	}
}

internal sealed partial class DatabaseInitializer : IAssetCleanup
{
	/// <summary>
	/// Supplies the existing wait-time lookup and the SQL text for the current date.
	/// </summary>
	private readonly IScanConfig scanConfig;
	private readonly IDB db;

	/// <summary>
	/// Both dependencies are required. Passing null for either throws at construction rather than
	/// later, at first use.
	/// </summary>
	public DatabaseInitializer(IScanConfig scanConfig, IDB db)
	{
		this.scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
		this.db = db ?? throw new ArgumentNullException("db");
	}

	/// <summary>
	/// Makes sure the row with LocationID -1 exists in tsysIPLocations. Every outcome is logged,
	/// and no exception escapes the method.
	/// </summary>
	public void RestoreDefaultIpLocation(IDbConnection conn)
	{
		try
		{
			db.OpenConn(conn);
			bool? defaultIpLocationExists = UndefinedIpLocationExists(conn);
			// Returns early when the row exists and also when existence cannot be determined
			// (null). A repair is tried only after a definite count of zero.
			if (defaultIpLocationExists != false)
			{
				return;
			}

			try
			{
				// An explicit identity value (-1) can only be inserted while IDENTITY_INSERT is
				// on. The NOT EXISTS guard keeps a concurrent insert from creating a duplicate
				// row.
				db.ExecuteNonQuery(conn, @"SET IDENTITY_INSERT tsysIPLocations ON;
                          INSERT INTO tsysIPLocations (StartIP, EndIP, Realstart, Realend, LocationID, IPLocation)
                          SELECT -1, -1, '-', '-', -1, 'Undefined'
                          WHERE NOT EXISTS (SELECT 1 FROM tsysIPLocations WHERE LocationID = -1);");
			}
			finally
			{
				// Runs in a finally so that IDENTITY_INSERT is switched back off even when the
				// insert fails. A failure here still propagates to the outer catch.
				db.ExecuteNonQuery(conn, @"SET IDENTITY_INSERT tsysIPLocations OFF;");
			}

			// Checks again to tell a successful repair from a silently failed one, for example
			// when permissions block it. Null means the check itself gave no answer.
			bool? repairSucceeded = UndefinedIpLocationExists(conn);
			if (repairSucceeded.HasValue)
			{
				if (repairSucceeded.GetValueOrDefault())
				{
					Logger.Info("Restored the missing 'Undefined' IP location. Assets with an IP outside every configured IP range could not be created while it was absent.");
				}
				else
				{
					Logger.Error("Could not restore the missing 'Undefined' IP location (LocationID -1) in tsysIPLocations. " +
						"Assets with an IP outside every configured IP range cannot be created until this row exists. " +
						"Restoring it needs ALTER permission on the table.");
				}
			}
			else
			{
				Logger.Error("Could not check whether the missing 'Undefined' IP location (LocationID -1) in tsysIPLocations was restored. " +
					"Until that row exists, assets with an IP outside every configured IP range cannot be created.");
			}
		}
		catch (Exception ex)
		{
			Logger.Error("Error while restoring the default IP location", ex);
		}
	}

	/// <summary>
	/// Returns true or false from COUNT(1), or null when the scalar comes back null or DBNull, so
	/// callers can tell "absent" apart from "unknown".
	/// </summary>
	private bool? UndefinedIpLocationExists(IDbConnection conn)
	{
		object existsResult = db.ExecuteScalar(conn, "SELECT COUNT(1) FROM tsysIPLocations WHERE LocationID = -1");
		if (existsResult == null || existsResult == DBNull.Value)
		{
			return null;
		}

		return Convert.ToInt32(existsResult) > 0;
	}

	/// <summary>
	/// Inserts a TsysWaittime row for each scan item whose code has no entry yet. Existing rows are
	/// left untouched, so changed settings survive.
	/// </summary>
	public void ClearStaleData(IDbConnection conn)
	{
		bool init = false;
		db.OpenConn(conn);
		// The non-short-circuit | makes every InitWaittime call run even after one has returned
		// true. The branch is taken when at least one row was inserted. The init variable is
		// always false, so it never decides the result.
		if (init
			| InitWaittime(1, "AUTORUN", autoRun: false, 30, ScanItemMode.Enabled, conn)
			| InitWaittime(2, "BASEBOARD", autoRun: false, 32, ScanItemMode.Enabled, conn)
			| InitWaittime(3, "BATTERY", autoRun: false, 27, ScanItemMode.Enabled, conn)
			| InitWaittime(4, "BIOS", autoRun: false, 30, ScanItemMode.Enabled, conn)
			| InitWaittime(5, "BOOTCONFIG", autoRun: false, 5, ScanItemMode.Disabled, conn)
			| InitWaittime(6, "BUS", autoRun: false, 5, ScanItemMode.Disabled, conn)
			| InitWaittime(7, "CDROM", autoRun: false, 60, ScanItemMode.Enabled, conn)
			| InitWaittime(8, "CODEC", autoRun: false, 5, ScanItemMode.Disabled, conn)
			| InitWaittime(9, "COMAPPLICATION", autoRun: false, 5, ScanItemMode.Disabled, conn)
			| InitWaittime(10, "COMPONENTCAT", autoRun: false, 5, ScanItemMode.Disabled, conn)
			| InitWaittime(11, "COMPSYSPROD", autoRun: false, 24, ScanItemMode.Enabled, conn)
			| InitWaittime(12, "COMPSYSTEM", autoRun: false, 3, ScanItemMode.Enabled, conn)
			| InitWaittime(13, "DCOMAPP", autoRun: false, 5, ScanItemMode.Disabled, conn)
			| InitWaittime(14, "DESKTOP", autoRun: false, 22, ScanItemMode.Enabled, conn)
			| InitWaittime(15, "DESKTOPMON", autoRun: false, 22, ScanItemMode.Enabled, conn)
			| InitWaittime(16, "DISKPARTITION", autoRun: false, 40, ScanItemMode.Enabled, conn)
			| InitWaittime(17, "DISPLAYCONF", autoRun: false, 34, ScanItemMode.Enabled, conn)
			| InitWaittime(18, "DISPLAYCONTRCONF", autoRun: false, 34, ScanItemMode.Enabled, conn)
			| InitWaittime(19, "ENVIRONMENT", autoRun: false, 5, ScanItemMode.Disabled, conn)
			| InitWaittime(20, "FILES", autoRun: false, 1, ScanItemMode.Enabled, conn)
			| InitWaittime(21, "FLOPPY", autoRun: false, 20, ScanItemMode.Enabled, conn)
			| InitWaittime(22, "GROUPS", autoRun: false, 18, ScanItemMode.Enabled, conn)
			| InitWaittime(23, "HARDDISK", autoRun: false, 0, ScanItemMode.Enabled, conn)
			| InitWaittime(24, "IDECONTROLLER", autoRun: false, 30, ScanItemMode.Enabled, conn)
			| InitWaittime(25, "IEACTIVEX", autoRun: false, 10, ScanItemMode.Enabled, conn)
			| InitWaittime(26, "IEBARS", autoRun: false, 10, ScanItemMode.Enabled, conn)
			| InitWaittime(27, "IEBHO", autoRun: false, 10, ScanItemMode.Enabled, conn)
			| InitWaittime(28, "IEEXT", autoRun: false, 10, ScanItemMode.Enabled, conn)
			| InitWaittime(29, "INFRARED", autoRun: false, 40, ScanItemMode.Enabled, conn)
			| InitWaittime(30, "KEYBOARD", autoRun: false, 26, ScanItemMode.Enabled, conn)
			| InitWaittime(31, "MEMORY", autoRun: true, 10, ScanItemMode.Enabled, conn)
			| InitWaittime(32, "MEMORYARRAY", autoRun: true, 10, ScanItemMode.Enabled, conn)
			| InitWaittime(33, "NETWORK", autoRun: false, 3, ScanItemMode.Enabled, conn)
			| InitWaittime(34, "NETWORKCLIENT", autoRun: false, 5, ScanItemMode.Disabled, conn)
			| InitWaittime(35, "ONBOARDDEVICE", autoRun: false, 5, ScanItemMode.Disabled, conn)
			| InitWaittime(36, "OS", autoRun: false, 3, ScanItemMode.Enabled, conn)
			| InitWaittime(37, "OSRECOVERY", autoRun: false, 8, ScanItemMode.Enabled, conn)
			| InitWaittime(38, "PAGEFILE", autoRun: false, 20, ScanItemMode.Enabled, conn)
			| InitWaittime(39, "PARALLELPORT", autoRun: false, 34, ScanItemMode.Enabled, conn)
			| InitWaittime(40, "PCMCIA", autoRun: false, 35, ScanItemMode.Enabled, conn)
			| InitWaittime(41, "POINTING", autoRun: false, 28, ScanItemMode.Enabled, conn)
			| InitWaittime(42, "PORTABLEBATTERY", autoRun: false, 44, ScanItemMode.Enabled, conn)
			| InitWaittime(43, "PORTCONNECTOR", autoRun: false, 45, ScanItemMode.Enabled, conn)
			| InitWaittime(44, "POTSMODEM", autoRun: false, 30, ScanItemMode.Enabled, conn)
			| InitWaittime(45, "PRINTERS", autoRun: false, 10, ScanItemMode.Enabled, conn)
			| InitWaittime(46, "PROCESS", autoRun: false, 5, ScanItemMode.Disabled, conn)
			| InitWaittime(47, "PROCESSOR", autoRun: false, 50, ScanItemMode.Enabled, conn)
			| InitWaittime(48, "PROXY", autoRun: false, 5, ScanItemMode.Disabled, conn)
			| InitWaittime(49, "QUICKFIX", autoRun: true, 0, ScanItemMode.Enabled, conn)
			| InitWaittime(50, "REGISTRY", autoRun: false, 1, ScanItemMode.Enabled, conn)
			| InitWaittime(51, "SCSI", autoRun: false, 7, ScanItemMode.Enabled, conn)
			| InitWaittime(52, "SERIALNUMBER", autoRun: false, 40, ScanItemMode.Enabled, conn)
			| InitWaittime(53, "SERIALPORT", autoRun: false, 8, ScanItemMode.Enabled, conn)
			| InitWaittime(54, "SERVICES", autoRun: false, 6, ScanItemMode.Enabled, conn)
			| InitWaittime(55, "SHARES", autoRun: false, 7, ScanItemMode.Enabled, conn)
			| InitWaittime(56, "SOFTWARE", autoRun: true, 1, ScanItemMode.Enabled, conn)
			| InitWaittime(57, "SOUND", autoRun: false, 20, ScanItemMode.Enabled, conn)
			| InitWaittime(58, "SYSTEMENCLOSURE", autoRun: false, 20, ScanItemMode.Enabled, conn)
			| InitWaittime(59, "TAPE", autoRun: false, 20, ScanItemMode.Enabled, conn)
			| InitWaittime(60, "USBCONTROLLER", autoRun: false, 60, ScanItemMode.Enabled, conn)
			| InitWaittime(61, "USERS", autoRun: true, 7, ScanItemMode.Enabled, conn)
			| InitWaittime(62, "USERSINGROUP", autoRun: true, 2, ScanItemMode.Enabled, conn)
			| InitWaittime(63, "VIDEOCONTROLLER", autoRun: false, 34, ScanItemMode.Enabled, conn)
			| InitWaittime(64, "EVENTLOG", autoRun: true, 0, ScanItemMode.Enabled, conn)
			| InitWaittime(65, "MONITOR", autoRun: false, 14, ScanItemMode.Enabled, conn)
			| InitWaittime(66, "MAPPEDDRIVES", autoRun: false, 4, ScanItemMode.Enabled, conn)
			| InitWaittime(67, "NETWORKADAPTER", autoRun: false, 7, ScanItemMode.Enabled, conn)
			| InitWaittime(68, "SQLSERVER", autoRun: false, 3, ScanItemMode.Enabled, conn)
			| InitWaittime(69, "WARRANTY", autoRun: false, 120, ScanItemMode.Enabled, conn)
			| InitWaittime(70, "WARRANTYRETRY", autoRun: false, 2, ScanItemMode.Enabled, conn)
			| InitWaittime(71, "UPTIME", autoRun: false, 0, ScanItemMode.Enabled, conn)
			| InitWaittime(72, "ANTIVIRUS", autoRun: false, 1, ScanItemMode.Enabled, conn)
			| InitWaittime(73, "ENCRYPTABLEVOLUME", autoRun: false, 1, ScanItemMode.Enabled, conn)
			| InitWaittime(74, "TPM", autoRun: false, 1, ScanItemMode.Enabled, conn)
			| InitWaittime(75, "WINSAT", autoRun: false, 7, ScanItemMode.Enabled, conn)
			| InitWaittime(76, "MSSYSTEMINFORMATION", autoRun: false, 7, ScanItemMode.Enabled, conn)
			| InitWaittime(77, "VPROAMT", autoRun: false, 5, ScanItemMode.Disabled, conn)
			| InitWaittime(79, "FEATURES", autoRun: false, 1, ScanItemMode.Enabled, conn)
			| InitWaittime(80, "USBDEVICES", autoRun: false, 3, ScanItemMode.Enabled, conn)
			| InitWaittime(81, "VOLUME", autoRun: false, 0, ScanItemMode.Enabled, conn)
			| InitWaittime(82, "EXCHANGE", autoRun: false, 0, ScanItemMode.Enabled, conn)
			| InitWaittime(83, "WINDOWSCLUSTERLOG", autoRun: false, 0, ScanItemMode.Enabled, conn)
			| InitWaittime(84, "WINDOWSCLUSTER", autoRun: false, 0, ScanItemMode.Enabled, conn)
			| InitWaittime(85, "HYPERV", autoRun: false, 0, ScanItemMode.Enabled, conn)
			| InitWaittime(86, "HYPERVLOG", autoRun: false, 0, ScanItemMode.Enabled, conn)
			| InitWaittime(87, "SYSTEMDRIVERS", autoRun: false, 6, ScanItemMode.Enabled, conn)
			| InitWaittime(88, "PNPSIGNEDDRIVERS", autoRun: false, 6, ScanItemMode.Enabled, conn)
			| InitWaittime(89, "PRINTERDRIVERS", autoRun: false, 6, ScanItemMode.Enabled, conn)
			| InitWaittime(90, "LINUXPROCESSOR", autoRun: false, 50, ScanItemMode.Enabled, conn)
			| InitWaittime(91, "LINUXFILES", autoRun: false, 1, ScanItemMode.Enabled, conn)
			| InitWaittime(92, "LINUXUSERSANDGROUPS", autoRun: false, 7, ScanItemMode.Enabled, conn)
			| InitWaittime(93, "LINUXSOFTWARE", autoRun: false, 1, ScanItemMode.Enabled, conn))
		{
			// Runs only after at least one new wait-time row was added. It sets Waittime in every
			// tsysupdate row to the current date, using the repository's SQL expression.
			db.ExecuteNonQuery(conn, "UPDATE tsysupdate SET Waittime=" + scanConfig.SqlRepository.GetCurrentDateSql);
		}
	}

	/// <summary>
	/// Returns true only when no entry exists for cfgCode and the parameterised insert succeeds. An
	/// existing entry gives false, and so does any exception, which is logged at Info level rather
	/// than thrown.
	/// </summary>
	private bool InitWaittime(int cfgCode, string cfgName, bool autoRun, int waitdays, ScanItemMode mode, IDbConnection conn)
	{
		try
		{
			if (scanConfig.TsysWaitTime.GetData(cfgCode) == null)
			{
				db.ExecuteNonQuery(conn, "INSERT INTO TsysWaittime (CFGcode, CFGname, Waitdays, Trackchanges, Mode) VALUES (@CFGcode, @CFGname, @Waitdays, @Trackchanges, @Mode)", db.NewDBParameter("@CFGcode", cfgCode), db.NewDBParameter("@CFGname", cfgName), db.NewDBParameter("@Waitdays", waitdays), db.NewDBParameter("@Trackchanges", autoRun), db.NewDBParameter("@Mode", mode));
				return true;
			}
		}
		catch (Exception ex)
		{
			Logger.Info(ex, "Error during init time");
		}

		return false;
	}

	/// <summary>
	/// Writes each row as its column values in column order. Every value, including the last, is
	/// followed by a tab, and each row ends with CRLF. A table with no rows yields an empty string.
	/// </summary>
	public static string TableToText(DataTable dataTable)
	{
		StringBuilder str = new StringBuilder();
		foreach (DataRow row in dataTable.Rows)
		{
			foreach (DataColumn column in dataTable.Columns)
			{
				switch (Type.GetTypeCode(column.DataType))
				{
					case TypeCode.String:
						str.Append(StripTabsAndNewlines(row[column.ColumnName].ToString()));
						break;
					case TypeCode.Boolean:
						// Booleans are written as "1" or "0" rather than "True" or "False".
						str.Append(Convert.ToBoolean(row[column.ColumnName]) ? "1" : "0");
						break;
					default:
						str.Append(StripTabsAndNewlines(row[column.ColumnName].ToString()));
						break;
				}

				// The tab is appended after every column, so a row with three columns carries
				// three tabs before its CRLF.
				str.Append('\t');
			}

			str.Append("\r\n");
		}

		return str.ToString();
	}

	/// <summary>
	/// Removes tabs and CRLF pairs so that a value cannot break the tab-separated layout. A lone
	/// "\n" or "\r" is left in place.
	/// </summary>
	public static string StripTabsAndNewlines(string text)
	{
		text = text.Replace("\t", string.Empty);
		text = text.Replace("\r\n", string.Empty);
		return text;
	}
}
