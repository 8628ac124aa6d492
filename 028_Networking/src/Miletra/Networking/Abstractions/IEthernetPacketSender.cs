namespace Miletra.Networking.Abstractions;

using System.Net;
using System.Net.NetworkInformation;
using Miletra.Networking.Internal.PacketProcessing;
using System.Threading.Tasks;

/// <summary>
/// Defines a contract for sending Ethernet packets.
/// This interface allows for abstraction and testing of low-level networking functionalities.
/// </summary>
public interface IEthernetPacketSender : IDisposable
{
    /// <summary>
    /// Gets the IPv4 address of the sender.
    /// </summary>
    IPAddress SourceIpAddress { get; }
    
    /// <summary>
    /// Gets the MAC address of the interface that is used to send out packets.
    /// Even if a source MAC address is provided when sending a packet with this sender, it is overwritten by the MAC address of the NetworkInterface on Windows.
    /// On Linux, when creating an <see cref="IEthernetPacketSender"/> using an <see cref="EthernetPacketSenderFactory"/>, providing a custom MAC address will result in the specified MAC address being used when sending packets using the <see cref="IEthernetPacketSender"/>.
    /// </summary>
    PhysicalAddress SourceMacAddress { get; }

    /// <summary>
    /// Sends a raw Ethernet packet asynchronously.
    /// </summary>
    /// <param name="ethernetPacketData">
    /// A read-only memory buffer containing the complete Ethernet packet data (Ethernet header + payload).
    /// </param>
    /// <param name="cancellationToken">A token to monitor for task cancellation requests.</param>
    /// <returns>
    /// A <see cref="Task{TResult}"/> representing the asynchronous send operation, which returns <see langword="true"/>
    /// if the packet was successfully sent, and <see langword="false"/> if the operation failed.
    /// </returns>
    Task<bool> SendPacket(ReadOnlyMemory<byte> ethernetPacketData, CancellationToken cancellationToken);

    /// <summary>
    /// Occurs when a packet in this subnet is received on the network interface.
    /// </summary>
    event EventHandler<EthernetPacketReceivedEventArgs> PacketReceived;

    /// <summary>
    /// Begins listening for packets that are received on the network interface that are intended for this subnet.
    /// </summary>
    /// <param name="cancellationToken">
    ///     A CancellationToken used to cancel the listening task asynchronously.
    /// </param>
    /// <remarks>
    /// Packets on broadcast and multicast addresses are always received on Linux regardless of whether they are intended for this subnet.
    /// </remarks>
    Task StartListeningAsync(CancellationToken cancellationToken);
}
