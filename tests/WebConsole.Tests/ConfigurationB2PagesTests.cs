using System.Net;

namespace WebConsole.Tests;

public class ConfigurationB2Fixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_wr11", true);
    public void Dispose() => Site.Dispose();
}

/// <summary>WR-11 configuration pages (server log, asset groups, scanning setup, hub links), as the built-in admin uses them.</summary>
public class ConfigurationB2PagesTests(ConfigurationB2Fixture fixture) : IClassFixture<ConfigurationB2Fixture>
{
    private readonly ConsoleSite _site = fixture.Site;

    private async Task<HttpClient> Admin()
    {
        var browser = _site.Browser();
        Assert.Equal(HttpStatusCode.Found, (await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), "", "", "defaultuser")).StatusCode);
        return browser;
    }

    private static async Task<string> Ok(HttpResponseMessage answer)
    {
        var page = await answer.Content.ReadAsStringAsync();
        Assert.True(answer.StatusCode == HttpStatusCode.OK, page);
        return page;
    }

    [Fact]
    public async Task Server_log_shows_the_chosen_servers_rows_with_a_tab_per_server()
    {
        _site.Sql("INSERT INTO tsysASServers (ServerName, Version) VALUES ('second', '1.0');" +
                  "INSERT INTO tsyserrors (Scanserver, Added, ErrorType, ErrorText) VALUES ('testserver', NOW(), 2, 'IP scan of 10.0.0.1 failed'), ('second', NOW(), 2, 'row of the second server');");
        using var browser = await Admin();
        var page = await Ok(await browser.GetAsync(_site.Url("configuration/ServerLog/Default.aspx?server=testserver")));
        Assert.Contains("IP scan of 10.0.0.1 failed", page);
        Assert.DoesNotContain("row of the second server", page);
        Assert.Matches(@"class=""selectedtab[^""]*""(?:(?!selectedtab).)*?<a href=""/configuration/ServerLog/Default\.aspx\?server=testserver"">", page);
        Assert.Contains("row of the second server", await Ok(await browser.GetAsync(_site.Url("configuration/ServerLog/Default.aspx?server=second"))));
    }

    [Fact]
    public async Task Scanning_setup_switch_is_stored_and_shown_checked()
    {
        using var browser = await Admin();
        string Box(string page) => System.Text.RegularExpressions.Regex.Match(page, "<input[^>]*isExtendedDisplayScanningEnabled[^>]*>").Value;
        var first = await Ok(await browser.GetAsync(_site.Url("Configuration/ScanningSetupGeneral/")));
        Assert.DoesNotContain("checked", Box(first));
        var id = System.Text.RegularExpressions.Regex.Match(Box(first), "id=\"([^\"]+)\"").Groups[1].Value;
        Assert.Contains("$('#" + id + "').change(", first);                                   // the switch's script finds the box
        var url = "configuration/ScanningSetupGeneral/default.aspx?action=enableextendeddisplayscanning&isextendeddisplayscanningenabled=";
        await Ok(await browser.PostAsync(_site.Url(url + "1"), null));
        Assert.Contains("checked=\"checked\"", Box(await Ok(await browser.GetAsync(_site.Url("Configuration/ScanningSetupGeneral/")))));
        await Ok(await browser.PostAsync(_site.Url(url + "0"), null));
        Assert.DoesNotContain("checked", Box(await Ok(await browser.GetAsync(_site.Url("Configuration/ScanningSetupGeneral/")))));
    }

    private Task<HttpResponseMessage> Post(HttpClient browser, string path, params (string, string)[] form) =>
        browser.PostAsync(_site.Url(path), new FormUrlEncodedContent(form.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2))));

    [Fact]
    public async Task Asset_groups_are_added_filled_listed_emptied_and_deleted_a_second_group_of_the_same_name_is_refused()
    {
        _site.Sql("INSERT INTO tblAssets (AssetID, AssetName, Domain, IPAddress) VALUES (801, 'PC-ANN', 'CORP', '10.0.0.5'), (802, 'PC-BOB', 'CORP', '10.0.0.6'), (803, 'SRV-01', 'LAB', '10.0.1.1');" +
                  "INSERT INTO tblAssetGroupLink (AssetID, AssetGroupID) VALUES (801, 0), (802, 0), (803, 0);");
        using var browser = await Admin();
        const string actions = "configuration/Assetgroups/AssetgroupsActions.aspx?action=frmAddGroup", json = "configuration/Assetgroups/AssetgroupsJson.aspx";
        Assert.Contains("name=\"groupname\"", await Ok(await browser.GetAsync(_site.Url(actions))));
        var laptops = await Ok(await Post(browser, actions, ("groupname", "Laptops")));
        var servers = await Ok(await Post(browser, actions, ("groupname", "Servers")));
        Assert.Contains("\"Error\":true", await Ok(await Post(browser, actions, ("groupname", "Laptops"))));
        Assert.Contains("\"Error\":true", await Ok(await Post(browser, actions, ("groupname", " "))));
        string Id(string answer) => System.Text.RegularExpressions.Regex.Match(answer, @"\[\[""\w+"",0,(\d+)\]\]").Groups[1].Value;
        string laptopsId = Id(laptops), serversId = Id(servers);

        await Ok(await Post(browser, json + "?action=addassets&to=" + laptopsId, ("addingassets", "801,803")));
        await Ok(await Post(browser, json + "?action=addassets&to=" + serversId, ("addingassets", "803")));
        var members = await Ok(await browser.GetAsync(_site.Url(json + "?action=getassetsingroup&top=100&page=1&orderby=2&id=" + laptopsId)));
        Assert.Contains("\"Emsg\":\"2\"", members);
        Assert.Contains("[\"801-" + laptopsId + "\",", members);
        Assert.DoesNotContain("PC-BOB", members);
        Assert.Contains("PC-BOB", await Ok(await browser.GetAsync(_site.Url(json + "?action=getassets&top=100&page=1&s0=PC&to=" + laptopsId))));

        await Ok(await Post(browser, json + "?action=deletefromgroup", ("id", "801-" + laptopsId)));
        var current = await Ok(await browser.GetAsync(_site.Url("configuration/Assetgroups/GetGroupCurrent.aspx?GID=" + laptopsId)));
        Assert.Contains("Group name: Laptops", current);

        var page = await Ok(await browser.GetAsync(_site.Url("configuration/Assetgroups/Default.aspx")));
        Assert.Contains("class=\"assetgr\">Laptops</td>", page);
        Assert.Contains("assetgr\">Default group</td>", page);

        await Ok(await Post(browser, "configuration/Assetgroups/AssetgroupsActions.aspx", ("action", "delassetgroup"), ("groupID", serversId)));
        Assert.DoesNotContain("class=\"assetgr\">Servers</td>", await Ok(await browser.GetAsync(_site.Url("configuration/Assetgroups/Default.aspx"))));
        Assert.Contains("\"Emsg\":\"0\"", await Ok(await browser.GetAsync(_site.Url(json + "?action=getassetsingroup&top=100&page=1&id=" + serversId))));
    }

    [Fact]
    public async Task The_asset_groups_page_first_selects_a_static_group_not_the_tables_empty_template_row()
    {
        using var browser = await Admin();   // with no static group the template row's empty groupID ("Click to edit") went to getassetsingroup
        var page = await Ok(await browser.GetAsync(_site.Url("configuration/Assetgroups/Default.aspx")));
        Assert.Contains("<tr class=\"dummy\">", page);
        Assert.Contains("$(\"#assetgrouptable tbody tr:not(.dummy, .disabled)\").first().addClass(\"selectedrow\")", page);
    }

    [Fact]
    public async Task A_groups_name_edited_in_its_table_is_saved_a_taken_name_refused_and_a_dynamic_group_deleted_by_its_link()
    {
        _site.Sql("INSERT INTO tblAssetGroups (AssetGroupID, AssetGroup, Dynamic) VALUES (71, 'Printers', 0), (72, 'Old PCs', 1)");
        using var browser = await Admin();
        const string actions = "configuration/Assetgroups/AssetgroupsActions.aspx";
        Assert.Equal("Printers &amp; scanners", await Ok(await Post(browser, actions, ("action", "assetgrouptable"), ("value", "Printers & scanners"), ("groupID", "71"))));
        Assert.Contains("\"Error\":true", await Ok(await Post(browser, actions, ("action", "dynAssetGroupTbl"), ("value", "Printers & scanners"), ("groupID", "72"))));
        await Ok(await Post(browser, actions, ("action", "deldynassetgroup"), ("groupID", "72"), ("groupName", "Old PCs")));
        var page = await Ok(await browser.GetAsync(_site.Url("configuration/Assetgroups/Default.aspx")));
        Assert.Contains("class=\"assetgr\">Printers &amp; scanners</td>", page);
        Assert.DoesNotContain("Old PCs", page);
    }

    [Fact]
    public async Task Dynamic_groups_filters_are_saved_listed_and_edited_and_the_group_overview_counts_the_assets_they_match()
    {
        _site.Sql("INSERT INTO tblAssets (AssetID, AssetName) VALUES (831, 'DYN-A'), (832, 'DYN-B'), (833, 'DYN-C');" +
                  "INSERT INTO tblAssetCustom (AssetID, State, Custom1) VALUES (831, 1, 'Sales'), (832, 2, 'Sales'), (833, 1, 'IT');" +
                  "INSERT INTO tblComputersystem (AssetID, SystemType) VALUES (831, 'X64-based PC'), (832, 'X64-based PC'), (833, 'X64-based PC');" +
                  "INSERT INTO tblSoftwareUni (SoftID, softwareName) VALUES (831, 'Firefox dyn'); INSERT INTO tblSoftware (AssetID, softID, softwareVersion) VALUES (831, 831, '120.1'), (832, 831, '115.3');" +
                  "UPDATE tsysAssetCustomNames SET Displayname = 'Department' WHERE ID = 1");
        using var browser = await Admin();
        const string actions = "configuration/Assetgroups/AssetgroupsActions.aspx";
        string Id(string answer) => System.Text.RegularExpressions.Regex.Match(answer, @"\[\[""[^""]+"",(\d+)\]\]").Groups[1].Value;
        var x64 = Id(await Ok(await Post(browser, actions + "?action=addDynamicGroup", ("groupname", "Active x64"))));
        var firefox = Id(await Ok(await Post(browser, actions + "?action=addDynamicGroup", ("groupname", "Firefox 115 in sales"))));
        Assert.Contains("<option value=\"11\" >Architecture</option>", await Ok(await browser.GetAsync(_site.Url(actions + "?action=addFilter&assetGroupID=" + x64))));
        await Ok(await Post(browser, actions + "?action=addFilter&assetGroupID=" + x64, ("filterType", "11"), ("operator", "1"), ("filter", "X64-based PC")));
        Assert.Contains("\"State\",\"Equal To\",\"Active\"", await Ok(await Post(browser, actions + "?action=addFilter&assetGroupID=" + x64, ("filterType", "12"), ("operator", "1"), ("filter", "1"))));
        var software = await Ok(await Post(browser, actions + "?action=addFilter&assetGroupID=" + firefox, ("filterType", "3"), ("operator", "3"), ("filter", "Firefox"), ("version", "120")));
        await Ok(await Post(browser, actions + "?action=addFilter&assetGroupID=" + firefox, ("filterType", "19"), ("operator", "1"), ("filter", "Sales")));
        var filterId = System.Text.RegularExpressions.Regex.Match(software, @"\[\[(\d+),").Groups[1].Value;
        await Ok(await Post(browser, actions + "?action=editFilter&assetGroupID=" + firefox + "&filterID=" + filterId, ("filterType", "3"), ("operator", "3"), ("filter", "Firefox"), ("version", "115")));
        var list = await Ok(await browser.GetAsync(_site.Url(actions + "?action=loadFilters&assetGroupID=" + firefox)));
        Assert.Contains("Firefox 115", list);
        Assert.Contains("Department", list);

        var counts = await Ok(await Post(browser, "Widgets/GroupOverview.aspx", ("action", "getdynamicgroupcounts"), ("dynamicGroupIds", x64 + "," + firefox)));
        Assert.Equal("{\"" + x64 + "\":2,\"" + firefox + "\":1}", counts);   // 831 and 833; 832
        await Ok(await Post(browser, actions, ("filterID", filterId), ("filterTypeID", "3"), ("action", "delFilter")));
        Assert.Contains(":2}", await Ok(await Post(browser, "Widgets/GroupOverview.aspx", ("action", "getdynamicgroupcounts"), ("dynamicGroupIds", firefox))));
    }

    [Fact]
    public async Task A_filter_the_list_cant_show_is_refused_and_a_stored_filter_of_unknown_field_counts_as_failed()
    {
        _site.Sql("INSERT INTO tblAssetGroups (AssetGroupID, AssetGroup, Dynamic) VALUES (841, 'Mistaken', 1), (842, 'Static', 0);" +
                  "UPDATE tsysAssetCustomNames SET Displayname = 'Bought', Type = 2 WHERE ID = 2; INSERT INTO tblAssetGroupFilter (AssetGroupID, Compare, Operator, Comparevalue) VALUES (841, 0, 1, 'x')");
        using var browser = await Admin();
        const string add = "configuration/Assetgroups/AssetgroupsActions.aspx?action=addFilter&assetGroupID=";
        Assert.Contains("Please choose a value", await Ok(await Post(browser, add + "841", ("filterType", "7"), ("operator", "1"), ("filter", "Windows"))));
        Assert.Contains("valid date", await Ok(await Post(browser, add + "841", ("filterType", "20"), ("operator", "5"), ("filter", "soon"))));
        Assert.Contains("choose a filter type", await Ok(await Post(browser, add + "841", ("filterType", "4"), ("operator", "1"), ("filter", "x"))));
        Assert.Contains("no longer exists", await Ok(await Post(browser, add + "842", ("filterType", "8"), ("operator", "1"), ("filter", "Win 10"))));
        Assert.Equal("{\"841\":-1}", await Ok(await Post(browser, "Widgets/GroupOverview.aspx", ("action", "getdynamicgroupcounts"), ("dynamicGroupIds", "841,x"))));
        var tooMany = await Post(browser, "Widgets/GroupOverview.aspx", ("action", "getdynamicgroupcounts"), ("dynamicGroupIds", string.Join(",", Enumerable.Range(1, 251))));
        Assert.Equal(HttpStatusCode.BadRequest, tooMany.StatusCode);
    }

    [Fact]
    public async Task Ip_range_locations_are_added_and_listed_a_range_ending_below_its_start_is_refused()
    {
        using var browser = await Admin();
        const string url = "configuration/Assetgroups/AssetgroupsActions.aspx?action=frmaddiprangelocation";
        Assert.Contains("\"Error\":false", await Ok(await Post(browser, url, ("IPLocation", "Office"), ("Realstart", "10.0.0.1"), ("Realend", "10.0.0.254"))));
        Assert.Contains("\"Error\":false", await Ok(await Post(browser, url, ("IPLocation", "Lab"), ("Realstart", "10.0.1.1"), ("Realend", "10.0.1.50"))));
        Assert.Contains("The start IP address is higher", await Ok(await Post(browser, url, ("IPLocation", "Bad"), ("Realstart", "10.0.2.9"), ("Realend", "10.0.2.1"))));
        var list = await Ok(await browser.GetAsync(_site.Url("configuration/Assetgroups/AssetgroupsActions.aspx?action=loadiplocations&name=Lab")));
        Assert.Contains("axis=\"IPLocation\">Lab</td>", list);
        Assert.DoesNotContain(">Office</td>", list);
        Assert.Contains(">Office</td>", await Ok(await browser.GetAsync(_site.Url("configuration/Assetgroups/Default.aspx"))));
    }

    [Fact]
    public async Task Ip_range_location_edit_dialog_opens_from_the_rows_range_and_saves_by_its_id()
    {
        _site.Sql("INSERT INTO tsysIPLocations (LocationID, IPLocation, StartIP, EndIP, Realstart, Realend) VALUES (940, 'Plant', '10.9.0.1', '10.9.0.50', '10.9.0.1', '10.9.0.50')");
        using var browser = await Admin();
        const string url = "configuration/Assetgroups/AssetgroupsActions.aspx?action=editIPLocation&startIP=10.9.0.1&endIP=10.9.0.50";   // as the list's edit link
        Assert.Contains("value='940' name=\"LocationID\"", await Ok(await browser.GetAsync(_site.Url(url))));
        Assert.Contains("\"Error\":false", await Ok(await Post(browser, url, ("LocationID", "940"), ("IPLocation", "Plant hall"), ("Realstart", "10.9.0.1"), ("Realend", "10.9.0.99"))));
        Assert.Contains("higher than the end", await Ok(await Post(browser, url, ("LocationID", "940"), ("IPLocation", "Plant hall"), ("Realstart", "10.9.0.99"), ("Realend", "10.9.0.1"))));
        Assert.Contains("axis=\"Realend\" class=\"ipv4 required endip lock\">10.9.0.99</td>", await Ok(await browser.GetAsync(_site.Url("configuration/Assetgroups/AssetgroupsActions.aspx?action=loadiplocations&name=Plant+hall"))));
    }

    [Fact]
    public async Task Ip_range_location_is_deleted_by_the_range_its_list_row_posts()
    {
        _site.Sql("INSERT INTO tsysIPLocations (IPLocation, StartIP, EndIP, Realstart, Realend) VALUES ('Depot', '10.8.0.1', '10.8.0.9', '10.8.0.1', '10.8.0.9')");
        using var browser = await Admin();
        Assert.Contains("\"Error\":false", await Ok(await Post(browser, "configuration/Assetgroups/AssetgroupsActions.aspx?action=deliplocation", ("Realstart", "10.8.0.1"), ("Realend", "10.8.0.9"))));
        Assert.DoesNotContain(">Depot</td>", await Ok(await browser.GetAsync(_site.Url("configuration/Assetgroups/AssetgroupsActions.aspx?action=loadiplocations"))));
    }

    [Fact]
    public async Task Hub_link_overview_lists_pending_and_linked_hubs_approve_revoke_and_unlink_move_them_an_unknown_link_is_an_error()
    {
        _site.Sql("INSERT INTO tsysHubLinks (Id, HubId, HubName, ServerName, ApprovalStatus, LastSynced) VALUES " +
                  "(71, UUID(), 'Plant hub', 'testserver', 2, NULL), (72, UUID(), 'Office hub', 'testserver', 2, NULL), (73, UUID(), 'Old hub', 'testserver', 0, NOW());");
        using var browser = await Admin();
        var page = await Ok(await browser.GetAsync(_site.Url("Configuration/HubLinkOverview/")));
        Assert.Contains("<tr data-link-id=\"71\" class=\"linkRow\">", page);                   // pending list
        Assert.Contains("<tr  data-link-id=\"73\" class=\"linkRow\">", page);                  // linked list
        Assert.Contains("Pending approval", page);

        const string actions = "Configuration/HubLinkOverview/HubLinkOverviewActions.aspx?action=";
        Assert.Contains("\"Error\":false", await Ok(await browser.PostAsync(_site.Url(actions + "approveHub&id=71"), null)));
        Assert.Contains("\"Error\":false", await Ok(await browser.PostAsync(_site.Url(actions + "declineHub&id=72"), null)));
        Assert.Contains("\"Error\":false", await Ok(await browser.PostAsync(_site.Url(actions + "unlinkHub&id=73"), null)));
        Assert.Contains("does not exist", await Ok(await browser.PostAsync(_site.Url(actions + "approveHub&id=999"), null)));

        var approved = await Ok(await browser.GetAsync(_site.Url("Configuration/HubLinkOverview/ApprovedHubLinks.aspx")));
        Assert.Contains("<td>Plant hub</td>", approved);
        Assert.DoesNotContain("Old hub", approved);
        Assert.Contains("You don&apos;t have any pending requests.", await Ok(await browser.GetAsync(_site.Url("Configuration/HubLinkOverview/PendingHubLinks.aspx"))));
    }

    [Fact]
    public async Task Auto_update_settings_are_stored_for_the_AutoUpdate_program_and_its_lists_shown_wrong_input_is_refused()
    {
        _site.Sql("INSERT INTO tsysAutoUpdateService (ServerName, Version, ServiceLastPolledUtc) VALUES ('testserver', '1.0', UTC_TIMESTAMP()), ('second', '1.0', UTC_TIMESTAMP() - INTERVAL 1 HOUR);" +
                  "INSERT INTO tsysAutoUpdateVersion (Version, VersionSortable, Description, Severity, IsValid, SpaceRequiredInMb, IsManualInstallationRequired, FileSizeInBytes, SchemaVersion) " +
                  "VALUES ('11.2.0', '0011000200000000', 'fixes', 1, 0, 100, 0, 1000, '1600');" +
                  "INSERT INTO tsysAutoUpdateHistory (Version, Description, ScanServer, InstallationDate, Status) VALUES ('11.1.0', 'Installed on testserver', 'testserver', NOW(), 'Installed');");
        using var browser = await Admin();
        const string actions = "configuration/AutoUpdate/AutoUpdateActions.aspx";
        Task<string> Act(params (string, string)[] form) => Post(browser, actions, form).ContinueWith(t => Ok(t.Result)).Unwrap();

        var page = await Ok(await browser.GetAsync(_site.Url("Configuration/AutoUpdate/Default.aspx")));
        Assert.Contains("<option value=\"second\" >second</option>", page);
        Assert.Contains("\"Error\":false", await Act(("action", "edittype"), ("type", "1")));
        Assert.Contains("\"Error\":false", await Act(("action", "editserver"), ("server", "testserver")));
        Assert.Contains("does not run the auto-update service", await Act(("action", "editserver"), ("server", "nosuch")));
        Assert.Contains("\"ReturnValue\":\"Mon, Fri at 03:30\"", await Act(("action", "changemaintenanceperiod"), ("day1", "on"), ("day5", "on"), ("autoUpdateTime", "03:30")));
        Assert.Contains("Please enter a time", await Act(("action", "changemaintenanceperiod"), ("day1", "on"), ("autoUpdateTime", "25:99")));
        Assert.Contains("\"Error\":false", await Act(("action", "triggerupdate")));
        Assert.Contains("already running", await Act(("action", "checkforupdate")));
        Assert.Contains("\"IsAutoUpdateTriggeredByUser\":1", await Act(("action", "getconfig")));

        Assert.Contains("Mon, Fri at 03:30", await Ok(await browser.GetAsync(_site.Url("Configuration/AutoUpdate/Default.aspx"))));
        Assert.Contains("Triggered by user", await Ok(await browser.GetAsync(_site.Url("Configuration/AutoUpdate/AutoUpdatesFound.aspx"))));
        Assert.Contains("Installed on testserver", await Ok(await browser.GetAsync(_site.Url("Configuration/AutoUpdate/AutoUpdateHistory.aspx"))));
        Assert.Contains("testserver", await Ok(await browser.GetAsync(_site.Url("Configuration/AutoUpdate/autoUpdateServices.aspx"))));
    }

    [Fact]
    public async Task Auto_update_page_icons_take_the_style_given_second_and_their_folder_from_the_site_root()
    {
        using var browser = await Admin();
        var page = await Ok(await browser.GetAsync(_site.Url("Configuration/AutoUpdate/Default.aspx")));
        Assert.Matches("<img src=\"/images/clock_yellow.png\"[^>]*style=\"padding-top: 2px;\"", page);
        Assert.Contains("<img src=\"/img/spinner.gif\"", page);                        // ImageLocation "img/": the site's img folder
    }

    [Fact]
    public async Task Api_keys_are_added_edited_listed_and_deleted_a_key_without_name_or_in_use_is_refused()
    {
        using var browser = await Admin();
        const string actions = "configuration/Api/ApiActions.aspx";
        Assert.Contains("id=\"apikey\"", await Ok(await browser.GetAsync(_site.Url(actions + "?action=addapikey"))));
        var first = await Ok(await Post(browser, actions + "?action=addapikey", ("description", "Service desk"), ("apikey", "key-111")));
        await Ok(await Post(browser, actions + "?action=addapikey", ("description", "Monitoring"), ("apikey", "key-222")));
        Assert.Contains("already in use", await Ok(await Post(browser, actions + "?action=addapikey", ("description", "Again"), ("apikey", "key-111"))));
        Assert.Contains("Please enter a key name", await Ok(await Post(browser, actions + "?action=addapikey", ("description", ""), ("apikey", "key-333"))));
        var id = System.Text.RegularExpressions.Regex.Match(first, @"""key-111"",(\d+)\]").Groups[1].Value;

        Assert.Contains("value=\"Service desk\"", await Ok(await browser.GetAsync(_site.Url(actions + "?action=editapikey&id=" + id))));
        Assert.Contains("[[\"Help desk\",\"key-111b\"]]", await Ok(await Post(browser, actions + "?action=editapikey&id=" + id, ("description", "Help desk"), ("apikey", "key-111b"))));
        var page = await Ok(await browser.GetAsync(_site.Url("Configuration/Api/HelpdeskApi.aspx")));
        Assert.Contains("axis=\"key\">key-111b</td>", page);
        Assert.Contains("axis=\"key\">key-222</td>", page);

        await Ok(await Post(browser, actions, ("action", "deleteapikey"), ("keyid", id)));
        Assert.DoesNotContain("key-111b", await Ok(await browser.GetAsync(_site.Url("Configuration/Api/HelpdeskApi.aspx"))));
    }

    // the running scanning service reloads the states (which a rescan keeps) when tsysupdate.AssetStates changes (ScanConfiguration)
    [Fact]
    public async Task A_states_rescan_switch_is_stamped_for_the_scanning_service()
    {
        _site.Sql("UPDATE tsysupdate SET AssetStates = NULL");
        using var browser = await Admin();
        await Ok(await Post(browser, "configuration/AssetPages/AssetpagesActions.aspx", ("action", "CHKtblstates"), ("State", "4"), ("Preserve", "1")));
        using var conn = new MySqlConnector.MySqlConnection($"Server=127.0.0.1;Port=3306;Database={_site.Database};User ID=miletra;Password=miletra");
        conn.Open();
        Assert.IsType<DateTime>(new MySqlConnector.MySqlCommand("SELECT AssetStates FROM tsysupdate", conn).ExecuteScalar());
    }

    [Fact]
    public async Task Asset_pages_settings_states_actions_custom_fields_and_vendor_links_are_stored_built_in_states_stay()
    {
        using var browser = await Admin();
        const string actions = "configuration/AssetPages/AssetpagesActions.aspx";
        await Ok(await browser.PostAsync(_site.Url(actions + "?action=save&id=txtwolport&val=7"), null));
        await Ok(await browser.PostAsync(_site.Url(actions + "?action=save&id=txtactionpath&val=/srv/actions"), null));
        Assert.Equal(HttpStatusCode.InternalServerError, (await browser.PostAsync(_site.Url(actions + "?action=save&id=txtwolport&val=abc"), null)).StatusCode);

        Assert.Contains("name=\"statename\"", await Ok(await browser.GetAsync(_site.Url(actions + "?action=addassetstate"))));
        var loaned = await Ok(await Post(browser, actions + "?action=addassetstate", ("statename", "Loaned"), ("preserve", "on")));
        Assert.Contains("[\"Loaned\",10,", loaned);
        Assert.Contains("[\"In repair\",11,", await Ok(await Post(browser, actions + "?action=addassetstate", ("statename", "In repair"))));
        Assert.Equal("On loan", await Ok(await Post(browser, actions, ("action", "tblstates"), ("State", "10"), ("originalvalue", "Loaned"), ("value", "On loan"))));
        Assert.Contains("cannot be changed", await Ok(await Post(browser, actions, ("action", "tblstates"), ("State", "3"), ("originalvalue", "Stolen"), ("value", "Gone"))));
        await Ok(await Post(browser, actions, ("action", "delstates"), ("State", "11")));

        await Ok(await Post(browser, actions + "?action=addassetaction", ("description", "Remote desktop"), ("action", "mstsc.exe /v:{smartname}"), ("Icon", "action.gif"), ("sortorder", "10"), ("enabled", "on")));
        await Ok(await Post(browser, actions + "?action=addassetaction", ("description", "Ping"), ("action", "ping {ipaddress}"), ("Icon", "action.gif"), ("sortorder", "20")));
        Assert.Contains("Please enter a description", await Ok(await Post(browser, actions + "?action=addassetaction", ("description", ""), ("action", "x"))));
        await Ok(await Post(browser, actions, ("action", "tsysCustomNames"), ("Customname", "Custom1"), ("Info", ""), ("Values", ""), ("originalvalue", ""), ("value", "Cost centre")));
        await Ok(await Post(browser, actions + "?action=addtsysassetlinks", ("vendor", "Dell"), ("assetlink", "https://support.example/dell")));

        var page = await Ok(await browser.GetAsync(_site.Url("Configuration/AssetPages/")));
        Assert.Contains("id=\"txtwolport\" value=\"7\"", page);
        Assert.Contains("/srv/actions", page);
        Assert.Contains("axis=\"Statename\">On loan</td>", page);
        Assert.DoesNotContain("In repair", page);
        Assert.Contains("axis=\"Statename\">Stolen</td>", page);
        Assert.Contains("axis=\"aAction\" class=\"action\">ping {ipaddress}</td>", page);
        Assert.Contains("axis=\"Displayname\">Cost centre</td>", page);
        Assert.Contains("axis=\"Vendor\">Dell</td>", page);
    }

    [Fact]
    public async Task Translations_list_the_languages_and_turn_one_off_but_not_the_default()
    {
        using var browser = await Admin();
        const string actions = "configuration/Translations/TranslationsActions.aspx";
        Assert.Contains("\"Error\":false", await Ok(await browser.PostAsync(_site.Url(actions + "?action=disable&id=1"), null)));
        Assert.Contains("can't be disabled", await Ok(await browser.PostAsync(_site.Url(actions + "?action=disable&id=0"), null)));
        Assert.Contains("Unknown language", await Ok(await browser.PostAsync(_site.Url(actions + "?action=enable&id=99"), null)));
        var page = await Ok(await browser.GetAsync(_site.Url("configuration/Translations/Translations.aspx")));
        Assert.Matches("data-languageid=\"1\">\\s*<td>Nederlands</td>\\s*<td>Dutch</td>\\s*<td><input type=\"checkbox\" class=\"languageEnabled\" /></td>", page);
        Assert.Matches("data-languageid=\"0\">(?:(?!</tr>).)*disabled=\"disabled\"(?:(?!</tr>).)*<td>Default</td>", page.Replace("\n", " "));
    }
    [Fact]
    public async Task Remote_databases_are_added_edited_queued_switched_and_deleted_a_bad_port_or_missing_password_is_refused()
    {
        using var browser = await Admin();
        foreach (var (name, mode) in new[] { ("Nightly", "Daily"), ("Weekends", "Weekly") })
            Assert.Contains("\"Error\":false", await Ok(await Post(browser, "deployment/ScheduleActions.aspx?action=addSchedule",
                ("name", name), ("startTime", "2026-12-20 02:00:00"), ("executionMode", mode), ("repeatWeekDays", "1,7"))));
        const string actions = "configuration/DatabaseReplication/RemoteDatabaseActions.aspx";
        Assert.Contains("<option value=\"2\">Weekends</option>", await Ok(await browser.GetAsync(_site.Url(actions + "?action=addRemoteDatabase"))));
        var first = await Ok(await Post(browser, actions + "?action=addRemoteDatabase", ("IPDNS", "db1.example.test"), ("port", "3306"), ("password", "s3cret"),
            ("description", "Branch office"), ("schedule", "1"), ("enabled", "true")));
        Assert.Contains("\"db1.example.test\",\"3306\",\"Branch office\",\"Nightly\"", first);
        Assert.Contains("\"Error\":false", await Ok(await Post(browser, actions + "?action=addRemoteDatabase", ("IPDNS", "db2.example.test"), ("port", "1433"),
            ("password", "other"), ("description", "Lab"), ("schedule", "2"))));
        Assert.Contains("Enter a port from 1 to 65535.", await Ok(await Post(browser, actions + "?action=addRemoteDatabase", ("IPDNS", "db3"), ("port", "70000"), ("password", "x"), ("schedule", "1"))));
        Assert.Contains("Enter the password", await Ok(await Post(browser, actions + "?action=addRemoteDatabase", ("IPDNS", "db3"), ("port", "5432"), ("password", ""), ("schedule", "1"))));

        Assert.Contains("value=\"*****\"", await Ok(await browser.GetAsync(_site.Url(actions + "?action=editRemoteDatabase&ID=1"))));
        Assert.Contains("\"db1.example.test\",\"3307\",\"Moved\"", await Ok(await Post(browser, actions + "?action=editRemoteDatabase&ID=1", ("IPDNS", "db1.example.test"),
            ("port", "3307"), ("password", "*****"), ("description", "Moved"), ("schedule", "2"), ("enabled", "true"))));
        await Ok(await Post(browser, actions + "?action=scannow&id=1"));
        await Ok(await Post(browser, actions, ("ID", "1"), ("Enabled", "0"), ("action", "CHKactDatabaseReplication")));
        Assert.Contains("\"Error\":false", await Ok(await Post(browser, actions, ("ID", "2"), ("action", "actDelRemoteDatabase"))));
        Assert.Contains("was not found", await Ok(await Post(browser, actions, ("ID", "2"), ("action", "actDelRemoteDatabase"))));

        var page = (await Ok(await browser.GetAsync(_site.Url("configuration/DatabaseReplication/")))).Replace("\n", " ");
        Assert.Matches("In scanning queue</span>(?:(?!</tr>).)*name=\"chkEnabled\" />(?:(?!</tr>).)*db1\\.example\\.test(?:(?!</tr>).)*>Moved</td>\\s*<td[^>]*>Weekends", page);
        Assert.DoesNotContain("db2.example.test", page);
        using var conn = new MySqlConnector.MySqlConnection($"Server=127.0.0.1;Database={_site.Database};User ID=miletra;Password=miletra");
        conn.Open();
        Assert.Equal("s3cret", new MySqlConnector.MySqlCommand("SELECT Password FROM tsysRemoteDatabases WHERE RemoteDatabaseID = 1", conn).ExecuteScalar());
    }
}
