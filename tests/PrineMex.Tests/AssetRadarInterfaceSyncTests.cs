using PrineMex;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>The start's sync of this machine's network interfaces into the asset radar's list (IAssetRadarManager.SyncInterfaces).</summary>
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
        // this server's name, as the start sets it
        var before = ServiceStart.ScanConfig.ThisServer;
        ServiceStart.ScanConfig.ThisServer = ThisServer;
        try
        {
            DiContainer.GetInstance<PrineMex.IBL.Recognition.IAssetRadarManager>().SyncInterfaces(connection, true);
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
