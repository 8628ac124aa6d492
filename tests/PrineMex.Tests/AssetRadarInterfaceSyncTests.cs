using PrineMex;
using PrineMex.LECServiceAgent.BL.Jobs;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>The sync of this machine's network interfaces into the asset radar's list (IAssetRadarManager.SyncInterfaces) the start
/// runs first and SyncNetworkInterfacesJob after it.</summary>
[Collection("PrineMex in-process")]
public class AssetRadarInterfaceSyncTests
{
    public AssetRadarInterfaceSyncTests() { Assert.NotNull(Wiring); SavePipelineTests.Use(Db); }

    private const string Db = "miletra_svc10b_interfaces";
    private static readonly object Wiring = SavePipelineTests.WireOwn(Db);

    [Fact]
    public void After_the_first_run_known_interfaces_keep_their_choice_new_ones_come_switched_off_and_gone_ones_leave()
    {
        Sql(Db, "INSERT INTO tsysAssetRadarInterfaces (Servername, Name, IpMachine, EnabledForAssetRadar) VALUES " +
                $"('{ThisServer}', 'lo', '10.9.9.9', 1), ('{ThisServer}', 'gone0', '10.1.1.1', 1), ('other', 'gone0', '10.1.1.1', 1)");
        using var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        PrineMex.DL.Infrastructure.DB.Instance.OpenConn(connection);
        // this server's name, as the start sets it, and its first run done, as the config refresh reads tsysconfig
        var before = ServiceStart.ScanConfig.ThisServer;
        ServiceStart.ScanConfig.ThisServer = ThisServer;
        Sql(Db, "UPDATE tsysconfig SET FirstRun = 0");
        ServiceStart.ScanConfig.TsysConfig.Update(connection);
        try
        {
            DiContainer.GetInstance<SyncNetworkInterfacesJob>().Execute(new());
        }
        finally
        {
            ServiceStart.ScanConfig.ThisServer = before;
        }

        Assert.Equal("lo\t127.0.0.1\t255.0.0.0\t127.0.0.1\t127.255.255.254\t1",
            Sql(Db, $"SELECT Name, IpMachine, IpSubnet, IpStart, IpEnd, EnabledForAssetRadar FROM tsysAssetRadarInterfaces WHERE Servername = '{ThisServer}' AND EnabledForAssetRadar = 1"));
        Assert.Equal("0", Sql(Db, $"SELECT COUNT(*) FROM tsysAssetRadarInterfaces WHERE Servername = '{ThisServer}' AND Name = 'gone0'"));
        Assert.Equal("1", Sql(Db, "SELECT COUNT(*) FROM tsysAssetRadarInterfaces WHERE Servername = 'other'"));
    }
}
