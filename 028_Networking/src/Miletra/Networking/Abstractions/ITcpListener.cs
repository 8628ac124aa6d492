using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace Miletra.Networking.Abstractions;

/// <summary>
/// Represents a TCP listener interface.
/// </summary>
public interface ITcpListener : IDisposable
{
    /// <summary>
    /// Gets the underlying socket used by the server.
    /// </summary>
    ISocket Server { get; }

    /// <summary>
    /// Gets a value indicating whether the listener has exclusive address use.
    /// </summary>
    bool ExclusiveAddressUse { get; }

    /// <summary>
    /// Gets the endpoint that describes the local server connection.
    /// </summary>
    EndPoint LocalEndpoint { get; }

    /// <summary>
    /// Asynchronously accepts a socket from the server.
    /// </summary>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A <see cref="ValueTask{ISocket}"/> representing the asynchronous operation.</returns>
    ValueTask<ISocket> AcceptSocketAsync(CancellationToken cancellationToken);

    /// <summary>
    /// Asynchronously accepts a TCP client from the server.
    /// </summary>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A <see cref="ValueTask{ITcpClient}"/> representing the asynchronous operation.</returns>
    ValueTask<ITcpClient> AcceptTcpClientAsync(CancellationToken cancellationToken);

    /// <summary>
    /// Determines if there are pending connection requests.
    /// </summary>
    /// <returns>True if there are pending connection requests, otherwise false.</returns>
    bool Pending();

    /// <summary>
    /// Starts listening for incoming connection requests.
    /// </summary>
    void Start();

    /// <summary>
    /// Starts listening for incoming connection requests with a specified maximum number of pending connections.
    /// </summary>
    /// <param name="backlog">The maximum number of pending connections.</param>
    void Start(int backlog);

    /// <summary>
    /// Stops listening for incoming connection requests.
    /// </summary>
    void Stop();

    /// <summary>
    /// Retrieves the underlying <see cref="TcpListener"/> instance.
    /// </summary>
    /// <returns>The underlying <see cref="TcpListener"/> instance.</returns>
    TcpListener GetUnderlyingTcpListener();
}
