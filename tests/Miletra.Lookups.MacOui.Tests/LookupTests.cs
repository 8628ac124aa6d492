using Miletra.Lookups.MacOui;

/// <summary>Vendor lookups against the IEEE registries as Debian's ieee-data ships them (the build's source).</summary>
public class LookupTests
{
    private static string[] Entry(string file, string prefix)
        => File.ReadLines(Path.Combine("/usr/share/ieee-data", file)).First(l => l.StartsWith(prefix)).Split(',');

    [Theory]
    [InlineData("oui.csv", "MA-L,005056", "00:50:56:12:34:56")]
    [InlineData("mam.csv", "MA-M,F8B5683", "F8-B5-68-3A-BC-DE")]
    [InlineData("oui36.csv", "MA-S,70B3D5719", "70B3.D571.9ABC")]
    [InlineData("iab.csv", "IAB,0050C27D5", "0050C27D5123")]
    public void Finds_the_vendor_of_each_block_size(string file, string prefix, string mac)
    {
        var expected = Entry(file, prefix)[2].Trim('"');
        Assert.True(Lookup.TryGetVendor(mac, out var vendor));
        Assert.StartsWith(expected, vendor);
    }

    [Fact]
    public void The_smaller_block_wins_over_its_registration_authority_oui()
    {
        // 70:B3:D5 is an OUI of the registration authority itself; its MA-S blocks belong to vendors
        Assert.Equal("IEEE Registration Authority", Entry("oui.csv", "MA-L,70B3D5")[2]);
        Assert.True(Lookup.TryGetVendor("70:B3:D5:F2:F0:01", out var vendor));
        Assert.Equal("TELEPLATFORMS", vendor);
    }

    [Theory]
    [InlineData("02:FC:00:00:00:01")] // locally administered, as this machine's eth0
    [InlineData("not a mac")]
    public void Has_no_vendor_for_unregistered_or_invalid_addresses(string mac)
        => Assert.False(Lookup.TryGetVendor(mac, out _));
}
