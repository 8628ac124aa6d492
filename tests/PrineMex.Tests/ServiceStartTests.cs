using System.Diagnostics;
using System.Net;
using System.Text;
using Xunit;

namespace PrineMex.Tests;

/// <summary>The scanning service as its program starts it: built output, its own database, its HTTPS API.</summary>
public class ServiceStartTests
{
    private const string Db = "miletra_test_svc";
    private const int Port = 9561;

    private static string RepoRoot()
    {
        var dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "db", "create.sh"))) dir = Path.GetDirectoryName(dir)!;
        return dir;
    }

    private static void Run(string file, params string[] args)
    {
        using var p = Process.Start(file, args);
        p.WaitForExit();
        Assert.Equal(0, p.ExitCode);
    }

    [Fact]
    public async Task Start_connects_to_its_database_and_serves_its_api()
    {
        var root = RepoRoot();
        Run("bash", Path.Combine(root, "db", "create.sh"), Db);
        // the program reads PrineMex.dll.config beside itself: a copy of the build with this test's database
        var dir = Path.Combine(Path.GetTempPath(), "prinemex-test-" + Guid.NewGuid().ToString("N"));
        Run("cp", "-r", Path.Combine(root, "src", "PrineMex", "bin", "Debug", "net10.0"), dir);
        var configFile = Path.Combine(dir, "PrineMex.dll.config");
        File.WriteAllText(configFile, File.ReadAllText(configFile).Replace("Catalog=miletra;", $"Catalog={Db};"));

        var psi = new ProcessStartInfo("dotnet", "PrineMex.dll") { WorkingDirectory = dir, RedirectStandardOutput = true, RedirectStandardError = true };
        psi.Environment["MiletraApis__ListenPort"] = Port.ToString();
        psi.Environment["DOTNET_hostBuilder__reloadConfigOnChange"] = "false";
        var log = new StringBuilder();
        using var service = Process.Start(psi)!;
        service.OutputDataReceived += (_, e) => { lock (log) log.AppendLine(e.Data); };
        service.ErrorDataReceived += (_, e) => { lock (log) log.AppendLine(e.Data); };
        service.BeginOutputReadLine();
        service.BeginErrorReadLine();
        try
        {
            using var http = new HttpClient(new HttpClientHandler { ServerCertificateCustomValidationCallback = (_, _, _, _) => true });
            http.DefaultRequestHeaders.Add("api-version", "1.1");
            var codes = new List<HttpStatusCode>();
            var until = DateTime.UtcNow.AddSeconds(120);
            while (DateTime.UtcNow < until && !codes.Contains(HttpStatusCode.OK))
            {
                try { codes.Add((await http.GetAsync($"https://127.0.0.1:{Port}/")).StatusCode); }
                catch (HttpRequestException) { }
                await Task.Delay(200);
            }
            Assert.True(codes.Contains(HttpStatusCode.OK), "no 200 from / within 120 s:\n" + log);
            Assert.Contains("Connected to database", log.ToString());
            // the start registers this server: the first one gets the mail server role and asset radar on (2)
            var mysql = Process.Start(new ProcessStartInfo("mysql", ["-uroot", "-N", "-e", "SELECT ServerName, Mailserver + 0, IsAssetRadarEnabled, IsFirstServer + 0 FROM tsysASServers", Db]) { RedirectStandardOutput = true })!;
            Assert.Equal($"{Environment.MachineName.ToLowerInvariant()}\t1\t2\t1", mysql.StandardOutput.ReadToEnd().Trim().ToLowerInvariant());
            // the API's version rule on the running service: 1.2 is refused
            using var newer = new HttpRequestMessage(HttpMethod.Get, $"https://127.0.0.1:{Port}/cache");
            newer.Headers.Add("api-version", "1.2");
            Assert.Equal((HttpStatusCode)426, (await http.SendAsync(newer)).StatusCode);
            Assert.Equal(HttpStatusCode.OK, (await http.GetAsync($"https://127.0.0.1:{Port}/cache")).StatusCode);
        }
        finally
        {
            if (!service.HasExited) service.Kill(true);
            Directory.Delete(dir, true);
        }
    }
}
