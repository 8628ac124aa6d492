using System.Reflection;
using System.Xml;
using PrineMex;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities.BaseClasses;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>
/// The Windows scan's last logon and MAC steps (ComputerScanner.CheckWmiAccess → LogonManager.GetLastLogon, UpdateMacAddresses →
/// AssetNetworkManager.GetMacAddress) on the WMI stand-in's computer stubs/System.Management/samples/winlab01.json (127.0.0.1), and the
/// agent queue's Windows cluster log section (PushScanningService.GetDataFromXMLNodes → WindowsClusterLogManager.SaveWindowsClusterLogsOfAsset).
/// Without a licence ScanOneComputer stops at its asset-creation check and the agent queue's Windows scan before its XML is read, so
/// these tests begin behind those checks, on the service's own wiring, for computers that are assets already.
/// </summary>
[Collection("PrineMex in-process")]
public class WindowsG7SectionsTests
{
    private const string Db = "miletra_svc6c_g7";
    private static readonly object Wiring = Wire();

    public WindowsG7SectionsTests() { Assert.NotNull(Wiring); SavePipelineTests.Use(Db); ServiceStart.ScanConfig.ThisServer = ThisServer; }

    private static object Wire()
    {
        var wiring = SavePipelineTests.WireOwn(Db);
        var root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "db", "create.sh"))) root = Path.GetDirectoryName(root)!;
        Environment.SetEnvironmentVariable("MILETRA_WMI_DIR", Path.Combine(root, "stubs", "System.Management", "samples"));
        Sql(Db, "INSERT INTO tsysCredentials (CredID, Credname, Credtype, Username, Password) VALUES (2, 'lab admin', 1, 'labadmin', 'Lab-Pass1');" +
                "INSERT INTO tsysUniqueIpCredentials (IpAddress, CredID, Priority) VALUES ('127.0.0.1', 2, 0)");
        return wiring;
    }

    /// <summary>The computer as the dispatch job hands it to the scan, stored as the given asset.</summary>
    private static ScanningAsset Computer(int assetId)
    {
        Sql(Db, $"INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, Assettype, IPAddress) VALUES ({assetId}, 'WORKGROUP\\\\WINLAB01\\\\{assetId}', 'WINLAB01', -1, '127.0.0.1')");
        var asset = DiContainer.GetInstance<Miletra.Scanning.IAssetFactory>().Create();
        asset.AssetID = assetId.ToString();
        asset.AssetName = "WINLAB01";
        asset.IpAddress = asset.OldIpAddress = "127.0.0.1";
        asset.ScanMethod = ScanMethod.ByAssetID;
        asset.LoggedOn = DateTime.Now;
        asset.TblWaitTime = ServiceStart.ScanConfig.TsysWaitTime.GetData().ToDictionary(p => p.ItemName, p => p, StringComparer.OrdinalIgnoreCase);
        asset.Credentials.AddAll(ServiceStart.ScanConfig.CredentialManager.GetAllCredentialsForAsset(asset, asset.OldIpAddress, false));
        asset.WmiInfo.Options = new System.Management.ConnectionOptions { Timeout = PrineMex.Interfaces.ScanUtils.GetWmiConnectTimeoutFromSettingsOrDefaultTo1Minute() };
        return asset;
    }

    private static void Step(string name, ScanningAsset asset)
    {
        var scanner = (ComputerScanner)DiContainer.GetInstance<PrineMex.Interfaces.IComputerScanning>();
        using var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        PrineMex.DL.Infrastructure.DB.Instance.OpenConn(connection);
        typeof(ComputerScanner).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(scanner, name == "CheckWmiAccess" ? [asset, connection, false] : [asset, connection]);
    }

    [Fact]
    public void The_windows_scans_wmi_check_takes_the_computers_last_logon_from_its_logon_history()
    {
        Sql(Db, "DELETE FROM tblAssets WHERE AssetID IN (120, 122); DELETE FROM tblCPlogoninfo;" +
                "INSERT INTO tblCPlogoninfo (AssetID, Domain, Username, logontime) VALUES (120, 'LAB', 'bert', '2026-12-18 09:00'), (120, 'LAB', 'anna', '2026-12-17 09:00'), (121, 'LAB', 'carl', '2026-12-19 09:00')");
        var known = Computer(120);
        Step("CheckWmiAccess", known);
        Assert.Equal(("LAB", "bert"), (known.UserDomain, known.UserName));
        // a computer nobody has logged on to keeps no user
        var fresh = Computer(122);
        Step("CheckWmiAccess", fresh);
        Assert.Equal((null, ""), (fresh.UserDomain, fresh.UserName));
    }

    [Fact]
    public void The_mac_of_the_adapter_stored_with_the_scanned_address_goes_first()
    {
        Sql(Db, "DELETE FROM tblAssets WHERE AssetID IN (130, 131); DELETE FROM tblNetwork WHERE AssetID IN (130, 131);" +
                // the earlier scan's adapters: 130's holds the address it is scanned at, 131's another
                "INSERT INTO tblNetwork (AssetID, `Index`, IPAddress, MACaddress) VALUES (130, 1, '127.0.0.1,fe80::1', '02:00:4C:AB:00:01'), (131, 1, '192.0.2.31', '02:00:4C:AB:00:01')");
        List<string> Macs(int assetId)
        {
            var asset = Computer(assetId);
            asset.MacAddresses.AddFirst("02:00:00:00:00:99");   // as the IP scan found it
            Step("UpdateMacAddresses", asset);
            return asset.MacAddresses.ToList();
        }
        Assert.Equal(["02:00:4C:AB:00:01", "02:00:00:00:00:99"], Macs(130));
        Assert.Equal(["02:00:00:00:00:99", "02:00:4C:AB:00:01"], Macs(131));
    }

    [Fact]
    public void A_windows_agent_scans_cluster_log_events_are_saved_under_its_cluster_node()
    {
        Sql(Db, "DELETE FROM tblAssets WHERE AssetID IN (140, 141); DELETE FROM tblWindowsClusterNode; DELETE FROM tblWindowsClusterLog; DELETE FROM tblNtlogMessage;" +
                "INSERT INTO tblWindowsClusterNode (WindowsClusterId, AssetId) VALUES (5, 140)");
        var push = (PushScanningService)DiContainer.GetInstance<PrineMex.BL.Echo.IPushScanning>();
        var document = new XmlDocument();
        document.LoadXml("<Scan><Details><WINDOWSCLUSTERLOG><LOG><MessageContent>Cluster node 'NODE2' was removed from the active failover cluster membership.</MessageContent></LOG>" +
                         "<LOG><MessageContent>Cluster resource 'Disk 1' came online.</MessageContent></LOG></WINDOWSCLUSTERLOG></Details></Scan>");
        void Save(int assetId)
        {
            var asset = Computer(assetId);
            asset.ScanMethod = ScanMethod.LSAGENT;
            using var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
            PrineMex.DL.Infrastructure.DB.Instance.OpenConn(connection);
            typeof(PushScanningService).GetMethod("GetDataFromXMLNodes", BindingFlags.NonPublic | BindingFlags.Instance)!
                .Invoke(push, [asset, document, "tblWindowsClusterLog", "WINDOWSCLUSTERLOG", connection]);
        }
        Save(140);
        // an asset that is no cluster node has nowhere to keep them
        Save(141);
        Assert.Equal("5\t140\tCluster node 'NODE2' was removed from the active failover cluster membership.\t1\n5\t140\tCluster resource 'Disk 1' came online.\t1",
            Sql(Db, "SELECT n.WindowsClusterId, n.AssetId, m.Message, l.TimeGenerated > NOW() - INTERVAL 1 MINUTE FROM tblWindowsClusterLog l " +
                    "JOIN tblWindowsClusterNode n ON n.WindowsClusterNodeId = l.WindowsClusterNodeScannedId JOIN tblNtlogMessage m ON m.MessageID = l.EventMessageId ORDER BY l.Id"));
    }
}
