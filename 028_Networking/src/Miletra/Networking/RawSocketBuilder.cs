/*
 * Builds raw sockets on top of SocketBuilder and adds three kinds of configuration: arbitrary
 * level/name/byte-array socket options, binding to a network interface by index, and a classic BPF
 * program. The With methods only record these settings. They are applied later through the base
 * class's configuration hooks, and each hook runs the base step before its own. The hiding With
 * overrides keep fluent chains returning RawSocketBuilder.
 */
using System.Buffers.Binary;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Versioning;
using Miletra.Networking.Raw;
using Miletra.Networking.Raw.Bpf;

namespace Miletra.Networking
{
	public class RawSocketBuilder : SocketBuilder
	{
		private readonly List<RawSocketOption> _rawSocketOptions = [];
		private List<BpfInstruction>? _bpfInstructions;
		/// <summary>
		/// -1 means no interface was chosen. WithNetworkInterface rejects negatives, so no real
		/// setting can collide with it.
		/// </summary>
		private int _networkInterfaceIndex = -1;

		public RawSocketBuilder(AddressFamily addressFamily, ProtocolType protocolType) : base(addressFamily, SocketType.Raw, protocolType)
		{ }
		[SupportedOSPlatform("Linux")]
		public RawSocketBuilder(AddressFamily addressFamily, EthernetProtocolType protocolType) : base(addressFamily, SocketType.Raw, (ProtocolType)protocolType)
		{ }
		[SupportedOSPlatform("Linux")]
		public RawSocketBuilder(EthernetProtocolType protocolType) : base(SocketType.Raw, (ProtocolType)protocolType)
		{ }

		private readonly record struct RawSocketOption(int Level, int Name, byte[] Value);

		private protected override void ConfigurePreBindOptions(Socket socket)
		{
			base.ConfigurePreBindOptions(socket);

			// Options are set in the order they were added, and each duplicate is applied again.
			foreach ((int level, int name, byte[] value) in _rawSocketOptions)
				socket.SetRawSocketOption(level, name, value);
		}
		private protected override void ConfigureBinding(Socket socket)
		{
			base.ConfigureBinding(socket);

			// Skipped while the index is still the -1 sentinel.
			if (_networkInterfaceIndex >= 0)
				NetworkInterfaceBinder.BindToNetworkInterface(socket, _networkInterfaceIndex, _protocolType);
		}
		private protected override void ConfigurePostBindOptions(Socket socket)
		{
			base.ConfigurePostBindOptions(socket);
			
			// The filter is attached only if one was supplied. The stored list is the caller's own
			// instance, so any edits made to it before this runs are included.
			if (_bpfInstructions != null)
				BerkeleyPacketFilter.ApplyBpfFilterToSocket(socket, _bpfInstructions);
		}

		public RawSocketBuilder WithRawOption(int level, int name, byte[] value)
		{
			// A null array is rejected here rather than when the socket is configured, and the
			// array is kept by reference.
			ArgumentNullException.ThrowIfNull(value);
			_rawSocketOptions.Add(new RawSocketOption(level, name, value));
			return this;
		}

		[SupportedOSPlatform("Linux")]
		public RawSocketBuilder WithBerkeleyPacketFilter(List<BpfInstruction> instructions)
		{
			_bpfInstructions = instructions;
			return this;
		}
		[SupportedOSPlatform("Linux")]
		public RawSocketBuilder WithNetworkNamespace(string networkNamespace)
		{
			base.WithNetworkNamespace(networkNamespace);
			return this;
		}
		public RawSocketBuilder WithNetworkInterface(int networkInterfaceIndex)
		{
			// Zero is allowed; only negative indexes throw.
			ArgumentOutOfRangeException.ThrowIfNegative(networkInterfaceIndex);
			_networkInterfaceIndex = networkInterfaceIndex;
			return this;
		}

		#region Overrides

		/// <summary>
		/// Each method in this region hides the base version with new, calls it, and returns this.
		/// Calling through a SocketBuilder reference reaches the base method instead and returns
		/// the base type.
		/// </summary>
		public new RawSocketBuilder WithLocalIP(IPAddress localIp)
		{
			base.WithLocalIP(localIp);
			return this;
		}

		public new RawSocketBuilder WithLocalPort(ushort port)
		{
			base.WithLocalPort(port);
			return this;
		}

		[SupportedOSPlatform("Windows")]
		public new RawSocketBuilder WithIPProtectionLevel(IPProtectionLevel level)
		{
			base.WithIPProtectionLevel(level);
			return this;
		}

		public new RawSocketBuilder WithOption(SocketOptionLevel level, SocketOptionName name, bool value)
		{
			base.WithOption(level, name, value);
			return this;
		}

		public new RawSocketBuilder WithOption(SocketOptionLevel level, SocketOptionName name, int value)
		{
			base.WithOption(level, name, value);
			return this;
		}

		public new RawSocketBuilder WithOption(SocketOptionLevel level, SocketOptionName name, byte[] value)
		{
			base.WithOption(level, name, value);
			return this;
		}

		public new RawSocketBuilder WithOption(SocketOptionLevel level, SocketOptionName name, object value)
		{
			base.WithOption(level, name, value);
			return this;
		}

		public new RawSocketBuilder WithReuseAddress(bool enable = true)
		{
			base.WithReuseAddress(enable);
			return this;
		}

		public new RawSocketBuilder WithKeepAlive(bool enable = true)
		{
			base.WithKeepAlive(enable);
			return this;
		}

		public new RawSocketBuilder WithNoDelay(bool enable = true)
		{
			base.WithNoDelay(enable);
			return this;
		}

		public new RawSocketBuilder WithSendBufferSize(int size)
		{
			base.WithSendBufferSize(size);
			return this;
		}

		public new RawSocketBuilder WithReceiveBufferSize(int size)
		{
			base.WithReceiveBufferSize(size);
			return this;
		}

		public new RawSocketBuilder WithLinger(bool enable, int seconds)
		{
			base.WithLinger(enable, seconds);
			return this;
		}

		public new RawSocketBuilder WithExclusiveAddressUse(bool enable = true)
		{
			base.WithExclusiveAddressUse(enable);
			return this;
		}

		public new RawSocketBuilder WithBroadcast(bool enable = true)
		{
			base.WithBroadcast(enable);
			return this;
		}

		public new RawSocketBuilder WithTtl(short timeToLive)
		{
			base.WithTtl(timeToLive);
			return this;
		}

		public new RawSocketBuilder WithDontFragment(bool enable = true)
		{
			base.WithDontFragment(enable);
			return this;
		}
		#endregion
	}
}
