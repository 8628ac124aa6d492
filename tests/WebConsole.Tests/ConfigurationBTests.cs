using System.Net;

namespace WebConsole.Tests;

public class ConfigurationBFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_w13", true);
    public void Dispose() => Site.Dispose();
}

/// <summary>Batch W13 pages (customdata/Banner.aspx), as the built-in admin and an anonymous visitor use them.</summary>
public class ConfigurationBTests(ConfigurationBFixture fixture) : IClassFixture<ConfigurationBFixture>
{
    private readonly ConsoleSite _site = fixture.Site;

    [Fact]
    public async Task Banner_is_shown_to_a_signed_in_user_and_sends_others_to_login()
    {
        using var anonymous = _site.Browser();
        var denied = await anonymous.GetAsync(_site.Url("customdata/Banner.aspx"));
        Assert.Equal(HttpStatusCode.Found, denied.StatusCode);
        Assert.Contains("login", denied.Headers.Location!.ToString(), StringComparison.OrdinalIgnoreCase);

        using var browser = _site.Browser();
        Assert.Equal(HttpStatusCode.Found, (await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), "", "", "defaultuser")).StatusCode);
        var answer = await browser.GetAsync(_site.Url("customdata/Banner.aspx"));
        var page = await answer.Content.ReadAsStringAsync();
        Assert.True(answer.StatusCode == HttpStatusCode.OK, page);
        Assert.Contains("test", page);
    }
}
