using System.Reflection;
using System.Text;
using System.Xml;
using Miletra.Echo.Client.BL.Scanning.Windows;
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
        SavePipelineTests.Use(Db);
        // the start's cache of the OS codes written to tsysOS
        ServiceStart.CaseInsensitiveCache ??= new(StringComparer.InvariantCultureIgnoreCase);
        Sql(Db, "DELETE FROM tblEchoRelayConfig; DELETE FROM tblEchoGroups; DELETE FROM tblEchoAssets; DELETE FROM tsysDeploymentSchedules;" +
                $"INSERT INTO tblEchoRelayConfig (ServerName, RelayKey) VALUES ('{ThisServer}', 'dddddddd-0000-0000-0000-000000000002');" +
                "INSERT INTO tsysDeploymentSchedules (ScheduleID, ScheduleName, StartTime, ExecutionMode, `Interval`) VALUES (5, 'hourly', '2026-01-01 08:00', 'Interval', 36000000000);" +
                $"INSERT INTO tblEchoGroups (LsAgentGroupID, Name, IsDefault, ScheduleID) VALUES ('{Group}', 'Default', 1, 5)");
    }

    // a Windows round: the scan of the computer's WMI classes and uninstall keys queued, the configuration read; the queue's job saves it
    // to the computer's asset (name, OS, IP, MAC, maker) with its sections and links the agent's key
    [Fact]
    public async Task A_windows_agent_round_hands_in_the_computers_wmi_scan_and_it_is_saved_with_its_sections()
    {
        var root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "db", "create.sh"))) root = Path.GetDirectoryName(root)!;
        Environment.SetEnvironmentVariable("MILETRA_WMI_LOCAL", Path.Combine(root, "stubs", "System.Management", "samples", "winlab01.json"));
        try
        {
            var (client, config, _) = AgentRoundTests.Agent("[Server]\nAddress=127.0.0.1\nPort=9524\n", new OnWindows());
            Sql(Db, "DELETE FROM tblAssets WHERE AssetID = 61;" +
                    "INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, IPAddress, Mac, AssetType) VALUES (61, 'WORKGROUP\\\\WINLAB01', 'old', '127.0.0.1', '02:00:4C:AB:00:01', -1)");
            using var http = new HttpClient(new AgentRoundTests.LsAgentApi());
            client.RunRound(http);
            Assert.Equal(Group, config.Current.GroupId);
            // the agent queue's job stops at PushScanningService.ProcessScanXml's licence check: the queued file goes through the steps
            // ProcessScanXml runs past it (the computer's values from the XML's top, the Windows save, the agent's link)
            Assert.True(DiContainer.GetInstance<PrineMex.BL.Echo.IAgentScanQueueManager>().TryDequeue(out var queued));
            var info = new PrineMex.Domain.Echo.LsScanInfo { DecompressedData = queued.GetScanData(PrineMex.Utilities.Zipping.ZippingUtils.Decompress, Encoding.UTF8),
                FromLsAgent = true, AgentScanSource = queued.LsAgentScanSource, AssetId = queued.AssetId };
            info.LsAgentVersion = info.GetLsAgentVersionFromXml();
            var document = new XmlDocument();
            document.LoadXml(info.DecompressedData);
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

            Assert.Equal("WINLAB01\tWORKGROUP\t127.0.0.1\t02:00:4C:AB:00:01\t10.0.19045\t19045", Sql(Db, "SELECT AssetName, Domain, IPAddress, Mac, Version, BuildNumber FROM tblAssets WHERE AssetID = 61"));
            Assert.Equal("WINLAB01\tlabuser", Sql(Db, "SELECT Domain, Username FROM tblCPlogoninfo WHERE AssetID = 61"));
            Assert.Equal($"{config.AgentKey}\t{Group}\t61", Sql(Db, "SELECT LsAgentAssetID, LsAgentGroupID, AssetID FROM tblEchoAssets"));
            Assert.Equal("LabVendor\tLab PC 3000", Sql(Db, "SELECT Manufacturer, Model FROM tblAssetCustom WHERE AssetID = 61"));
            Assert.Equal("Microsoft Windows 10 Pro\t10.0.19045", Sql(Db, "SELECT Caption, Version FROM tblOperatingsystem WHERE AssetID = 61"));
            Assert.Equal("LAB-SN-0001", Sql(Db, "SELECT SerialNumber FROM tblBIOS WHERE AssetID = 61"));
            Assert.Equal("Lab CPU 8 cores", Sql(Db, "SELECT Name FROM tblPROCESSOR WHERE AssetID = 61"));
            Assert.Equal("02:00:4C:AB:00:01\t127.0.0.1", Sql(Db, "SELECT MACaddress, IPAddress FROM tblNetwork WHERE AssetID = 61"));
            Assert.Equal("x64-based PC", Sql(Db, "SELECT SystemType FROM tblComputersystem WHERE AssetID = 61"));
            Assert.Equal("3", Sql(Db, "SELECT COUNT(*) FROM tblSoftware WHERE AssetID = 61"));
        }
        finally
        {
            Environment.SetEnvironmentVariable("MILETRA_WMI_LOCAL", null);
        }
    }
}
