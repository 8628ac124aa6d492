using System.Net;

namespace WebConsole.Tests;

public class StaticFilesFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_test_webstatic", true);
    public void Dispose() => Site.Dispose();
}

/// <summary>The scripts, styles and images the pages load (StaticPaths.txt, listed from the markup and the built page
/// classes by static-paths.py), as the browser asks for them.</summary>
public class StaticFilesTests(StaticFilesFixture fixture) : IClassFixture<StaticFilesFixture>
{
    private readonly ConsoleSite _site = fixture.Site;

    private static readonly Dictionary<string, string> ContentTypes = new(StringComparer.OrdinalIgnoreCase)
    {
        [".js"] = "javascript", [".css"] = "text/css", [".png"] = "image/png", [".gif"] = "image/gif",
        [".jpg"] = "image/jpeg", [".cur"] = "application/octet-stream",
    };

    [Fact]
    public async Task Each_referenced_script_style_and_image_answers_with_its_content_type()
    {
        var paths = File.ReadAllLines(Path.Combine(ConsoleSite.Repo, "tests/WebConsole.Tests/StaticPaths.txt")).Where(p => p.Length > 0).ToList();
        using var browser = _site.Browser();
        var faults = new List<string>();
        foreach (var batch in paths.Chunk(8))
        {
            await Task.WhenAll(batch.Select(async path =>
            {
                using var answer = await browser.GetAsync(_site.Url(path.TrimStart('/')));
                var type = answer.Content.Headers.ContentType?.MediaType ?? "";
                var expected = ContentTypes[Path.GetExtension(path.EndsWith(".aspx") ? path[..^5] : path)];
                if (answer.StatusCode != HttpStatusCode.OK || !type.Contains(expected))
                    lock (faults) faults.Add($"{path}: {(int)answer.StatusCode} {type}");
            }));
        }
        Assert.True(faults.Count == 0, string.Join("\n", faults));
    }
}
