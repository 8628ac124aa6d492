using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using Microsoft.Extensions.Configuration;
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Common.Extensions.Options;
using Miletra.Discovery.Common.IpAddress;
using Miletra.Discovery.Common.Security;

namespace Miletra.Discovery.Common.Tests;

public class CommonTests
{
    [Theory]
    [InlineData("password")]
    [InlineData("sixteen-chars-pw")]
    public void XTea_passwords_round_trip_and_check_their_hash(string password)
    {
        var xtea = new XTeaEncryption();
        var parts = xtea.EncodePassword(password).Split('$');

        Assert.Equal(password, xtea.DecodePassword(parts[0], int.Parse(parts[1])));
        Assert.Equal(string.Empty, xtea.DecodePassword(parts[0], int.Parse(parts[1]) + 1));
        Assert.Equal(string.Empty, xtea.EncodePassword(" "));
    }

    [Fact]
    public void XTea_data_round_trips_padded_to_whole_blocks()
    {
        var data = Encoding.ASCII.GetBytes("twelve bytes");
        var encrypted = XTeaEncryption.EncryptData(data);

        Assert.Equal(16, encrypted.Length);
        Assert.NotEqual(data, encrypted[..12]);
        Assert.Equal("twelve bytes    ", Encoding.ASCII.GetString(XTeaEncryption.DecryptData(encrypted)));
    }

    [Fact]
    public void Options_bind_a_section_into_a_dictionary_through_the_converter()
    {
        var section = new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string> { ["Ports:ssh"] = "22", ["Ports:http"] = "80" })
            .Build().GetSection("Ports");
        var ports = new Dictionary<string, int>();

        section.Bind(ports, int.Parse);

        Assert.Equal(new Dictionary<string, int> { ["ssh"] = 22, ["http"] = 80 }, ports);
    }

    [Fact]
    public void Each_interface_network_is_offered_without_its_network_and_broadcast_address()
    {
        var addresses = NetworkInterface.GetAllNetworkInterfaces()
            .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
            .SelectMany(n => n.GetIPProperties().UnicastAddresses)
            .Where(a => a.Address.AddressFamily == AddressFamily.InterNetwork && a.PrefixLength < 31)
            .ToList();

        var ranges = new IpAddressDataProvider().GetNetworkAddresses().ToList();

        foreach (var address in addresses)
        {
            var range = Assert.Single(ranges, r => r.Begin.ToNumber() <= address.Address.ToNumber() && address.Address.ToNumber() <= r.End.ToNumber());
            var size = 1u << (32 - address.PrefixLength);
            Assert.Equal(address.Address.GetNetworkAddress(address.IPv4Mask).ToNumber() + 1, range.Begin.ToNumber());
            Assert.Equal(size - 2, range.End.ToNumber() - range.Begin.ToNumber() + 1);
        }
    }

    [Theory]
    [InlineData("abcdefg", 3, new[] { "abc", "def", "g" })]
    [InlineData("abcdef", 3, new[] { "abc", "def" })]
    public void Bytes_split_into_chunks(string text, int size, string[] expected)
    {
        var chunks = Encoding.ASCII.GetBytes(text).SplitIntoSharedMemoryChunks(size).Select(c => Encoding.ASCII.GetString(c.Span));
        Assert.Equal(expected, chunks);
    }

    [Theory]
    [InlineData("a\r\nb\r\n\r\nc", new[] { "a", "b", "c" })]
    [InlineData("abc", new[] { "abc" })]
    public void Bytes_split_on_a_delimiter(string text, string[] expected)
    {
        var parts = Encoding.ASCII.GetBytes(text).SplitOnSharedMemoryDelimiter("\r\n"u8.ToArray()).Select(c => Encoding.ASCII.GetString(c.Span));
        Assert.Equal(expected, parts);
    }
}
