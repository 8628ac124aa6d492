using System.Diagnostics;
using System.Net;
using System.Text;
using MySqlConnector;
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
    public async Task Start_answers_503_then_serves_registers_its_jobs_and_stops_cleanly()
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
            Assert.Equal(HttpStatusCode.ServiceUnavailable, codes[0]);

            until = DateTime.UtcNow.AddSeconds(30);
            while (DateTime.UtcNow < until && !log.ToString().Contains("Job added: ServiceStatusJob")) await Task.Delay(200);
            Assert.Contains("Service started successfully", log.ToString());
            Assert.Contains("Job added: ServiceStatusJob", log.ToString());

            await using var conn = new MySqlConnection($"Server=127.0.0.1;Database={Db};User ID=miletra;Password=miletra");
            await conn.OpenAsync();
            Assert.Equal(1L, await new MySqlCommand("SELECT COUNT(*) FROM tsysASServers", conn).ExecuteScalarAsync());

            Run("kill", "-TERM", service.Id.ToString());
            Assert.True(service.WaitForExit(30000), "no stop within 30 s:\n" + log);
            Assert.Equal(0, service.ExitCode);
        }
        finally
        {
            if (!service.HasExited) service.Kill(true);
            Directory.Delete(dir, true);
        }
    }
}
