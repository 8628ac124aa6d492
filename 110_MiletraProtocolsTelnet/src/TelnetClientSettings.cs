/*
 * Immutable connection options for the Telnet client, with a shared default instance.
 */
using System.Net;

namespace Miletra.Protocols.Telnet;

public record TelnetClientSettings(
    ushort Port = Ports.Telnet,
    int ConnectTimeoutMilliseconds = 3000,
    IPAddress? LocalIpAddress = null,
    string? NetworkNamespace = null)
{
    /// <summary>
    /// The default repeats the parameter defaults as literals, so changing a parameter default does
    /// not change Default.
    /// </summary>
    private static readonly TelnetClientSettings defaultSettings = new((ushort)23, 3000, null, null);
    public static TelnetClientSettings Default => defaultSettings;
}
