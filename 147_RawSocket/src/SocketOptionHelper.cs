/*
 * Restricts a raw socket to one network interface by index, choosing the mechanism by the running
 * operating system. On Linux it binds the socket to a hand-built packet-family address that
 * carries the protocol and the index. On Windows and macOS it sets a raw option whose value holds
 * the index. On any other system it does nothing.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

internal sealed class SocketOptionHelper
{
	/// <summary>
	/// Wraps a prebuilt SocketAddress so Socket.Bind can accept a packet-family address. Serialize
	/// hands back that same object.
	/// </summary>
	private sealed class PacketEndPoint : EndPoint
	{
		private readonly SocketAddress address;

		public override AddressFamily AddressFamily => AddressFamily.Packet;

		public PacketEndPoint(SocketAddress address)
		{
			this.address = address;
		}

		public override SocketAddress Serialize()
		{
			return address;
		}

		public override EndPoint Create(SocketAddress socketAddress)
		{
			return new PacketEndPoint(socketAddress);
		}
	}

	public static void ApplyPlatformOption(Socket socket, int interfaceIndex, ProtocolType protocolType)
	{
		if (OperatingSystem.IsLinux())
		{
			ApplyLinuxOption(socket, interfaceIndex, protocolType);
			return;
		}
		if (OperatingSystem.IsWindows())
		{
			ApplyWindowsOption(socket, interfaceIndex, protocolType);
			return;
		}
		if (OperatingSystem.IsMacOS())
		{
			ApplyMacOSOption(socket, interfaceIndex, protocolType);
		}
	}

	[SupportedOSPlatform("Windows")]
	private static void ApplyWindowsOption(Socket socket, int interfaceIndex, ProtocolType protocolType)
	{
		// The index goes in as the four bytes from BitConverter, in host byte order.
		socket.SetRawSocketOption(0, 31, BitConverter.GetBytes(interfaceIndex));
	}

	[SupportedOSPlatform("macOS")]
	private static void ApplyMacOSOption(Socket socket, int interfaceIndex, ProtocolType protocolType)
	{
		socket.SetRawSocketOption(0, 25, BitConverter.GetBytes(interfaceIndex));
	}

	[SupportedOSPlatform("Linux")]
	private static void ApplyLinuxOption(Socket socket, int interfaceIndex, ProtocolType protocolType)
	{
		SocketAddress socketAddress = CreatePacketAddress(interfaceIndex, (ushort)protocolType);
		socket.Bind(new PacketEndPoint(socketAddress));
	}

	private static SocketAddress CreatePacketAddress(int interfaceIndex, ushort protocol)
	{
		// A 20-byte packet-family address: bytes 2–3 hold the protocol high byte first, and bytes
		// 4–7 hold the interface index.
		SocketAddress socketAddress = new SocketAddress(AddressFamily.Packet, 20);
		// Example: protocol 0x0800 stores 0x08 in byte 2 and 0x00 in byte 3.
		socketAddress[2] = (byte)((protocol >> 8) & 0xFF);
		socketAddress[3] = (byte)(protocol & 0xFF);
		BitConverter.TryWriteBytes(socketAddress.Buffer.Span.Slice(4, 4), interfaceIndex);
		return socketAddress;
	}
}
