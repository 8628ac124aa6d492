using System.Net;

using Miletra.Protocols.PortScanner.Services;

namespace Miletra.Protocols.Smb;

/// <summary>
/// Interface for a client that can be used to scan
/// a given address for NetBios and SMB information.
/// </summary>
public interface INetBiosAndSmbClient
{
    /// <summary>
    /// Executes a NetBios and SMB scan. The scanner tries to
    /// gather extra information from a given IP address, such as NetBios
    /// name or SMB OS version.
    /// </summary>
    /// <param name="ip">The IP address to scan.</param>
    /// <param name="tcpPortScanner">
    /// The TCP port scanner, used to check if a destination port is open or closed.
    /// </param>
    /// <param name="settings">The settings, such as timeout values.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    Task<NetBiosAndSmbScanData> Execute(
        IPAddress ip,
        IPortScanner tcpPortScanner,
        NetBiosAndSmbSettings? settings = default,
        CancellationToken cancellationToken = default);
}
