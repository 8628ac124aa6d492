namespace Miletra.Networking.Abstractions;

using System.Net.NetworkInformation;

/// <summary>
/// Provides a builder interface for constructing <see cref="IEthernetPacketSender"/> instances.
/// </summary>
public interface IEthernetPacketSenderBuilder
{
    /// <summary>
    /// Configures filter used when selecting an interface
    /// </summary>
    /// <param name="filter">The filter. Must be non-null.</param>
    IEthernetPacketSenderBuilder WithNetworkInterfaceFilter(NetworkInterfaceFilter filter);

    /// <summary>
    /// Builds and returns an <see cref="IEthernetPacketSender"/> instance based on the current configuration.
    /// </summary>
    /// <returns>The configured <see cref="IEthernetPacketSender"/>.</returns>
    IEthernetPacketSender Build();
}
