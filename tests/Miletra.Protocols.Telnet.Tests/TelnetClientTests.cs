using System.Net;
using Microsoft.Extensions.DependencyInjection;
using Miletra.Protocols.Telnet;

namespace Miletra.Protocols.Telnet.Tests;

public class TelnetClientTests
{
    private static readonly ITelnetClient Client =
        new ServiceCollection().AddTelnetClient().BuildServiceProvider().GetRequiredService<ITelnetClient>();

    private static readonly IPAddress PeerB = IPAddress.Parse("10.77.0.2");

    [Fact]
    public async Task Banner_of_busybox_telnetd_in_the_peer_namespace_is_read()
    {
        TelnetData data = await Client.Execute(PeerB, new TelnetClientSettings(NetworkNamespace: "net-a"));

        Assert.NotNull(data);
        Assert.EndsWith("login:", data.Banner);
        Assert.DoesNotContain('\xFF', data.Banner);
    }

    [Fact]
    public async Task Closed_port_gives_no_data()
    {
        Assert.Null(await Client.Execute(PeerB, new TelnetClientSettings(Port: 2323, NetworkNamespace: "net-a")));
    }

    [Theory]
    [InlineData("FFFD18", "FFFC18", "")]               // DO terminal-type -> WONT
    [InlineData("FFFB01", "FFFE01", "")]               // WILL echo -> DONT
    [InlineData("FFFC01FFFE03", "", "")]               // WONT / DONT need no answer
    [InlineData("FFFA1801FFF0", "", "")]               // subnegotiation skipped
    [InlineData("6869FFFF0D0A00", "", "hi\xFF\r\n")]   // IAC IAC is a literal 255; NUL dropped
    public void Options_are_refused_and_text_kept(string received, string expectedReply, string expectedText)
    {
        var text = new List<byte>();
        byte[] reply = TelnetClient.Negotiate(Convert.FromHexString(received), text);

        Assert.Equal(expectedReply, Convert.ToHexString(reply));
        Assert.Equal(expectedText, System.Text.Encoding.Latin1.GetString(text.ToArray()));
    }
}
