using System.Net;
using System.Text.Json.Nodes;

namespace WebConsole.Tests;

public class DeploymentLicensePagesFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_wr15", true);
    public void Dispose() => Site.Dispose();
}

/// <summary>WR-15 (W17): the deployment master and its package pages, the software report, the Office 365 organization page,
/// the software licence pages.</summary>
public class DeploymentLicensePagesTests(DeploymentLicensePagesFixture fixture) : IClassFixture<DeploymentLicensePagesFixture>
{
    private readonly ConsoleSite _site = fixture.Site;

    private async Task<HttpClient> Admin()
    {
        var browser = _site.Browser();
        var login = await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), "", "", "defaultuser");
        Assert.Equal(HttpStatusCode.Found, login.StatusCode);
        return browser;
    }

    private static async Task<string> Read(HttpResponseMessage answer)
    {
        var text = await answer.Content.ReadAsStringAsync();
        Assert.True(answer.StatusCode == HttpStatusCode.OK, text);
        return text;
    }

    private static FormUrlEncodedContent Form(params (string, string)[] fields) =>
        new(fields.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2)));

    [Fact]
    public async Task Deployment_packages_are_added_refused_listed_duplicated_disabled_shown_with_their_steps_and_deleted()
    {
        _site.Sql("DELETE FROM tsysPackageStepConditions; DELETE FROM tsysPackageSteps; DELETE FROM TsysPackageSchedule; DELETE FROM tsysPackages");
        using var browser = await Admin();
        async Task<JsonNode> Post(string action, params (string, string)[] fields) =>
            JsonNode.Parse(await Read(await browser.PostAsync(_site.Url("deployment/DeploymentActions.aspx?action=" + action), Form(fields))))!;

        Assert.Contains("id=\"addpackagefrm\"", await Read(await browser.GetAsync(_site.Url("deployment/DeploymentActions.aspx?action=addPackage"))));
        var zip = await Post("addPackage", ("packageName", " 7-Zip "), ("description", "archiver"), ("timeOutHours", "1"), ("timeOutMins", "30"), ("RunMode", "1"), ("rescan", "true"));
        Assert.False(zip["Error"]!.GetValue<bool>());
        var zipId = zip["AddedRows"]![0]![3]!.GetValue<int>();
        Assert.Equal("1", await Read(await browser.PostAsync(_site.Url($"deployment/DeploymentActions.aspx?action=GetPackageRunMode&PackageID={zipId}"), Form())));
        Assert.False((await Post("addPackage", ("packageName", "Chrome"), ("shutdownOption", "2"), ("shutdownSec", "30")))["Error"]!.GetValue<bool>());
        var refused = await Post("addPackage", ("packageName", "CHROME"));                      // names compare without case
        Assert.True(refused["Error"]!.GetValue<bool>());
        Assert.Equal("exists", refused["ReturnValues"]!["packageName"]!.GetValue<string>());
        Assert.Equal("invalid", (await Post("addPackage", ("packageName", "<b>")))["ReturnValues"]!["packageName"]!.GetValue<string>());
        Assert.Equal("required", (await Post("addPackage", ("packageName", " ")))["ReturnValues"]!["packageName"]!.GetValue<string>());
        _site.Sql($"INSERT INTO tsysPackageSteps (PackageID, StepNr, StepType, StepName, OnSuccess, OnFailure, Path, Commandline) VALUES ({zipId}, 1, 1, 'Install <7z>', '-1', '-3', '{{PackageShare}}\\\\7z.msi', '')");

        var copy = await Post("duplicatepackage&packageid=" + zipId);
        Assert.Equal("Copy of 7-Zip", copy["AddedRows"]![0]![2]!.GetValue<string>());
        await browser.PostAsync(_site.Url($"deployment/DeploymentActions.aspx?action=editEnabled&packageID={zipId}"), Form(("enabled", "2")));

        var list = await Read(await browser.GetAsync(_site.Url("deployment/CurrentPackages.aspx?packagessort=1&packagesorder=asc")));   // disabled first
        Assert.Matches($"<tr data-packageId=\"{zipId}\" class ='disabledRow'>", list);
        Assert.True(list.IndexOf($"data-packageId=\"{zipId}\"") < list.IndexOf(">Chrome<"), list);
        Assert.Contains(">Copy of 7-Zip<", list);

        await browser.PostAsync(_site.Url($"deployment/DeploymentActions.aspx?action=editTimeout&id={zipId}"), Form(("hours", "2"), ("mins", "5")));
        var page = await Read(await browser.GetAsync(_site.Url("deployment/")));             // the packages page on the deployment master
        Assert.Contains("id=\"navigationLeft\"", page);
        Assert.Contains("@Servername=testserver", page);                                     // a log link per scanning server
        Assert.Contains("id=\"packageTbl\"", page);
        Assert.Contains("value=\"7-Zip\"", page);                                            // the first package by name, with its steps
        Assert.Contains("<td axis=\"name\">Install &lt;7z&gt;</td>", page);
        Assert.Contains("<span class=\"italic\">Unauthenticated</span>", page);               // made by the built-in admin
        Assert.Contains("name=\"timeOutHours\" min=\"0\" max=\"47\" value=\"2\"", page);

        var stepForm = await Read(await browser.GetAsync(_site.Url($"deployment/DeploymentActions.aspx?action=addStep&id={zipId}&packageID={zipId}")));
        Assert.Contains("data-testid=\"option-6\"", stepForm);                               // the step types of tsysPackageStepTypes
        Assert.Contains("<option value=\"10\">Is 64-bit</option>", stepForm);                 // and the conditions of each condition type

        _site.Sql($"INSERT INTO TsysPackageSchedule (PackageID) VALUES ({zipId})");
        var asked = await Post("actDelPackage", ("packageID", zipId.ToString()), ("packageName", "7-Zip"));
        Assert.True(asked["Error"]!.GetValue<bool>());                                       // used by a schedule: the page asks first
        Assert.False((await Post(asked["Action"]!.GetValue<string>(), ("packageID", zipId.ToString())))["Error"]!.GetValue<bool>());
        list = await Read(await browser.GetAsync(_site.Url("deployment/CurrentPackages.aspx")));
        Assert.DoesNotContain($"data-packageId=\"{zipId}\"", list);
        Assert.Contains("<p style=\"display: none;\" id=\"countpackages\">2</p>", list);
    }

    [Fact]
    public async Task Package_steps_are_swapped_and_sorted_with_the_steps_they_go_to_and_an_order_of_other_steps_is_refused()
    {
        _site.Sql("DELETE FROM tsysPackageSteps; INSERT INTO tsysPackages (PackageID, PackageName) VALUES (90, 'Steps');" +
                  "INSERT INTO tsysPackageSteps (PackageID, StepNr, StepType, StepName, OnSuccess, OnFailure) VALUES " +
                  "(90, 1, 1, 'Copy', '3', '-3'), (90, 2, 1, 'Install', '-1', '-3'), (90, 3, 1, 'Reboot', '-2', '1')");
        using var browser = await Admin();
        async Task<string> Post(string action, params (string, string)[] fields) =>
            await Read(await browser.PostAsync(_site.Url("deployment/DeploymentActions.aspx?action=" + action), Form(fields)));
        async Task<string> Steps() => await Read(await browser.GetAsync(_site.Url("deployment/DeploymentActions.aspx?action=getSteps&id=90")));

        await Post("changeStepNr", ("packageID", "90"), ("stepNr", "1"), ("swapNr", "2"));   // Copy down: Install 1, Copy 2
        var steps = await Steps();
        Assert.Matches("axis=\"nr\" class=\"lock\">1</td>\\s*<td axis=\"stepID\" class=\"dummy\">\\d+</td><td axis=\"name\">Install</td>", steps);
        Assert.Matches("axis=\"name\">Reboot</td>(.|\\s)*?axis=\"fail\" nr=\"2\"", steps);   // Reboot's "on failure" still goes to Copy

        Assert.Contains("\"Error\":false", await Post("changestepsorder", ("packageID", "90"), ("stepNrs", "3,2,1")));   // sorted by name, descending
        steps = await Steps();
        Assert.Matches("axis=\"nr\" class=\"lock\">1</td>\\s*<td axis=\"stepID\" class=\"dummy\">\\d+</td><td axis=\"name\">Reboot</td>", steps);
        Assert.Matches("axis=\"name\">Copy</td>(.|\\s)*?axis=\"succes\" nr=\"1\"", steps);    // Copy goes on to Reboot, now step 1
        Assert.Contains("\"Error\":true", await Post("changestepsorder", ("packageID", "90"), ("stepNrs", "1,2,7")));
    }

    [Fact]
    public async Task Software_report_shows_the_named_report_in_the_software_master_and_its_rows_come_from_the_report_view()
    {
        _site.Sql("DELETE FROM tblSoftware; DELETE FROM tblSoftwareUni;" +
                  "INSERT INTO tblSoftwareUni (SoftID, softwareName, SoftwarePublisher) VALUES (1, '7-Zip', 'Igor'), (2, 'Chrome', 'Google');" +
                  "INSERT INTO tblSoftware (AssetID, softID) VALUES (10, 1), (11, 1), (11, 1), (10, 2)");
        using var browser = await Admin();
        var page = await Read(await browser.GetAsync(_site.Url("Software/report.aspx?det=web50windowssoftware&title=Windows%20Software")));
        Assert.Contains("<title>Windows Software</title>", page);
        Assert.Contains("id=\"navigationLeft\"", page);
        Assert.Contains("ReportJson.aspx?det=web50windowssoftware&top=", page);
        var rows = JsonNode.Parse(await Read(await browser.GetAsync(_site.Url("ReportJson.aspx?det=web50windowssoftware&top=100&page=1"))))!;
        Assert.Equal(new[] { "7-Zip 2", "Chrome 1" }, rows["AddedRows"]!.AsArray().Select(r => $"{r![1]} {r![3]}"));   // assets counted once
    }

    [Fact]
    public async Task Office365_organization_page_needs_a_tenant_and_stays_behind_the_licence_check()
    {
        const string tenant = "6f1c1f7e-0000-4000-8000-000000000001";
        _site.Sql($"DELETE FROM tblO365Organization; INSERT INTO tblO365Organization (TenantId, DisplayName, City) VALUES ('{tenant}', 'Contoso <EU>', 'Ghent')");
        using var browser = await Admin();
        Assert.Contains("Missing Tenant ID.", await Read(await browser.GetAsync(_site.Url("Software/OrganizationOffice365.aspx"))));
        // no licence key can be had here: the page shows the organization's name, then the licence notice instead of its data
        var page = await Read(await browser.GetAsync(_site.Url("Software/OrganizationOffice365.aspx?tenantid=" + tenant)));
        Assert.Contains("<title>Microsoft 365 - Contoso &lt;EU&gt;</title>", page);
        Assert.Contains("Without a valid license key", page);
        Assert.DoesNotContain("organizationTabSummaryData", page);
        Assert.Contains("<title>Microsoft 365 - </title>", await Read(await browser.GetAsync(_site.Url("Software/OrganizationOffice365.aspx?tenantid=" + tenant.Replace('1', '2')))));
    }

    [Fact]
    public async Task Software_licences_come_from_installed_software_keep_details_and_orders_and_the_compliance_report_counts_them()
    {
        _site.Sql("DELETE FROM tblSoftware; DELETE FROM tblSoftwareUni; DELETE FROM tblLicenses; DELETE FROM tblLicensesSub; DELETE FROM tblLicensesSubOrders;" +
                  "INSERT INTO tblSoftwareUni (SoftID, softwareName, SoftwarePublisher) VALUES (1, '7-Zip', 'Igor'), (2, 'Chrome', 'Google');" +
                  "INSERT INTO tblSoftware (AssetID, softID, softwareVersion) VALUES (10, 1, '23.01'), (11, 1, '22.00'), (12, 1, '23.01'), (10, 2, '120')");
        using var browser = await Admin();
        const string actions = "Software/licenses/LicenseActions.aspx";
        async Task<JsonNode> Post(string query, params (string, string)[] fields) =>
            JsonNode.Parse(await Read(await browser.PostAsync(_site.Url(actions + query), Form(fields))))!;

        var list = JsonNode.Parse(await Read(await browser.GetAsync(_site.Url(actions + "?action=getsoftwarelist&id=-1&sEcho=3&sSearch_1=zip"))))!;
        Assert.Equal(3, list["sEcho"]!.GetValue<int>());
        Assert.Equal(new[] { "7-Zip 22.00 1", "7-Zip 23.01 2" }, list["aaData"]!.AsArray().Select(r => $"{r![1]} {r![3]} {r![4]}"));
        var added = await Post("?action=addsoftware&to=licenses&id=-1", ("selected", "[[\"7-Zip\",\"\"],[\"Chrome\",\"120\"]]"));
        Assert.Equal(new[] { "7-Zip", "Chrome" }, added["AddedRows"]!.AsArray().Select(r => r![0]!.GetValue<string>()));
        var zip = added["AddedRows"]![0]![1]!.GetValue<int>();
        Assert.Contains("already exists", (await Post("?action=addsoftware&to=licenses&id=-1", ("selected", "[[\"7-zip\",\"\"]]")))["Emsg"]!.GetValue<string>());
        Assert.True((await Post("?action=addsoftware&to=licenses&id=-1", ("selected", "[]")))["Error"]!.GetValue<bool>());

        Assert.False((await Post($"?action=getinfo&id={zip}", ("LicenseType", "2"), ("Priceperlicense", "12.50"), ("LicenseContract", "on"),
            ("LicenseExpiration", "2027-01-31"), ("LicenseOwner", "IT"), ("LicenseContact", "Ann <ann@example.com>")))["Error"]!.GetValue<bool>());
        Assert.Contains("not a valid amount", (await Post($"?action=getinfo&id={zip}", ("Priceperlicense", "a lot")))["Ermsg"]!.GetValue<string>()); // its script reads Ermsg
        var info = await Read(await browser.GetAsync(_site.Url(actions + $"?action=getinfo&id={zip}")));
        Assert.Matches("<option value=\"2\"\\s*selected", info);
        Assert.Contains("value=\"2027-01-31\" name=\"LicenseExpiration\"", info);
        Assert.Contains("Ann &lt;ann@example.com&gt;", info);

        Assert.Contains("\"Error\":false", (await Post($"?action=addorder&id={zip}", ("Nrlicenses", "1"), ("Priceperlicense", "10"), ("Orderdate", "2026-12-01"), ("Ordernumber", "PO-1"))).ToJsonString());
        Assert.True((await Post($"?action=addorder&id={zip}", ("Nrlicenses", "0"), ("Orderdate", "2026-12-01")))["Error"]!.GetValue<bool>());
        Assert.True((await Post($"?action=addorder&id={zip}", ("Nrlicenses", "2"), ("Orderdate", "someday")))["Error"]!.GetValue<bool>());
        Assert.Contains("axis=\"Ordernumber\">PO-1</td>", await Read(await browser.GetAsync(_site.Url(actions + $"?action=getorders&id={zip}"))));
        Assert.Contains("axis=\"softwareName\">7-Zip</td>", await Read(await browser.GetAsync(_site.Url(actions + $"?action=getsoftware&id={zip}"))));

        var upload = new MultipartFormDataContent { { new ByteArrayContent("terms"u8.ToArray()), "fileupload", "terms.txt" }, { new StringContent("Contract"), "docname" } };
        Assert.Contains("\"Error\":false", await Read(await browser.PostAsync(_site.Url(actions + $"?action=adddoc&id={zip}"), upload)));
        Assert.Contains("Choose a file", await Read(await browser.PostAsync(_site.Url(actions + $"?action=adddoc&id={zip}"), new MultipartFormDataContent { { new StringContent("x"), "docname" } })));
        var doc = System.Text.RegularExpressions.Regex.Match(await Read(await browser.GetAsync(_site.Url(actions + $"?action=getdocs&id={zip}"))), "getdocfile&id=(\\d+)\">Contract<").Groups[1].Value;
        Assert.Equal("terms", await Read(await browser.GetAsync(_site.Url(actions + "?action=getdocfile&id=" + doc))));

        // 7-Zip on three assets (any version), one licence ordered: two missing at 12.50; Chrome 120 on one asset, none ordered
        var report = await Read(await browser.GetAsync(_site.Url("Software/licenses/licensecalc.aspx")));
        Assert.Contains("3 items found", report);                                          // a row per licence and installed version
        Assert.Matches("<span class=\"rred\">7-Zip</span>(.|\\s)*?<font class=\"rred\">2</font>(.|\\s)*?25[.,]00", report);
        Assert.Contains("<b><font class=\"rred\">3</font></b>", report);                 // missing in total
    }

    [Fact]
    public async Task Deployment_schedules_and_configurations_are_checked_saved_listed_and_edited()
    {
        _site.Sql("DELETE FROM tsysPackageScheduleAssets; DELETE FROM TsysPackageSchedule; DELETE FROM tsysDeploymentSchedules; DELETE FROM tsysPackages; DELETE FROM tblAssets;" +
                  "INSERT INTO tsysPackages (PackageID, PackageName) VALUES (1, 'Zip');" +
                  "INSERT INTO tblAssets (AssetID, AssetName) VALUES (10, 'PC-10'), (11, 'PC-11')");
        using var browser = await Admin();
        const string actions = "deployment/ScheduleActions.aspx";
        async Task<JsonNode> Post(string query, params (string, string)[] fields) =>
            JsonNode.Parse(await Read(await browser.PostAsync(_site.Url(actions + query), Form(fields))))!;
        string Emsg(JsonNode answer) => answer["Error"]!.GetValue<bool>() ? answer["Emsg"]!.GetValue<string>() : "";

        Assert.Equal("", Emsg(await Post("?action=addSchedule", ("name", "Nightly"), ("startTime", "2030-01-01 22:00:00"), ("executionMode", "Daily"), ("DayExecuteTimes", "once"))));
        Assert.Equal("", Emsg(await Post("?action=addSchedule", ("name", "Weekend"), ("startTime", "2030-01-01 08:00:00"), ("executionMode", "Weekly"),
            ("WeekExecuteTimes", "multiple"), ("WeekInterval", "6"), ("repeatWeekDays", "1,7"))));
        Assert.Contains("already exists", Emsg(await Post("?action=addSchedule", ("name", "NIGHTLY"), ("startTime", "2030-01-01 22:00:00"), ("executionMode", "Once"))));
        Assert.Contains("valid date", Emsg(await Post("?action=addSchedule", ("name", "Bad"), ("startTime", "1/1/30"), ("executionMode", "Once"))));
        Assert.Contains("days of the week", Emsg(await Post("?action=addSchedule", ("name", "Wk"), ("startTime", "2030-01-01 08:00:00"), ("executionMode", "Weekly"))));
        Assert.Contains("longer than 0", Emsg(await Post("?action=addSchedule", ("name", "Iv"), ("startTime", "2030-01-01 08:00:00"), ("executionMode", "Interval"))));

        var schedules = await Read(await browser.GetAsync(_site.Url(actions + "?action=loadSchedules")));
        Assert.Matches("<td axis=\"Name\">Weekend</td>(.|\\s)*?Every Sun, Sat(.|\\s)*?Every 6 hours", schedules);
        var nightly = System.Text.RegularExpressions.Regex.Match(schedules, "<td axis=\"Name\">Nightly</td>\\s*<td class=\"dummy\" axis=\"ScheduleID\">(\\d+)").Groups[1].Value;

        var assets = JsonNode.Parse(await Read(await browser.GetAsync(_site.Url(actions + "?action=getassetslist&assettype=2&sEcho=2&sSearch_1=-11"))))!;
        Assert.Equal("asset_11 PC-11", string.Join(";", assets["aaData"]!.AsArray().Select(r => $"{r!["DT_RowId"]} {r!["1"]}")));   // the add-assets dialog's list
        Assert.Equal("", Emsg(await Post("?action=addConfig", ("package", "1"), ("executionPlan", "0"), ("schedule", nightly), ("assetType", "2"), ("assets", "10,11"),
            ("runMode", "1"), ("WakeOnLan", "on"), ("WakeOnLanTime", "5"))));
        Assert.Contains("asset group", Emsg(await Post("?action=addConfig", ("package", "1"), ("executionPlan", "1"), ("assetType", "1"), ("assetGroup", "0"))));
        Assert.Contains("schedule", Emsg(await Post("?action=addConfig", ("package", "1"), ("executionPlan", "0"), ("schedule", "0"), ("assetType", "2"), ("assets", "10"))));
        Assert.Equal("", Emsg(await Post("?action=addConfig", ("package", "1"), ("executionPlan", "1"), ("assetType", "2"), ("assets", "11"), ("runMode", "2"))));

        var configs = await Read(await browser.GetAsync(_site.Url(actions + "?action=loadConfigs")));
        Assert.Contains("<span title=\"PC-10, PC-11\">PC-10, PC-11</span>", configs);
        Assert.Contains("<td axis=\"NextExecution\" class=\"lock\">2030-01-01 22:00:00</td>", configs);
        Assert.Contains("<td axis=\"Schedule\" class=\"lock\">After Scanning</td>", configs);
        Assert.Contains("<td axis=\"WakeOnLanTime\" class=\"lock\">5 min</td>", configs);
        var config = System.Text.RegularExpressions.Regex.Match(configs, "<td axis=\"ID\" class=\"dummy\" >(\\d+)</td>").Groups[1].Value;

        Assert.Contains($"id=\"selectedAssetIds\" value=\"10,11\"", await Read(await browser.GetAsync(_site.Url(actions + $"?action=editConfig&configID={config}"))));
        Assert.Equal("", Emsg(await Post($"?action=editConfig&configID={config}", ("config", config), ("package", "1"), ("executionPlan", "0"), ("schedule", nightly),
            ("assetType", "2"), ("assets", "11"), ("runMode", "3"))));
        configs = await Read(await browser.GetAsync(_site.Url(actions + "?action=loadConfigs")));
        Assert.Contains("<span title=\"PC-11\">PC-11</span>", configs);
        Assert.Contains("<td axis=\"Modifier\" class=\"lock\" >Unauthenticated</td>", configs);
        Assert.Contains("used by a deployment configuration", Emsg(await Post("?action=delSchedule", ("ScheduleID", nightly))));

        var page = await Read(await browser.GetAsync(_site.Url("deployment/deploymentSchedules.aspx")));   // both lists in the deployment master
        Assert.Contains("id=\"scheduleTbl\"", page);
        Assert.Contains("id=\"configTbl\"", page);
        Assert.Contains("id=\"navigationLeft\"", page);
    }

    // the running scanning service rebuilds its deployment list when tsysupdate.DeploymentPackageSchedules changes (ScanConfiguration)
    [Fact]
    public async Task A_saved_deployment_schedule_is_stamped_for_the_scanning_service()
    {
        _site.Sql("UPDATE tsysupdate SET DeploymentPackageSchedules = NULL");
        using var browser = await Admin();
        await Read(await browser.PostAsync(_site.Url("deployment/ScheduleActions.aspx?action=addSchedule"),
            Form(("name", "Stamped " + Guid.NewGuid()), ("startTime", "2030-01-01 22:00:00"), ("executionMode", "Once"))));
        using var db = new MySqlConnector.MySqlConnection($"Server=127.0.0.1;Port=3306;Database={_site.Database};User ID=miletra;Password=miletra");
        db.Open();
        Assert.IsType<DateTime>(new MySqlConnector.MySqlCommand("SELECT DeploymentPackageSchedules FROM tsysupdate", db).ExecuteScalar());
    }

    [Fact]
    public async Task Schedule_change_confirmation_shows_the_schedule_as_edited()
    {
        _site.Sql("INSERT INTO tsysDeploymentSchedules (ScheduleID, ScheduleName, StartTime, ExecutionMode, `Interval`, WeekDays, MonthDays) VALUES (900, 'Confirm me', '2030-01-01 22:00:00', 'Daily', 0, 0, 0)");
        using var browser = await Admin();
        var query = "&name=Weekend+run&start=2030-02-01+08%3A00%3A00&mode=Weekly&intd=&inth=&intm=&d=true&ds=1&w=true&ws=1&rwd=7&m=true&ms=1&rd=";   // as the edit dialog's script sends it
        var confirm = await Read(await browser.GetAsync(_site.Url("deployment/ScheduleActions.aspx?action=confirmschedulechange&scheduleID=900" + query)));
        Assert.Contains("The schedule \"Weekend run\" will occur next during this moment:", confirm);
        Assert.Contains("<p>02/02/2030 08:00:00</p>", confirm);                                // the first Saturday from the new start
    }

    [Fact]
    public async Task Deploy_dialog_of_the_assets_list_carries_the_chosen_assets()
    {
        using var browser = await Admin();
        var dialog = await Read(await browser.GetAsync(_site.Url("deployment/ScheduleActions.aspx?action=addConfig&source=assets&Assets=10,11")));   // as the assets list's Deploy button
        Assert.Contains("<input type=\"hidden\" name=\"assets\" value=\"10,11\"/>", dialog);
    }

    [Fact]
    public async Task Windows_licences_are_made_from_the_scanned_operating_systems_extended_priced_and_listed()
    {
        _site.Sql("DELETE FROM tblOssubLicenses; DELETE FROM tblOsLicenses;" +
                  "INSERT INTO tblAssets (AssetID, AssetName) VALUES (9101, 'pc1'), (9102, 'srv1');" +
                  "INSERT INTO tblAssetCustom (AssetID, State) VALUES (9101, 1), (9102, 1);" +
                  "INSERT INTO tblOperatingsystem (AssetID, Caption, OtherTypeDescription) VALUES (9101, 'Windows 11 Pro', NULL), (9102, 'Windows Server 2022', 'R2')");
        using var browser = await Admin();
        const string actions = "Software/licenses/LicenseActions.aspx?action=";
        async Task<JsonNode> Post(string action, params (string, string)[] fields) =>
            JsonNode.Parse(await Read(await browser.PostAsync(_site.Url(actions + action), Form(fields))))!;

        Assert.Contains("<td>Windows Server 2022 R2 </td>", await Read(await browser.GetAsync(_site.Url(actions + "addos&id=-1"))));   // caption + edition
        var made = await Post("addos&id=-1", ("selected", "[\"Windows 11 Pro\",\"Windows Server 2022 R2\"]"));
        Assert.Equal(2, made["AddedRows"]!.AsArray().Count);
        Assert.Contains("already exists", (await Post("addos&id=-1", ("selected", "[\"Windows 11 Pro\"]")))["Emsg"]!.GetValue<string>());
        Assert.True((await Post("addos&id=-1", ("selected", "[]")))["Error"]!.GetValue<bool>());
        var pro = made["AddedRows"]![0]![1]!.GetValue<int>();
        Assert.Equal("Windows 10 LTSC", (await Post("addnewos", ("addOS", " Windows 10 LTSC ")))["AddedRows"]![0]![0]!.GetValue<string>());
        Assert.False((await Post($"addos&id={pro}", ("selected", "[\"Windows 10 LTSC\"]")))["Error"]!.GetValue<bool>());
        Assert.True((await Post($"getosinfo&id={pro}", ("Priceperlicense", "abc")))["Error"]!.GetValue<bool>());
        Assert.False((await Post($"getosinfo&id={pro}", ("Priceperlicense", "99.50"), ("LicenseOwner", "IT")))["Error"]!.GetValue<bool>());

        Assert.Contains("value=\"99.50\"", await Read(await browser.GetAsync(_site.Url($"{actions}getosinfo&id={pro}"))));
        Assert.Contains("axis=\"OS\">Windows 10 LTSC<", await Read(await browser.GetAsync(_site.Url($"{actions}getossoftware&id={pro}"))));
        var page = await Read(await browser.GetAsync(_site.Url("Software/licenses/windowslicenses.aspx")));
        Assert.Matches("<td axis=\"OS\">Windows 11 Pro</td>\\s*<td class=\"dummy\" axis=\"OSLicenseidID\">" + pro + "</td>", page);
        Assert.Contains("<td axis=\"OS\">Windows Server 2022 R2</td>", page);

        Assert.False((await Post($"addorder&to=os&id={pro}", ("Orderdate", "2026-01-10"), ("Nrlicenses", "1"), ("Priceperlicense", "99.50")))["Error"]!.GetValue<bool>());
        Assert.Contains("axis=\"Nrlicenses\" class=\"digits\">1<", await Read(await browser.GetAsync(_site.Url($"{actions}getosorders&id={pro}"))));
        var report = System.Text.RegularExpressions.Regex.Replace(await Read(await browser.GetAsync(_site.Url("Software/licenses/licensecalcOS.aspx"))), "<[^>]+>|&nbsp;|\\s+", " ");
        Assert.Matches(@"Windows 11 Pro\s+1\s+1\s+\S+\s+0\s", report);                     // one in use, one ordered, none missing
        Assert.Matches(@"Windows Server 2022 R2\s+1\s+0\s+\S+\s+1\s", report);             // one in use, none ordered
    }

    private const string SqlLicenceTables = "DELETE FROM tblSqlLicenses; DELETE FROM tblSqlLicensesServers; DELETE FROM tblSqlLicensesOrders; DELETE FROM tblSqlLicensesDocs; DELETE FROM tblSqlServers;" +
        "INSERT IGNORE INTO tblAssets (AssetID, AssetName) VALUES (9201, 'db01'), (9202, 'db02'), (9203, 'lab01'), (9204, 'dev01');" +
        "INSERT IGNORE INTO tblAssetCustom (AssetID, State) VALUES (9201, 1), (9202, 1), (9203, 1), (9204, 1);" +
        "INSERT INTO tblSqlServers (SqlServerID, AssetID, DisplayVersion, SkuName) VALUES (1, 9201, 'SQL Server 2019', 'Standard Edition'), " +
        "(2, 9202, 'SQL Server 2019', 'Standard Edition'), (3, 9203, 'SQL Server 2022', 'Express Edition'), (4, 9204, 'SQL Server 2017', 'Developer Edition');";

    [Fact]
    public async Task SQL_Server_groups_are_named_given_scanned_servers_a_licence_model_orders_and_documents_and_deleted()
    {
        _site.Sql(SqlLicenceTables);
        using var browser = await Admin();
        const string actions = "Software/licenses/LicenseActions.aspx?action=";
        async Task<JsonNode> Post(string action, params (string, string)[] fields) =>
            JsonNode.Parse(await Read(await browser.PostAsync(_site.Url(actions + action), Form(fields))))!;
        string Emsg(JsonNode answer) => answer["Error"]!.GetValue<bool>() ? answer["Emsg"]!.GetValue<string>() : "";

        var production = (await Post("addsqllicense&id=-1", ("selected", "Production <SQL>")))["AddedRows"]![0]![1]!.GetValue<int>();
        var lab = (await Post("addsqllicense&id=-1", ("selected", "Lab")))["AddedRows"]![0]![1]!.GetValue<int>();
        Assert.Contains("already exists", Emsg(await Post("addsqllicense&id=-1", ("selected", "production <sql>"))));
        Assert.Contains("already exists", Emsg(await Post("tblsqllicenses", ("value", "Production <SQL>"), ("LicenseID", lab.ToString()))));   // renamed in place
        Assert.Contains("Enter a name", Emsg(await Post("addsqllicense&id=-1", ("selected", " "))));

        var list = JsonNode.Parse(await Read(await browser.GetAsync(_site.Url(actions + "getsqllicenseslist&id=" + production + "&sEcho=4&sSearch_1=2019"))))!;
        Assert.Equal(new[] { "db01", "db02" }, list["aaData"]!.AsArray().Select(r => r![3]!.GetValue<string>()));
        Assert.Equal(2, (await Post("addsqlserver&id=" + production, ("selected", "[\"1\",\"2\"]")))["AddedRows"]!.AsArray().Count);
        Assert.Contains("Select the servers", Emsg(await Post("addsqlserver&id=" + production, ("selected", "[]"))));
        Assert.Contains("<td axis=\"AssetName\">db02</td>", await Read(await browser.GetAsync(_site.Url(actions + "getsqlservers&id=" + production))));

        Assert.Equal("", Emsg(await Post("getsqlinfo&id=" + production, ("LicenseTypeSQL", "3"), ("NrOfTerms", "4"), ("PricePerTerm", "100"), ("LicenseOwner", "DBA"))));
        Assert.Contains("whole number", Emsg(await Post("getsqlinfo&id=" + production, ("LicenseTypeSQL", "3"), ("NrOfTerms", "four"))));
        Assert.Contains("expiration date", Emsg(await Post("getsqlinfo&id=" + production, ("LicenseTypeSQL", "5"), ("LicenseExpirationSQL", ""))));
        Assert.Contains("license type", Emsg(await Post("getsqlinfo&id=" + production, ("LicenseTypeSQL", "9"))));
        var info = await Read(await browser.GetAsync(_site.Url(actions + "getsqlinfo&id=" + production)));
        Assert.Matches("<option class=\"typeOption\" value=\"3\"\\s*selected", info);
        Assert.Contains("Cores per server:", info);
        Assert.Contains("name=\"NrOfTerms\" style=\"width:60px\"  value=\"4\" />", info);

        Assert.Contains("Cores:", await Read(await browser.GetAsync(_site.Url(actions + "addorder&to=sql&id=" + production))));
        Assert.Equal(0, (await Post("addorder&to=sql&id=" + production, ("Nrlicenses", "6"), ("Priceperlicense", "100"), ("Orderdate", "2026-11-02")))["AddedRows"]![0]![0]!.GetValue<int>());
        Assert.Contains("above 0", Emsg(await Post("addorder&to=sql&id=" + production, ("Nrlicenses", "0"), ("Orderdate", "2026-11-02"))));
        Assert.Contains("does not exist", Emsg(await Post("addorder&to=sql&type=server&id=999999", ("Nrlicenses", "1"), ("Orderdate", "2026-11-02"))));
        Assert.Matches("axis=\"serverorder\">0</td>\\s*<td axis=\"Orderdate\" class=\"date\">2026-11-02</td>\\s*<td axis=\"Nrlicenses\" class=\"digits\">6<",
            await Read(await browser.GetAsync(_site.Url(actions + "getsqlorders&id=" + production))));

        var upload = new MultipartFormDataContent { { new ByteArrayContent("agreement"u8.ToArray()), "fileupload", "ea.txt" }, { new StringContent("EA"), "docname" } };
        Assert.Contains("\"Error\":false", await Read(await browser.PostAsync(_site.Url(actions + $"adddoc&id={production}&to=sql"), upload)));
        var doc = System.Text.RegularExpressions.Regex.Match(await Read(await browser.GetAsync(_site.Url(actions + "getsqldocs&id=" + production))), "getsqldocfile&id=(\\d+)\">EA<").Groups[1].Value;
        Assert.Equal("agreement", await Read(await browser.GetAsync(_site.Url(actions + "getsqldocfile&id=" + doc))));

        var page = await Read(await browser.GetAsync(_site.Url("Software/licenses/sqllicenses.aspx")));
        Assert.Matches("<td class=\"required\" axis=\"Name\">Production &lt;SQL&gt;</td>\\s*<td class=\"dummy\" axis=\"LicenseID\">" + production + "</td>", page);
        Assert.False((await Post("delsqllicense", ("LicenseID", production.ToString())))["Error"]!.GetValue<bool>());
        Assert.DoesNotContain("Production &lt;SQL&gt;", await Read(await browser.GetAsync(_site.Url("Software/licenses/sqllicenses.aspx"))));
        Assert.DoesNotContain("db02", await Read(await browser.GetAsync(_site.Url(actions + "getsqlservers&id=" + production))));   // its servers go with it
    }

    /// <summary>A cell edited in place posts the table's id as action, the new text as value and the row's other cells by their axis.</summary>
    private async Task<string> EditCell(HttpClient browser, string table, string value, params (string, string)[] row) =>
        await Read(await browser.PostAsync(_site.Url("Software/licenses/LicenseActions.aspx"), Form([("action", table), ("id", ""), ("value", value), .. row])));

    [Fact]
    public async Task Licence_names_and_the_software_they_cover_are_edited_in_place_and_a_taken_or_empty_name_is_refused()
    {
        _site.Sql("DELETE FROM tblLicenses; DELETE FROM tblLicensesSub; DELETE FROM tblOsLicenses; DELETE FROM tblOssubLicenses;" +
                  "INSERT INTO tblLicenses (LicenseidID, softwareName) VALUES (1, '7-Zip'), (2, 'Chrome'); INSERT INTO tblLicensesSub (LicenseSubID, LicenseidID, softwareName) VALUES (5, 1, '7-Zip');" +
                  "INSERT INTO tblOsLicenses (OSLicenseidID, OS) VALUES (1, 'Windows 11 Pro'); INSERT INTO tblOssubLicenses (OSLicensesubid, OSLicenseidID, OS) VALUES (7, 1, 'Windows 11 Pro')");
        using var browser = await Admin();
        const string actions = "Software/licenses/LicenseActions.aspx?action=";

        Assert.Contains("[[\"7-Zip &lt;x64&gt;\"]]", await EditCell(browser, "editlicenses", " 7-Zip <x64> ", ("LicenseidID", "1"), ("originalvalue", "7-Zip")));
        Assert.Contains("already exists", await EditCell(browser, "editlicenses", "chrome", ("LicenseidID", "1")));
        Assert.Contains("\"Error\":false", await EditCell(browser, "tbloslicenses", "Windows 11 Enterprise", ("OSLicenseidID", "1")));
        Assert.Contains("\"Error\":false", await EditCell(browser, "editsoftware", "23.%", ("softwareName", "7-Zip"), ("LicenseSubID", "5")));   // the version cell
        Assert.Contains("Enter a name", await EditCell(browser, "ossoftware", " ", ("OSLicensesubid", "7")));

        Assert.Contains("axis=\"softwareName\">7-Zip &lt;x64&gt;</td>", await Read(await browser.GetAsync(_site.Url("Software/licenses/softwarelicenses.aspx"))));
        Assert.Contains("<td axis=\"softwareVersion\">23.%</td>", await Read(await browser.GetAsync(_site.Url(actions + "getsoftware&id=1"))));
        Assert.Contains("<td axis=\"OS\">Windows 11 Enterprise</td>", await Read(await browser.GetAsync(_site.Url("Software/licenses/windowslicenses.aspx"))));
        Assert.Contains("axis=\"OS\">Windows 11 Pro<", await Read(await browser.GetAsync(_site.Url(actions + "getossoftware&id=1"))));   // refused: kept
    }

    [Fact]
    public async Task Orders_and_document_comments_are_edited_in_place_as_the_add_forms_check_them_and_Windows_licences_keep_documents()
    {
        _site.Sql("DELETE FROM tblLicensesSubOrders; DELETE FROM tblLicensesSubDocs; DELETE FROM tblOsLicenses; DELETE FROM tblOsLicensesDocs; DELETE FROM tblSqlLicensesOrders; DELETE FROM tblSqlLicenses;" +
                  "INSERT INTO tblSqlLicenses (LicenseID, Name) VALUES (1, 'Production'); INSERT INTO tblLicensesSubOrders (LicensesuborderID, LicenseidID, Orderdate, Nrlicenses) VALUES (3, 1, '2026-01-02', 2);" +
                  "INSERT INTO tblSqlLicensesOrders (Licenseorderid, LicenseID, ServerOrder, Orderdate, Nrlicenses) VALUES (4, 1, 1, '2026-01-02', 1);" +
                  "INSERT INTO tblLicensesSubDocs (Doclink, LicenseidID, Docname) VALUES (6, 1, 'Contract'); INSERT INTO tblOsLicenses (OSLicenseidID, OS) VALUES (1, 'Windows 11 Pro')");
        using var browser = await Admin();
        const string actions = "Software/licenses/LicenseActions.aspx?action=";
        Task<string> Order(string table, string key, string column, string value) => EditCell(browser, table, value,   // the row's cells but the edited one
            [.. new[] { "Orderdate", "Nrlicenses", "Priceperlicense", "Ordernumber", "Comments", "Licensekey" }.Where(c => c != column).Select(c => (c, "x")), (key, key == "Licenseorderid" ? "4" : "3")]);

        Assert.Contains("[[\"5\"]]", await Order("orderstable", "LicensesuborderID", "Nrlicenses", "5"));
        Assert.Contains("above 0", await Order("orderstable", "LicensesuborderID", "Nrlicenses", "0"));
        Assert.Contains("not a valid date", await Order("orderstable", "LicensesuborderID", "Orderdate", "someday"));
        Assert.Contains("not a valid amount", await Order("orderstable", "LicensesuborderID", "Priceperlicense", "a lot"));
        Assert.Contains("unknown", await EditCell(browser, "orderstable", "7", ("LicensesuborderID", "3")));   // no cell left out: no column to change
        Assert.Contains("[[\"2026-05-06\"]]", await Order("sqlserverorderstable", "Licenseorderid", "Orderdate", "2026-05-06"));
        Assert.Contains("\"Error\":false", await EditCell(browser, "docstable", "signed", ("LicensesubdocID", "6")));
        Assert.Contains("axis=\"Nrlicenses\" class=\"digits\">5<", await Read(await browser.GetAsync(_site.Url(actions + "getorders&id=1"))));
        Assert.Contains("class=\"date\">2026-05-06<", await Read(await browser.GetAsync(_site.Url(actions + "getsqlorders&id=1"))));
        Assert.Contains("<td axis=\"Comments\">signed</td>", await Read(await browser.GetAsync(_site.Url(actions + "getdocs&id=1"))));

        Assert.Contains("action=getosdocs\">Docs<", await Read(await browser.GetAsync(_site.Url("Software/licenses/windowslicenses.aspx"))));
        var upload = new MultipartFormDataContent { { new ByteArrayContent("key"u8.ToArray()), "fileupload", "key.txt" }, { new StringContent("Volume key"), "docname" } };
        var doc = JsonNode.Parse(await Read(await browser.PostAsync(_site.Url(actions + "adddoc&to=os&id=1"), upload)))!["AddedRows"]![0]![1]!.ToString();
        Assert.Contains("\"Error\":false", await EditCell(browser, "docstableos", "for 10 PCs", ("LicensesubdocID", doc)));
        Assert.Matches($"getosdocfile&id={doc}\">Volume key</a></td>\\s*<td axis=\"LicensesubdocID\" class=\"dummy\">{doc}</td>\\s*<td axis=\"Comments\">for 10 PCs<",
            await Read(await browser.GetAsync(_site.Url(actions + "getosdocs&id=1"))));
        Assert.Equal("key", await Read(await browser.GetAsync(_site.Url(actions + "getosdocfile&id=" + doc))));
        await browser.PostAsync(_site.Url(actions + "delosdoc"), Form(("LicensesubdocID", doc)));
        Assert.DoesNotContain("Volume key", await Read(await browser.GetAsync(_site.Url(actions + "getosdocs&id=1"))));
    }

    [Fact]
    public async Task The_SQL_Server_compliance_report_counts_each_groups_servers_and_units_and_lists_servers_no_group_takes()
    {
        _site.Sql(SqlLicenceTables +
                  "INSERT INTO tblSqlLicenses (LicenseID, Name, LicenseType, NrOfTerms, PricePerTerm) VALUES (1, 'Production', 3, 4, 100);" +
                  "INSERT INTO tblSqlLicenses (LicenseID, Name, LicenseType, SharedCAL, NrOfTerms, PricePerServer, PricePerTerm) VALUES (2, 'Lab', 4, 1, 25, 900, 10);" +
                  "INSERT INTO tblSqlLicensesServers (LicenseID, Name, AssetName) VALUES (1, 'SQL Server 2019%', '%'), (2, '%express%', 'lab%');" +
                  "INSERT INTO tblSqlLicensesOrders (LicenseID, ServerOrder, Orderdate, Nrlicenses) VALUES (1, 0, '2026-11-02', 6), (2, 1, '2026-11-02', 1), (2, 0, '2026-11-02', 20)");
        using var browser = await Admin();
        var report = System.Text.RegularExpressions.Regex.Replace(await Read(await browser.GetAsync(_site.Url("Software/licenses/licensecalcSQL.aspx"))), "<[^>]+>|&nbsp;|\\s+", " ");
        Assert.Matches(@"Production\s+\S+\s+8\s+6\s+2\s+\S*200", report);                   // 2 servers x 4 cores in use, 6 bought: 2 missing at 100
        Assert.Matches(@"SQL Server 2019%\s+\(2\)", report);
        Assert.Matches(@"Lab\s+\S+\s+1\s+1\s+0\s+\S+\s+25\s+20\s+5\s+\S*50", report);        // one server bought; 25 shared CALs, 20 bought
        Assert.Matches(@"Missing licenses.*?SQL Server 2017 Developer Edition\s+dev01", report);   // no group takes it
    }

    [Fact]
    public async Task Package_shares_are_saved_from_their_forms_without_a_new_password_and_shown_on_the_security_options()
    {
        _site.Sql("DELETE FROM tsysPackageShare; DELETE FROM tsysIPLocations");
        using var browser = await Admin();
        async Task<JsonNode> Post(string url, params (string, string)[] fields) => JsonNode.Parse(await Read(await browser.PostAsync(_site.Url(url), Form(fields))))!;
        Assert.False((await Post("configuration/Assetgroups/AssetgroupsActions.aspx?action=frmaddiprangelocation", ("IPLocation", "Office"), ("Realstart", "10.0.0.1"), ("Realend", "10.0.0.254")))["Error"]!.GetValue<bool>());
        const string actions = "deployment/PackageShareActions.aspx?action=";

        Assert.Contains("id=\"packageShareTxt\" name=\"share\"", await Read(await browser.GetAsync(_site.Url(actions + "editshare"))));
        Assert.False((await Post(actions + "editshare", ("share", "//srv/packages"), ("name", "corp/deploy"), ("password", "")))["Error"]!.GetValue<bool>());
        Assert.Contains("encryption is not available", (await Post(actions + "editshare", ("share", "//srv/other"), ("name", "corp/deploy"), ("password", "secret")))["Emsg"]!.GetValue<string>());
        Assert.True((await Post(actions + "editshare", ("share", " "), ("name", "x")))["Error"]!.GetValue<bool>());
        Assert.Equal("text/plain", (await browser.PostAsync(_site.Url(actions + "editshare"), Form(("share", " ")))).Content.Headers.ContentType?.MediaType); // the page JSON.parses it
        var office = await Read(await browser.GetAsync(_site.Url("deployment/packageshares.aspx")));
        var id = System.Text.RegularExpressions.Regex.Match(office, "data-locationid=\"(\\d+)\"").Groups[1].Value;
        Assert.False((await Post(actions + "editsharelocation&id=" + id, ("sharePackage", "//office/pkgs"), ("shareUsername", "office/deploy")))["Error"]!.GetValue<bool>());
        Assert.Equal(HttpStatusCode.NotFound, (await browser.GetAsync(_site.Url(actions + "editsharelocation&id=999999"))).StatusCode);
        Assert.Contains("value=\"//office/pkgs\"", await Read(await browser.GetAsync(_site.Url(actions + "editsharelocation&id=" + id))));

        _site.Sql("UPDATE tsysPackageShare SET SharePassword = 'stored'");                 // a password no server's key encrypted
        Assert.False((await Post(actions + "editshare", ("share", "//srv/packages2"), ("name", "corp/deploy"), ("password", "*****")))["Error"]!.GetValue<bool>());
        var page = await Read(await browser.GetAsync(_site.Url("deployment/packageshares.aspx")));
        Assert.Contains("<td axis=\"DefaultPackageShare\">//srv/packages2</td>", page);
        Assert.Contains("<td axis=\"PackageShare\">//office/pkgs</td><td axis=\"ShareUsername\">office/deploy</td>", page);
        Assert.Contains("id=\"shareHashError\"", page);
        Assert.Contains("<span id=\"deploymentRunMode\">System account</span>", page);
    }
}
