using System.Net;

namespace WebConsole.Tests;

public class FirstRunPagesFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_w16", true);
    public void Dispose() => Site.Dispose();
}

/// <summary>Batch W16: the first-run wizard's steps, open only while the installation's TsysConfig.Firstrun is set.</summary>
public class FirstRunPagesTests(FirstRunPagesFixture fixture) : IClassFixture<FirstRunPagesFixture>
{
    private readonly ConsoleSite _site = fixture.Site;

    [Fact]
    public async Task AdminCredentialsStepIsShownOnlyDuringFirstRun()
    {
        var browser = _site.Browser();
        await ConsoleSite.PostLogin(browser, _site.Url("login.aspx"), "", "", "defaultuser");
        try
        {
            var open = await browser.GetAsync(_site.Url("Firstrun/AdminCredentials.aspx"));
            Assert.Equal(HttpStatusCode.OK, open.StatusCode);
            Assert.Contains("btnAdminCredentialSubmitKey", await open.Content.ReadAsStringAsync());
            Assert.Contains("ipRangesDataContainer", await browser.GetStringAsync(_site.Url("Firstrun/IpRanges.aspx")));

            _site.Sql("UPDATE TsysConfig SET Firstrun = 0");
            var closed = await browser.GetAsync(_site.Url("Firstrun/AdminCredentials.aspx"));
            Assert.Equal(HttpStatusCode.Found, closed.StatusCode);
            Assert.EndsWith("login.aspx", closed.Headers.Location!.ToString());
            var ranges = await browser.GetAsync(_site.Url("Firstrun/IpRanges.aspx"));
            Assert.EndsWith("login.aspx", ranges.Headers.Location!.ToString());
        }
        finally { _site.Sql("UPDATE TsysConfig SET Firstrun = 1"); }
    }

    [Fact]
    public async Task StepMenuListsTheAskedStepsAndDropsTheSwitchedOffOnes()
    {
        var browser = _site.Browser();
        var all = await browser.GetStringAsync(_site.Url("Firstrun/FirstRunPages.aspx?pages=1,4,5,6"));
        Assert.Equal(4, System.Text.RegularExpressions.Regex.Matches(all, "data-menuItem=").Count);
        Assert.Contains("width: 135px", all);
        Assert.Contains("progress__last", all);

        var noConfig = await browser.GetStringAsync(_site.Url("Firstrun/FirstRunPages.aspx?pages=1,4,5,6&withconfig=0"));
        Assert.DoesNotContain("data-menuItem=\"5\"", noConfig);
        Assert.Contains("width: 180px", noConfig);
    }

    [Theory]
    [InlineData("classic=1", "1,4,5,6", 4)]
    [InlineData("classic=1&admincredentials=1", "1,5,6", 3)]
    [InlineData("cloudtokenfilefound=0&showcloudlogin=0", "9,8", 1)]
    public async Task NavigationChoosesTheStepsOfThePathTaken(string query, string pages, int shownSteps)
    {
        var html = await _site.Browser().GetStringAsync(_site.Url("Firstrun/FirstRunNavigation.aspx?" + query));
        Assert.Contains($"data-pages=\"{pages}\"", html);
        Assert.Equal(shownSteps, System.Text.RegularExpressions.Regex.Matches(html, "data-menuItem=").Count);
    }
}
