/*
 * Extends SocketBuilder for raw sockets. It collects byte-level socket options, an optional packet
 * filter program and an optional interface index. It applies them by overriding three
 * configuration hooks, each of which runs the base step first: raw options in the pre-bind hook,
 * interface binding in the binding hook and the filter in the post-bind hook. The With methods
 * hide their base versions with new so that chained calls keep returning RawSocketBuilder and can
 * reach the raw-specific methods; each forwards to base and returns this.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using Miletra.Networking.RawSocket.BPF;

namespace Miletra.Networking.RawSocket;

public class RawSocketBuilder : SocketBuilder
{
	/// <summary>
	/// Kept in insertion order and each entry is applied, so a repeated level and name pair is set
	/// once per entry, in order.
	/// </summary>
	private readonly List<RawOption> rawOptions = new List<RawOption>();

	/// <summary>
	/// Null means no filter. The caller's list reference is stored as given, so whatever it holds
	/// when the socket is configured is what gets attached.
	/// </summary>
	private List<BpfInstruction> bpfInstructions;

	/// <summary>
	/// -1 means no interface was chosen. WithNetworkInterface accepts only 0 or more, so a chosen
	/// index always passes the test in ConfigureBinding.
	/// </summary>
	private int interfaceIndex = -1;

	public RawSocketBuilder(AddressFamily addressFamily, ProtocolType protocolType)
		: base(addressFamily, SocketType.Raw, protocolType)
	{
	}

	[SupportedOSPlatform("Linux")]
	public RawSocketBuilder(AddressFamily addressFamily, EthernetProtocolType protocolType)
		: base(addressFamily, SocketType.Raw, protocolType)
	{
		rawOptions = new List<RawOption>();
		interfaceIndex = -1;
	}

	[SupportedOSPlatform("Linux")]
	public RawSocketBuilder(EthernetProtocolType protocolType)
		: base(SocketType.Raw, protocolType)
	{
		rawOptions = new List<RawOption>();
		interfaceIndex = -1;
	}

	protected override void ConfigurePreBindOptions(Socket socket)
	{
		base.ConfigurePreBindOptions(socket);
		foreach (RawOption item in rawOptions)
		{
			// The stored byte arrays are passed as they are, so an array the caller changes after
			// WithRawOption carries the changed bytes.
			socket.SetRawSocketOption(item.Level, item.Name, item.Value.AsSpan());
		}
	}

	protected override void ConfigureBinding(Socket socket)
	{
		base.ConfigureBinding(socket);
		if (interfaceIndex >= 0)
		{
			// The base ProtocolType is passed through. On Linux it becomes the protocol field of
			// the packet address that the socket is bound to.
			SocketOptionHelper.ApplyPlatformOption(socket, interfaceIndex, base.ProtocolType);
		}
	}

	protected override void ConfigurePostBindOptions(Socket socket)
	{
		base.ConfigurePostBindOptions(socket);
		if (bpfInstructions != null)
		{
			// Only null is tested, so an empty list is still handed to the attacher.
			BpfFilterAttacher.Attach(socket, bpfInstructions);
		}
	}

	public RawSocketBuilder WithRawOption(int level, int name, byte[] value)
	{
		// A null value is rejected here, with the parameter name text taken from
		// StringDecoder.Lookup.
		ArgumentNullException.ThrowIfNull(value, StringDecoder.Lookup(-571400151));
		rawOptions.Add(new RawOption(level, name, value));
		return this;
	}

	[SupportedOSPlatform("Linux")]
	public RawSocketBuilder WithBerkeleyPacketFilter(List<BpfInstruction> instructions)
	{
		bpfInstructions = instructions;
		return this;
	}

	public RawSocketBuilder WithNetworkInterface(int networkInterfaceIndex)
	{
		// Zero is accepted; any negative index throws.
		ArgumentOutOfRangeException.ThrowIfNegative(networkInterfaceIndex, StringDecoder.Lookup(-571400163));
		interfaceIndex = networkInterfaceIndex;
		return this;
	}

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

	[SupportedOSPlatform("Linux")]
	public new RawSocketBuilder WithNetworkNamespace(string networkNamespace)
	{
		base.WithNetworkNamespace(networkNamespace);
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

	/// <summary>
	/// One option to set verbatim at configuration time.
	/// </summary>
	private readonly record struct RawOption(int Level, int Name, byte[] Value);
}
