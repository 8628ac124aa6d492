using System.Configuration;
using System.Data;
using System.Text.Json.Nodes;
using Microsoft.Extensions.DependencyInjection;
using PrineMex;
using PrineMex.Config;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Scanning;
using PrineMex.IDL;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using XenServer;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>
/// The dispatch job's Xen Management API scan (IpScanner.ScanXenManagementApi → CitrixScanning.ScanXenserver) against the XenServer
/// stand-in on http://127.0.0.1:80 (appSetting XenApiPort). Without a licence ScanXenManagementApi skips the scan, so these tests begin
/// behind that check: they call ScanXenserver as it does, on the service's own DI wiring.
/// </summary>
[Collection("PrineMex in-process")] // the service's static DB and configuration: one in-process scan test at a time
public class XenServerScanTests
{
    public XenServerScanTests() { Assert.NotNull(Wiring); SavePipelineTests.Use(Db); }

    private const string Db = "miletra_svc4b_xen_test";
    private static readonly object Wiring = Wire();

    private static object Wire()
    {
        Assert.NotNull(SavePipelineTests.Wiring);
        // the configuration file is read once per process: the port goes into the one in use
        var inUse = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        inUse.AppSettings.Settings.Remove("XenApiPort");
        inUse.AppSettings.Settings.Add("XenApiPort", "80");
        inUse.Save();
        ConfigurationManager.RefreshSection("appSettings");
        return SavePipelineTests.WireOwn(Db);
    }

    /// <summary>A pool of two hosts (xen01 the master at 127.0.0.1) running the given virtual machines, plus a template and dom0.</summary>
    private static XenServerStub Pool(params (string Ref, string Uuid, string Name, string Mac)[] vms) => Pool(null, vms);

    private static XenServerStub Pool(string? masterAddress, params (string Ref, string Uuid, string Name, string Mac)[] vms)
    {
        var vmRecords = new Dictionary<string, JsonObject>
        {
            ["OpaqueRef:tpl"] = new() { ["uuid"] = "t1", ["name_label"] = "Debian template", ["is_a_template"] = true },
            ["OpaqueRef:dom0"] = new() { ["uuid"] = "d0", ["name_label"] = "Control domain on host: xen01", ["is_control_domain"] = true },
        };
        var vifs = new Dictionary<string, JsonObject>();
        foreach (var vm in vms)
        {
            vmRecords[vm.Ref] = new JsonObject
            {
                ["uuid"] = vm.Uuid, ["name_label"] = vm.Name, ["power_state"] = "Running", ["VCPUs_max"] = "2", ["memory_static_max"] = "2147483648",
                ["resident_on"] = "OpaqueRef:host-2", ["guest_metrics"] = "OpaqueRef:gm-" + vm.Uuid,
            };
            vifs["OpaqueRef:vif-" + vm.Uuid] = new JsonObject { ["uuid"] = "vif" + vm.Uuid, ["VM"] = vm.Ref, ["MAC"] = vm.Mac };
        }
        return new XenServerStub("root", "xen-pass", new Dictionary<string, Dictionary<string, JsonObject>>
        {
            ["pool"] = new() { ["OpaqueRef:pool-1"] = new JsonObject { ["uuid"] = "pool-uuid-1", ["name_label"] = "lab pool", ["name_description"] = "rack 3", ["master"] = "OpaqueRef:host-1" } },
            ["host"] = new()
            {
                ["OpaqueRef:host-1"] = new JsonObject { ["uuid"] = "h1", ["name_label"] = "xen01", ["hostname"] = "xen01", ["address"] = "127.0.0.1", ["API_version_major"] = 2, ["API_version_minor"] = 21 },
                ["OpaqueRef:host-2"] = new JsonObject { ["uuid"] = "h2", ["name_label"] = "xen02", ["hostname"] = "xen02", ["address"] = "127.0.0.2" },
            },
            ["PIF"] = new()
            {
                ["OpaqueRef:pif-1"] = new JsonObject { ["uuid"] = "p1", ["device"] = "eth0", ["host"] = "OpaqueRef:host-1", ["MAC"] = "00:16:3e:5a:9c:01", ["IP"] = "127.0.0.1", ["physical"] = true },
                ["OpaqueRef:pif-2"] = new JsonObject { ["uuid"] = "p2", ["device"] = "eth0", ["host"] = "OpaqueRef:host-2", ["MAC"] = "00:16:3e:71:2b:02", ["IP"] = "127.0.0.2", ["physical"] = true },
            },
            ["VM"] = vmRecords,
            ["VIF"] = vifs,
            ["VM_guest_metrics"] = vms.ToDictionary(vm => "OpaqueRef:gm-" + vm.Uuid, vm => new JsonObject { ["uuid"] = "gm" + vm.Uuid, ["os_version"] = new JsonObject { ["name"] = "Debian GNU/Linux 12" } }),
        }, port: 80, masterAddress: masterAddress);
    }

    /// <summary>The master host as the IP scan found it at 127.0.0.1 (asset 70), holding these Citrix credentials (tsysCredentials type 8).</summary>
    private static ScanningAsset Master(params (int Id, string Password)[] credentials)
    {
        var asset = DiContainer.GetInstance<Miletra.Scanning.IAssetFactory>().Create();
        asset.AssetID = "70";
        asset.IpAddress = "127.0.0.1";
        asset.Mac = "00:16:3E:5A:9C:01";
        var table = new DataTable();
        foreach (var column in new[] { "CredID", "Credname", "Credtype", "Username", "Password", "Password2", "SSHKey", "ApiKey", "JsonKey" }) table.Columns.Add(column);
        asset.Credentials.Add(credentials.Select(c => (ICredential)new Credential(table.Rows.Add(c.Id, "xen" + c.Id, 8, "root", c.Password, null, null, null, null))).ToList());
        return asset;
    }

    private static void Reset() => Sql(Db, "DELETE FROM tblCitrixPool; DELETE FROM tblCitrixHost; DELETE FROM tblCitrixGuest; DELETE FROM tblerrors; DELETE FROM tblAssets; " +
        "INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, IPAddress, Mac, Assettype) VALUES (70, 'xen01', 'xen01', '127.0.0.1', '00:16:3E:5A:9C:01', 11)");

    [Fact]
    public void A_pool_master_scan_saves_the_pool_its_hosts_and_guests_and_a_rescan_updates_them()
    {
        Assert.NotNull(Wiring);
        Reset();
        var scanning = DiContainer.GetInstance<ICitrixScanning>();
        using (Pool(("OpaqueRef:vm-1", "v1", "web", "00:16:3e:4f:11:b7"), ("OpaqueRef:vm-2", "v2", "db", "00:16:3e:2c:8d:13")))
        {
            // the first credential's password is wrong: the scan goes on to the second
            var asset = Master((1, "wrong"), (2, "xen-pass"));
            scanning.ScanXenserver(asset, asset.Credentials);
        }

        Assert.Equal("lab pool\track 3\tpool-uuid-1\t71\t127.0.0.1", Sql(Db, "SELECT p.Name, p.Description, p.Uuid, a.Assettype, a.IPAddress FROM tblCitrixPool p JOIN tblAssets a ON a.AssetID = p.AssetId"));
        var poolAsset = Sql(Db, "SELECT AssetId FROM tblCitrixPool");
        // the master is the scanned asset; xen02 has no asset of its own yet
        Assert.Equal("h1\txen01\t1\t70\nh2\txen02\t0\t0", Sql(Db, "SELECT Uuid, Name, IsMaster, AssetId FROM tblCitrixHost ORDER BY Uuid"));
        Assert.Equal(poolAsset, Sql(Db, "SELECT XenPoolAssetId FROM tblAssets WHERE AssetID = 70"));
        Assert.Equal($"db\tRunning\tDebian GNU/Linux 12\t72\t00:16:3E:2C:8D:13\t{poolAsset}\txen02\nweb\tRunning\tDebian GNU/Linux 12\t72\t00:16:3E:4F:11:B7\t{poolAsset}\txen02",
            Sql(Db, "SELECT g.NameLabel, g.PowerState, g.OsName, a.Assettype, a.Mac, a.XenPoolAssetId, h.Name FROM tblCitrixGuest g JOIN tblAssets a ON a.AssetID = g.AssetId " +
                    "JOIN tblCitrixHost h ON h.HostId = g.HostId ORDER BY g.NameLabel"));
        var webAsset = Sql(Db, "SELECT AssetId FROM tblCitrixGuest WHERE Uuid = 'v1'");

        // the rescan finds the pool through the master's host row: the same rows, the machine that left is gone, its asset kept
        using (Pool(("OpaqueRef:vm-1", "v1", "web-renamed", "00:16:3e:4f:11:b7")))
        {
            var asset = Master((2, "xen-pass"));
            scanning.ScanXenserver(asset, asset.Credentials);
        }
        Assert.Equal(poolAsset, Sql(Db, "SELECT AssetId FROM tblCitrixPool"));
        Assert.Equal("2", Sql(Db, "SELECT COUNT(*) FROM tblCitrixHost"));
        Assert.Equal($"{webAsset}\tweb-renamed", Sql(Db, "SELECT g.AssetId, a.AssetName FROM tblCitrixGuest g JOIN tblAssets a ON a.AssetID = g.AssetId"));
        Assert.Equal("4", Sql(Db, "SELECT COUNT(*) FROM tblAssets"));
    }

    [Fact]
    public void A_host_that_refuses_every_credential_gets_an_error_naming_them_and_no_pool()
    {
        Assert.NotNull(Wiring);
        Reset();
        using (var server = Pool())
        {
            var asset = Master((3, "wrong"), (4, "also-wrong"));
            DiContainer.GetInstance<ICitrixScanning>().ScanXenserver(asset, asset.Credentials);
            Assert.Equal(["session.login_with_password", "session.login_with_password"], server.Calls.Select(c => c.Method));
        }

        Assert.Equal("0", Sql(Db, "SELECT COUNT(*) FROM tblCitrixPool"));
        Assert.Equal($"{(int)AssetErrorType.BadCredential}\tCould not scan XenServer with credentials xen3, xen4", Sql(Db, "SELECT ErrorType, Errortext FROM tblerrors WHERE AssetID = 70"));
    }

    [Fact]
    public void A_pool_member_that_is_not_the_master_is_left_to_its_masters_scan()
    {
        Assert.NotNull(Wiring);
        Reset();
        using (var server = Pool("127.0.0.9"))
        {
            var asset = Master((5, "xen-pass"), (6, "other"));
            DiContainer.GetInstance<ICitrixScanning>().ScanXenserver(asset, asset.Credentials);
            // the member's answer ends the credential loop: the second credential is not tried
            Assert.Single(server.Calls);
        }

        Assert.Equal("0\t0", Sql(Db, "SELECT (SELECT COUNT(*) FROM tblCitrixPool), (SELECT COUNT(*) FROM tblerrors)"));
    }
}
