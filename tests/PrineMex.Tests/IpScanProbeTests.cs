using System.Net;
using System.Net.Sockets;
using System.Text;
using Miletra.PassiveScanning.Domain;
using PrineMex;
using PrineMex.Domain.Scanning;
using PrineMex.IpScanning.Protocols;
using PrineMex.Utilities.IpScanning;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>
/// The dispatch job's IP scan probes and its steps after the save (IpScanner.ScanIpAddress: ScanAsset's HTTP pass, the UDP check the
/// Apple device detection asks for, the SMB fingerprint, the asset id and the Xen pool's last try), on devices this test runs on
/// 127.0.0.77. Without a licence ScanIpAddress ends at its asset-creation check before any probe, so these tests begin behind it:
/// they call the steps as ScanIpAddress does, on the service's own DI wiring.
/// </summary>
[Collection("PrineMex in-process")] // the service's static DB and configuration: one in-process scan test at a time
public class IpScanProbeTests
{
    private const string Db = "svc1g_ipscan";
    private const string Device = "127.0.0.77";
    private static readonly object Wiring = SavePipelineTests.WireOwn(Db);

    public IpScanProbeTests() { Assert.NotNull(Wiring); SavePipelineTests.Use(Db); }

    private static ScanningAsset NewAsset(string mac)
    {
        var asset = DiContainer.GetInstance<Miletra.Scanning.IAssetFactory>().Create();
        asset.IpAddress = Device;
        asset.PingTimeoutSeconds = 2;
        asset.PortScanner = new PortScanner(Device, 2);
        asset.MacAddresses.Add(mac);
        asset.Mac = mac;
        return asset;
    }

    /// <summary>A web server on the device's port 8080 answering every request with this head and page.</summary>
    private static TcpListener WebServer(string head, string page)
    {
        var listener = new TcpListener(IPAddress.Parse(Device), 8080);
        listener.Start();
        _ = Task.Run(async () =>
        {
            while (true)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(); } catch { return; }
                _ = Task.Run(async () =>
                {
                    using (client)
                    {
                        var stream = client.GetStream();
                        var buffer = new byte[4096];
                        // the port check connects and closes without a request
                        if (await stream.ReadAsync(buffer) == 0) return;
                        var body = Encoding.UTF8.GetBytes(page);
                        await stream.WriteAsync(Encoding.ASCII.GetBytes(head + $"\r\nContent-Length: {body.Length}\r\nConnection: close\r\n\r\n"));
                        await stream.WriteAsync(body);
                    }
                });
            }
        });
        return listener;
    }

    /// <summary>ScanAsset's HTTP pass, as its CheckWindowsAsync runs it (ScanAsset itself first reads the stored banners with a query
    /// that names FTPheader/SMTPheader of tblAssets and tblAssetCustom together, which both tables hold today: it fails).</summary>
    private static bool HttpPass(ScanningAsset asset)
    {
        PrineMex.Domain.vCenter.IStopWatchManager stopWatchManager = new PrineMex.Domain.vCenter.StopWatchManager();
        stopWatchManager.ProcessIntelligentHttpScan(asset, ServiceStart.ScanConfig).GetAwaiter().GetResult();
        Assert.Equal(0, (int)stopWatchManager.ActiveHttpRequestsCount);
        return stopWatchManager.IsWindows(asset);
    }

    [Fact]
    public void The_http_pass_reads_a_devices_server_title_and_challenge_and_a_microsoft_web_server_marks_it_windows()
    {
        var listener = WebServer("HTTP/1.1 401 Unauthorized\r\nServer: Microsoft-IIS/10.0\r\nWWW-Authenticate: Negotiate\r\nContent-Type: text/html",
            "<html><head><title> Intranet &amp; Co </title></head></html>");
        try
        {
            var asset = NewAsset("00:1B:21:3A:77:01");

            var windows = HttpPass(asset);

            Assert.True(windows);
            var web = Assert.Single(asset.HttpData, h => (int)h.Port == 8080);
            Assert.Equal(("Microsoft-IIS/10.0", "Intranet & Co", "Negotiate"), (web.HttpServer, web.HttpTitle, Assert.Single(web.HttpHeaderWwwAuthenticate)));
            Assert.Equal(HttpProtocol.Http, web.HttpProtocol);
        }
        finally { listener.Stop(); }
    }

    [Fact]
    public void A_web_server_of_another_make_does_not_mark_it_windows()
    {
        var listener = WebServer("HTTP/1.1 200 OK\r\nServer: lighttpd/1.4.69\r\nContent-Type: text/html", "<title>Printer</title>");
        try
        {
            var asset = NewAsset("00:1B:21:3A:77:02");

            Assert.False(HttpPass(asset));
            Assert.Equal("lighttpd/1.4.69", Assert.Single(asset.HttpData, h => (int)h.Port == 8080).HttpServer);
        }
        finally { listener.Stop(); }
    }

    [Fact]
    public void A_udp_port_is_open_only_when_the_device_answers_the_query()
    {
        using var responder = new UdpClient(new IPEndPoint(IPAddress.Parse(Device), 5353));
        _ = Task.Run(async () =>
        {
            var query = await responder.ReceiveAsync();
            await responder.SendAsync(query.Buffer, query.RemoteEndPoint);
        });
        var scanner = new PortScanner(Device, 1);

        Assert.True(scanner.CheckOpenPortUdp(5353, 0));
        // nothing listens on 5354: the ICMP port unreachable closes it at once
        Assert.False(scanner.CheckOpenPortUdp(5354, 0));
    }

    [Fact]
    public void After_the_save_the_scan_reads_back_the_asset_id_sends_the_smb_identifiers_and_records_the_try_on_the_xen_pool()
    {
        Sql(Db, "INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, IPAddress, AssetType, Mac) VALUES (77, '127.0.0.77\\\\1', 'dev77', '127.0.0.77', 0, '00:1B:21:3A:77:03');" +
                "INSERT INTO tblCitrixPool (AssetId, Name) VALUES (77, 'pool77')");
        var asset = NewAsset("00:1B:21:3A:77:03");
        asset.AssetUnique = "127.0.0.77\\1";
        using var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        using var context = CommandFactory.Create(connection);
        PrineMex.DL.Infrastructure.DB.Instance.OpenConn(connection);

        ScanPostProcessor.SendPackagesAndRetrieveAssetId(asset, new Miletra.Protocols.Smb.NetBiosAndSmbScanData { SmbNativeOs = "Windows 10 Pro 19045" }, context);
        IpPoolTracker.SetPoolLastTried(asset.IpAddress, context);

        Assert.Equal("77", asset.AssetID);
        Assert.Contains("Windows 10 Pro 19045", Sql(Db, $"SELECT Data FROM tblDeviceFingerPrintData WHERE MacAddress = '00:1B:21:3A:77:03' AND Protocol = {(int)CaptureProtocol.Smb}"));
        Assert.Equal("1", Sql(Db, "SELECT COUNT(*) FROM tblCitrixPool WHERE AssetId = 77 AND Lasttried IS NOT NULL"));
    }

    [Fact]
    public void Shared_helpers_keep_quoted_dashes_and_check_the_password_hash()
    {
        // the upgrade's scripts: comments go, a "--" inside a string stays
        Assert.Equal("SELECT '--x' AS a \nGO\nSELECT 1", PrineMex.Utilities.Sql.SqlUtils.RemoveComments("SELECT '--x' AS a -- note\nGO\n/* b\n*/SELECT 1", false, false).Replace("\n\n", "\n"));
        // a password encoded with its key hash decodes; under another hash it gives nothing
        var encoder = new PrineMex.Utilities.Encryption.XTeaEncryption(0, true);
        var encoded = encoder.EncodePassword("s3cret!!");
        var hash = int.Parse(encoded.Split('$')[1]);
        Assert.Equal("s3cret!!", encoder.DecodePassword(encoded.Split('$')[0], hash));
        Assert.Equal("", encoder.DecodePassword(encoded.Split('$')[0], hash + 1));
    }

    [Fact]
    public void An_agent_scans_monitor_without_a_usable_serial_gets_its_edid_serial_and_one_with_a_serial_keeps_it()
    {
        // the agent queue's monitor reading (PushScanningService.GetMonitorFromXml, behind the queue's licence check)
        PrineMex.Utilities.BaseClasses.Monitor Read(string serial)
        {
            var document = new System.Xml.XmlDocument();
            document.LoadXml($"<l1><MonitorModel value=\"U2720Q\"/><SerialNumber value=\"{serial}\"/><MonitorManufacturer value=\"DEL\"/><SerialHex value=\"0000303A\"/></l1>");
            return PushScanningService.GetMonitorFromXml(document.DocumentElement!, s => s);
        }

        var fromEdid = Read("0");
        Assert.Equal(("12346", true), (fromEdid.SerialNumber, fromEdid.SerialIsEdidSerialNumber));
        var own = Read("CN0ABC123");
        Assert.Equal(("CN0ABC123", false), (own.SerialNumber, own.SerialIsEdidSerialNumber));
    }

    [Fact]
    public void The_upgrades_recognition_prefill_adds_a_fingerprint_for_each_asset_with_a_mac_not_yet_known()
    {
        // the prefill runs only where the licence allows recognition (PrefillRecognition.Execute): this begins behind that check,
        // handing the assets to the recognition manager as PrefillAssets does
        Sql(Db, "INSERT INTO tblDeviceFingerPrint (MacAddress, AssetId, AssetName) VALUES ('00:1B:21:3A:77:12', 12, 'known')");
        PrineMex.Domain.Asset Asset(int id, string? mac) => new()
        {
            Id = id, AssetName = "dev" + id, IPAddress = "192.0.2." + id,
            AssetMacAddresses = mac == null ? new List<dynamic>() : new List<dynamic> { new PrineMex.Domain.AssetMacAddress { Mac = mac } },
        };
        using var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        using var context = CommandFactory.Create(connection);

        DiContainer.GetInstance<PrineMex.IBL.Recognition.IRecognitionManager>().AddAssetsAsFingerPrintWithoutSave(
            [Asset(11, "00:1B:21:3A:77:11"), Asset(12, "00:1B:21:3A:77:12"), Asset(13, null)], context);

        Assert.Equal("00:1B:21:3A:77:11\t11\tdev11\t192.0.2.11\n00:1B:21:3A:77:12\t12\tknown\tNULL",
            Sql(Db, "SELECT MacAddress, AssetId, AssetName, IPAddress FROM tblDeviceFingerPrint WHERE MacAddress LIKE '00:1B:21:3A:77:1%' ORDER BY MacAddress"));
    }
}
