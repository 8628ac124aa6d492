using System.Reflection;
using System.Text.Json.Nodes;
using Microsoft.Extensions.DependencyInjection;
using PrineMex;
using PrineMex.Config;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities.BaseClasses;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>
/// The Windows scan's core sections on by default (network adapters, services, updates, groups, users in groups, autoruns, disk
/// partitions: ComputerScanner.ScanWmi → WmiScanningManager.LS*) that save into the tables and uni/lookup tables 30-service.sql holds
/// for them, on the WMI stand-in's computer stubs/System.Management/samples/winlab05.json (127.0.0.5). As WindowsDeviceSectionsTests,
/// the test begins behind ScanOneComputer's licence check, on the service's own wiring, for a computer that is an asset already.
/// </summary>
[Collection("PrineMex in-process")]
public class WindowsCoreSectionsTests
{
    private const string Db = "miletra_wta_core";
    private static string Samples = "";
    private static readonly object Wiring = Wire();

    public WindowsCoreSectionsTests() { Assert.NotNull(Wiring); Use(); }

    private static void Use()
    {
        PrineMex.DL.Infrastructure.DB.Instance.ConnectionString =
            PrineMex.DL.Infrastructure.DB.EnrichConnectionString($"Data Source=127.0.0.1,3306;Initial Catalog={Db};User ID=miletra;Password=miletra");
        ServiceStart.ScanConfig.ConnectionString = PrineMex.DL.Infrastructure.DB.Instance.ConnectionString;
        ServiceStart.ScanConfig.ThisServer = ThisServer;
        var stamps = Sql(Db, $"SELECT GROUP_CONCAT(CONCAT('`', COLUMN_NAME, '` = NOW() + INTERVAL {++Switches} SECOND')) FROM information_schema.COLUMNS " +
                             "WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = 'tsysupdate' AND DATA_TYPE = 'datetime'");
        Sql(Db, $"UPDATE tsysupdate SET {stamps}");
        ServiceStart.ScanConfig.Refresh(PrineMex.DL.Infrastructure.DB.Instance, DiContainer.GetInstance<PrineMex.Utilities.IDateTimeService>());
    }

    private static object Wire()
    {
        var connectionString = $"Data Source=127.0.0.1,3306;Initial Catalog={Db};User ID=miletra;Password=miletra";
        var config = Path.Combine(Path.GetTempPath(), $"prinemex-wcore-{Guid.NewGuid():N}.config");
        File.WriteAllText(config, $"<?xml version=\"1.0\"?><configuration><connectionStrings><add name=\"miletra\" connectionString=\"{connectionString}\" /></connectionStrings></configuration>");
        AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", config);
        var root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "db", "create.sh"))) root = Path.GetDirectoryName(root)!;
        Samples = Path.Combine(root, "stubs", "System.Management", "samples");
        Environment.SetEnvironmentVariable("MILETRA_WMI_DIR", Samples);
        Sql("mysql", $"DROP DATABASE IF EXISTS {Db}");
        using (var p = System.Diagnostics.Process.Start("bash", [Path.Combine(root, "db", "create.sh"), Db])) p.WaitForExit();
        Sql(Db, "INSERT INTO tsysCredentials (CredID, Credname, Credtype, Username, Password) VALUES (2, 'lab admin', 1, 'labadmin', 'Lab-Pass1');" +
                "INSERT INTO tsysUniqueIpCredentials (IpAddress, CredID, Priority) VALUES ('127.0.0.5', 2, 0);" +
                $"INSERT INTO tsysASServers (ServerName) VALUES ('{ThisServer}');" +
                "INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, Assettype, IPAddress) VALUES (160, 'WORKGROUP\\\\WINLAB05\\\\', 'WINLAB05', -1, '127.0.0.5'), " +
                "(161, 'WORKGROUP\\\\WINLAB05B\\\\', 'WINLAB05', -1, '127.0.0.5')");
        var services = new ServiceCollection();
        DiContainer.Initialize(services);
        DiContainer.SetServiceProvider(services.BuildServiceProvider());
        ServiceStart.ScanConfig = DiContainer.GetInstance<ScanConfiguration>();
        ServiceStart.ScanConfig.ThisServer = ThisServer;
        ServiceStart.ScanConfig.LicenseCache = ServiceStart.ScanConfig.BuildLicenseCache();
        PrineMex.DL.Infrastructure.DB.Instance.ConnectionString = PrineMex.DL.Infrastructure.DB.EnrichConnectionString(connectionString);
        // the start's seeding of the scan sections, these seven on by default
        Use();   // the configuration's caches read this database (the seeding below adds the rows they lack)
        using (var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection()) DiContainer.GetInstance<IAssetCleanup>().ClearStaleData(connection);
        PrineMex.Utilities.DateSources.DateTimeServiceHelper.SetInstance(DiContainer.GetInstance<PrineMex.Utilities.IDateTimeService>());
        return ServiceStart.ScanConfig;
    }

    /// <summary>The WMI sections of the computer's scan (ScanOneComputer's WMI check, then ScanWmi), stored as the given asset.</summary>
    private static void Scan(int assetId, bool rescan)
    {
        var asset = DiContainer.GetInstance<Miletra.Scanning.IAssetFactory>().Create();
        asset.AssetID = assetId.ToString();
        asset.AssetName = "WINLAB05";
        asset.IpAddress = asset.OldIpAddress = "127.0.0.5";
        asset.ScanMethod = ScanMethod.ByAssetID;
        asset.LoggedOn = DateTime.Now;
        asset.ForceFullRescan = rescan;
        asset.TblWaitTime = ServiceStart.ScanConfig.TsysWaitTime.GetData().ToDictionary(p => p.ItemName, p => p, StringComparer.OrdinalIgnoreCase);
        asset.Credentials.AddAll(ServiceStart.ScanConfig.CredentialManager.GetAllCredentialsForAsset(asset, asset.OldIpAddress, false));
        asset.WmiInfo.Options = new System.Management.ConnectionOptions { Timeout = PrineMex.Interfaces.ScanUtils.GetWmiConnectTimeoutFromSettingsOrDefaultTo1Minute() };
        var scanner = (ComputerScanner)DiContainer.GetInstance<PrineMex.Interfaces.IComputerScanning>();
        using var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        PrineMex.DL.Infrastructure.DB.Instance.OpenConn(connection);
        Assert.True((bool)typeof(ComputerScanner).GetMethod("CheckWmiAccess", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(scanner, [asset, connection, false])!);
        // ScanSystemAndRebootIfRequested's step before the sections: which were scanned before (a section's history starts after that)
        typeof(ComputerScanner).GetMethod("FillLastScannedTimes", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(scanner, [asset, connection]);
        typeof(ComputerScanner).GetMethod("ScanWmi", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(scanner, [asset, connection]);
    }

    // each section's rows as the scan saves them, their text read through the uni/lookup tables
    private static readonly (string Table, string From, string Id, string Shown)[] Sections =
    [
        ("tblNetworkAdapter", "tblNetworkAdapter t", "NetworkAdapterID", "CONCAT_WS('|', NetConnectionID, Name, MACAddress, Speed)"),
        ("tblServices", "tblServices t JOIN tblservicesuni u ON u.ServiceuniqueID = t.ServiceuniqueID", "ServiceID",
         "CONCAT_WS('|', u.Name, u.Caption, REPLACE(u.Startname, '\\\\', '/'), t.StartID, t.StateID, t.Started, t.Acceptstop)"),
        ("tblQuickFixEngineering", "tblQuickFixEngineering t JOIN tblQuickFixEngineeringUni u ON u.QFEID = t.QFEID JOIN tblQuickFixEngineeringInstalledBy i ON i.installedbyID = t.InstalledbyID",
         "QuickFixEngineeringID", "CONCAT_WS('|', u.HotFixID, u.Description, REPLACE(i.installedby, '\\\\', '/'), t.InstalledOn)"),
        ("tblGroups", "tblGroups t JOIN tblgroupuni u ON u.groupid = t.GroupID", "GroupsID", "CONCAT_WS('|', u.name, u.sid)"),
        ("tblUsersInGroup", "tblUsersInGroup t", "UsersInGroupID", "CONCAT_WS('|', Groupname, Domainname, Username, Accounttype, Admingroup)"),
        ("tblAutorun", "tblAutorun t JOIN tblautorununi u ON u.AutorunUNI = t.AutorunUNI JOIN tblautorunloc l ON l.LocationID = t.LocationID", "AutorunID",
         "CONCAT_WS('|', u.Caption, REPLACE(u.Command, '\\\\', '/'), REPLACE(l.Location, '\\\\', '/'))"),
        ("tblDiskPartition", "tblDiskPartition t", "DiskPartitionID", "CONCAT_WS('|', `Index`, Type, Size, Bootable, BootPartition, StartingOffset)"),
        ("tblPhysicalMemory", "tblPhysicalMemory t", "PhysicalMemoryID", "CONCAT_WS('|', DeviceLocator, Capacity, MemoryType, Manufacturer, SerialNumber)"),
    ];

    private static string Rows((string Table, string From, string Id, string Shown) s, int assetId, bool ids = false) =>
        Sql(Db, $"SELECT {(ids ? $"t.{s.Id}, " : "")}{s.Shown} FROM {s.From} WHERE t.AssetID = {assetId} ORDER BY 1");

    [Fact]
    public void The_wmi_scan_saves_the_core_sections()
    {
        Scan(160, false);
        var hex = DateTime.FromFileTime(0x01da2b3c4d5e6f00).ToString();
        Assert.Equal(new[]
        {
            // not the Microsoft WAN miniport; speeds in Mbit/s (the asset is never marked Vista or later: the older query, without NetEnabled)
            "Ethernet|Intel(R) Ethernet Connection I219-LM|00:15:5D:05:00:01|1000\nWi-Fi|Realtek 8822CE Wireless LAN|00:15:5D:05:00:02|9223372036854",
            // start modes 3 auto, 4 manual, 5 disabled; states 4 running, 1 stopped
            "LabAgent|Lab Agent|NT AUTHORITY/LocalService|5|1|0|1\nSpooler|Print Spooler|LocalSystem|3|4|1|1\nwuauserv|Windows Update|LocalSystem|4|1|0|0",
            // InstalledOn as text, a FILETIME in hex read as one
            $"KB5011048|Update|WINLAB05/labadmin|{hex}\nKB5034441|Security Update|NT AUTHORITY/SYSTEM|{DateTime.Parse("1/10/2024")}",
            "Administrators|S-1-5-32-544\nUsers|S-1-5-32-545",
            "Administrators|LABDOM|Domain Admins|Group|1\nAdministrators|WINLAB05|labadmin|UserAccount|1\nUsers|WINLAB05|labuser|UserAccount|0",
            "Lab Notes|\"C:/Program Files/Lab/labnotes.exe\" /tray|Startup\nSecurityHealth|%windir%/system32/SecurityHealthSystray.exe|HKLM/SOFTWARE/Microsoft/Windows/CurrentVersion/Run",
            "0|GPT: System|104857600|1|1|1048576\n1|GPT: Basic Data|511377932288|0|0|122683392",
            // SMBIOSMemoryType (DDR4, 26) is the module's MemoryType; a module without it keeps Win32's
            "DIMM A|8589934592|26|LabRAM|A1B2C3D4\nDIMM B|8589934592|0|LabRAM|E5F6A7B8",
        }, Sections.Select(s => Rows(s, 160)).ToArray());
        Assert.Equal("", Sql(Db, "SELECT Errortext FROM tblerrors WHERE Errortext REGEXP 'tblNetworkAdapter|tblServices|tblQuickFix|tblGroup|tblUsersInGroup|tblAutorun|tblDiskPartition'"));
    }

    [Fact]
    public void A_rescan_updates_and_removes_only_the_rows_that_changed()
    {
        Sql(Db, "UPDATE TsysWaittime SET Trackchanges = 1");   // change tracking on for every section (Scanning/Itemwaittime)
        Use();
        Scan(161, false);
        var before = Sections.Select(s => Rows(s, 161, true)).ToArray();

        // the computer again: the Ethernet link at 100 Mbit/s, the spooler stopped, the updates, a group, a member and an autorun gone,
        // the data partition grown, a memory module taken out
        var folder = Directory.CreateTempSubdirectory("wmicore").FullName;
        var computer = JsonNode.Parse(File.ReadAllText(Path.Combine(Samples, "winlab05.json")))!;
        JsonArray Class(string name) => computer["Namespaces"]!["root\\cimv2"]![name]!.AsArray();
        JsonObject Row(string name, string property, string value) => Class(name).OfType<JsonObject>().First(o => (string?)o[property] == value);
        Row("Win32_NetworkAdapter", "NetConnectionID", "Ethernet")["Speed"] = 100000000;
        Row("Win32_Service", "Name", "Spooler")["State"] = "Stopped";
        Row("Win32_Service", "Name", "Spooler")["Started"] = false;
        Row("Win32_DiskPartition", "Type", "GPT: Basic Data")["Size"] = 611377932288;
        Class("Win32_QuickFixEngineering").Clear();
        Class("Win32_Group").Remove(Row("Win32_Group", "Name", "Users"));
        Class("Win32_GroupUser").Remove(Class("Win32_GroupUser").Last());
        Class("Win32_StartupCommand").Remove(Row("Win32_StartupCommand", "Caption", "Lab Notes"));
        Class("Win32_PhysicalMemory").Remove(Row("Win32_PhysicalMemory", "DeviceLocator", "DIMM B"));
        File.WriteAllText(Path.Combine(folder, "winlab05.json"), computer.ToJsonString());
        Environment.SetEnvironmentVariable("MILETRA_WMI_DIR", folder);
        try { Scan(161, true); }
        finally { Environment.SetEnvironmentVariable("MILETRA_WMI_DIR", Samples); Directory.Delete(folder, true); }

        string Line(int section, string start) => before[section].Split('\n').First(l => l.Split('\t')[1].StartsWith(start));
        string Changed(int section, string start, string from, string to) => string.Join("\n", before[section].Split('\n').Select(l => l == Line(section, start) ? l.Replace(from, to) : l));
        string Without(int section, string start) => string.Join("\n", before[section].Split('\n').Where(l => l != Line(section, start)));
        Assert.Equal(new[]
        {
            Changed(0, "Ethernet", "|1000", "|100"), Changed(1, "Spooler", "|3|4|1|", "|3|1|0|"), "", Without(3, "Users"),
            Without(4, "Users|WINLAB05|labuser"), Without(5, "Lab Notes"), Changed(6, "1|", "511377932288", "611377932288"), Without(7, "DIMM B"),
        }, Sections.Select(s => Rows(s, 161, true)).ToArray());
        // MEMORY, QUICKFIX and USERSINGROUP are tracked from the start: the asset's history holds the removed module, updates and member (Action 2;
        // the second row of a table takes the schema SchemaCache cached for the first)
        Assert.Equal("KB5011048|2\nKB5034441|2", Sql(Db, "SELECT CONCAT_WS('|', u.HotFixID, h.Action) FROM tblQuickFixEngineeringhist h JOIN tblQuickFixEngineeringUni u ON u.QFEID = h.QFEID WHERE h.AssetID = 161 ORDER BY 1"));
        Assert.Equal("DIMM B|2", Sql(Db, "SELECT CONCAT_WS('|', DeviceLocator, Action) FROM tblPhysicalMemoryhist WHERE AssetID = 161"));
        Assert.Equal("labuser|2", Sql(Db, "SELECT CONCAT_WS('|', Username, Action) FROM tblUsersInGrouphist WHERE AssetID = 161 AND Lastchanged IS NOT NULL"));
        // and a section tracked once switched on: the adapter's changed speed (Action 3)
        Assert.Equal("Ethernet|100|3", Sql(Db, "SELECT CONCAT_WS('|', NetConnectionID, Speed, Action) FROM tblNetworkAdapterhist WHERE AssetID = 161"));
    }

    // the scan's step after the system sections adds its bit to the asset's scanned-by mask: bit 1, the number the scanner's other build writes
    [Fact]
    public void The_computer_scan_adds_bit_1_to_the_assets_scanned_by()
    {
        Sql(Db, "UPDATE tblAssets SET ScannedBy = 8 WHERE AssetID = 160");
        var asset = DiContainer.GetInstance<Miletra.Scanning.IAssetFactory>().Create();
        asset.AssetID = "160";
        using var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        ((ComputerScanner)DiContainer.GetInstance<PrineMex.Interfaces.IComputerScanning>()).WriteScannedBy(asset, connection);
        Assert.Equal("9", Sql(Db, "SELECT ScannedBy FROM tblAssets WHERE AssetID = 160"));
    }
}
