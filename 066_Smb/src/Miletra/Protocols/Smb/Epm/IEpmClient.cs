using System.Net;

namespace Miletra.Protocols.Smb.Epm;

/// <summary>
/// Represents an object that retrieves managed computer details from a remote endpoint using
/// the MSRPC (Microsoft's implementation of Distributed Computing Environment / Remote Procedure Call) protocol.
/// </summary>
public interface IEpmClient
{
    /// <summary>
    /// The port number of the MS RPC server port.
    /// </summary>
    ushort MsRpcPort { get; set; }

    /// <summary>
    /// Gets or sets the timeout.
    /// </summary>
    /// <value>The timeout, set to <see cref="Timeout.InfiniteTimeSpan"/> if the timeout is disabled.</value>
    TimeSpan Timeout { get; set; }

    /// <summary>
    /// Gets a boolean value that specifies whether or not the MsrpcDotNetAgent service is installed
    /// </summary>
    /// <param name="hostname">The hostname of the host to query.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>If EPM is installed, returns <b>true</b>, otherwise <b>false</b>. </returns>
    Task<bool?> HasSecurityCenterEpmAsync(
        string hostname,
        IPAddress? localIpAddress = default,
        string? networkNamespace = default,
        CancellationToken cancellationToken = default);
}
