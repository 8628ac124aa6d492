using System.Net;

namespace WebConsole.Tests;

/// <summary>The helpdesk start page (213 helpdesk/Default.aspx) through the running host. Its view for users without the right to see
/// every ticket (their ticket summary, types and the knowledge base's last articles; an agent's widgets) is for users who sign in
/// through a Windows domain, which this host cannot do (README, WR-6): the tests take the branches a sign-in here reaches.</summary>
public class HelpdeskStartPageTests : IDisposable
{
    private readonly ConsoleSite _site = new("miletra_test_webconsole_webhd", true);

    public void Dispose() => _site.Dispose();

    [Fact]
    public async Task The_start_page_sends_a_visitor_to_the_login_and_the_built_in_admin_who_sees_every_ticket_to_the_ticket_list()
    {
        using var browser = _site.Browser();
        var anonymous = await browser.GetAsync(_site.Url("helpdesk/Default.aspx"));
        Assert.Equal(HttpStatusCode.Redirect, anonymous.StatusCode);
        Assert.Contains("login.aspx", anonymous.Headers.Location!.OriginalString, StringComparison.OrdinalIgnoreCase);

        Assert.Equal(HttpStatusCode.Redirect, (await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), "", "", "defaultuser")).StatusCode);
        var admin = await browser.GetAsync(_site.Url("helpdesk/Default.aspx"));
        Assert.True(admin.StatusCode == HttpStatusCode.Redirect, await admin.Content.ReadAsStringAsync());
        Assert.EndsWith("helpdesk/Tickets.aspx", admin.Headers.Location!.OriginalString);
    }
}
