using System.Net;
using PrineMex.BL.LsAgent;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>
/// Agent scans queued together and saved by one run of the agent queue's job (ProcessAgentQueue, several scans at once → EchoManager's
/// save → recognition: each device's fingerprint in tblDeviceFingerPrint). As in MacAgentScanTests the requests go to LsAgentManager as
/// the API hands them over (the API turns agents away without a licence) and the computers are assets an earlier scan stored.
/// </summary>
[Collection("PrineMex in-process")]
public class AgentQueueFingerprintTests
{
    private const string Db = "miletra_aiq_queue";
    private static readonly object Wiring = SavePipelineTests.WireOwn(Db);

    public AgentQueueFingerprintTests()
    {
        Assert.NotNull(Wiring);
        SavePipelineTests.Use(Db);
        Sql(Db, "DELETE FROM tblEchoRelayConfig; DELETE FROM tblEchoGroups; DELETE FROM tblEchoAssets;" +
                $"INSERT INTO tblEchoRelayConfig (ServerName, RelayKey) VALUES ('{ThisServer}', 'dddddddd-0000-0000-0000-000000000004');" +
                "INSERT INTO tblEchoGroups (LsAgentGroupID, Name, IsDefault) VALUES ('cccccccc-0000-0000-0000-000000000004', 'Default', 1)");
    }

    /// <summary>A Mac's scan request as the API hands it to the handler, which queues it.</summary>
    private static async Task Queue(int assetId)
    {
        var (ip, mac) = ($"192.0.2.{assetId}", $"02:00:ac:de:01:{assetId}");
        Sql(Db, $"INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, IPAddress, Mac, AssetType) VALUES ({assetId}, 'old{assetId}', 'old', '{ip}', '{mac}', 0)");
        var scan = $$"""
            {"ScanResultType": 1, "LsAgentVersion": "10.2.0.0", "MacAddresses": ["{{mac}}"],
             "MacOSInfo": {"SystemVersion": "macOS 14.2 (23C64)", "ComputerName": "mac{{assetId}}"}, "MacHwOverview": {"MachineModel": "MacBookPro18,3"},
             "MacNetworks": [{"Name": "Wi-Fi", "ServiceOrder": true, "BSDDeviceName": "en0", "Ethernet": {"MacAddress": "{{mac}}"},
                              "IPv4": {"Addresses": ["{{ip}}"], "SubnetMasks": ["255.255.255.0"], "Router": "192.0.2.1"} }] }
            """;
        var form = new MultipartFormDataContent
        {
            { new StringContent("Scan"), "Action" }, { new StringContent($"aaaaaaaa-0000-0000-0000-0000000001{assetId}"), "Asset" },
            { new StringContent("10.2.0.0"), "ClientVersion" }, { new StringContent("Mac"), "OperatingSystem" },
            { new ByteArrayContent(PrineMex.Utilities.Zipping.ZippingUtils.Compress(System.Text.Encoding.UTF8.GetBytes(scan))), "ScanFile", "scan.gzip" },
        };
        var body = new MemoryStream(await form.ReadAsByteArrayAsync());
        Assert.Equal(HttpStatusCode.OK, DiContainer.GetInstance<ILsAgentManager>().HandleEchoRequest(body, "127.0.0.1").httpStatusCode);
    }

    private static async Task Until(string sql, string value)
    {
        for (var i = 0; i < 600 && Sql(Db, sql) != value; i++)
            await Task.Delay(50);
    }

    // two Macs' scans saved at once reach the fingerprint step together (here lined up: another insert holds the table's
    // auto-increment lock until both wait for it, as a third save's would); each device keeps its fingerprint, none is turned away
    [Fact]
    public async Task Two_agent_scans_saved_at_once_each_give_their_device_a_fingerprint()
    {
        await Queue(90);
        await Queue(91);
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        using var gate = db.NewDbConnection();
        db.OpenConn(gate);
        db.ExecuteScalar(gate, "SELECT GET_LOCK('miletra_aiq_gate', 60)");
        var holder = Task.Run(() => Sql(Db, "INSERT INTO tblDeviceFingerPrint (MacAddress) " +
                                            "SELECT IF(n = 0, 'ff:00', IF(GET_LOCK('miletra_aiq_gate', 60), 'ff:01', 'ff:02')) FROM (SELECT 0 AS n UNION ALL SELECT 1) t"));
        await Until($"SELECT COUNT(*) FROM information_schema.PROCESSLIST WHERE DB = '{Db}' AND STATE = 'User lock'", "1");
        var queue = DiContainer.GetInstance<ProcessAgentQueue>().ProcessQueue();
        await Until($"SELECT COUNT(*) FROM information_schema.PROCESSLIST WHERE DB = '{Db}' AND INFO LIKE 'INSERT%tblDeviceFingerPrint (MacAddress, %'", "2");
        db.ExecuteScalar(gate, "SELECT RELEASE_LOCK('miletra_aiq_gate')");
        await holder;
        await queue;

        Assert.Equal("02:00:ac:de:01:90\t90\tmac90\n02:00:ac:de:01:91\t91\tmac91",
            Sql(Db, "SELECT MacAddress, AssetId, AssetName FROM tblDeviceFingerPrint WHERE AssetId IS NOT NULL ORDER BY AssetId"));
    }
}
