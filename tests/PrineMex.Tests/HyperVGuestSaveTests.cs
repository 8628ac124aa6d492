using Microsoft.Extensions.DependencyInjection;
using PrineMex;
using PrineMex.Config;
using PrineMex.Domain.HyperV;
using PrineMex.Domain.Scanning;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>
/// The Windows scan's Hyper-V step saves a host's virtual machines (HypervScanning.UpdateAsset, also the agent queue's save of an
/// agent's Hyper-V section). Its WMI reads (root\virtualization\v2 on the host) come before it; these tests begin at the save, with the
/// machines as those reads give them, on the service's own DI wiring.
/// </summary>
[Collection("PrineMex in-process")] // the service's static DB and configuration: one in-process scan test at a time
public class HyperVGuestSaveTests
{
    public HyperVGuestSaveTests() { Assert.NotNull(Wiring); SavePipelineTests.Use(Db); }

    private const string Db = "miletra_svc4b_hyperv_test";
    private static readonly object Wiring = SavePipelineTests.WireOwn(Db);

    private static void Save(params HyperVVmInfo[] vms)
    {
        var host = DiContainer.GetInstance<Miletra.Scanning.IAssetFactory>().Create();
        host.AssetID = "80";
        host.AssetUnique = "HV01";
        using var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        PrineMex.DL.Infrastructure.DB.Instance.OpenConn(connection);
        DiContainer.GetInstance<PrineMex.Interfaces.IHypervScanning>().UpdateAsset(host, connection, vms.ToList(), DateTime.Now.AddSeconds(-3));
    }

    private static HyperVVmInfo Vm(string name, string instanceId, string mac) =>
        new() { Name = name, SystemName = instanceId, Enabledstate = 2, Healthstate = 5, TotalMemory = "4096", MacAddresses = [mac] };

    [Fact]
    public void A_hosts_virtual_machines_become_guest_assets_once_and_a_rescan_keeps_them()
    {
        Assert.NotNull(Wiring);
        Sql(Db, "DELETE FROM tblAssets; DELETE FROM tblAssetCustom; DELETE FROM tblHyperVGuest; DELETE FROM tblIndirectScan; DELETE FROM tsysLastscan; DELETE FROM tblAssetMacAddress; " +
                "INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, Assettype) VALUES (80, 'HV01', 'HV01', -1)");
        Save(Vm("web", "6C1D9A40-0001", "00:15:5D:0A:0B:0C"), Vm("db", "6C1D9A40-0002", "00:15:5D:0A:0B:0D"));

        var guests = Sql(Db, "SELECT g.Name, g.InstanceID, g.Memory, a.AssetUnique, a.Mac, c.Manufacturer, c.Model FROM tblHyperVGuest g JOIN tblAssets a ON a.AssetID = g.GuestAssetId " +
                             "JOIN tblAssetCustom c ON c.AssetID = a.AssetID WHERE g.AssetID = 80 ORDER BY g.Name");
        Assert.Equal("db\t6C1D9A40-0002\t4096\t00:15:5D:0A:0B:0D\t00:15:5D:0A:0B:0D\tMicrosoft Corporation\tVirtual Machine\n" +
                     "web\t6C1D9A40-0001\t4096\t00:15:5D:0A:0B:0C\t00:15:5D:0A:0B:0C\tMicrosoft Corporation\tVirtual Machine", guests);
        Assert.Equal("2", Sql(Db, "SELECT COUNT(*) FROM tblIndirectScan i JOIN tblHyperVGuest g ON g.GuestAssetId = i.AssetId"));
        // the host and both guests get the Hyper-V scan's time
        Assert.Equal("3", Sql(Db, "SELECT COUNT(*) FROM tsysLastscan WHERE CFGcode = 85"));
        var assets = Sql(Db, "SELECT GROUP_CONCAT(GuestAssetId ORDER BY Name) FROM tblHyperVGuest");

        // the rescan finds each machine's asset by its instance id, though web's adapter changed
        Save(Vm("web", "6C1D9A40-0001", "00:15:5D:0A:0B:0E"), Vm("db", "6C1D9A40-0002", "00:15:5D:0A:0B:0D"));
        Assert.Equal(assets, Sql(Db, "SELECT GROUP_CONCAT(GuestAssetId ORDER BY Name) FROM tblHyperVGuest"));
        Assert.Equal("3", Sql(Db, "SELECT COUNT(*) FROM tblAssets"));
        Assert.Equal("3", Sql(Db, "SELECT COUNT(*) FROM tsysLastscan WHERE CFGcode = 85"));
        Assert.Equal("00:15:5D:0A:0B:0E", Sql(Db, "SELECT a.Mac FROM tblAssets a JOIN tblHyperVGuest g ON g.GuestAssetId = a.AssetID WHERE g.Name = 'web'"));
    }

    [Fact]
    public void A_hosts_virtual_machines_are_read_over_wmi_with_their_memory_and_adapters()
    {
        Assert.NotNull(Wiring);
        Sql(Db, "DELETE FROM tblAssets; DELETE FROM tblHyperVGuest; DELETE FROM tblHyperVGuestNetwork; INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, Assettype) VALUES (81, 'LAB\\\\WINLAB02', 'WINLAB02', -1)");
        var root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "db", "create.sh"))) root = Path.GetDirectoryName(root)!;
        Environment.SetEnvironmentVariable("MILETRA_WMI_DIR", Path.Combine(root, "stubs", "System.Management", "samples"));
        // the Windows scan's Hyper-V step on the host it logged in to, a 2012 R2 (6.3): root\virtualization\v2
        var host = DiContainer.GetInstance<Miletra.Scanning.IAssetFactory>().Create();
        (host.AssetID, host.AssetUnique, host.ScanDestination, host.WindowsVersion) = ("81", "LAB\\WINLAB02", "127.0.0.2", 63);
        host.WmiInfo.Options = new System.Management.ConnectionOptions { Username = "LAB\\labadmin", Password = "Lab-Pass1" };
        using var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        PrineMex.DL.Infrastructure.DB.Instance.OpenConn(connection);

        Assert.True(DiContainer.GetInstance<PrineMex.Interfaces.IHypervScanning>().ScanHyperV(host, connection));
        Assert.Equal("LABVM1\t6C1D9A40-0B01\t2\t4096\t00:15:5D:0A:0B:01\nLABVM2\t6C1D9A40-0B02\t3\t8192\t00:15:5D:0A:0B:02", Sql(Db, "SELECT g.Name, g.InstanceID, g.Enabledstate, g.Memory, n.MacAddress " +
            "FROM tblHyperVGuest g JOIN tblHyperVGuestNetwork n ON n.HyperVGuestID = g.HyperVGuestID WHERE g.AssetID = 81 ORDER BY g.Name"));
    }

    [Fact]
    public void A_guest_asset_gets_the_type_the_windows_scans_merge_looks_hyperv_guests_up_by()
    {
        Assert.NotNull(Wiring);
        Sql(Db, "DELETE FROM tblAssets; DELETE FROM tblHyperVGuest; INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, Assettype) VALUES (80, 'HV01', 'HV01', -1)");
        Save(Vm("app", "6C1D9A40-0003", "00:15:5D:0A:0B:0F"));
        // ComputerScanner.CheckAndMergeHyperVGuestVmIntoWindowsAsset finds the guest by AssetTypes.HYPERVGUEST
        Assert.Equal($"{(int)PrineMex.Utilities.BaseClasses.AssetTypes.HYPERVGUEST}", Sql(Db, "SELECT a.Assettype FROM tblAssets a JOIN tblHyperVGuest g ON g.GuestAssetId = a.AssetID"));
    }

    [Fact]
    public void A_renamed_machines_adapters_go_with_the_guest_row_the_rescan_replaces()
    {
        Assert.NotNull(Wiring);
        Sql(Db, "DELETE FROM tblAssets; DELETE FROM tblHyperVGuest; INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, Assettype) VALUES (80, 'HV01', 'HV01', -1)");
        Save(Vm("app", "6C1D9A40-0004", "00:15:5D:0A:0B:10"));
        Save(Vm("app-renamed", "6C1D9A40-0004", "00:15:5D:0A:0B:10"));
        Assert.Equal("app-renamed\t00:15:5D:0A:0B:10", Sql(Db, "SELECT g.Name, n.MacAddress FROM tblHyperVGuestNetwork n LEFT JOIN tblHyperVGuest g ON g.HyperVGuestID = n.HyperVGuestID"));
    }
}
