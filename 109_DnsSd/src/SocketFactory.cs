using Miletra.Networking;
using Miletra.Networking.Abstractions;

/// <inheritdoc/>
internal sealed class SocketFactory : ISocketFactory
{
    /// <summary>
    /// Creates a <seealso cref="SocketFactory"/> instance.
    /// </summary>
    public SocketFactory()
    {
    }

    /// <inheritdoc />
    public ISocket CreateSocket(SocketBuilder builder)
    {
        // This factory holds no state, and every socket option comes from the builder.
        return builder.Build();
    }
}
