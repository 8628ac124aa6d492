using System.Net.NetworkInformation;
using Miletra.MacTools;

public class MacAddressTests
{
    [Theory]
    [InlineData("00:50:56:A1:B2:C3")]
    [InlineData("00-50-56-a1-b2-c3")]
    [InlineData("005056A1B2C3")]
    [InlineData("0050.56a1.b2c3")]   // dotted groups
    [InlineData("005056-A1B2C3")]    // two halves
    [InlineData("00:50-56:a1-b2:c3")] // mixed separators
    [InlineData("0:50:56:a1:b2:c3")]  // one-digit byte
    [InlineData(" 00 50 56 A1 B2 C3 ")]
    public void Parses_the_formats_to_one_address(string text)
    {
        Assert.True(MacAddress.TryParse(text, out var mac));
        Assert.Equal("00:50:56:A1:B2:C3", mac.ToString());
        Assert.Equal(PhysicalAddress.Parse("00-50-56-A1-B2-C3"), mac.ToPhysicalAddress());
    }

    [Theory]
    [InlineData("00:50:56:A1:B2")]       // five bytes
    [InlineData("00:50:56:A1:B2:C3:D4")] // seven bytes
    [InlineData("00:50:56:A1:B2:GG")]    // not hex
    [InlineData("0050.56a.1b2c3")]       // odd groups, six segments expected
    [InlineData("")]
    public void Rejects_what_is_no_mac(string text)
    {
        Assert.False(MacAddress.TryParse(text, out var mac));
        Assert.Equal(MacAddress.None, mac);
    }

    [Fact]
    public void Splits_into_the_registry_blocks()
    {
        var mac = MacAddress.FromPhysicalAddress(PhysicalAddress.Parse("70-B3-D5-F2-FA-BC"));
        Assert.Equal(new MacOui(0x70B3D5), mac.Oui);
        Assert.Equal(new MacMaM(0x70B3D5F), mac.MaM);
        Assert.Equal(new MacMaS(0x70B3D5F2F), mac.MaS);
        Assert.Equal(MacAddress.None, MacAddress.FromPhysicalAddress(PhysicalAddress.None));
    }
}
