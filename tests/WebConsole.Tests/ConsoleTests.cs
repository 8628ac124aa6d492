using System.Diagnostics;
using System.Net;

namespace WebConsole.Tests;

public class ConsoleFixture : IDisposable
{
    public ConsoleSite Site { get; } = new();
    public void Dispose() => Site.Dispose();
}

/// <summary>The console's start jobs through its own pages, as a browser uses them.</summary>
public class ConsoleTests(ConsoleFixture fixture) : IClassFixture<ConsoleFixture>
{
    private readonly ConsoleSite _site = fixture.Site;

    [Fact]
    public async Task Login_page_shows_the_login_form()
    {
        using var browser = _site.Browser();
        var page = await browser.GetStringAsync(_site.Url("login.aspx"));
        Assert.Contains("<form method=\"post\" action=\"login.aspx\" id=\"loginform\"", page);
        Assert.Contains("name=\"NameTextBox\"", page);
        Assert.Contains("name=\"PasswordTextBox\"", page);
        Assert.Contains("value=\"WINDOWS LOGIN\"", page);
        Assert.Contains("value=\"BUILT-IN ADMIN\"", page); // tsysconfig.adminlogin of a fresh install
    }

    [Theory]
    [InlineData("", "", "Name not filled in!")]
    [InlineData("nobody", "wrong", "Invalid login credentials!")]
    [InlineData("nobody", "", "Invalid login credentials!")]
    public async Task A_failed_windows_login_stays_on_the_form_with_the_error(string name, string password, string error)
    {
        using var browser = _site.Browser();
        var answer = await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), name, password, "LoginButton");
        Assert.Equal(HttpStatusCode.OK, answer.StatusCode);
        Assert.Contains($"<ul><li>{error}</li></ul", await answer.Content.ReadAsStringAsync());
        // not signed in: the start page sends the browser back to the login
        var start = await browser.GetAsync(_site.Url("Default.aspx"));
        Assert.Equal(HttpStatusCode.Found, start.StatusCode);
    }

    [Fact]
    public async Task Built_in_admin_logs_in_and_gets_the_start_page_on_the_main_master_with_the_top_bar()
    {
        using var browser = _site.Browser();
        var answer = await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), "", "", "defaultuser");
        Assert.Equal(HttpStatusCode.Found, answer.StatusCode);
        Assert.Equal("/Default.aspx", answer.Headers.Location!.OriginalString);

        var start = await browser.GetAsync(_site.Url("Default.aspx"));
        var page = await start.Content.ReadAsStringAsync();
        Assert.True(start.StatusCode == HttpStatusCode.OK, page);
        Assert.Matches("<form method=\"post\" action=\"Default.aspx\" id=\"(ctl00_)?serverform\"", page); // main.master
        Assert.Contains("<div id=\"TopBar\"", page);                                              // MainMaster/TopBar.aspx
        Assert.Contains("Dashboard</a>", page);                                                  // the global tab of a fresh install
    }

    [Theory]
    [InlineData(1, HttpStatusCode.Found)]
    [InlineData(0, HttpStatusCode.OK)]
    public async Task The_name_admin_signs_in_the_built_in_admin_only_when_the_configuration_allows_it(int adminlogin, HttpStatusCode expected)
    {
        _site.Sql($"UPDATE TsysConfig SET adminlogin = {adminlogin}");
        try
        {
            using var browser = _site.Browser();
            var answer = await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), "admin", "", "LoginButton");
            var page = await answer.Content.ReadAsStringAsync();
            Assert.Equal(expected, answer.StatusCode);
            if (adminlogin == 0)
            {
                Assert.Contains("<ul><li>Invalid login credentials!</li></ul", page);
                Assert.DoesNotContain("value=\"BUILT-IN ADMIN\"", page);
            }
        }
        finally { _site.Sql("UPDATE TsysConfig SET adminlogin = 1"); }
    }

    [Fact]
    public async Task A_notification_shows_above_the_start_page_without_its_scripts()
    {
        _site.Sql("INSERT INTO tblNotification (Content) VALUES ('Maintenance <script>alert(1)</script>tonight')");
        try
        {
            using var browser = _site.Browser();
            await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), "", "", "defaultuser");
            var page = await browser.GetStringAsync(_site.Url("Default.aspx"));
            Assert.Contains("<strong>Maintenance tonight</strong>", page); // Notification.aspx, run by main.master
        }
        finally { _site.Sql("DELETE FROM tblNotification"); }
    }

    [Fact]
    public async Task Feature_error_page_tells_the_unlicensed_console_its_asset_limit()
    {
        using var browser = _site.Browser();
        await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), "", "", "defaultuser");
        var page = await browser.GetStringAsync(_site.Url("FeatureError.aspx?feature=29")); // FeatureErrorType.LicenseLimitReached
        Assert.Contains("You've reached your asset limit of 0 assets.", page);
        Assert.Contains("images/Error24.png", page);
    }

    [Fact]
    public async Task Start_page_without_login_redirects_to_the_login_with_the_way_back()
    {
        using var browser = _site.Browser();
        var answer = await browser.GetAsync(_site.Url("Default.aspx?tabID=1"));
        Assert.Equal(HttpStatusCode.Found, answer.StatusCode);
        Assert.Equal("/login.aspx?ReturnUrl=%2fDefault.aspx%3ftabID%3d1", answer.Headers.Location!.OriginalString);
    }

    [Theory]
    [InlineData("127.0.0.1", "{\"Status\":1}")]
    [InlineData("", "{\"Status\":0}")]
    public async Task Ping_answers_whether_the_asset_replies(string ip, string expected)
    {
        var id = Random.Shared.Next(1000, 1_000_000);
        _site.Sql($"INSERT INTO tblAssets (AssetID, IPAddress) VALUES ({id}, '{ip}')");
        using var browser = _site.Browser();
        Assert.Equal(expected, await browser.GetStringAsync(_site.Url($"ping.aspx?assetid={id}")));
    }

    [Theory]
    [InlineData("nothing-here.css")]
    [InlineData("no-such-folder")]
    public async Task A_missing_file_or_folder_is_sent_to_the_404_page(string path)
    {
        using var browser = _site.Browser();
        var answer = await browser.GetAsync(_site.Url(path));
        Assert.Equal(HttpStatusCode.Found, answer.StatusCode);
        Assert.Equal("/404.aspx", answer.Headers.Location!.OriginalString);
        var notFound = await browser.GetAsync(_site.Url("404.aspx"));
        Assert.Equal(HttpStatusCode.NotFound, notFound.StatusCode);
    }

    [Fact]
    public async Task Paths_match_without_regard_to_case_and_a_folder_moves_to_its_slash_form_and_default_document()
    {
        using var browser = _site.Browser();
        await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), "", "", "defaultuser");
        async Task<string> Moved(string path)
        {
            var answer = await browser.GetAsync(_site.Url(path));
            Assert.Equal(HttpStatusCode.MovedPermanently, answer.StatusCode);
            return answer.Headers.Location!.PathAndQuery;
        }
        Assert.Equal("/Software/Antivirus/?x=1", await Moved("SOFTWARE/antivirus?x=1"));              // a folder of the site
        Assert.Equal("/User/Tabs/OnPremisesAd/", await Moved("user/tabs/onpremisesad"));              // a folder only handler paths lie in
        Assert.Contains("<title>Anti-Virus Software", await browser.GetStringAsync(_site.Url("software/ANTIVIRUS/")));   // its Default.aspx
        Assert.Contains("<title>Relational Mapping", await browser.GetStringAsync(_site.Url("Configuration/RelationalMapping/")));
        var licences = await browser.GetAsync(_site.Url("Software/licenses/softwarelicenses.aspx"));   // registered as SoftwareLicenses.aspx
        Assert.Equal(HttpStatusCode.OK, licences.StatusCode);
        Assert.Equal(HttpStatusCode.OK, (await browser.GetAsync(_site.Url("default.ASPX"))).StatusCode);
    }

    [Fact]
    public void ZenvoRio_opens_the_url_the_console_answers_on()
    {
        var dir = Path.Combine(_site.Root, "zenvorio");
        Directory.CreateDirectory(Path.Combine(dir, "recorder"));
        var opened = Path.Combine(dir, "opened.txt");
        var recorder = Path.Combine(dir, "recorder", "xdg-open");
        File.WriteAllText(recorder, $"#!/bin/sh\necho \"$@\" > '{opened}.part' && mv '{opened}.part' '{opened}'\n");
        Process.Start("chmod", $"+x \"{recorder}\"")!.WaitForExit();
        // ZenvoRio reads ..\IISexpress\iisexpress.config beside its folder: put it in a folder of the copied site
        var exe = Path.Combine(_site.Root, "ZenvoRio", "ZenvoRio.exe");
        Directory.CreateDirectory(Path.GetDirectoryName(exe)!);
        File.Copy(Path.Combine(ConsoleSite.Repo, "src/ZenvoRio/bin/Debug/net48/ZenvoRio.exe"), exe);
        var config = Path.Combine(_site.Root, "IISexpress", "iisexpress.config");
        File.WriteAllText(config, File.ReadAllText(config).Replace("*:8181:", $"*:{_site.Port}:"));

        var psi = new ProcessStartInfo("mono", $"\"{exe}\"") { UseShellExecute = false };
        psi.Environment["PATH"] = Path.GetDirectoryName(recorder) + ":" + Environment.GetEnvironmentVariable("PATH");
        using (var p = Process.Start(psi)!) { Assert.True(p.WaitForExit(60000)); Assert.Equal(0, p.ExitCode); }
        for (var i = 0; i < 100 && !File.Exists(opened); i++) Thread.Sleep(50);
        var url = File.ReadAllText(opened).Trim();
        Assert.Equal($"http://localhost:{_site.Port}", url);

        using var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
        var answer = client.GetAsync(url + "/").Result; // the default document, Default.aspx: not signed in yet
        Assert.Equal(HttpStatusCode.Found, answer.StatusCode);
        Assert.StartsWith("/login.aspx", answer.Headers.Location!.OriginalString);
    }
}

/// <summary>Until a scanning server has registered, the console waits on its upgrade page.</summary>
public class UpgradeTests : IDisposable
{
    private readonly ConsoleSite _site = new("miletra_test_webconsole_upgrade", scanServerRegistered: false);
    public void Dispose() => _site.Dispose();

    [Fact]
    public async Task Without_a_scanning_server_pages_redirect_to_the_upgrade_page_until_one_registers()
    {
        using var browser = _site.Browser();
        var answer = await browser.GetAsync(_site.Url("login.aspx"));
        Assert.Equal(HttpStatusCode.Found, answer.StatusCode);
        Assert.Equal("/UpgradeInProgress.aspx?action=schema", answer.Headers.Location!.OriginalString);
        var upgrade = await browser.GetStringAsync(_site.Url("UpgradeInProgress.aspx?action=schema"));
        Assert.Contains("Database schema version: 1500", upgrade);
        Assert.StartsWith("True,False,False,1500,-1,", await browser.GetStringAsync(_site.Url("UpgradeInProgress.aspx?action=checkready")));

        _site.Sql("INSERT INTO tsysASServers (ServerName, Version) VALUES ('testserver', '1.0')");
        var login = await browser.GetAsync(_site.Url("login.aspx"));
        Assert.Equal(HttpStatusCode.OK, login.StatusCode);
    }
}
