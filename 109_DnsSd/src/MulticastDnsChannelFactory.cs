using Miletra.NetworkInterfaceCache;
using Miletra.Protocols.DnsSd;

/// <inheritdoc cref="IMulticastDnsChannelFactory" />
internal sealed class MulticastDnsChannelFactory : IMulticastDnsChannelFactory
{
    private readonly INetworkInterfaceCache _networkInterfaceCache;

    /// <summary>
    /// Creates a new <see cref="MulticastDnsChannelFactory"/>.
    /// </summary>
    /// <param name="networkInterfaceCache">The cache to use when looking up network interfaces.</param>
    public MulticastDnsChannelFactory(INetworkInterfaceCache networkInterfaceCache)
    {
        _networkInterfaceCache = networkInterfaceCache;
    }

    /// <inheritdoc />
    public IMulticastDnsChannel CreateChannel(MulticastDnsTarget target, DnsSdClientMulticastSettings settings)
    {
        // Configure runs before the channel is returned, so any lookup or open failure is thrown
        // here and callers never receive an unconfigured channel.
        MulticastDnsChannel linuxTransport = new(_networkInterfaceCache);
        linuxTransport.Configure(target, settings);
        return linuxTransport;
    }
}
