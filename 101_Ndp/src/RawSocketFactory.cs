using Miletra.Networking;
using Miletra.Networking.Abstractions;

/// <summary>
///     <see cref="ISocketFactory"/> that builds sockets from a <see cref="SocketBuilder"/>.
/// </summary>
internal sealed class RawSocketFactory : ISocketFactory
{
    /// <summary>
    /// Holds no state, so one instance can be shared by every caller.
    /// </summary>
    public RawSocketFactory()
    {
    }

    /// <summary>
    ///     Builds the socket configured by <paramref name="builder"/>.
    /// </summary>
    public ISocket CreateSocket(SocketBuilder builder)
    {
        // All socket configuration comes from the builder; this factory adds none.
        return builder.Build();
    }
}
