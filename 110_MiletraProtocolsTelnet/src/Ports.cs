/*
 * Holds the standard Telnet port, which the client settings use as their default port.
 */
namespace Miletra.Protocols.Telnet;

public static class Ports
{
    public const ushort Telnet = 23;
}
