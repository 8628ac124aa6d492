/*
 * Holds ARP client retry and timeout values, with a shared all-default instance.
 */
namespace Miletra.Protocols.Arp;

public record ArpClientSettings(byte NumberOfRetries = 1, ushort TimeoutInMillisecondsPerTry = 2500,
    ushort CommandLineTimeoutInMilliseconds = 2000)
{
    public static readonly ArpClientSettings Default = new();
}
