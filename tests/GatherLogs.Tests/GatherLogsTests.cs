namespace GatherLogs.Tests;

public class GatherLogsTests
{
    [Fact]
    public void Work_silent_run_zips_every_log_and_database_fact()
    {
        using var run = new Run();
        run.Main("--work", run.Work, "--silent");
        var zip = run.Zip();

        Assert.Equal("service error", zip["PrineMex/LsAgent.exe_Error.log"]);
        Assert.Equal("schedule error", zip["PrineMex/LsSchedule.exe_Error.log"]);
        Assert.Equal("<p>web error</p>", zip["MiletraWebsite/ErrorLog.htm"]);
        Assert.Equal("sync error", zip["PrineMex/Sync.exe_Error.log"]);
        Assert.Equal("localdb log", zip["PrineMex/LssLocalDB.log"]);
        Assert.Equal("testtools log", zip["PrineMex/TestTools.log"]);
        Assert.Equal("setup log", zip["Install/Setup.log"]);
        Assert.Equal("lsrci.log text", zip["MiletraAgent/lsrci.log"]);
        Assert.Equal(4, zip.Keys.Count(k => k.StartsWith("MiletraAgent/")));
        Assert.Contains("Size: 6 bytes", zip["UpdateAgent/new UpdateAgent.exe.txt"]);
        Assert.Contains("Revert - new UpdateAgent 2.exe", zip["UpdateAgent/Revert - new UpdateAgent 2.exe.txt"]);
        // event logs newest first
        var system = zip["EventViewerLogs/SystemEvents.log"].Split('\n', StringSplitOptions.RemoveEmptyEntries);
        Assert.StartsWith("2025-01-02 09:05:00\tError\tDisk\t7\tbad block", system[1]);
        Assert.Contains("queue long", zip["EventViewerLogs/ApplicationEvents.log"]);
        // the key is unreadable (its format is not in the repo); the asset count is licenseavailable - assets
        var license = zip["Database/LicenseInformation.csv"].Split(Environment.NewLine)[1].Split(',');
        Assert.Equal("UnreadableKey", license[0]);
        Assert.Equal("97", license[6]);
        Assert.Contains("siteconfiguration,", zip["Database/LargestTables.csv"]);
        // the config dump leaves out the listed columns, the password among them
        Assert.Equal("licensekey,licenseavailable", zip["Database/ConfigurationInformation - siteconfiguration.csv"].Split(Environment.NewLine)[0]);
        Assert.Contains("cfg,", zip["Database/AutoUpdateInformation - AutoUpdateInfo.csv"]);
        Assert.Contains("Table actionengine could not be found, skipping.", run.Output);
        Assert.Contains("Generating Miletra Log File", zip["GatherLogs.log"]);
    }

    [Fact]
    public void Shipped_web_config_names_the_connection_string_it_reads()
    {
        using var run = new Run();
        var repo = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(repo, "site/Website/web.config"))) repo = Path.GetDirectoryName(repo)!;
        run.File("inst/Website/web.config", File.ReadAllText(Path.Combine(repo, "site/Website/web.config")).Replace("Database=miletra;", $"Database={Run.Db};"));
        run.Main("--work", run.Work, "--silent");
        Assert.Equal("97", run.Zip()["Database/LicenseInformation.csv"].Split(Environment.NewLine)[1].Split(',')[6]);
    }

    [Theory]
    [InlineData("service", "PrineMex/LsAgent.exe_Error.log", "PrineMex/LsSchedule.exe_Error.log")]
    [InlineData("web", "MiletraWebsite/ErrorLog.htm")]
    [InlineData("sync", "PrineMex/Sync.exe_Error.log")]
    [InlineData("license", "Database/LicenseInformation.csv")]
    [InlineData("tables", "Database/LargestTables.csv")]
    [InlineData("localdb", "PrineMex/LssLocalDB.log")]
    [InlineData("testtools", "PrineMex/TestTools.log")]
    [InlineData("install", "Install/Setup.log")]
    [InlineData("eventviewer", "EventViewerLogs/SystemEvents.log", "EventViewerLogs/ApplicationEvents.log")]
    [InlineData("config_lscs", "Database/ConfigurationInformation - siteconfiguration.csv", "Database/ConfigurationInformation - autoupdateinfo.csv")]
    [InlineData("LSAGENT", "MiletraAgent/lsagent.log", "MiletraAgent/lsrci.log", "MiletraAgent/lsexec.log", "MiletraAgent/lsagent.exe.configuration.json")]
    [InlineData("autoupdate", "Database/AutoUpdateInformation - AutoUpdateInfo.csv", "UpdateAgent/new UpdateAgent.exe.txt", "UpdateAgent/Revert - new UpdateAgent 2.exe.txt")]
    public void Skip_key_leaves_out_exactly_its_items(string key, params string[] removed)
    {
        using var run = new Run();
        run.Main("--work", run.Work, "--silent");
        var all = run.Zip().Keys.ToHashSet();
        Directory.Delete(run.Work, true);
        Directory.CreateDirectory(run.Work);

        run.Main("--work", run.Work, "--silent", key);
        var left = run.Zip().Keys.ToHashSet();

        Assert.Equal(all.Except(removed).OrderBy(k => k), left.OrderBy(k => k));
        Assert.Contains(key.ToLowerInvariant() + " called, adjusting scans", run.Output);
    }

    [Fact]
    public void Config_file_arguments_join_the_command_line()
    {
        using var run = new Run();
        run.File("args.txt", "--work\n" + run.Work + "\n\n--silent\nweb\n");
        run.Main("--config", Path.Combine(run.Root, "args.txt"), "sync");
        var zip = run.Zip();
        Assert.DoesNotContain("MiletraWebsite/ErrorLog.htm", zip.Keys);
        Assert.DoesNotContain("PrineMex/Sync.exe_Error.log", zip.Keys);
        Assert.Contains("PrineMex/LsAgent.exe_Error.log", zip.Keys);
    }

    [Fact]
    public void Help_prints_usage_and_keys_and_writes_nothing()
    {
        using var run = new Run();
        var output = run.Main("--help", "--silent", "--work", run.Work);
        Assert.Contains("--config <file>", output);
        Assert.Contains("config_lscs Log Miletra Site Configuration", output);
        Assert.DoesNotContain("destination", output);
        Assert.Empty(Directory.GetFiles(run.Work));
    }

    [Fact]
    public void Relative_work_folder_gets_the_zip()
    {
        using var run = new Run();
        var cwd = Directory.GetCurrentDirectory();
        Directory.SetCurrentDirectory(run.Root);
        try { run.Main("--work", "work", "--silent", "eventviewer"); }
        finally { Directory.SetCurrentDirectory(cwd); }
        Assert.Contains("PrineMex/Sync.exe_Error.log", run.Zip().Keys);
    }

    [Fact]
    public void Log_over_15_MB_goes_in_as_its_own_zip()
    {
        using var run = new Run();
        run.File("inst/Sync.exe_Error.log", new string('x', 16 * 1024 * 1024));
        run.Main("--work", run.Work, "--silent");
        var zip = run.Zip();
        Assert.DoesNotContain("PrineMex/Sync.exe_Error.log", zip.Keys);
        Assert.Contains("PrineMex/Sync.exe_Error.log.zip", zip.Keys);
    }

    [Fact]
    public void Missing_config_file_stops_before_any_scan()
    {
        using var run = new Run();
        var output = run.Main("--config", Path.Combine(run.Root, "nope.txt"), "--silent", "--work", run.Work);
        Assert.Contains("Error: The specified config file location", output);
        Assert.DoesNotContain("Scanning", output);
        Assert.Empty(Directory.GetFiles(run.Work));
    }

    [Fact]
    public void Database_down_fails_the_database_items_and_keeps_the_files()
    {
        using var run = new Run(dbPort: 1);
        var output = run.Main("--work", run.Work, "--silent");
        var zip = run.Zip();
        Assert.Equal(4, output.Split("Error: Unable to connect").Length - 1);
        Assert.DoesNotContain(zip.Keys, k => k.StartsWith("Database/"));
        Assert.Contains("PrineMex/LsAgent.exe_Error.log", zip.Keys);
    }

    [Fact]
    public void Unregistered_install_skips_the_items_that_need_it()
    {
        using var run = new Run(registered: false);
        var output = run.Main("--work", run.Work, "--silent", "autoupdate");
        Assert.Contains("Miletra installation path is required for: Service(missing registry key), skipping.", output);
        Assert.Contains("Miletra installation path is required for: Tables(missing registry key), skipping.", output);
        Assert.Equal(new[] { "EventViewerLogs/ApplicationEvents.log", "EventViewerLogs/SystemEvents.log", "GatherLogs.log" }, run.Zip().Keys.OrderBy(k => k));
    }
}
