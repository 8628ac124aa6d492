using System.Net;
using System.Text.RegularExpressions;

namespace WebConsole.Tests;

public class HelpdeskDialogsFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_wr6", true);

    public HelpdeskDialogsFixture()
    {
        // the built-in admin is an agent; two ticket types, two priorities, two templates in two categories, a custom field of the
        // Incident type with a value on ticket 1, and a field ticket 1 kept from another type; ticket 2 is already the admin's
        Site.Sql("INSERT INTO htblagents (userid, active) SELECT userid, 1 FROM htblusers WHERE username = 'Unauthenticated'");
        Site.Sql("INSERT INTO htblticketstates (ticketstateid, statename, color, isdefault) VALUES (1, 'Closed', '#9e9e9e', 0), (2, 'Open', '#4caf50', 1)");
        Site.Sql("REPLACE INTO htbltickettypes (tickettypeid, typename, icon) VALUES (1, 'Incident', 'incident.png'), (2, 'Change', 'change.png')");
        Site.Sql("INSERT INTO htblpriorities (priorityid, priorityname, color) VALUES (1, 'Low', '#00ff00'), (2, 'Urgent', '#ff0000')");
        Site.Sql("INSERT INTO htblusers (userid, username, userdomain, name) VALUES (50, 'jdoe', 'CORP', 'John Doe')");
        Site.Sql("INSERT INTO htblticket (ticketid, subject, fromuserid, tickettypeid, ticketstateid, priorityid) VALUES (1, 'Printer jams', 50, 1, 2, 1)");
        Site.Sql("INSERT INTO htblticket (ticketid, subject, fromuserid, tickettypeid, ticketstateid, agentid) SELECT 2, 'Mine already', 50, 1, 2, userid FROM htblusers WHERE username = 'Unauthenticated'");
        Site.Sql("INSERT INTO htbltemplatecategories (categoryid, name) VALUES (1, 'Hardware'), (2, 'Accounts')");
        Site.Sql("INSERT INTO htbltemplates (templateid, name, text, categoryid) VALUES (1, 'Toner reply', 'Toner is on its way', 1), (2, 'Password reset', 'Your password was reset', 2)");
        Site.Sql("INSERT INTO htblcustomfields (fieldid, name, type) VALUES (1, 'Serial number', 1), (2, 'Old budget code', 1)");
        Site.Sql("INSERT INTO htbltickettypecustomfield (tickettypeid, fieldid) VALUES (1, 1), (2, 2)");
        Site.Sql("INSERT INTO htblticketcustomfield (ticketid, fieldid, data) VALUES (1, 1, 'SN-123'), (1, 2, 'B-77')");
        Site.Sql("INSERT INTO tblAssets (AssetID, AssetName, Assettype) VALUES (7, 'PC-07', -1), (8, 'PC-08', -1)");
    }

    public void Dispose() => Site.Dispose();
}

/// <summary>The dialogs helpdesk/HelpdeskActions.aspx renders into the helpdesk's popups (073's generated page): the "Getting Started"
/// e-mail form, the type, priority and template pickers, a ticket's custom fields, and the assign dialog's check; the assets a new
/// ticket names; the main master's heartbeat (the helpdesk cache refresh and the idle-time check).</summary>
public class HelpdeskDialogsTests(HelpdeskDialogsFixture fixture) : IClassFixture<HelpdeskDialogsFixture>
{
    private readonly ConsoleSite _site = fixture.Site;

    private async Task<HttpClient> SignedIn()
    {
        var browser = _site.Browser();
        Assert.Equal(HttpStatusCode.Redirect, (await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), "", "", "defaultuser")).StatusCode);
        return browser;
    }

    private async Task<string> Dialog(HttpClient browser, string query)
    {
        var answer = await browser.GetAsync(_site.Url("helpdesk/HelpdeskActions.aspx?" + query));
        var page = await answer.Content.ReadAsStringAsync();
        Assert.True(answer.StatusCode == HttpStatusCode.OK, page);
        return page;
    }

    [Fact]
    public async Task The_getting_started_dialog_asks_the_e_mail_address_and_offers_the_enabled_languages()
    {
        using var browser = await SignedIn();
        var page = await Dialog(browser, "action=submitemail");
        Assert.Contains("id=\"submitemailfrm\"", page);
        Assert.Contains("<input id=\"email\" name=\"email\" class=\"email required\"", page);
        Assert.Matches("<option value=\"0\" selected=\"selected\"\\s*>\\s*English</option>", page);
        Assert.Contains("Nederlands</option>", page);
        Assert.DoesNotContain("id=\"frmchangetypes\"", page); // only the asked dialog is rendered
    }

    [Fact]
    public async Task The_type_priority_and_template_pickers_list_what_the_helpdesk_holds()
    {
        using var browser = await SignedIn();
        var types = await Dialog(browser, "action=changetypes&id=1");
        Assert.Contains("data-tid=\"1\"", types);
        Assert.Contains("data-tid=\"2\"", types);
        Assert.Contains("icons/change.png", types);

        var priorities = await Dialog(browser, "action=changepriorities&id=1");
        Assert.Contains("id=\"frmchangepriorities\"", priorities);
        Assert.Contains("Urgent", priorities);
        Assert.Contains("Low", priorities);

        var templates = await Dialog(browser, "action=selecttemplate");
        Assert.Matches("value=\"1\"[^>]*>\\s*Hardware</option>", templates);
        Assert.Matches("value=\"2\"[^>]*>\\s*Accounts</option>", templates);
        Assert.Contains("Toner reply", templates);
        Assert.Contains("Password reset", templates);
    }

    [Fact]
    public async Task A_tickets_custom_fields_show_its_values_and_the_fields_kept_from_another_type()
    {
        using var browser = await SignedIn();
        var fields = await Dialog(browser, "action=getcustfields&ticketid=1&typeid=1");
        Assert.Matches("Serial number:</label>.*value=\"SN-123\"", fields);
        Assert.Matches("Old budget code:</label>.*value=\"B-77\" readonly", fields);
        Assert.Contains("fieldSeparator", fields);

        var newTicket = await Dialog(browser, "action=getcustfields&typeid=2"); // no ticket yet: the type's empty fields
        Assert.Matches("Old budget code:</label>.*value=\"\"", newTicket);
        Assert.DoesNotContain("Serial number", newTicket);
    }

    [Fact]
    public async Task The_assets_picked_on_the_new_ticket_form_are_linked_and_listed_on_the_ticket_page()
    {
        using var browser = await SignedIn();
        var saved = await browser.PostAsync(_site.Url("helpdesk/HelpdeskActions.aspx?action=savenewticket"), new MultipartFormDataContent
        {
            { new StringContent("Two PCs slow"), "tsubject" }, { new StringContent("since the update"), "tdescription" }, { new StringContent("7;8"), "assetsconcerning" },
        });
        var json = await saved.Content.ReadAsStringAsync();
        var ticket = Regex.Match(json, "\"Emsg\":\"(\\d+)\"").Groups[1].Value;
        Assert.True(ticket != "", json);

        var page = await browser.GetAsync(_site.Url("helpdesk/ticket.aspx?tid=" + ticket));
        var html = await page.Content.ReadAsStringAsync();
        Assert.True(page.StatusCode == HttpStatusCode.OK, html);
        Assert.Contains("Asset.aspx?AssetID=7\">PC-07</a>", html);
        Assert.Contains("Asset.aspx?AssetID=8\">PC-08</a>", html);
        Assert.Contains("images/windows10.png", html); // each asset's type icon
    }

    [Fact]
    public async Task Assigning_a_ticket_to_oneself_that_is_already_ones_own_closes_the_dialog_with_a_message()
    {
        using var browser = await SignedIn();
        Assert.Contains("You are already assigned to this ticket", await Dialog(browser, "action=assigntickets&id=2&me=1"));
        Assert.DoesNotContain("You are already assigned to this ticket", await Dialog(browser, "action=assigntickets&id=1&me=1"));
    }

    [Fact]
    public async Task The_heartbeat_gets_the_cache_as_json_and_no_logout_for_a_fresh_sign_in()
    {
        using var browser = await SignedIn();
        var cache = await browser.GetStringAsync(_site.Url("helpdesk/RefreshCache.aspx"));
        Assert.Contains("\"TabTicketCount\":{", cache);
        Assert.Contains("\"BuildingIndex\":false", cache);
        Assert.Equal("false", (await browser.GetStringAsync(_site.Url("helpdesk/CheckIdleTimeLogoutNeeded.aspx"))).Trim());
    }

    [Fact]
    public async Task The_knowledge_base_import_page_offers_the_csv_upload_on_the_options_master()
    {
        using var browser = await SignedIn();
        var answer = await browser.GetAsync(_site.Url("Knowledgebase/KnowledgebaseOptions/ImportKnowledgebase.aspx"));
        var html = await answer.Content.ReadAsStringAsync();
        Assert.True(answer.StatusCode == HttpStatusCode.OK, html);
        Assert.Contains("id=\"importBtn\"", html);
        Assert.Contains("Knowledgebase/KnowledgebasePageActions.aspx?action=importarticles", html);
    }
}
