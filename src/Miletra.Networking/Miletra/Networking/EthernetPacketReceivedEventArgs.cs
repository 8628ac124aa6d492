namespace Miletra.Networking
{
    /// <summary>
    /// One Ethernet frame received by an IEthernetPacketSender (a copy the handler may keep).
    /// </summary>
    public sealed class EthernetPacketReceivedEventArgs(ReadOnlyMemory<byte> packetData) : EventArgs
    {
        public ReadOnlyMemory<byte> PacketData { get; } = packetData;
    }

    /// <summary>
    /// Result of ReceiveUntilMatch: whether a frame matched, and that frame.
    /// </summary>
    public readonly record struct EthernetPacketReceiveResult(bool Success, ReadOnlyMemory<byte> PacketData);
}

// IEthernetPacketSender.cs imports this namespace; nothing else of it is in the first commit.
namespace Miletra.Networking.Internal.PacketProcessing { }
