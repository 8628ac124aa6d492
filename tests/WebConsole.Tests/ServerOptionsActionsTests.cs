using System.Net;
using System.Text.Json;
using MySqlConnector;

namespace WebConsole.Tests;

public class ServerOptionsActionsFixture : IDisposable
{
    // two scanning servers (the tracking and cleaning server moves between them; 'second' has never polled: down), two serials set
    // aside (the warranty API rows of the two vendors the service's jobs name are the schema's)
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_wr9_actions", true,
        "INSERT INTO tsysASServers (ServerName, Version) VALUES ('second', '2.0'); " +
        "INSERT INTO tsysInvalidWarrantySerial (Serialnumber, Message) VALUES ('SN-1', 'No warranty found'), ('SN-2', 'No warranty found')");
    public void Dispose() => Site.Dispose();
}

/// <summary>The server options page's actions (WR-9, 102 ServerOptionsActions) as its scripts and dialogs post them, logged in as the
/// built-in admin: the warranty tracking and IoMT cleanup server, the warranty API keys and their schedules, ignored serials, the
/// proxy password hash test; and its prerequisites dialog (WR-14, 132 Prerequisites/PrerequisitesCheck).</summary>
public class ServerOptionsActionsTests(ServerOptionsActionsFixture fixture) : IClassFixture<ServerOptionsActionsFixture>
{
    private const string Actions = "configuration/ServerOptions/ServerOptionsActions.aspx";
    private readonly ConsoleSite _site = fixture.Site;

    private async Task<HttpClient> Admin()
    {
        var browser = _site.Browser();
        Assert.Equal(HttpStatusCode.Found, (await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), "", "", "defaultuser")).StatusCode);
        return browser;
    }

    private async Task<string> Get(HttpClient browser, string url)
    {
        var answer = await browser.GetAsync(_site.Url(url));
        var page = await answer.Content.ReadAsStringAsync();
        Assert.True(answer.StatusCode == HttpStatusCode.OK, page);
        return page;
    }

    private async Task<JsonElement> Post(HttpClient browser, string url, params (string, string)[] fields)
    {
        var answer = await browser.PostAsync(_site.Url(url), new FormUrlEncodedContent(fields.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2))));
        var text = await answer.Content.ReadAsStringAsync();
        Assert.True(answer.StatusCode == HttpStatusCode.OK, text);
        return JsonDocument.Parse(text).RootElement;
    }

    private static void Refused(JsonElement answer, string message)
    {
        Assert.True(answer.GetProperty("Error").GetBoolean());
        Assert.Contains(message, answer.GetProperty("Emsg").GetString());
    }

    private object? Scalar(string sql)
    {
        using var conn = new MySqlConnection($"Server=127.0.0.1;Port=3306;Database={_site.Database};User ID=miletra;Password=miletra");
        conn.Open();
        using var cmd = new MySqlCommand(sql, conn);
        return cmd.ExecuteScalar();
    }

    [Fact]
    public async Task Warranty_tracking_and_iomt_cleanup_move_to_one_server_and_an_unknown_server_or_the_prerequisite_check_is_refused()
    {
        using var browser = await Admin();
        _site.Sql("UPDATE tsysASServers SET ServiceLastPolled = NOW() WHERE ServerName = 'testserver'");
        Assert.Contains("startWarrantyPrerequisiteChecks();", await Get(browser, Actions + "?action=checkwarrantyprerequisites&servername=testserver"));
        Assert.False((await Post(browser, Actions + "?action=checkwarrantyprerequisites&servername=testserver")).GetProperty("Error").GetBoolean());
        var dialog = await Get(browser, Actions + "?action=checkwarrantyprerequisites&servername=second");
        Assert.Contains("CustomAlert('Scanserver second is down.'", dialog);
        Assert.False((await Post(browser, Actions + "?action=checkwarrantyprerequisites&servername=second")).GetProperty("Error").GetBoolean());
        Assert.Equal("second", Scalar("SELECT GROUP_CONCAT(ServerName) FROM tsysASServers WHERE EnableWarrantyScanning = 1"));
        Assert.NotNull(Scalar("SELECT Servers FROM tsysupdate"));
        Assert.False((await Post(browser, Actions + "?action=disablewarrantyscanning", ("servername", "second"))).GetProperty("Error").GetBoolean());
        Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM tsysASServers WHERE EnableWarrantyScanning = 1"));
        Refused(await Post(browser, Actions + "?action=disablewarrantyscanning", ("servername", "nosuch")), "not registered");
        Refused(await Post(browser, Actions + "?action=startwarrantyprerequisitechecks", ("servername", "testserver")), "not available");

        foreach (var server in new[] { "testserver", "second" })
        {
            Assert.False((await Post(browser, Actions + "?action=changeiomtcleanup", ("servername", server), ("enable", "1"))).GetProperty("Error").GetBoolean());
            Assert.Equal(server, Scalar("SELECT GROUP_CONCAT(ServerName) FROM tsysASServers WHERE IomtCleanup = 1"));
        }
        await Post(browser, Actions + "?action=changeiomtcleanup", ("servername", "second"), ("enable", "0"));
        Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM tsysASServers WHERE IomtCleanup = 1"));
        Refused(await Post(browser, Actions + "?action=changeiomtcleanup", ("servername", "nosuch"), ("enable", "1")), "not registered");
    }

    [Fact]
    public async Task Warranty_keys_store_their_interval_and_schedule_refuse_a_new_key_and_bad_values_and_clear_or_scan_now()
    {
        using var browser = await Admin();
        var dell = Convert.ToInt32(Scalar("SELECT WarrantyApiKeyId FROM tsysWarrantyApiKey WHERE Type = 'DELL'"));
        var hp = Convert.ToInt32(Scalar("SELECT WarrantyApiKeyId FROM tsysWarrantyApiKey WHERE Type = 'HP'"));
        var edit = Actions + "?action=editwarrantykeys&id=";
        var saved = (await Post(browser, edit + dell, ("Key", ""), ("Secret", ""), ("ScanInterval", "30"), ("chMon", "on"), ("txtMon", "08:30"),
            ("chThu", "on"), ("txtThu", "17:00"), ("txtRecurr", "24"))).GetProperty("ReturnValues");
        Assert.Equal("30 days", saved.GetProperty("ScanInterval").GetString());
        Assert.Equal("Monday 08:30<br />Thursday 17:00", saved.GetProperty("Schedule").GetString());
        saved = (await Post(browser, edit + hp, ("Key", ""), ("Secret", ""), ("ScanInterval", "14"), ("chRecurring", "on"), ("txtRecurr", "12"))).GetProperty("ReturnValues");
        Assert.Equal("Every 12 hours", saved.GetProperty("Schedule").GetString());

        var form = await Get(browser, edit + dell);
        Assert.Contains("Editing warranty API key for <b>DELL</b>", form);
        Assert.Contains("id=\"chMon\" type=\"checkbox\"  name=\"chMon\"  checked=\"checked\"", form);
        Assert.Contains("id=\"txtThu\" name=\"txtThu\" class=\"time\" value=\"17:00\"", form);
        Assert.Contains("<td axis=\"Schedule\">Every 12 hours</td>", await Get(browser, "configuration/ServerOptions/Default.aspx?server=testserver"));
        Assert.Equal("17:00:00", Scalar($"SELECT TIME(s.Day4time) FROM tsysScanSchedule s JOIN tsysWarrantyApiKey k ON k.ScheduleId = s.ScheduleId WHERE k.WarrantyApiKeyId = {dell}")?.ToString());

        Refused(await Post(browser, edit + hp, ("Key", ""), ("Secret", ""), ("ScanInterval", "0"), ("chRecurring", "on"), ("txtRecurr", "12")), "scan interval");
        Refused(await Post(browser, edit + hp, ("Key", "new-key"), ("Secret", ""), ("ScanInterval", "5"), ("chRecurring", "on"), ("txtRecurr", "12")), "encryption");
        Refused(await Post(browser, edit + hp, ("Key", ""), ("Secret", ""), ("ScanInterval", "5"), ("chMon", "on"), ("txtMon", "8h"), ("txtRecurr", "12")), "Not a time");
        Refused(await Post(browser, edit + hp, ("Key", ""), ("Secret", ""), ("ScanInterval", "5"), ("txtRecurr", "12")), "Choose the days");
        Refused(await Post(browser, edit + hp, ("Key", ""), ("Secret", ""), ("ScanInterval", "5"), ("chRecurring", "on"), ("txtRecurr", "0")), "Recurring every");
        Assert.Equal(14, Convert.ToInt32(Scalar($"SELECT ScanInterval FROM tsysWarrantyApiKey WHERE WarrantyApiKeyId = {hp}")));

        // a key the service stored (encrypted) is kept when the form posts it back unchanged, and can be scanned now or cleared
        _site.Sql($"UPDATE tsysWarrantyApiKey SET `Key` = 'stored-key', Secret = 'stored-secret', Status = 'Done', Error = 0 WHERE WarrantyApiKeyId = {dell}");
        await Post(browser, edit + dell, ("Key", "stored-key"), ("Secret", "stored-secret"), ("ScanInterval", "31"), ("chRecurring", "on"), ("txtRecurr", "48"));
        Assert.Equal("stored-key", Scalar($"SELECT `Key` FROM tsysWarrantyApiKey WHERE WarrantyApiKeyId = {dell}"));
        var status = (await Post(browser, Actions + "?action=getwarrantyapikeysstatus&servername=testserver")).GetProperty("AddedRows")
            .EnumerateArray().Select(r => r.EnumerateArray().Select(c => c.GetString()).ToArray()).ToArray();
        Assert.Equal(new[] { dell.ToString(), "Done", "Never", "1", "0" }, status.Single(r => r[0] == dell.ToString()));
        Assert.Equal("0", status.Single(r => r[0] == hp.ToString())[3]);
        Assert.False((await Post(browser, Actions, ("action", "scanwarrantynow"), ("id", dell.ToString()))).GetProperty("Error").GetBoolean());
        Assert.Equal(1UL, Convert.ToUInt64(Scalar($"SELECT Triggered + 0 FROM tsysWarrantyApiKey WHERE WarrantyApiKeyId = {dell}")));
        Refused(await Post(browser, Actions, ("action", "scanwarrantynow"), ("id", hp.ToString())), "no key and secret");
        Assert.False((await Post(browser, Actions + "?action=clearwarrantykeys&id=" + dell)).GetProperty("Error").GetBoolean());
        Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM tsysWarrantyApiKey WHERE `Key` IS NOT NULL OR Secret IS NOT NULL"));
        Refused(await Post(browser, Actions + "?action=clearwarrantykeys&id=999"), "does not exist");
    }

    [Fact]
    public async Task Ignored_serials_are_removed_and_the_proxy_password_hash_is_compared_with_the_servers_key()
    {
        using var browser = await Admin();
        foreach (var serial in new[] { "SN-1", "SN-2" })
        {
            var id = Scalar($"SELECT InvalidWarrantySerialId FROM tsysInvalidWarrantySerial WHERE Serialnumber = '{serial}'")!.ToString()!;
            Assert.False((await Post(browser, Actions, ("action", "removeinvalidserial"), ("id", id), ("serial", serial))).GetProperty("Error").GetBoolean());
        }
        Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM tsysInvalidWarrantySerial"));
        Refused(await Post(browser, Actions, ("action", "removeinvalidserial"), ("id", "1"), ("serial", "SN-1")), "not in the list");

        const string test = "Configuration/ServerOptions/ServerOptionsActions.aspx?action=testproxypasshash&servername=";
        Assert.Equal("1", (await Post(browser, test + "testserver")).GetProperty("Emsg").GetString());
        _site.Sql("UPDATE tsysASServers SET ProxyPassword = 'encrypted', ProxyPasswordKeyHash = 5, EncryptionKeyHash = 7 WHERE ServerName = 'testserver'; " +
                  "UPDATE tsysASServers SET ProxyPassword = 'encrypted', ProxyPasswordKeyHash = 7, EncryptionKeyHash = 7 WHERE ServerName = 'second'");
        Assert.Equal("0", (await Post(browser, test + "testserver")).GetProperty("Emsg").GetString());
        Assert.Equal("1", (await Post(browser, test + "second")).GetProperty("Emsg").GetString());
    }

    [Fact]
    public async Task Prerequisites_dialog_moves_device_recognition_to_one_server_after_the_opt_in_and_refuses_the_checks_and_unknown_servers()
    {
        using var browser = await Admin();
        const string check = "Prerequisites/PrerequisitesCheck.aspx";
        var dialog = await Get(browser, check + "?action=checkprerequisites&servername=testserver&type=0");
        Assert.Contains("id=\"preCheckPane\"", dialog);
        Assert.Contains("<b>Checking connection to the Miletra API</b>", dialog);
        Assert.False((await Post(browser, check + "?action=checkprerequisites&servername=testserver&type=0")).GetProperty("Error").GetBoolean());
        dialog = await Get(browser, check + "?action=checkprerequisites&servername=second&type=0");
        Assert.Contains("to <b>second</b> (currently done by <b>testserver</b>)", dialog);
        Assert.DoesNotContain("id=\"preCheckPane\"", dialog);
        Assert.False((await Post(browser, check + "?action=checkprerequisites&servername=second&type=0")).GetProperty("Error").GetBoolean());
        Assert.Equal("second", Scalar("SELECT GROUP_CONCAT(ServerName) FROM tsysASServers WHERE EnableAssetRecognition = 1"));
        Assert.False((await Post(browser, check, ("type", "0"), ("servername", "second"), ("action", "disable"))).GetProperty("Error").GetBoolean());
        Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM tsysASServers WHERE EnableAssetRecognition = 1"));
        Refused(await Post(browser, check, ("type", "0"), ("servername", "nosuch"), ("action", "disable")), "not registered");
        Refused(await Post(browser, check + "?action=start", ("servername", "second"), ("type", "0")), "not available");
        Assert.Contains("<b>Checking Internet connection</b>", await Get(browser, check + "?action=checkprerequisites&servername=second&type=1"));
    }

    [Fact]
    public async Task The_checks_start_answers_json_as_its_scripts_read_data_Error_without_parsing()
    {
        using var browser = await Admin();
        foreach (var start in new[] { "Prerequisites/PrerequisitesCheck.aspx?action=start&type=0", Actions + "?action=startwarrantyprerequisitechecks" })
        {
            var answer = await browser.PostAsync(_site.Url(start), new FormUrlEncodedContent(new Dictionary<string, string> { ["servername"] = "testserver" }));
            Assert.Equal("application/json", answer.Content.Headers.ContentType?.MediaType);
        }
    }
}
