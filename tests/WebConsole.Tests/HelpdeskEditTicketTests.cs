using System.Net;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace WebConsole.Tests;

/// <summary>The ticket page's "Edit Ticket" dialog (helpdesk/HelpdeskActions.aspx?action=savefrmticket): the form of a ticket the new
/// ticket form made (with its type's team), and its Save: type, state, priority, team, agent, subscribers and custom fields.</summary>
public class HelpdeskEditTicketTests(HelpdeskDialogsFixture fixture) : IClassFixture<HelpdeskDialogsFixture>
{
    private readonly ConsoleSite _site = fixture.Site;

    private async Task<JsonNode> Post(HttpClient browser, string query, params (string, string)[] form) =>
        JsonNode.Parse(await (await browser.PostAsync(_site.Url("helpdesk/HelpdeskActions.aspx?" + query),
            new FormUrlEncodedContent(form.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2))))).Content.ReadAsStringAsync())!;

    [Fact]
    public async Task The_edit_ticket_form_saves_what_changed_and_refuses_what_does_not_exist()
    {
        using var browser = _site.Browser();
        Assert.Equal(HttpStatusCode.Redirect, (await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), "", "", "defaultuser")).StatusCode);
        async Task<string> NewTicket(string subject) => Regex.Match(await (await browser.PostAsync(_site.Url("helpdesk/HelpdeskActions.aspx?action=savenewticket"),
            new MultipartFormDataContent { { new StringContent(subject), "tsubject" }, { new StringContent("2"), "ttype" } })).Content.ReadAsStringAsync(), "\"Emsg\":\"(\\d+)\"").Groups[1].Value;
        string a = await NewTicket("Switch down"), b = await NewTicket("Cable cut");
        Assert.Equal("2", fixture.Rows("SELECT teamid FROM htblticketteam WHERE ticketid = " + a));          // the Change type's team

        var form = await browser.GetStringAsync(_site.Url("helpdesk/HelpdeskActions.aspx?action=savefrmticket&id=" + a));
        Assert.Contains("name=\"editfrmsubscribers\"", form);
        var saved = await Post(browser, "action=savefrmticket&id=" + a, ("tid", a), ("ttype", "1"), ("state", "2"), ("priority", "1"), ("team", "1"), ("agent", "60"),
            ("editfrmsubscribers", "60|3"), ("editfrmsubscribersremove", ""), ("customfields", "1"), ("c_1", "SN-555"), ("deletedCustomFields", ""));
        Assert.False((bool)saved["Error"]!);
        Assert.False((bool)saved["ReturnValues"]!["DeleteNotification"]!);
        var closed = await Post(browser, "action=savefrmticket&id=" + b + "&closing=1", ("tid", b), ("state", "1"), ("agent", "-2"), ("customfields", "1"), ("c_1", "SN-777"));
        Assert.True((bool)closed["ReturnValues"]!["DeleteNotification"]!);
        Assert.Equal($"{a},1,2,1,60,1,SN-555;{b},2,1,2,,2,SN-777", fixture.Rows("SELECT t.ticketid, t.tickettypeid, t.ticketstateid, t.priorityid, t.agentid, tt.teamid, cf.data " +
            "FROM htblticket t JOIN htblticketteam tt ON tt.ticketid = t.ticketid JOIN htblticketcustomfield cf ON cf.ticketid = t.ticketid WHERE t.ticketid IN (" + a + ", " + b + ") ORDER BY t.ticketid"));
        Assert.Equal("60,3", fixture.Rows("SELECT agentid, type FROM htblticketsubscribers WHERE ticketid = " + a));

        Assert.Equal("This priority does not exist", (string)(await Post(browser, "action=savefrmticket&id=" + b, ("priority", "9")))["Emsg"]!);
        Assert.Equal("This custom field does not exist #77", (string)(await Post(browser, "action=savefrmticket&id=" + b, ("customfields", "77"), ("c_77", "x")))["Emsg"]!);
        Assert.StartsWith("You do not have access to this ticket", (string)(await Post(browser, "action=savefrmticket&id=999"))["Emsg"]!);
    }
}
