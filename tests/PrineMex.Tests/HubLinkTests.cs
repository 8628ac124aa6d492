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
            string Seal(string key, string text)
            {
                var p = Encoding.UTF8.GetBytes(text);
                var s = new byte[28 + p.Length];
                RandomNumberGenerator.Fill(s.AsSpan(0, 12));
                using var aes = new AesGcm(Key(key), 16);
                aes.Encrypt(s.AsSpan(0, 12), p, s.AsSpan(12, p.Length), s.AsSpan(12 + p.Length));
                return Convert.ToBase64String(s);
            }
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

                Sql(db, "UPDATE tsysHubLinks SET ApprovalStatus = 0 WHERE Id = 1");   // the console's approveHub&id=1 (HubLinkRepository.SetStatus)
                var linked = (await Send("TryGetLinkStatusFromClassicOnPremCommand", new { })).Body.GetProperty("value");
                Assert.Equal("Linked", linked.GetProperty("linkStatus").GetString());
                Assert.Equal(ThisServer, linked.GetProperty("serverName").GetString());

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
