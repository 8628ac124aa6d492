/*
 * Describes one interface on which multicast DNS runs, with an optional network namespace and
 * scope id, and formats it for display.
 */
using System.Net;
using System.Net.Sockets;

namespace Miletra.Protocols.DnsSd
{
    public record MulticastDnsTarget(
        int NetworkInterfaceIndex,
        string NetworkInterfaceName,
        IPAddress NetworkInterfaceIPAddress,
        AddressFamily AddressFamily,
        string? NetworkNamespace = null,
        ulong ScopeId = 0)
    {
        public override string ToString()
        {
            string str = NetworkInterfaceName ?? $"#{NetworkInterfaceIndex}";
            string addr = NetworkInterfaceIPAddress?.ToString() ??
                (AddressFamily == AddressFamily.InterNetwork ? "0.0.0.0" : "::");
            string ns = NetworkNamespace ?? "default";
            string scopeStr = ScopeId != 0 ? $" via {ScopeId}" : "";

            return $"{str} on {addr} in {ns} namespace{scopeStr}";
        }
    }
}
