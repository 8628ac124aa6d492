namespace WebConsole.Tests;

/// <summary>Scanning B (WR-13): the scanning queue of a server (Scanning/ScanningQueue/Default.aspx) from the scanning
/// service's tsysCurrentScans rows.</summary>
public class ScanningBFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_wr13", true);

    public ScanningBFixture()
    {
        Site.Sql("UPDATE tsysASServers SET ServiceLastPolled = NOW(); " +
                 "INSERT INTO tsysASServers (ServerName, Version) VALUES ('second', '1.0'); " +
                 "INSERT INTO tsysCurrentScans (Scanserver, target, scantype) VALUES ('testserver', '10.0.0.5', 4), ('testserver', '10.0.0.6', 7), " +
                 "('testserver', 'PC-ONE', 2), ('testserver', 'PC-TWO', 8), ('second', '172.16.0.9', 4)");
    }

    public async Task<HttpClient> Admin()
    {
        var browser = Site.Browser();
        await ConsoleSite.PostLogin(browser, Site.Url("login.aspx"), "", "", "defaultuser");
        return browser;
    }

    public void Dispose() => Site.Dispose();
}

public class ScanningBPagesTests(ScanningBFixture fx) : IClassFixture<ScanningBFixture>
{
    [Fact]
    public async Task QueueShowsTheServersIpAndWindowsScans()
    {
        using var admin = await fx.Admin();
        var page = await admin.GetStringAsync(fx.Site.Url("Scanning/ScanningQueue/Default.aspx?server=testserver"));
        Assert.Contains("Scanserver 'testserver' is running", page);
        Assert.Contains("<span id=\"Ipscanproccount\">1</span>", page);      // 10.0.0.5 is being scanned
        Assert.Contains("<span id=\"Ipscanquecount\">1</span>", page);       // 10.0.0.6 waits
        Assert.Contains("<span id=\"ActiveWorkgscanproccount\">1</span>", page);
        Assert.Contains("<td>PC-TWO</td>", page);
        Assert.DoesNotContain("172.16.0.9", page);                           // the other server's scan
        Assert.Contains("Default.aspx?server=second", page);                 // a tab per registered server
    }

    [Fact]
    public async Task ServerNotPollingShowsAsDownAndUnknownServerIsLeft()
    {
        using var admin = await fx.Admin();
        var down = await admin.GetStringAsync(fx.Site.Url("Scanning/ScanningQueue/Default.aspx?server=second"));
        Assert.Contains("Scanserver 'second' is down", down);
        Assert.DoesNotContain("btnClearQueue').length", down);                 // no clear button for a stopped service
        var unknown = await admin.GetAsync(fx.Site.Url("Scanning/ScanningQueue/Default.aspx?server=nosuchserver"));
        Assert.DoesNotContain("nosuchserver", await unknown.Content.ReadAsStringAsync()); // sent back to the page without it
    }
}
