using Miletra.Lookups.Siemens;

namespace Miletra.Lookups.Siemens.Tests;

public class SiemensLookupTests
{
    [Theory]
    [InlineData("7BD5221-2JB0-0AA00", "6FC2 717-2JB")]    // 11-character key
    [InlineData("7mc4402-1sk32-0aa0", "6FW3 020-0BK21")]  // 13-character key, lower case
    [InlineData("6ES7315-2EH14-0AB0", null)]              // unknown part number
    public void Model_from_part_number(string partNumber, string expected)
    {
        Assert.Equal(expected, Models.GetModelFromPartNumber(partNumber));
    }

    [Theory]
    [InlineData("7BD5221-2JB")]
    [InlineData("7BD5221 2JB0-0AA00")]
    public void Part_number_not_18_characters_without_spaces_is_rejected(string partNumber)
    {
        Assert.Throws<ArgumentException>(() => Models.GetModelFromPartNumber(partNumber));
    }

    [Theory]
    [InlineData("--xm150 access point", "WIRELESS DEVICE")]
    [InlineData("6AG1 SIPLUS S7-1200", "INDUSTRIAL PRODUCTS")]
    [InlineData("1210A250 2CH OSCILLOSCOPE", "OSCILLOSCOPE")]
    [InlineData("2USBPROFIFASTCONN", "PROFIBUS DEVICE")]
    [InlineData("2XGOMULTIPORT", "NETWORK & IT")]
    [InlineData("DLX3000 2XPROFIBUSTRANSIT", "NETWORK & IT")]
    [InlineData("DLX3000", "MULTIMEDIA DEVICE")]
    [InlineData("WT3000 2USBPROFIFASTCONN", "NETWORK & IT")]
    [InlineData("6NH7800", "MULTIMEDIA DEVICE")]
    [InlineData("CPU 315-2 DP", null)]
    [InlineData(" ", null)]
    public void Component_type_from_model(string model, string expected)
    {
        Assert.Equal(expected, ComponentTypes.GetComponentTypeFromModel(model));
    }
}
