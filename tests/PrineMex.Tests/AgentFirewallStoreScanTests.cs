using System.Text.Json.Nodes;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>
/// The agent's (084) Windows scan with the firewall's rules (FirewallManager) and the logged-on user's MS Store apps
/// (MsStoreScanningManager), read from the registry of the stand-in computer (stubs/System.Management/samples/winlab01.json), saved past
/// the agent queue's licence check as AgentWindowsScanTests saves the scan (without a licence the API turns the agent away).
/// </summary>
[Collection("PrineMex in-process")]
public class AgentFirewallStoreScanTests
{
    private const string Db = "miletra_agf_test";
    private const string RulesKey = @"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services\SharedAccess\Parameters\FirewallPolicy\FirewallRules";
    private static readonly object Wiring = SavePipelineTests.WireOwn(Db);

    public AgentFirewallStoreScanTests()
    {
        Assert.NotNull(Wiring);
        AgentWindowsScanTests.Setup(Db);
    }

    private static string Rules() => Sql(Db, "SELECT KeyName, Name, RuleGroup, Action, Active, Direction, Protocol, Profiles, LocalPorts, RemotePorts, RemoteAddresses, Application, Service " +
                                             "FROM tblFirewallRule WHERE AssetID = 61 ORDER BY KeyName");

    // (the query's output escapes backslashes)
    // the rules saved one per registry value (repeated fields comma-joined); the user's Store apps saved as programs marked MsStore (a name
    // given only as a resource is the package's name); a second scan with one rule gone and one turned on deletes and updates those rows
    [Fact]
    public void The_agents_firewall_rules_and_store_apps_are_saved_and_a_later_scan_updates_the_rules()
    {
        AgentWindowsScanTests.Round(AgentWindowsScanTests.Sample("winlab01.json"), Db);
        Assert.Equal(string.Join("\n",
            "CoreNet-DHCP-In\t@FirewallAPI.dll,-25301\t@FirewallAPI.dll,-25000\tAllow\t1\tIn\t17\tDomain,Private,Public\t68\t67\tNULL\t%SystemRoot%\\\\system32\\\\svchost.exe\tdhcp",
            "RemoteDesktop-UserMode-In-TCP\tRemote Desktop - User Mode (TCP-In)\tRemote Desktop\tAllow\t0\tIn\t6\tNULL\t3389\tNULL\tNULL\t%SystemRoot%\\\\system32\\\\svchost.exe\ttermservice",
            "{6A1F2C3B-1111-4C2D-9E0F-0000000000A1}\tLab Editor mail block\tNULL\tBlock\t1\tOut\t6\tNULL\tNULL\t25\t10.0.0.0/255.0.0.0\tC:\\\\Program Files\\\\Lab Editor\\\\labedit.exe\tNULL"), Rules());
        Assert.Equal("Microsoft.ZuneMusic\t8wekyb3d8bbwe\t11.2211.4.0\tC:\\\\Program Files\\\\WindowsApps\\\\Microsoft.ZuneMusic_11.2211.4.0_x64__8wekyb3d8bbwe\n" +
                     "Windows Calculator\t8wekyb3d8bbwe\t11.2210.0.0\tC:\\\\Program Files\\\\WindowsApps\\\\Microsoft.WindowsCalculator_11.2210.0.0_x64__8wekyb3d8bbwe",
            Sql(Db, "SELECT u.softwareName, u.SoftwarePublisher, s.softwareVersion, s.InstallLocation FROM tblSoftware s JOIN tblSoftwareUni u ON u.SoftID = s.softID " +
                    "WHERE s.AssetID = 61 AND s.MsStore = 1 ORDER BY u.softwareName"));
        var ids = Sql(Db, "SELECT FirewallRuleID FROM tblFirewallRule WHERE AssetID = 61 AND KeyName <> 'CoreNet-DHCP-In' ORDER BY KeyName").Split('\n');

        var computer = JsonNode.Parse(File.ReadAllText(AgentWindowsScanTests.Sample("winlab01.json")))!;
        var rules = computer["Registry"]![RulesKey]!.AsObject();
        rules.Remove("CoreNet-DHCP-In");
        rules["RemoteDesktop-UserMode-In-TCP"] = ((string)rules["RemoteDesktop-UserMode-In-TCP"]!).Replace("Active=FALSE", "Active=TRUE");
        var file = Path.Combine(Directory.CreateTempSubdirectory("agf").FullName, "winlab01.json");
        File.WriteAllText(file, computer.ToJsonString());
        AgentWindowsScanTests.Round(file, Db);
        Assert.Equal($"RemoteDesktop-UserMode-In-TCP\t1\t{ids[0]}\n{{6A1F2C3B-1111-4C2D-9E0F-0000000000A1}}\t1\t{ids[1]}",
            Sql(Db, "SELECT KeyName, Active, FirewallRuleID FROM tblFirewallRule WHERE AssetID = 61 ORDER BY KeyName"));
    }

    // the Store apps section turned off (tsysWaittime, as the save reads it): the scan's Store apps are dropped, its other programs saved
    [Fact]
    public void Store_apps_are_dropped_when_their_section_is_turned_off()
    {
        void Reload()
        {
            using var conn = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
            conn.Open();
            // the save's configuration (the wait-time cache the configuration refresh reloads)
            var push = DiContainer.GetInstance<PrineMex.BL.Echo.IPushScanning>();
            var config = (PrineMex.Config.ScanConfiguration)typeof(PushScanningService).GetField("scanConfig", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!.GetValue(push)!;
            config.TsysWaitTime.Update(conn, DateTime.Now);
        }
        Sql(Db, $"INSERT INTO TsysWaittime (CFGCode, CFGname, Mode) VALUES (90, '{Constants.MsStoreAppSection}', {(int)ScanItemMode.Disabled})");
        try
        {
            Reload();
            AgentWindowsScanTests.Round(AgentWindowsScanTests.Sample("winlab01.json"), Db);
            Assert.Equal("3\t0", Sql(Db, "SELECT SUM(MsStore = 0), SUM(MsStore = 1) FROM tblSoftware WHERE AssetID = 61"));
        }
        finally
        {
            Sql(Db, "DELETE FROM TsysWaittime WHERE CFGCode = 90");
            Reload();
        }
    }
}
