namespace Miletra.Networking;

using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Miletra.Networking.Abstractions;

/// <summary>
///     Provides a builder for creating an <see cref="ITcpListener" />.
/// </summary>
public class TcpListenerBuilder
{
    /// <summary>
    /// Exactly one of _endPoint or _port is set, depending on which constructor ran.
    /// </summary>
    private readonly IPEndPoint? _endPoint;
    private readonly ushort? _port;
    private bool? _allowNatTraversal;
    private string? _networkNamespace;
    private SocketBuilder? _socketBuilder;

    /// <summary>
    ///     Initializes a new instance of the <see cref="TcpListenerBuilder" /> class with a specific local endpoint.
    /// </summary>
    /// <param name="localEP">The local endpoint to listen on.</param>
    public TcpListenerBuilder(IPEndPoint localEP)
    {
        _endPoint = localEP;
    }

    /// <summary>
    ///     Initializes a new instance of the <see cref="TcpListenerBuilder" /> class with a local address and port.
    /// </summary>
    /// <param name="localAddr">The local IP address to listen on.</param>
    /// <param name="port">The port to listen on.</param>
    public TcpListenerBuilder(IPAddress localAddr, ushort port)
    {
        _endPoint = new IPEndPoint(localAddr, port);
    }

    /// <summary>
    ///     Initializes a new instance of the <see cref="TcpListenerBuilder" /> class with a local port.
    /// </summary>
    /// <param name="port">The port to listen on.</param>
    public TcpListenerBuilder(ushort port)
    {
        _port = port;
    }

    /// <summary>
    ///     Builds a new <see cref="ITcpListener" /> based on the current builder configuration.
    /// </summary>
    /// <returns>An <see cref="ITcpListener" /> instance.</returns>
    public ITcpListener Build()
    {
        // Every path either assigns the listener or throws, so the value is never null after the
        // branch.
        TcpListener? socketToUse = null;

        if (_networkNamespace != null)
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                socketToUse = NetworkNamespaceService.ExecuteInNamespace(CreateSocket, _networkNamespace);
            }
            else
            {
                throw new PlatformNotSupportedException("Network namespaces are only supported on Linux");
            }
        }
        else
        {
            socketToUse = CreateSocket();
        }

        // SocketBuilder options are applied outside the namespace call, after the listener object
        // already exists but before the adapter starts it.
        _socketBuilder?.ConfigureSocket(socketToUse.Server);

        return new TcpListenerWrapper(socketToUse);
    }

    private TcpListener CreateSocket()
    {
        TcpListener listener;

        if (_port.HasValue)
        {
            // TcpListener.Create sets up a dual-mode IPv6 listener on the given port where the
            // platform supports it, unlike binding to a single endpoint.
            listener = TcpListener.Create(_port.Value);
        }
        else
        {
            // The null-forgiving operator holds because _port is null only when a constructor that
            // sets _endPoint ran.
            listener = new TcpListener(_endPoint!);
        }

        if (_allowNatTraversal.HasValue)
        {
            // Checked at build time as well as by the attribute, because the attribute alone does
            // not stop a call on another OS.
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                listener.AllowNatTraversal(_allowNatTraversal.Value);
            }
            else
            {
                throw new PlatformNotSupportedException("NAT traversal is only supported on Windows");
            }
        }

        return listener;
    }

    /// <summary>
    ///     Configures a <see cref="SocketBuilder" /> for the underlying socket.
    /// </summary>
    /// <param name="configureSocket">An action to configure the socket builder.</param>
    /// <returns>The <see cref="TcpListenerBuilder" /> instance.</returns>
    public TcpListenerBuilder WithSocket(Action<SocketBuilder> configureSocket)
    {
        _socketBuilder ??= new SocketBuilder();

        configureSocket(_socketBuilder);

        return this;
    }

    /// <summary>
    ///     Specifies the network namespace to use for the listener. This is only supported on Linux.
    /// </summary>
    /// <param name="networkNamespace">The name of the network namespace.</param>
    /// <returns>The <see cref="TcpListenerBuilder" /> instance.</returns>
    [SupportedOSPlatform("Linux")]
    public TcpListenerBuilder WithNetworkNamespace(string? networkNamespace)
    {
        _networkNamespace = networkNamespace;

        return this;
    }

    /// <summary>
    ///     Enables or disables Network Address Translation (NAT) traversal for the listener. This is only supported on
    ///     Windows.
    /// </summary>
    /// <param name="allowed">
    ///     <see langword="true" /> to allow NAT traversal; otherwise, <see langword="false" />. The default
    ///     is <see langword="true" />.
    /// </param>
    /// <returns>The <see cref="TcpListenerBuilder" /> instance.</returns>
    [SupportedOSPlatform("windows")]
    public TcpListenerBuilder AllowNatTraversal(bool allowed = true)
    {
        _allowNatTraversal = allowed;

        return this;
    }
}
