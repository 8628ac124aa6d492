using System.Reflection;
using System.Text;
using System.Xml;
using Miletra.Echo.Client.BL.Scanning.Windows;
using Miletra.Echo.Server.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Domain.Mac;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>
/// The agent (084) on Windows: its scan of this computer (WMI and the registry provider of the stand-in computer
/// stubs/System.Management/samples/winlab01.json, named as the local computer by MILETRA_WMI_LOCAL) handed to /lsagent as the XML the
/// agent queue's PushScanningService reads. Off Windows the program's settings answer Linux, so the agent is built as the program builds
/// it with the settings answering Windows. Without a licence the API turns the agent away (AgentTests): the round goes to the handler as
/// the API hands it over, as in AgentRoundTests; the computer is an asset already (no new asset without a licence).
/// </summary>
[Collection("PrineMex in-process")]
public class AgentWindowsScanTests
{
    private const string Db = "miletra_agw_test";
    private const string Group = "cccccccc-0000-0000-0000-000000000002";
    private static readonly object Wiring = SavePipelineTests.WireOwn(Db);

    private sealed class OnWindows : ConfigSettingsProvider
    {
        public override OperatingSystemFamily OperatingSystemFamily => OperatingSystemFamily.Windows;
    }

    public AgentWindowsScanTests()
    {
        Assert.NotNull(Wiring);
        Setup(Db);
    }

    /// <summary>The database's agent groups and relay key, the caches read from it.</summary>
    internal static void Setup(string db)
    {
        SavePipelineTests.Use(db);
        // the start's cache of the OS codes written to tsysOS
        ServiceStart.CaseInsensitiveCache ??= new(StringComparer.InvariantCultureIgnoreCase);
        Sql(db, "DELETE FROM tblEchoRelayConfig; DELETE FROM tblEchoGroups; DELETE FROM tblEchoAssets; DELETE FROM tsysDeploymentSchedules;" +
                $"INSERT INTO tblEchoRelayConfig (ServerName, RelayKey) VALUES ('{ThisServer}', 'dddddddd-0000-0000-0000-000000000002');" +
                "INSERT INTO tsysDeploymentSchedules (ScheduleID, ScheduleName, StartTime, ExecutionMode, `Interval`) VALUES (5, 'hourly', '2026-01-01 08:00', 'Interval', 36000000000);" +
                $"INSERT INTO tblEchoGroups (LsAgentGroupID, Name, IsDefault, ScheduleID) VALUES ('{Group}', 'Default', 1, 5)");
    }

    /// <summary>A Windows round of the agent on the stand-in computer of the file; the queued scan saved past the agent queue's licence
    /// check (PushScanningService.ProcessScanXml stops there without a licence): the computer's values from the XML's top as ProcessScanXml
    /// reads them, its Windows save and the agent's link. The computer is asset 61, as an earlier scan stored it.</summary>
    internal static ScanConfig Round(string computerFile, string db = Db, string? sections = null)
    {
        Environment.SetEnvironmentVariable("MILETRA_WMI_LOCAL", computerFile);
        try
        {
            var (client, config, _) = AgentRoundTests.Agent("[Server]\nAddress=127.0.0.1\nPort=9524\n", new OnWindows());
            Sql(db, string.Concat(new[] { "tblCPlogoninfo", "tblerrors", "tblOperatingsystem", "tblPROCESSOR", "tblSoftware", "tblNetwork" }.Select(t => $"DELETE FROM {t} WHERE AssetID = 61;")) +
                    "INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, IPAddress, Mac, AssetType) VALUES (61, 'WORKGROUP\\\\WINLAB01', 'old', '127.0.0.1', '02:00:4C:AB:00:01', -1) " +
                    // kept between rounds (deleting it takes its rows with it, as the database's cascades do)
                    "ON DUPLICATE KEY UPDATE AssetUnique = VALUES(AssetUnique), AssetName = 'old', IPAddress = VALUES(IPAddress), Mac = VALUES(Mac), AssetType = -1");
            using var http = new HttpClient(new AgentRoundTests.LsAgentApi());
            client.RunRound(http);
            Assert.Equal(Group, config.Current.GroupId);
            Assert.True(DiContainer.GetInstance<PrineMex.BL.Echo.IAgentScanQueueManager>().TryDequeue(out var queued));
            var info = new PrineMex.Domain.Echo.LsScanInfo { DecompressedData = queued.GetScanData(PrineMex.Utilities.Zipping.ZippingUtils.Decompress, Encoding.UTF8),
                FromLsAgent = true, AgentScanSource = queued.LsAgentScanSource, AssetId = queued.AssetId };
            info.LsAgentVersion = info.GetLsAgentVersionFromXml();
            var document = new XmlDocument();
            document.LoadXml(info.DecompressedData);
            if (sections != null) document.GetElementsByTagName("Details")[0]!.InnerXml += sections;
            string? Tag(string name) => document.DocumentElement![name]?.GetAttribute("value");
            var asset = DiContainer.GetInstance<Miletra.Scanning.IAssetFactory>().Create();
            (asset.ScanMethod, asset.AssetUnique, asset.AssetName, asset.Domain, asset.UserDomain, asset.UserName, asset.IpAddress) =
                (ScanMethod.LSAGENT, Tag("SystemInfo"), Tag("Name"), Tag("Domain"), Tag("UserDomain"), Tag("UserName"), Tag("IpAddress"));
            (asset.OScode, asset.OSVersion, asset.OSBuildNumber, asset.AssetType, asset.LsAgentVersion, asset.LoggedOn) =
                (Tag("OSCaption"), Tag("OSVersion"), Tag("OSBuildNumber"), AssetTypes.Windows, Tag("ScanVersion"), DateTime.Now);
            asset.MacAddresses.AddFirst(Tag("FirstMac")!);
            info.AssetUnique = asset.AssetUnique;
            var push = DiContainer.GetInstance<PrineMex.BL.Echo.IPushScanning>();
            typeof(PushScanningService).GetMethod("SaveWindowsScan", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(push, [asset, info, document, "", true]);
            using (var context = new PrineMex.DL.DatabaseContext()) DiContainer.GetInstance<PrineMex.BL.Echo.IEchoManager>().LinkLsAgentAsset(info, 61, context);
            return config;
        }
        finally
        {
            Environment.SetEnvironmentVariable("MILETRA_WMI_LOCAL", null);
        }
    }

    internal static string Sample(string name)
    {
        var root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "db", "create.sh"))) root = Path.GetDirectoryName(root)!;
        return Path.Combine(root, "stubs", "System.Management", "samples", name);
    }

    // a Windows round: the scan of the computer's WMI classes and uninstall keys queued, the configuration read; saved to the computer's
    // asset (name, domain, IP, MAC, OS version, maker and model) with its logged-on user, its sections and the agent's key (the OS code the list of
    // operating systems has already is kept: the save used to stop there)
    [Fact]
    public void A_windows_agent_round_hands_in_the_computers_wmi_scan_and_it_is_saved_with_its_sections()
    {
        var config = Round(Sample("winlab01.json"));
        Assert.Equal("WINLAB01\tWORKGROUP\t127.0.0.1\t02:00:4C:AB:00:01\t10.0.19045\t19045", Sql(Db, "SELECT AssetName, Domain, IPAddress, Mac, Version, BuildNumber FROM tblAssets WHERE AssetID = 61"));
        Assert.Equal("WINLAB01\tlabuser", Sql(Db, "SELECT Domain, Username FROM tblCPlogoninfo WHERE AssetID = 61"));
        Assert.Equal($"{config.AgentKey}\t{Group}\t61", Sql(Db, "SELECT LsAgentAssetID, LsAgentGroupID, AssetID FROM tblEchoAssets"));
        Assert.Equal("Microsoft Windows 10 Pro\t10.0.19045", Sql(Db, "SELECT Caption, Version FROM tblOperatingsystem WHERE AssetID = 61"));
        Assert.Equal("LAB-SN-0001", Sql(Db, "SELECT SerialNumber FROM tblBIOS WHERE AssetID = 61"));
        Assert.Equal("Lab CPU 8 cores", Sql(Db, "SELECT Name FROM tblPROCESSOR WHERE AssetID = 61"));
        Assert.Equal("02:00:4C:AB:00:01\t127.0.0.1", Sql(Db, "SELECT MACaddress, IPAddress FROM tblNetwork WHERE AssetID = 61"));
        Assert.Equal("x64-based PC", Sql(Db, "SELECT SystemType FROM tblComputersystem WHERE AssetID = 61"));
        Assert.Equal("LabVendor\tLab PC 3000\tLAB-SN-0001", Sql(Db, "SELECT Manufacturer, Model, Serialnumber FROM tblAssetCustom WHERE AssetID = 61"));
        Assert.Equal("4C4C4544-0031-3310-8050-B4C04F4A3332\tLab PC 3000\t1.0", Sql(Db, "SELECT UUID, Name, Version FROM tblComputerSystemProduct WHERE AssetID = 61"));
        Assert.Equal("3", Sql(Db, "SELECT COUNT(*) FROM tblSoftware WHERE AssetID = 61 AND MsStore = 0"));
    }

    // a pushed scan's event log section (an ITEM per event, as Win32_NTLogEvent names its properties): each event newer than the asset's
    // last one is saved with the ids the save sets on the row (it stopped at tblNtlog's missing LogfileID and saved no event)
    [Fact]
    public void A_pushed_scans_event_log_is_saved_to_the_assets_events()
    {
        Sql(Db, "DELETE FROM tblNtlog WHERE AssetID = 61");
        var at = DateTime.Now.AddHours(-1);
        Round(Sample("winlab01.json"), sections: "<EVENTLOG><ITEM><Logfile value=\"System\" /><Eventcode value=\"7036\" /><Eventtype value=\"3\" />" +
            "<SourceName value=\"Service Control Manager\" /><User value=\"\" /><Message value=\"The service entered the running state.\" />" +
            $"<TimeGenerated value=\"{at:yyyyMMddHHmmss}.000000-000\" /></ITEM></EVENTLOG>");
        Assert.Equal("System\t7036\t3\tService Control Manager\tThe service entered the running state.",
            Sql(Db, "SELECT Logfile, Eventcode, Eventtype, Sourcename, Message FROM tblNtlog WHERE AssetID = 61"));
    }

    // a computer whose WMI gives no operating system: the scan carries no OS code, so the save takes it for a corrupt report (WMI to be
    // repaired): the asset keeps its logon and gets the error, none of the sections are saved
    [Fact]
    public void A_scan_without_an_operating_system_is_kept_as_an_error_of_the_asset_not_saved()
    {
        var computer = System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(Sample("winlab01.json")))!;
        computer["Namespaces"]!["root\\cimv2"]!.AsObject().Remove("Win32_OperatingSystem");
        var file = Path.Combine(Directory.CreateTempSubdirectory("agw").FullName, "nowmi-os.json");
        File.WriteAllText(file, computer.ToJsonString());
        Round(file);
        Assert.Equal("WINLAB01\tlabuser", Sql(Db, "SELECT Domain, Username FROM tblCPlogoninfo WHERE AssetID = 61"));
        Assert.Contains("Corrupt LsAgent data", Sql(Db, "SELECT * FROM tblerrors WHERE AssetID = 61"));
        Assert.Equal("0\t0", Sql(Db, "SELECT (SELECT COUNT(*) FROM tblPROCESSOR WHERE AssetID = 61), (SELECT COUNT(*) FROM tblSoftware WHERE AssetID = 61)"));
    }
}
