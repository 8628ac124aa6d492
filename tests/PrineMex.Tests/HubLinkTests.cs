using System.Diagnostics;
using System.Net;
using System.Net.Http.Json;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>A discovery hub's link to the running service through its API (056 routes, 128 LinkManager, tsysHubLinks).</summary>
public class HubLinkTests
{
    private const string Db = "miletra_svc9_hublink";
    private const int Port = 9671;
    private const string HubA = "a0000000-0000-0000-0000-00000000000a", HubB = "b0000000-0000-0000-0000-00000000000b";

    private static byte[] Key(string linkKey) => SHA256.HashData(Encoding.UTF8.GetBytes(linkKey));

    internal static string Seal(string key, string text)
    {
        var p = Encoding.UTF8.GetBytes(text);
        var s = new byte[28 + p.Length];
        RandomNumberGenerator.Fill(s.AsSpan(0, 12));
        using var aes = new AesGcm(Key(key), 16);
        aes.Encrypt(s.AsSpan(0, 12), p, s.AsSpan(12, p.Length), s.AsSpan(12 + p.Length));
        return Convert.ToBase64String(s);
    }

    // request, approval in the console (the row's state), the sealed status, the hub's state, unlink
    [Fact]
    public async Task A_hub_links_after_approval_and_unlinks()
    {
        Sql("mysql", $"DROP DATABASE IF EXISTS {Db}");
        await RunService(Db, Port, null, async (http, log) =>
        {
            var api = $"https://127.0.0.1:{Port}";
            Task<HttpResponseMessage> Post(string route, object body) => http.PostAsJsonAsync(api + route, body);
            Assert.Equal(HttpStatusCode.OK, (await Post("/link-request", new { hubId = HubA, hubName = "plant-a", linkKey = "key-a" })).StatusCode);
            Assert.Equal(HttpStatusCode.OK, (await Post("/link-request", new { hubId = HubB, hubName = "plant-b", linkKey = "key-b" })).StatusCode);
            // a request without a key is refused and makes no row
            var noKey = await Post("/link-request", new { hubId = Guid.NewGuid(), hubName = "no-key" });
            Assert.Equal(HttpStatusCode.InternalServerError, noKey.StatusCode);
            Assert.Contains("no link key", await noKey.Content.ReadAsStringAsync());
            Assert.Equal($"{HubA}\tplant-a\t{ThisServer}\t2\n{HubB}\tplant-b\t{ThisServer}\t2",
                Sql(Db, "SELECT HubId, HubName, ServerName, ApprovalStatus FROM tsysHubLinks ORDER BY HubId").ToLowerInvariant());
            // waiting for approval: 403; unknown hub: 401; data from a hub not approved: 410
            Assert.Equal(HttpStatusCode.Forbidden, (await Post("/link-status", new { hubId = HubA })).StatusCode);
            Assert.Equal(HttpStatusCode.Unauthorized, (await Post("/link-status", new { hubId = Guid.NewGuid() })).StatusCode);
            Assert.Equal(HttpStatusCode.Gone, (await Post("/asset-data-sync", new { hubId = HubA, encryptedPacket = new { encryptedData = "AA==" } })).StatusCode);

            // the console approves hub A, revokes hub B
            Sql(Db, $"UPDATE tsysHubLinks SET ApprovalStatus = 0 WHERE HubId = '{HubA}'; UPDATE tsysHubLinks SET ApprovalStatus = 3 WHERE HubId = '{HubB}'");
            var linked = await Post("/link-status", new { hubId = HubA });
            Assert.Equal(HttpStatusCode.OK, linked.StatusCode);
            var sealedData = Convert.FromBase64String(JsonDocument.Parse(await linked.Content.ReadAsStringAsync()).RootElement.GetProperty("statusCode").GetString()!);
            var plain = new byte[sealedData.Length - 28];
            using (var aes = new AesGcm(Key("key-a"), 16))
                aes.Decrypt(sealedData.AsSpan(0, 12), sealedData.AsSpan(12, plain.Length), sealedData.AsSpan(sealedData.Length - 16), plain);
            var status = JsonDocument.Parse(plain).RootElement;
            Assert.Equal(0, status.GetProperty("LinkStatus").GetInt32());
            Assert.Equal(ThisServer, status.GetProperty("ServerName").GetString());
            Assert.Equal(HttpStatusCode.Gone, (await Post("/link-status", new { hubId = HubB })).StatusCode);
            // a revoked hub asking again stays revoked
            await Post("/link-request", new { hubId = HubB, hubName = "plant-b", linkKey = "other" });
            Assert.Equal("3\tkey-b", Sql(Db, $"SELECT ApprovalStatus, LinkKey FROM tsysHubLinks WHERE HubId = '{HubB}'"));

            // the hub's state sealed with its key renames it; one sealed with another key or from a revoked hub is refused
            Assert.Equal(HttpStatusCode.OK, (await Post("/meta-data-sync", new { hubId = HubA, encryptedPacket = new { encryptedData = Seal("key-a", "{\"HubName\":\"plant-a2\",\"Version\":\"3.1\"}") } })).StatusCode);
            Assert.Equal(HttpStatusCode.BadRequest, (await Post("/meta-data-sync", new { hubId = HubA, encryptedPacket = new { encryptedData = Seal("key-x", "{\"HubName\":\"x\"}") } })).StatusCode);
            Assert.Equal(HttpStatusCode.BadRequest, (await Post("/meta-data-sync", new { hubId = HubB, encryptedPacket = new { encryptedData = Seal("key-b", "{\"HubName\":\"x\"}") } })).StatusCode);
            Assert.Equal(HttpStatusCode.BadRequest, (await Post("/meta-data-sync", new { hubId = HubA })).StatusCode);
            Assert.Equal("plant-a2\nplant-b", Sql(Db, "SELECT HubName FROM tsysHubLinks ORDER BY HubId"));
            Assert.Contains("\"Version\":\"3.1\"", log());

            // unlink: the hub is unlinked (401), an unknown one is refused
            Assert.Equal(HttpStatusCode.OK, (await Post("/unlink-request", new { hubId = HubA })).StatusCode);
            Assert.Equal(HttpStatusCode.Unauthorized, (await Post("/link-status", new { hubId = HubA })).StatusCode);
            Assert.Equal(HttpStatusCode.BadRequest, (await Post("/unlink-request", new { hubId = Guid.NewGuid() })).StatusCode);
            // asking again puts it back in the approval queue with its new key
            await Post("/link-request", new { hubId = HubA, hubName = "plant-a", linkKey = "key-a3" });
            Assert.Equal("2\tkey-a3", Sql(Db, $"SELECT ApprovalStatus, LinkKey FROM tsysHubLinks WHERE HubId = '{HubA}'"));
        });
    }

    // the hub's end, the hub started as its program (its linking consumers through /api/messages): a certificate other than the
    // service's is refused; with the service's own one the hub's request waits, once approved the hub reads Linked and the
    // server's name, and its unlink clears its key
    [Fact]
    public async Task A_started_hub_links_to_the_service_whose_certificate_it_was_given_and_unlinks()
    {
        const string db = "miletra_hublink_test";
        const int port = 20340, hubPort = 20341;
        Sql("mysql", $"DROP DATABASE IF EXISTS {db}");
        string programDir = null!;
        await RunService(db, port, null, async (_, _) =>
        {
            var hubDb = Path.Combine(Path.GetTempPath(), $"hublink-{Guid.NewGuid():N}.db");
            using var hub = Process.Start(new ProcessStartInfo("dotnet", ["Miletra.Discovery.Hub.Host.dll", $"--Hub:Url=http://127.0.0.1:{hubPort}", $"--ConnectionStrings:Hub=Data Source={hubDb}"])
                { WorkingDirectory = Path.Combine(RepoRoot(), "src/Miletra.Discovery.Hub.Host/bin/Debug/net10.0"), RedirectStandardOutput = true })!;   // its appsettings.json (HubId)
            hub.BeginOutputReadLine();
            using var http = new HttpClient();
            async Task<(HttpStatusCode Status, JsonElement Body)> Send(string message, object body)
            {
                for (var i = 0; ; i++)
                    try
                    {
                        var answer = await http.PostAsJsonAsync($"http://127.0.0.1:{hubPort}/api/messages/{message}", body);
                        return (answer.StatusCode, JsonDocument.Parse(await answer.Content.ReadAsStringAsync()).RootElement);
                    }
                    catch (HttpRequestException) when (i < 300) { await Task.Delay(200); }   // the hub is starting
            }
            try
            {
                using var rsa = RSA.Create(2048);
                using var other = new CertificateRequest("CN=other", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1).CreateSelfSigned(DateTimeOffset.Now, DateTimeOffset.Now.AddDays(1));
                Assert.Equal(HttpStatusCode.OK, (await Send("AddCommunicationCertificateCommand", new { certBytes = other.RawData })).Status);
                var refused = await Send("TrySendLinkRequestToClassicOnPremCommand", new { domain = $"127.0.0.1:{port}" });
                Assert.Equal(HttpStatusCode.BadRequest, refused.Status);
                Assert.Contains("certificate was rejected", refused.Body.GetProperty("errors")[0].GetString());
                Assert.Equal("0", Sql(db, "SELECT COUNT(*) FROM tsysHubLinks"));

                var certificate = File.ReadAllBytes(Path.Combine(programDir, "certificates", "miletra-server-communication.cer"));
                Assert.Equal(HttpStatusCode.OK, (await Send("AddCommunicationCertificateCommand", new { certBytes = certificate })).Status);
                var requested = (await Send("TrySendLinkRequestToClassicOnPremCommand", new { })).Body.GetProperty("value");   // the address kept
                Assert.Equal("ApprovalReq", requested.GetProperty("linkStatus").GetString());
                Assert.Equal($"{Environment.MachineName}\t2\t{requested.GetProperty("linkKey").GetString()}", Sql(db, "SELECT HubName, ApprovalStatus, LinkKey FROM tsysHubLinks"));

                // the hub's OT assets (its own JSON of them): not sent before the link is approved
                var json = (await Send("MapAssetsToJsonCommand", new { assets = new[] { new { id = Guid.NewGuid(), name = "plc-1", ipAddress = "10.0.0.5" } } })).Body.GetProperty("value").GetString();
                Assert.Contains("not linked", (await Send("SyncAssetDataToClassicOnPremCommand", new { json })).Body.GetProperty("errors")[0].GetString());
                Sql(db, "UPDATE tsysHubLinks SET ApprovalStatus = 0 WHERE Id = 1");   // the console's approveHub&id=1 (HubLinkRepository.SetStatus)
                var linked = (await Send("TryGetLinkStatusFromClassicOnPremCommand", new { })).Body.GetProperty("value");
                Assert.Equal("Linked", linked.GetProperty("linkStatus").GetString());
                Assert.Equal(ThisServer, linked.GetProperty("serverName").GetString());
                // once linked they reach the service's route, which stops at its asset-creation check (no licence): 412, nothing saved
                Assert.Contains("HTTP 412", (await Send("SyncAssetDataToClassicOnPremCommand", new { json })).Body.GetProperty("errors")[0].GetString());
                Assert.Equal("0\tNULL", Sql(db, "SELECT (SELECT COUNT(*) FROM tblOTModule), LastSynced FROM tsysHubLinks"));

                Assert.Equal(HttpStatusCode.OK, (await Send("TryRemoveAndSendUnlinkRequestToClassicOnPremCommand", new { })).Status);
                Assert.Equal("1", Sql(db, "SELECT ApprovalStatus FROM tsysHubLinks"));
                var unlinked = (await Send("GetClassicOnPremConfigurationQuery", new { })).Body.GetProperty("value");
                Assert.Equal(JsonValueKind.Null, unlinked.GetProperty("linkKey").ValueKind);
            }
            finally
            {
                hub.Kill(true);
                hub.WaitForExit();
                File.Delete(hubDb);
            }
        }, prepare: dir => programDir = dir);
    }
}

/// <summary>
/// A linked hub's OT assets (/asset-data-sync → ScanDataManagerOT): the hub's own asset model (Miletra.Discovery.Model.OT.Asset) as JSON,
/// sealed with its link key. Without a licence the route stops at its asset-creation check (above: 412), so this begins behind it, on
/// the service's wiring, where the route hands the package on.
/// </summary>
[Collection("PrineMex in-process")] // the service's static DB and configuration: one in-process scan test at a time
public class HubOtDataTests
{
    private const string Db = "miletra_test_hubot";
    private static readonly object Wiring = SavePipelineTests.WireOwn(Db);
    private static readonly Guid Hub = Guid.Parse("c0000000-0000-0000-0000-00000000000c"), Pending = Guid.NewGuid();

    public HubOtDataTests()
    {
        Assert.NotNull(Wiring);
        ServiceStart.ScanConfig.ThisServer = ThisServer;
        PrineMex.DL.Infrastructure.DB.Instance.ConnectionString =
            PrineMex.DL.Infrastructure.DB.EnrichConnectionString($"Data Source=127.0.0.1,3306;Initial Catalog={Db};User ID=miletra;Password=miletra");
    }

    private static void Send(Guid hub, string key, params Miletra.Discovery.Model.OT.Asset[] assets) =>
        PrineMex.DiContainer.GetInstance<PrineMex.Domain.OT.IScanDataManagerOT>().HandleOTAssetJson(new PrineMex.Domain.OT.DataPackage
            { HubId = hub, EncryptedPacket = new() { EncryptedData = HubLinkTests.Seal(key, JsonSerializer.Serialize(assets.ToList())) } });

    private static Miletra.Discovery.Model.OT.Module Module(string id, string name, params Miletra.Discovery.Model.OT.Module[] nested) => new()
    {
        Id = Guid.Parse(id), Name = name, SerialNumber = "SN-" + name, ExtendedInformation = { ["Firmware"] = "V2." + name.Length },
        BusConfigs = nested.Length == 0 ? [] : [new() { Id = Guid.Parse(id[..^1] + "b"), Modules = [.. nested] }]
    };

    [Fact]
    public void A_linked_hubs_OT_assets_are_saved_with_their_modules_and_updated_in_place()
    {
        Sql(Db, "DELETE FROM tsysHubLinks; DELETE FROM tblAssets; DELETE FROM tblOTModule; DELETE FROM tblOTBusConfig; DELETE FROM tblOTScannedBy;" +
                $"INSERT INTO tsysHubLinks (HubId, HubName, ServerName, ApprovalStatus, LinkKey) VALUES ('{Hub}', 'plant', '{ThisServer}', 0, 'key-c'), ('{Pending}', 'p', '{ThisServer}', 2, 'key-p');" +
                "INSERT INTO tblAssets (AssetName, Assettype, Mac) VALUES ('ws-1', -1, '00:1B:21:3A:4F:09')");
        var plc = new Miletra.Discovery.Model.OT.Asset
        {
            Id = Guid.Parse("10000000-0000-0000-0000-000000000001"), Name = "plc-1", IPAddress = "10.0.0.5", Mac = "00-1b-21-3a-4f-05", SerialNumber = "S7-1",
            ExtendedInformation = { ["Vendor"] = "Siemens" },
            BusConfigs = [new() { Id = Guid.Parse("20000000-0000-0000-0000-00000000000b"), Modules = [Module("30000000-0000-0000-0000-000000000001", "cpu"),
                Module("30000000-0000-0000-0000-000000000002", "coupler", Module("40000000-0000-0000-0000-000000000001", "io"))] }]
        };
        // a second one whose MAC a stored asset has: that asset is the OT asset
        var hmi = new Miletra.Discovery.Model.OT.Asset { Id = Guid.Parse("10000000-0000-0000-0000-000000000002"), IPAddress = "10.0.0.9", Mac = "00:1B:21:3A:4F:09" };
        Send(Hub, "key-c", plc, hmi);
        Assert.Equal("plc-1\t296\t00:1B:21:3A:4F:05\t10.0.0.5\tS7-1\nws-1\t-1\t00:1B:21:3A:4F:09\t10.0.0.9\tNULL",
            Sql(Db, "SELECT AssetName, Assettype, Mac, IPAddress, Serialnumber FROM tblAssets LEFT JOIN tblAssetCustom USING (AssetID) ORDER BY AssetName"));
        var plcId = Sql(Db, "SELECT AssetID FROM tblAssets WHERE AssetName = 'plc-1'");
        Assert.Equal($"cpu\t{plcId}\t0\tMainModuleId\ncoupler\t{plcId}\t1\tMainModuleId\nio\t{plcId}\t0\tModuleId",
            Sql(Db, "SELECT m.Name, m.AssetId, m.PositionInBusConfig, IF(b.MainModuleId IS NULL, 'ModuleId', 'MainModuleId') FROM tblOTModule m JOIN tblOTBusConfig b ON b.Id = m.BusConfigId ORDER BY m.Id"));
        Assert.Equal("V2.3\nV2.7\nV2.2", Sql(Db, "SELECT `Value` FROM tblOTModuleExtendedInformation ORDER BY ModuleId"));
        Assert.Equal("2", Sql(Db, "SELECT COUNT(*) FROM tblOTScannedBy WHERE LastScan IS NOT NULL"));

        // sent again with one module: the same asset, its modules replaced
        plc.BusConfigs[0].Modules.RemoveAt(1);
        plc.Name = "plc-1b";
        Send(Hub, "key-c", plc);
        Assert.Equal($"{plcId}\tplc-1b", Sql(Db, "SELECT AssetID, AssetName FROM tblAssets WHERE Assettype = 296"));
        Assert.Equal("cpu", Sql(Db, $"SELECT Name FROM tblOTModule WHERE AssetId = {plcId}"));

        // sealed with another key, or from a hub not approved: refused, nothing saved
        Assert.ThrowsAny<System.Security.Cryptography.CryptographicException>(() => Send(Hub, "key-x", hmi));
        Assert.Throws<InvalidOperationException>(() => Send(Pending, "key-p", hmi));
        Assert.Equal("2", Sql(Db, "SELECT COUNT(*) FROM tblAssets"));
    }
}
