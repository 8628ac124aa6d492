using System.Diagnostics;
using System.IO.Compression;
using System.Reflection;
using MySqlConnector;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GatherLogs.Tests;

/// <summary>A fake installation (registry file, install and agent folders, event logs) and a run of GatherLogs' Main on it.</summary>
internal sealed class Run : IDisposable
{
    internal const string Db = "miletra_test_gatherlogs";
    private static readonly Lazy<bool> Database = new(CreateDatabase);

    public readonly string Root = Directory.CreateTempSubdirectory("gatherlogs-test-").FullName;
    public string Install => Path.Combine(Root, "inst");
    public string Work => Path.Combine(Root, "work");
    public string Output { get; private set; }

    internal Run(int dbPort = 3306, bool registered = true)
    {
        _ = Database.Value;
        File("inst/LsAgent.exe_Error.log", "service error");
        File("inst/LsSchedule.exe_Error.log", "schedule error");
        File("inst/Sync.exe_Error.log", "sync error");
        File("inst/Website/ErrorLog.htm", "<p>web error</p>");
        File("inst/Website/web.config", $"<configuration><connectionStrings><add name=\"miletra\" connectionString=\"Data Source=127.0.0.1,{dbPort};Initial Catalog={Db};User ID=miletra;Password=miletra;Integrated Security=False\" /></connectionStrings></configuration>");
        File("inst/Tools/Agent/LssLocalDB.log", "localdb log");
        File("inst/Tools/TestTools.log", "testtools log");
        File("inst/Tools/UpdateAgent/bin/new UpdateAgent.exe", "MZ new");
        File("inst/Tools/UpdateAgent/bin/Revert - new UpdateAgent 2.exe", "MZ revert");
        File("inst/Install/Setup.log", "setup log");
        foreach (var name in new[] { "lsagent.log", "lsrci.log", "lsexec.log", "lsagent.exe.configuration.json" }) File("agent/" + name, name + " text");
        File("eventlog/System.log", "2025-01-02T09:00:00\tInformation\tScm\t7036\tstarted\n2025-01-02T09:05:00\tError\tDisk\t7\tbad block\n");
        File("eventlog/Application.log", "2025-01-02T09:10:00\tWarning\tprinemex\t1000\tqueue long\n");
        var key = @"[HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\";
        File("registry.reg", registered
            ? $"Windows Registry Editor Version 5.00\n\n{key}Miletra_is1]\n\"InstallLocation\"=\"{Install}\"\n\n{key}MiletraAgent_is1]\n\"InstallLocation\"=\"{Root}/agent\"\n"
            : "Windows Registry Editor Version 5.00\n");
        Directory.CreateDirectory(Work);
        Directory.CreateDirectory(Path.Combine(Root, "tmp"));
    }

    internal void File(string relative, string text)
    {
        var path = Path.Combine(Root, relative);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        System.IO.File.WriteAllText(path, text);
    }

    /// <summary>Runs Main with the arguments; returns what it printed.</summary>
    internal string Main(params string[] args)
    {
        Environment.SetEnvironmentVariable("MILETRA_REGISTRY_FILE", Path.Combine(Root, "registry.reg"));
        Environment.SetEnvironmentVariable("MILETRA_EVENTLOG_DIR", Path.Combine(Root, "eventlog"));
        Environment.SetEnvironmentVariable("TMPDIR", Path.Combine(Root, "tmp"));
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { typeof(Miletra.GatherLogs.BL.Gatherer).Assembly.EntryPoint!.Invoke(null, new object[] { args }); }
        finally { Console.SetOut(console); }
        return Output = output.ToString();
    }

    /// <summary>The entries of the one zip in the work folder, name → text.</summary>
    internal Dictionary<string, string> Zip()
    {
        var zip = Assert.Single(Directory.GetFiles(Work, "Miletra Logs *.zip"));
        using var archive = ZipFile.OpenRead(zip);
        return archive.Entries.ToDictionary(e => e.FullName, e => new StreamReader(e.Open()).ReadToEnd());
    }

    private static bool CreateDatabase()
    {
        var dir = AppContext.BaseDirectory;
        while (!System.IO.File.Exists(Path.Combine(dir, "db", "create.sh"))) dir = Path.GetDirectoryName(dir)!;
        using (var p = Process.Start("bash", new[] { Path.Combine(dir, "db", "create.sh"), Db })) { p!.WaitForExit(); Assert.Equal(0, p.ExitCode); }
        using var c = new MySqlConnection($"Server=127.0.0.1;Port=3306;Database={Db};User ID=miletra;Password=miletra");
        c.Open();
        new MySqlCommand("DELETE FROM siteconfiguration; DELETE FROM tsysassetforest; DELETE FROM autoupdateinfo;" +
                         "INSERT INTO siteconfiguration (licensekey, licenseavailable, smtppassword, nmapbindip) VALUES ('KEY-1', 100, 'secret', '0.0.0.0');" +
                         "INSERT INTO tsysassetforest VALUES (1), (2), (3);" +
                         "INSERT INTO autoupdateinfo (clientconfiguration, currentbehavior) VALUES ('cfg', 'auto');", c).ExecuteNonQuery();
        return true;
    }

    public void Dispose()
    {
        foreach (var v in new[] { "MILETRA_REGISTRY_FILE", "MILETRA_EVENTLOG_DIR", "TMPDIR" }) Environment.SetEnvironmentVariable(v, null);
        Directory.Delete(Root, true);
    }
}
