using MySqlConnector;

namespace WebConsole.Tests;

/// <summary>The posts the asset pages, the assets list, the location map and the pickers send to AssetActions.aspx, on assets of
/// their own: a Windows computer, a printer, an Azure resource group with a virtual machine and a switch with two ports.</summary>
public class AssetActionsPostsFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_aact_posts", true);

    public AssetActionsPostsFixture()
    {
        Site.Sql("INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Assettype, Domain, Mac, Lastseen, Username, Userdomain) VALUES " +
                 "(1, 'WS-A', 'CORP\\\\WS-A\\\\1', -1, 'CORP', '00:11:22:33:44:55', NOW(), 'jdoe', 'CORP'), (2, 'printer-2', '00:AA:BB:CC:DD:EE', 16, NULL, '00:AA:BB:CC:DD:EE', NOW(), NULL, NULL), " +
                 "(3, 'rg-prod', 'rg-prod', 73, NULL, NULL, NOW(), NULL, NULL), (4, 'vm-1', 'vm-1', 72, NULL, NULL, NOW(), NULL, NULL), (5, 'switch-5', 'switch-5', 6, NULL, NULL, '2026-12-20 10:00:00', NULL, NULL)");
        Site.Sql("INSERT INTO tblAzureResourceGroup (Id, AssetId, Name) VALUES (7, 3, 'rg-prod'); INSERT INTO tblAzureVirtualMachine (AssetId, AzureResourceGroupId) VALUES (4, 7)");
        Site.Sql("INSERT INTO tblAssetComments (AssetID, Comment, AddedBy) VALUES (4, 'on the vm', 'admin')");
        Site.Sql("INSERT INTO tblSNMPInfo (AssetID, IfIndex, IfDescription) VALUES (5, 1, 'Gi0/1'), (5, 2, 'Gi0/2'); INSERT INTO tblSNMPAssetMac (AssetID, IfIndex, AssetMacAddress, LastSeen) VALUES " +
                 "(5, 1, '00:11:22:33:44:55', '2026-12-20 10:00:05'), (5, 2, '00:AA:BB:CC:DD:EE', '2026-12-19 09:00:00')");
        Site.Sql("INSERT INTO tblADusers (Username, Userdomain, Displayname) VALUES ('jdoe', 'CORP', 'John Doe')");
        Site.Sql("INSERT INTO tsysAssetRelationTypes (RelationTypeID, Name, IsUserRelation) VALUES (1, 'Connected to', 0); " +
                 "INSERT INTO tblAssetRelations (ParentAssetID, ChildAssetID, Type, StartDate, EndDate) VALUES (1, 2, 1, '2020-01-01', '2021-01-01')");
    }

    public object? Scalar(string sql)
    {
        using var conn = new MySqlConnection($"Server=127.0.0.1;Port=3306;Database={Site.Database};User ID=miletra;Password=miletra");
        conn.Open();
        using var cmd = new MySqlCommand(sql, conn);
        return cmd.ExecuteScalar();
    }

    public void Dispose() => Site.Dispose();
}

public class AssetActionsPostsTests(AssetActionsPostsFixture fx) : IClassFixture<AssetActionsPostsFixture>
{
    private async Task<string> Post(string action, Dictionary<string, string>? form = null)
    {
        using var admin = fx.Site.Browser();
        await ConsoleSite.PostLogin(admin, fx.Site.Url("login.aspx"), "", "", "defaultuser");
        var answer = await admin.PostAsync(fx.Site.Url("AssetActions.aspx?action=" + action), new FormUrlEncodedContent(form ?? new()));
        return await answer.Content.ReadAsStringAsync();
    }

    [Fact]
    public async Task Deleting_a_resource_group_removes_it_with_its_virtual_machines_and_their_rows()
    {
        Assert.Equal("{\"Error\":false,\"Emsg\":\"\"}", await Post("delete&assetid=3"));
        Assert.Equal(0L, fx.Scalar("SELECT (SELECT COUNT(*) FROM tblAssets WHERE AssetID IN (3, 4)) + (SELECT COUNT(*) FROM tblAzureResourceGroup) + (SELECT COUNT(*) FROM tblAssetComments WHERE AssetID = 4)"));
        Assert.Equal("{\"Error\":true,\"Emsg\":\"Asset not found\"}", await Post("delete&assetid=3"));
    }

    [Fact]
    public async Task The_assets_lists_delete_removes_the_ticked_assets_and_counts_the_instances_removed_with_them()
    {
        fx.Site.Sql("INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Assettype) VALUES (20, 'pc-20', 'pc-20', -1), (21, 'vpc-21', 'vpc-21', 75), (22, 'i-22', 'i-22', 74); " +
                    "INSERT INTO tblAWSContainer (AWSContainerId, AssetId) VALUES (9, 21); INSERT INTO tblAWSInstance (AssetId, AWSContainerId) VALUES (22, 9)");
        Assert.Equal("{\"Error\":false,\"Emsg\":\"\",\"ReturnValues\":{\"vmsDeleted\":1}}", await Post("remove", new() { ["AssetIDS"] = "{\"20\":\"pc-20\",\"21\":\"vpc-21\"}" }));
        Assert.Equal(0L, fx.Scalar("SELECT COUNT(*) FROM tblAssets WHERE AssetID IN (20, 21, 22)"));
    }

    [Fact]
    public async Task The_edit_forms_check_names_the_asset_holding_its_key_or_mac_else_gives_the_checksum()
    {
        Assert.Contains("\"ErrorType\":\"AssetUniqueExisting\",\"ReturnValue\":\"1\"", await Post("checkAssetValidity", new() { ["assettype"] = "-1", ["assetunique"] = "CORP\\WS-A\\1", ["mac"] = "" }));
        Assert.Contains("\"ErrorType\":\"MacExisting\",\"ReturnValue\":\"2\"", await Post("checkAssetValidity", new() { ["assettype"] = "11", ["assetunique"] = "$$$$", ["mac"] = "00:AA:BB:CC:DD:EE", ["assetid"] = "1" }));
        // "AB": 6566 / 15 = 437.7333…, as the page itself makes it for an existing asset
        Assert.Equal("{\"Error\":false,\"Emsg\":\"\",\"ReturnValues\":{\"Checksum\":\"4377333333\"}}", await Post("checkAssetValidity", new() { ["assettype"] = "11", ["assetunique"] = "AB", ["mac"] = "" }));
    }

    [Fact]
    public async Task A_cell_of_the_assets_list_is_saved_and_a_wrong_date_or_a_scanned_field_refused()
    {
        Task<string> Edit(string json) => Post("editcustomfield", new() { ["data"] = json });
        Assert.Contains("\"Error\":false", await Edit("{\"data\":\"2025-03-01\",\"field\":\"PurchaseDate\",\"type\":2,\"assetid\":\"5\"}"));
        Assert.Contains("\"ReturnValue\":\"location10.png\"", await Edit("{\"data\":\"66\",\"field\":\"Assettype\",\"type\":\"assettype\",\"assetid\":\"5\"}"));
        Assert.Equal("2025-03-01|66", fx.Scalar("SELECT CONCAT(DATE(c.PurchaseDate), '|', a.Assettype) FROM tblAssets a JOIN tblAssetCustom c ON c.AssetID = a.AssetID WHERE a.AssetID = 5"));
        Assert.Contains("Invalid date", await Edit("{\"data\":\"01/03/2025\",\"field\":\"PurchaseDate\",\"type\":2,\"assetid\":\"5\"}"));
        Assert.Contains("can\\u0027t be edited", await Edit("{\"data\":\"x\",\"field\":\"LastUser\",\"type\":0,\"assetid\":\"5\"}"));
    }

    [Fact]
    public async Task A_new_location_map_keeps_the_assets_placed_on_it_until_it_is_deleted()
    {
        Assert.Contains("No location name entered.", await Post("savemap&assetid=-5", new() { ["location"] = "" }));
        var saved = await Post("savemap&assetid=-4242", new() { ["location"] = "Office A", ["description"] = "2nd floor", ["relationsadd"] = "-1|1;-2|2", ["delete"] = "[\"-2\"]" });
        var location = Convert.ToInt32(fx.Scalar("SELECT AssetID FROM tblAssets WHERE AssetName = 'Office A' AND Assettype = 66"));
        Assert.Contains($"\"AddedRows\":[[\"{location}\"]]", saved);
        Assert.Equal($"{location},", fx.Scalar("SELECT CONCAT(IFNULL((SELECT LocationAssetId FROM tblAssets WHERE AssetID = 1), ''), ',', IFNULL((SELECT LocationAssetId FROM tblAssets WHERE AssetID = 2), ''))"));
        Assert.Contains("Location not found", await Post("deletemap&assetid=1"));
        await Post($"deletemap&assetid={location}");
        Assert.Equal(DBNull.Value, fx.Scalar("SELECT LocationAssetId FROM tblAssets WHERE AssetID = 1"));
    }

    [Fact]
    public async Task A_switch_port_gets_its_name_and_an_unknown_port_is_refused()
    {
        Assert.Equal("{\"Error\":false,\"Emsg\":\"\",\"AddedRows\":[[\"Desk &lt;12&gt;\"]]}", await Post("editportname&assetid=5", new() { ["ports"] = "{\"1\":\"Desk <12>\"}" }));
        Assert.Equal("Desk <12>", fx.Scalar("SELECT Portname FROM tblSNMPInfo WHERE AssetID = 5 AND IfIndex = 1"));
        Assert.Contains("Port not found", await Post("editportname&assetid=5", new() { ["ports"] = "{\"9\":\"x\"}" }));
    }

    [Fact]
    public async Task Removing_disconnected_devices_keeps_those_the_switchs_last_scan_saw()
    {
        await Post("removeDisconnected&assetid=5");
        Assert.Equal("00:11:22:33:44:55", fx.Scalar("SELECT GROUP_CONCAT(AssetMacAddress) FROM tblSNMPAssetMac WHERE AssetID = 5"));
    }

    [Fact]
    public async Task The_asset_picker_answers_the_chosen_assets_and_refuses_none()
    {
        Assert.Contains("\"AddedRows\":[[\"2\",\"printer-2\",\"printer16.png\",\"\",\"\",\"\",\"\",\"\"],[\"1\",\"WS-A\",\"windows16.png\",\"jdoe\",\"CORP\",\"John Doe\",\"\",\"\"]]",
            await Post("selectasset&multiple=1&type=location", new() { ["addingassets"] = "1,2" }));
        Assert.Contains("No assets selected", await Post("selectasset", new() { ["addingassets"] = "" }));
    }

    [Fact]
    public async Task The_user_picker_answers_the_chosen_user_or_group_as_the_relation_dialogs_read_it()
    {
        Assert.Equal("[\"1\",\"jdoe\",\"John Doe\",\"CORP\"]", await Post("selectuser&relations=1", new() { ["selectedType"] = "1", ["userSelect"] = "jdoe|||CORP|||||" }));
        Assert.Equal("[\"3\",\"12\",\"Sales team\"]", await Post("selectuser&relations=1", new() { ["selectedType"] = "3", ["adgroupSelect"] = "12#Sales team" }));
    }

    [Fact]
    public async Task The_user_pickers_local_users_tab_pages_the_scanned_computers_users_matching_the_text()
    {
        fx.Site.Sql("REPLACE INTO tblUsers (AssetID, Name) VALUES (1, 'Administrator'), (1, 'backup'), (2, 'Administrator')");
        Assert.Equal("[\"2\",[\"WS-A\",\"Administrator\"]]", await Post("getlocalusers", new() { ["username"] = "admin", ["page"] = "2", ["display"] = "1" }));
        Assert.Equal("[\"0\"]", await Post("getlocalusers", new() { ["username"] = "nobody", ["page"] = "1", ["display"] = "250" }));
    }

    [Fact]
    public async Task The_mass_edit_info_is_left_out_once_marked_not_to_be_shown_again()
    {
        using var admin = fx.Site.Browser();
        await ConsoleSite.PostLogin(admin, fx.Site.Url("login.aspx"), "", "", "defaultuser");
        async Task<bool> Shown() => (await admin.GetStringAsync(fx.Site.Url("Assets.aspx?edit=1"))).Contains("action=masseditinfo");
        Task Save(params string[] fields) => admin.PostAsync(fx.Site.Url("AssetActions.aspx?action=masseditinfo"), new FormUrlEncodedContent(fields.ToDictionary(f => f, f => "on")));
        await Save();
        Assert.True(await Shown());
        await Save("seenit");
        Assert.False(await Shown());
    }

    [Fact]
    public async Task Without_a_licence_the_asset_limit_counts_as_reached()
    {
        Assert.StartsWith("{\"Error\":true", await Post("aboveassetlimit"));
    }

    [Fact]
    public async Task The_label_dialog_answers_the_chosen_document()
    {
        Assert.Equal("8x2", await Post("labeldocs&current=5x3", new() { ["LabelDocSelect"] = "8x2" }));
    }

    [Fact]
    public async Task Ended_relations_are_shown_once_the_relations_box_is_ticked()
    {
        using var admin = fx.Site.Browser();
        await ConsoleSite.PostLogin(admin, fx.Site.Url("login.aspx"), "", "", "defaultuser");
        Assert.DoesNotContain("printer-2", await admin.GetStringAsync(fx.Site.Url("Asset/Summary/ShowRelations.aspx?AssetID=1")));
        await admin.PostAsync(fx.Site.Url("AssetActions.aspx?action=showEndedRelations&value=1"), null);
        Assert.Contains("printer-2", await admin.GetStringAsync(fx.Site.Url("Asset/Summary/ShowRelations.aspx?AssetID=1")));
    }
}
