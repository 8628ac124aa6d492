using System.Data;
using System.Net.Http;
using System.Net.Sockets;
using PrineMex.Domain.Scanning;
using PrineMex.DL.Infrastructure;

namespace PrineMex.VproAmt;

/// <summary>
/// Intel vPro AMT of a Windows computer (section VPROAMT): its AMT web server on port 16992 (HTTP) or 16993 (HTTPS) names itself
/// "Intel(R) Active Management Technology version" in its Server header. The version and the address of that web interface go to
/// tblVproAMT (the asset page's vPro AMT link); an asset without one loses its row.
/// </summary>
public static partial class VproAmt
{
    private const string AmtServer = "Active Management Technology";

    public static void GetVproAMT(object asset, IDbConnection conn)
    {
        var scanningAsset = (ScanningAsset)asset;
        if (!scanningAsset.OkToScan("VPROAMT") || string.IsNullOrWhiteSpace(scanningAsset.IpAddress))
        {
            return;
        }
        var start = DateTime.Now;
        string version = null, url = null;
        foreach (var (port, scheme) in new[] { (16992, "http"), (16993, "https") })
        {
            using var client = new TcpClient();
            if (!client.ConnectAsync(scanningAsset.IpAddress, port).Wait(TimeSpan.FromSeconds(2)) || !client.Connected)
            {
                continue;
            }
            using var handler = new HttpClientHandler { ServerCertificateCustomValidationCallback = (_, _, _, _) => true };
            using var http = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) };
            try
            {
                using var response = http.GetAsync($"{scheme}://{scanningAsset.IpAddress}:{port}/").Result;
                var server = string.Join(" ", response.Headers.Server.Select(s => s.ToString()));
                var at = server.IndexOf(AmtServer, StringComparison.OrdinalIgnoreCase);
                if (at >= 0)
                {
                    version = server.Substring(at + AmtServer.Length).Trim();
                    url = $"{scheme}://{scanningAsset.IpAddress}:{port}";
                    break;
                }
            }
            catch (AggregateException)
            {
                // no web server answering on the port: no AMT there
            }
        }
        var db = DB.Instance;
        db.ExecuteNonQuery(conn, "DELETE FROM tblVproAMT WHERE AssetID = @AssetID", db.NewDBParameter("@AssetID", scanningAsset.AssetIdNumeric));
        if (url != null)
        {
            db.ExecuteNonQuery(conn, "INSERT INTO tblVproAMT (AssetID, Version, Url, Lastchanged) VALUES (@AssetID, @Version, @Url, @Lastchanged)",
                db.NewDBParameter("@AssetID", scanningAsset.AssetIdNumeric), db.NewDBParameter("@Version", version), db.NewDBParameter("@Url", url),
                db.NewDBParameter("@Lastchanged", DateTime.Now));
        }
        scanningAsset.UpdateLastScan("VPROAMT", start, conn, db);
    }
}
