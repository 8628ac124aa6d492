using Microsoft.Extensions.Logging.Abstractions;
using Miletra.Lookups.MacBlackList;

namespace Miletra.Lookups.MacBlackList.Tests;

public class MacAddressBlackListFilterTests
{
    private static IMacAddressBlackListFilter Filter() =>
        new MacAddressBlackListFilter(NullLogger<MacAddressBlackListFilter>.Instance);

    [Theory]
    [InlineData("00:1a:2b:3c:4d:5e", false)] // ordinary vendor address passes
    [InlineData("02:00:4c:4f:4f:50", true)]  // second character 2, 6, 7, 8, A or C
    [InlineData("00:50:F2:8F:00:01", true)]  // 00:50:F2 with fourth octet below 0x90
    [InlineData("00:50:F2:90:00:01", false)] // 00:50:F2 with fourth octet from 0x90 on
    [InlineData("001a2b3c4d5e", true)]       // not in colon form
    [InlineData("00-1a-2b-3c-4d-5e", true)]
    [InlineData("", true)]
    [InlineData(null, true)]
    public void Default_rules(string mac, bool ignored)
    {
        Assert.Equal(ignored, Filter().IsMatch(mac));
    }

    [Fact]
    public void Any_ignored_address_in_a_set_matches()
    {
        var filter = Filter();
        Assert.True(filter.IsMatch(["00:1a:2b:3c:4d:5e", "02:00:00:00:00:01"]));
        Assert.False(filter.IsMatch(["00:1a:2b:3c:4d:5e"]));
        Assert.False(filter.IsMatch(Array.Empty<string>()));
    }

    [Theory]
    [InlineData("00:1A:2B:3C:4D:5E")] // exact, any case
    [InlineData("00:1A:2B:.")]        // prefix
    [InlineData(".:4d:5e")]           // suffix
    public void Custom_pattern_rejects_until_reset(string pattern)
    {
        var filter = Filter();
        filter.AddCustomPatterns([pattern]);
        Assert.True(filter.IsMatch("00:1a:2b:3c:4d:5e"));
        Assert.False(filter.IsMatch("00:1b:2b:3c:4d:5f"));
        filter.Reset();
        Assert.False(filter.IsMatch("00:1a:2b:3c:4d:5e"));
    }

    [Fact]
    public void Custom_pattern_longer_than_17_characters_is_dropped()
    {
        var filter = Filter();
        filter.AddCustomPatterns(["00:1a:2b:3c:4d:5e*"]);
        Assert.False(filter.IsMatch("00:1a:2b:3c:4d:5e"));
    }
}
