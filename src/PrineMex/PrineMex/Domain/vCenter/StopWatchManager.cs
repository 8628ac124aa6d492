// [SVC-2] The IP scan's HTTP pass (IpScanner.CheckWindowsAsync, then ScanAsset reads asset.HttpData): each web port of the device
// that the port scanner finds open is asked for "/" over HTTP or HTTPS (any certificate is taken: the scan only reads it); the
// answer gives the Server header, the page title, the WWW-Authenticate challenges and, over HTTPS, the certificate's issuer and
// subject. A Microsoft web server (IIS, HTTP.sys) in a banner marks the device as Windows.
using System.Net.Http;
using System.Threading;
using System.Text.RegularExpressions;
using PrineMex.Domain.Scanning;
using PrineMex.IpScanning.Protocols.Portprobe;
using PrineMex.Utilities.IpScanning;

namespace PrineMex.Domain.vCenter;

public partial class StopWatchManager : PrineMex.Domain.vCenter.IStopWatchManager
{
    // the web ports the IP scan probes to provoke ARP (IpScanner.ScanIpAddress), by protocol
    private static readonly (int Port, HttpProtocol Protocol)[] WebPorts =
        { (80, HttpProtocol.Http), (8080, HttpProtocol.Http), (8008, HttpProtocol.Http), (443, HttpProtocol.Https), (8443, HttpProtocol.Https) };

    private int activeHttpRequests;

    public object ActiveHttpRequestsCount { get => activeHttpRequests; set => activeHttpRequests = Convert.ToInt32(value); }

    public bool IsWindows(IScanningAsset scanningAsset) =>
        scanningAsset.HttpData?.Any(h => h.HttpServer != null &&
            (h.HttpServer.StartsWith("Microsoft-IIS", StringComparison.OrdinalIgnoreCase) || h.HttpServer.StartsWith("Microsoft-HTTPAPI", StringComparison.OrdinalIgnoreCase))) == true;

    public async Task ProcessIntelligentHttpScan(IScanningAsset scanningAsset, PrineMex.BL.IScanConfig scanConfig)
    {
        scanningAsset.HttpData ??= new List<HttpInfo>();
        // the ports are tried together; their results stay with the port scanner for the rest of the scan
        scanningAsset.PortScanner.ScanOpenPortTCP(WebPorts.Select(p => p.Port).ToArray());
        var open = WebPorts.Where(p => scanningAsset.PortScanner.CheckOpenPortTcp(p.Port)).ToList();
        var results = await Task.WhenAll(open.Select(p => ReadAsync(scanningAsset, p.Port, p.Protocol)));
        scanningAsset.HttpData.AddRange(results.Where(r => r != null));
    }

    private async Task<HttpInfo> ReadAsync(IScanningAsset scanningAsset, int port, HttpProtocol protocol)
    {
        var info = new HttpInfo
        {
            Port = port, HttpProtocol = protocol, HttpServer = string.Empty, HttpTitle = string.Empty,
            HttpHeaderWwwAuthenticate = new List<string>(), HttpsCertificateIssuers = new List<string>(), HttpsCertificateSubjects = new List<string>(),
        };
        using var handler = new HttpClientHandler { AllowAutoRedirect = false };
        handler.ServerCertificateCustomValidationCallback = (_, certificate, _, _) =>
        {
            if (certificate != null)
            {
                info.HttpsCertificateIssuers.Add(certificate.Issuer);
                info.HttpsCertificateSubjects.Add(certificate.Subject);
            }
            return true;
        };
        using var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(Math.Max(5, scanningAsset.PingTimeoutSeconds)) };
        Interlocked.Increment(ref activeHttpRequests);
        try
        {
            var scheme = protocol == HttpProtocol.Https ? "https" : "http";
            using var response = await client.GetAsync($"{scheme}://{scanningAsset.IpAddress}:{port}/");
            info.HttpServer = response.Headers.Server.ToString();
            info.HttpHeaderWwwAuthenticate.AddRange(response.Headers.WwwAuthenticate.Select(a => a.ToString()));
            var body = await response.Content.ReadAsStringAsync();
            var title = Regex.Match(body, @"<title[^>]*>\s*(.*?)\s*</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            info.HttpTitle = title.Success ? System.Net.WebUtility.HtmlDecode(title.Groups[1].Value) : string.Empty;
            return info;
        }
        catch (Exception ex) when (ex is HttpRequestException || ex is TaskCanceledException)
        {
            // the port took the connection but gave no HTTP answer
            return null;
        }
        finally
        {
            Interlocked.Decrement(ref activeHttpRequests);
        }
    }
}
