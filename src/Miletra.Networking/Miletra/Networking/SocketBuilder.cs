using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Miletra.Networking.Abstractions;

namespace Miletra.Networking;

/// <summary>
/// Builds a socket, or configures one a client builder made. Options are applied in three stages:
/// pre-bind options, binding, then post-bind options (derived builders add to each stage).
/// </summary>
public class SocketBuilder
{
    private readonly AddressFamily _addressFamily = AddressFamily.Unknown;
    private readonly SocketType _socketType = SocketType.Unknown;
    private readonly ProtocolType _protocolType = ProtocolType.Unknown;
    private readonly List<Action<Socket>> _options = [];
    private IPAddress? _localIp;
    private ushort _localPort;
    private string? _networkNamespace;

    /// <summary>Configures a socket made elsewhere (see <see cref="ConfigureSocket"/>); <see cref="Build"/> needs one of the other constructors.</summary>
    public SocketBuilder() { }

    public SocketBuilder(AddressFamily addressFamily, SocketType socketType, ProtocolType protocolType)
    {
        _addressFamily = addressFamily;
        _socketType = socketType;
        _protocolType = protocolType;
    }

    /// <summary>A socket carrying the given EtherType (e.g. AF_PACKET raw sockets).</summary>
    [SupportedOSPlatform("Linux")]
    public SocketBuilder(AddressFamily addressFamily, SocketType socketType, EthernetProtocolType protocolType)
        : this(addressFamily, socketType, (ProtocolType)protocolType) { }

    /// <summary>A packet (AF_PACKET) socket carrying the given EtherType.</summary>
    [SupportedOSPlatform("Linux")]
    public SocketBuilder(SocketType socketType, EthernetProtocolType protocolType)
        : this(AddressFamily.Packet, socketType, (ProtocolType)protocolType) { }

    public AddressFamily AddressFamily => _addressFamily;
    public SocketType SocketType => _socketType;
    public ProtocolType ProtocolType => _protocolType;

    /// <summary>Creates the socket (inside the network namespace when one is set) and configures it.</summary>
    public ISocket Build()
    {
        if (_socketType == SocketType.Unknown)
            throw new InvalidOperationException("The socket type and protocol must be given to build a socket.");

        Socket socket;
        if (_networkNamespace != null)
        {
            if (!RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
                throw new PlatformNotSupportedException("Network namespaces are only supported on Linux");
            socket = NetworkNamespaceService.ExecuteInNamespace(CreateSocket, _networkNamespace);
        }
        else
        {
            socket = CreateSocket();
        }

        try
        {
            ConfigureSocket(socket);
            return new SocketAdapter(socket);
        }
        catch
        {
            socket.Dispose();
            throw;
        }
    }

    private Socket CreateSocket() => new(_addressFamily, _socketType, _protocolType);

    /// <summary>Applies the options and binding of this builder to <paramref name="socket"/>.</summary>
    public void ConfigureSocket(Socket socket)
    {
        ConfigurePreBindOptions(socket);
        ConfigureBinding(socket);
        ConfigurePostBindOptions(socket);
    }

    protected virtual void ConfigurePreBindOptions(Socket socket)
    {
        foreach (Action<Socket> option in _options)
            option(socket);
    }

    /// <summary>Binds to the local address/port when one is set and the socket is an IP socket.</summary>
    protected virtual void ConfigureBinding(Socket socket)
    {
        if (_localIp == null && _localPort == 0)
            return;
        if (socket.AddressFamily is not (AddressFamily.InterNetwork or AddressFamily.InterNetworkV6))
            return;

        IPAddress any = socket.AddressFamily == AddressFamily.InterNetworkV6 ? IPAddress.IPv6Any : IPAddress.Any;
        socket.Bind(new IPEndPoint(_localIp ?? any, _localPort));
    }

    protected virtual void ConfigurePostBindOptions(Socket socket) { }

    public SocketBuilder WithLocalIP(IPAddress localIp)
    {
        ArgumentNullException.ThrowIfNull(localIp);
        _localIp = localIp;
        return this;
    }

    public SocketBuilder WithLocalPort(ushort port)
    {
        _localPort = port;
        return this;
    }

    [SupportedOSPlatform("Linux")]
    public SocketBuilder WithNetworkNamespace(string networkNamespace)
    {
        _networkNamespace = networkNamespace;
        return this;
    }

    [SupportedOSPlatform("Windows")]
    public SocketBuilder WithIPProtectionLevel(IPProtectionLevel level) => Add(s => s.SetIPProtectionLevel(level));

    public SocketBuilder WithOption(SocketOptionLevel level, SocketOptionName name, bool value) => Add(s => s.SetSocketOption(level, name, value));

    public SocketBuilder WithOption(SocketOptionLevel level, SocketOptionName name, int value) => Add(s => s.SetSocketOption(level, name, value));

    public SocketBuilder WithOption(SocketOptionLevel level, SocketOptionName name, byte[] value) => Add(s => s.SetSocketOption(level, name, value));

    public SocketBuilder WithOption(SocketOptionLevel level, SocketOptionName name, object value) => Add(s => s.SetSocketOption(level, name, value));

    public SocketBuilder WithReuseAddress(bool enable = true) => Add(s => s.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, enable));

    public SocketBuilder WithKeepAlive(bool enable = true) => Add(s => s.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, enable));

    public SocketBuilder WithNoDelay(bool enable = true) => Add(s => s.NoDelay = enable);

    public SocketBuilder WithSendBufferSize(int size)
    {
        ArgumentOutOfRangeException.ThrowIfNegative(size);
        return Add(s => s.SendBufferSize = size);
    }

    public SocketBuilder WithReceiveBufferSize(int size)
    {
        ArgumentOutOfRangeException.ThrowIfNegative(size);
        return Add(s => s.ReceiveBufferSize = size);
    }

    public SocketBuilder WithLinger(bool enable, int seconds) => Add(s => s.LingerState = new LingerOption(enable, seconds));

    public SocketBuilder WithExclusiveAddressUse(bool enable = true) => Add(s => s.ExclusiveAddressUse = enable);

    public SocketBuilder WithBroadcast(bool enable = true) => Add(s => s.EnableBroadcast = enable);

    public SocketBuilder WithTtl(short timeToLive) => Add(s => s.Ttl = timeToLive);

    public SocketBuilder WithDontFragment(bool enable = true) => Add(s => s.DontFragment = enable);

    private SocketBuilder Add(Action<Socket> option)
    {
        _options.Add(option);
        return this;
    }
}
