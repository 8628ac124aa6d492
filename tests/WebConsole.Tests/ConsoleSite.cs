using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace WebConsole.Tests;

/// <summary>
/// The web console as its start runs it: stubs/WebHost under mono serving a copy of site/ (iisexpress.config,
/// Website with bin) on a free port, against its own database made by db/create.sh.
/// </summary>
public sealed class ConsoleSite : IDisposable
{
    public static readonly string Repo = FindRepo();
    public readonly string Root = Path.Combine(Path.GetTempPath(), "webconsole-" + Guid.NewGuid().ToString("N"));
    public readonly string Database;
    public readonly int Port = FreePort();
    private readonly Process _host;

    public ConsoleSite() : this("miletra_test_webconsole", true) { }

    /// <param name="appSettings">appSettings added at the end of the site's web.config (so they win over its own) (WR-14: the cloud service's address, a feature toggle).</param>
    public ConsoleSite(string database, bool scanServerRegistered, string seedSql = null, IDictionary<string, string> appSettings = null)
    {
        Database = database;
        Run("mysql", $"-uroot -e \"DROP DATABASE IF EXISTS {database}\"");
        Run("bash", $"db/create.sh {database}");
        if (seedSql != null) Sql(seedSql);   // data the application caches when it starts
        if (scanServerRegistered) Sql("INSERT INTO tsysASServers (ServerName, Version) VALUES ('testserver', '1.0')");

        CopyDir(Path.Combine(Repo, "site"), Root);
        var webConfig = Path.Combine(Root, "Website", "web.config");
        File.WriteAllText(webConfig, File.ReadAllText(webConfig).Replace("Database=miletra;", $"Database={database};").Replace("</appSettings>",
            string.Concat((appSettings ?? new Dictionary<string, string>()).Select(a => $"<add key=\"{a.Key}\" value=\"{a.Value}\" />")) + "</appSettings>"));

        var log4net = Path.Combine(Root, "Website", "Log4Net.config");   // each host its own log: parallel hosts would lock each other out of one file
        File.WriteAllText(log4net, File.ReadAllText(log4net).Replace("/tmp/miletra-webconsole.log", LogFile));

        var psi = new ProcessStartInfo("mono", $"\"{Path.Combine(Repo, "stubs/WebHost/bin/Debug/net48/WebHost.exe")}\" \"{Path.Combine(Root, "IISexpress", "iisexpress.config")}\" --port {Port}")
        { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
        _host = Process.Start(psi)!;
        _host.BeginOutputReadLine();
        _host.BeginErrorReadLine();
        using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(120) };
        for (var i = 0; ; i++)
        {
            try { client.GetAsync(Url("404.aspx")).Result.Dispose(); break; }
            catch when (i < 600 && !_host.HasExited) { Thread.Sleep(100); }
        }
    }

    public string LogFile => Path.Combine(Root, "webconsole.log");

    public string Url(string path) => $"http://127.0.0.1:{Port}/{path}";

    public void Sql(string sql)
    {
        using var conn = new MySqlConnection($"Server=127.0.0.1;Port=3306;Database={Database};User ID=miletra;Password=miletra");
        conn.Open();
        using var cmd = new MySqlCommand(sql, conn);
        cmd.ExecuteNonQuery();
    }

    /// <summary>A browser: keeps the session cookie, does not follow redirects.</summary>
    public HttpClient Browser() =>
        new(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false }) { Timeout = TimeSpan.FromSeconds(180) };

    /// <summary>Posts the login form as the browser would: its hidden fields, the name, the password and the button pressed.</summary>
    public static async Task<HttpResponseMessage> PostLogin(HttpClient browser, string loginPage, string name, string password, string button)
    {
        var form = await browser.GetStringAsync(loginPage);
        string Hidden(string id) => Regex.Match(form, $"id=\"{id}\" value=\"([^\"]*)\"").Groups[1].Value;
        var fields = new Dictionary<string, string>
        {
            ["__VIEWSTATE"] = Hidden("__VIEWSTATE"), ["__EVENTVALIDATION"] = Hidden("__EVENTVALIDATION"),
            ["NameTextBox"] = name, ["PasswordTextBox"] = password, [button] = "x",
        };
        return await browser.PostAsync(loginPage, new FormUrlEncodedContent(fields));
    }

    public void Dispose()
    {
        try { _host.Kill(); _host.WaitForExit(10000); } catch (InvalidOperationException) { }
        Directory.Delete(Root, true);
    }

    private static void Run(string file, string args)
    {
        var psi = new ProcessStartInfo(file, args) { WorkingDirectory = Repo, UseShellExecute = false, RedirectStandardError = true };
        using var p = Process.Start(psi)!;
        var err = p.StandardError.ReadToEnd();
        p.WaitForExit();
        if (p.ExitCode != 0) throw new InvalidOperationException($"{file} {args}: {err}");
    }

    private static void CopyDir(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (var f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
        foreach (var d in Directory.GetDirectories(from)) CopyDir(d, Path.Combine(to, Path.GetFileName(d)));
    }

    private static readonly HashSet<int> HandedOut = new();

    /// <summary>A free port no other site of this run got: two hosts given one port would both answer the first one's pages.</summary>
    private static int FreePort()
    {
        lock (HandedOut)
            while (true)
            {
                var l = new TcpListener(IPAddress.Loopback, 0);
                l.Start();
                var port = ((IPEndPoint)l.LocalEndpoint).Port;
                l.Stop();
                if (HandedOut.Add(port)) return port;
            }
    }

    private static string FindRepo()
    {
        var dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "Miletra.sln"))) dir = Path.GetDirectoryName(dir)!;
        return dir;
    }
}
