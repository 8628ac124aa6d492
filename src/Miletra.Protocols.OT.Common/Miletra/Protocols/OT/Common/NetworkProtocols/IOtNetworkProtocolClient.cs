using Miletra.Protocols.OT.Common.Model;

namespace Miletra.Protocols.OT.Common.NetworkProtocols;

/// <summary>One connected request/response client of an OT protocol.</summary>
public interface IOtNetworkProtocolClient : IDisposable
{
    /// <summary>Sends the request and returns the reply; a timeout or socket error comes back as a failed result.</summary>
    Task<Result<Response>> Request(ReadOnlyMemory<byte> request, CancellationToken cancellationToken);
}

/// <summary>Holds the current client of a scope; <see cref="ConnectAsync"/> replaces (and closes) the previous one.</summary>
public interface IOtNetworkProtocolClientFactory : IDisposable
{
    IOtNetworkProtocolClient GetCurrentClient();

    Task<Result<IOtNetworkProtocolClient>> ConnectAsync(ConnectionInfo connectionInfo, CancellationToken cancellationToken);
}
