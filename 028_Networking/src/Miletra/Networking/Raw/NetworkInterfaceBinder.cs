/*
 * Restricts a socket to one network interface by index, picking the mechanism for the running
 * operating system. Windows and macOS use an IP-level socket option, while Linux binds to a
 * packet-family address built by hand. On any other system the call returns without doing
 * anything.
 */
using System.Net;
using System.Net.Sockets;
using System.Runtime.Versioning;

namespace Miletra.Networking.Raw;

internal class NetworkInterfaceBinder
{
    /**
     * Bind a socket to a specific network interface by specifying the interface and protocol index
     */
    public static void BindToNetworkInterface(Socket socket, int interfaceIndex, ProtocolType protocol)
    {
        if (OperatingSystem.IsLinux())
            BindToNetworkInterfaceLinux(socket, interfaceIndex, protocol);
        else if (OperatingSystem.IsWindows())
            BindToNetworkInterfaceWindows(socket, interfaceIndex, protocol);
        else if (OperatingSystem.IsMacOS())
            BindToNetworkInterfaceMacos(socket, interfaceIndex, protocol);
    }

    [SupportedOSPlatform("Windows")]
    private static void BindToNetworkInterfaceWindows(Socket socket, int interfaceIndex, ProtocolType protocol)
    {
        socket.SetRawSocketOption((int)SocketOptionLevel.IP, 31, BitConverter.GetBytes(interfaceIndex));
    }
    
    [SupportedOSPlatform("macOS")]
    private static void BindToNetworkInterfaceMacos(Socket socket, int interfaceIndex, ProtocolType protocol)
    {
        socket.SetRawSocketOption((int)SocketOptionLevel.IP, 25, BitConverter.GetBytes(interfaceIndex));
    }

    [SupportedOSPlatform("Linux")]
    private static void BindToNetworkInterfaceLinux(Socket socket, int interfaceIndex, ProtocolType protocol)
    {
        // Only the low 16 bits of the protocol value survive the cast to ushort.
        var socketAddress = CreateLinuxSocketAddress(interfaceIndex, (ushort)protocol);
        socket.Bind(new PacketEndPoint(socketAddress));
    }

    private static SocketAddress CreateLinuxSocketAddress(int interfaceIndex, ushort protocol)
    {
        // Builds the 20-byte Linux sockaddr_ll. The constructor fills the family into bytes 0–1,
        // and the protocol goes into bytes 2–3 in network byte order, so 0x0800 becomes 0x08,
        // 0x00.
        var socketAddress = new SocketAddress(AddressFamily.Packet, 20)
        {
            [2] = (byte)(protocol >> 8),
            [3] = (byte)(protocol & 0xff)
        };
        // The interface index fills bytes 4–7 in machine byte order, which is the byte order the
        // kernel reads it in.
        BitConverter.TryWriteBytes(socketAddress.Buffer.Span[4..8], interfaceIndex);
        return socketAddress;
    }
    
    /// <summary>
    /// Lets Socket.Bind accept the prebuilt address, because Serialize hands the stored address
    /// back unchanged.
    /// </summary>
    private sealed class PacketEndPoint : EndPoint
    {
        private readonly SocketAddress _socketAddress;
        
        public PacketEndPoint(SocketAddress socketAddress)
        {
            _socketAddress = socketAddress;
        }
        
        public override AddressFamily AddressFamily => AddressFamily.Packet;
        
        public override SocketAddress Serialize() => _socketAddress;
        
        public override EndPoint Create(SocketAddress socketAddress) => new PacketEndPoint(socketAddress);
    }
}
