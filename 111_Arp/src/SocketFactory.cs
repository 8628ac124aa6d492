/*
 * Builds sockets by delegating entirely to the given builder's Build.
 */
using Miletra.Networking;
using Miletra.Networking.Abstractions;

internal sealed class SocketFactory : ISocketFactory
{
    public ISocket CreateSocket(SocketBuilder builder) => builder.Build();
}
