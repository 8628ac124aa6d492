namespace Miletra.Networking;

using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Miletra.Networking.Abstractions;
using Miletra.Networking.Resilience;

/// <summary>
///     Provides a builder for creating an <see cref="ITcpClient" />.
/// </summary>
public sealed class TcpClientBuilder : ITcpClientBuilder, IClientBuilder
{
    private readonly ResiliencePipelineCollection _resiliencePipelines = new();

    private IPAddress? _localIp;
    private ushort _localPort;
    private readonly AddressFamily _family = AddressFamily.Unknown;
    private string? _networkNamespace;

    private int? _receiveBufferSize;
    private int? _sendBufferSize;
    private bool? _noDelay;
    private LingerOption? _lingerState;
    private SocketBuilder? _socketBuilder;

    /// <summary>
    ///     Initializes a new instance of the <see cref="TcpClientBuilder" /> class.
    /// </summary>
    public TcpClientBuilder() { }

    /// <summary>
    ///     Initializes a new instance of the <see cref="TcpClientBuilder" /> class with a specified
    ///     <see cref="AddressFamily" />.
    /// </summary>
    /// <param name="family">The requested address family.</param>
    /// <exception cref="ArgumentException">The <paramref name="family" /> is not one of the supported values.</exception>
    public TcpClientBuilder(AddressFamily family)
    {
        if (family != AddressFamily.Unknown &&
            family != AddressFamily.InterNetwork &&
            family != AddressFamily.InterNetworkV6)
        {
            throw new ArgumentException(
                "Only 'Unknown', 'InterNetwork', or 'InterNetworkV6' are supported for TCP clients", nameof(family));
        }

        _family = family;
    }

    /// <summary>
    ///     Gets the <see cref="ResiliencePipelineCollection" /> for configuring resilience strategies.
    /// </summary>
    public ResiliencePipelineCollection Resilience => _resiliencePipelines;

    /// <summary>
    ///     Builds a new <see cref="ITcpClient" /> based on the current builder configuration.
    /// </summary>
    /// <returns>An <see cref="ITcpClient" /> instance.</returns>
    public ITcpClient Build()
    {
        TcpClient socketToUse;

        if (_networkNamespace != null)
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                // The socket is created inside the namespace so it belongs to that namespace's
                // network stack; later operations on it stay there.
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

        ITcpClient tcpClient;

        // The adapter receives both the configured client and the reapply delegate, so options set
        // here must match what ConfigureSocket applies.
        tcpClient = new TcpClientAdapter(socketToUse, ConfigureSocket());

        // Wrapping happens only when a pipeline is active, so builders without resilience return
        // the plain adapter with no extra layer.
        if (Resilience.HasActivePipelines())
        {
            tcpClient = new ResilientTcpClient(tcpClient, Resilience);
        }

        return tcpClient;
    }

    private TcpClient CreateSocket()
    {
        // Unknown uses the parameterless TcpClient constructor, which lets the platform pick the
        // family (typically a dual-mode IPv6 socket where supported) rather than forcing one.
        TcpClient socketToUse = _family == AddressFamily.Unknown ? new TcpClient() : new TcpClient(_family);

        try
        {
            if (_receiveBufferSize.HasValue)
            {
                socketToUse.ReceiveBufferSize = _receiveBufferSize.Value;
            }

            if (_sendBufferSize.HasValue)
            {
                socketToUse.SendBufferSize = _sendBufferSize.Value;
            }

            if (_noDelay.HasValue)
            {
                socketToUse.NoDelay = _noDelay.Value;
            }

            if (_lingerState != null)
            {
                socketToUse.LingerState = _lingerState;
            }

            if (_socketBuilder != null)
            {
                // The local address and port are pushed into the SocketBuilder so that it alone
                // binds the socket; binding here as well would bind twice and throw.
                if (_localIp != null)
                {
                    _socketBuilder.WithLocalIP(_localIp);
                }

                // Port 0 means no explicit port, so the SocketBuilder keeps whatever port it
                // already has.
                if (_localPort != 0)
                {
                    _socketBuilder.WithLocalPort(_localPort);
                }

                _socketBuilder.ConfigureSocket(socketToUse.Client);
            }
            else if (_localIp != null)
            {
                // With a local IP but no port, _localPort is 0 and the system picks an ephemeral
                // port.
                socketToUse.Client.Bind(new IPEndPoint(_localIp, _localPort));
            }
            else if (_localPort != 0)
            {
                // Only a port was given, so bind to the wildcard address of the configured family;
                // Unknown and InterNetwork both fall back to IPv4 Any.
                IPAddress any = _family == AddressFamily.InterNetworkV6 ? IPAddress.IPv6Any : IPAddress.Any;

                socketToUse.Client.Bind(new IPEndPoint(any, _localPort));
            }

            return socketToUse;
        }
        catch
        {
            socketToUse.Dispose();

            throw;
        }
    }

    /// <summary>
    ///     Configures a <see cref="SocketBuilder" /> for the underlying socket.
    /// </summary>
    /// <param name="configureSocket">An action to configure the socket builder.</param>
    /// <returns>The <see cref="TcpClientBuilder" /> instance.</returns>
    public TcpClientBuilder WithSocket(Action<SocketBuilder> configureSocket)
    {
        _socketBuilder ??= new SocketBuilder();

        configureSocket(_socketBuilder);

        return this;
    }

    /// <summary>
    ///     Sets the local IP address to bind to.
    /// </summary>
    /// <param name="localIp">The local IP address.</param>
    /// <returns>The <see cref="TcpClientBuilder" /> instance.</returns>
    public TcpClientBuilder WithLocalIP(IPAddress localIp)
    {
        _localIp = localIp;

        // The field is assigned before validation, so a rejected address still stays stored in the
        // builder after the exception.
        ValidateCompatibleAddressFamily(_localIp.AddressFamily, nameof(localIp));

        return this;
    }

    /// <summary>
    ///     Sets the local IP address and port to bind to.
    /// </summary>
    /// <param name="localIp">The local IP address.</param>
    /// <param name="port">The local port.</param>
    /// <returns>The <see cref="TcpClientBuilder" /> instance.</returns>
    public TcpClientBuilder WithLocalIP(IPAddress localIp, ushort port)
    {
        _localIp = localIp;

        // The port is stored only after validation passes, so a rejected call leaves the previous
        // port in place.
        ValidateCompatibleAddressFamily(_localIp.AddressFamily, nameof(localIp));

        _localPort = port;

        return this;
    }

    /// <summary>
    ///     Specifies the network namespace to use for the connection. This is only supported on Linux.
    /// </summary>
    /// <param name="networkNamespace">The name of the network namespace.</param>
    /// <returns>The <see cref="TcpClientBuilder" /> instance.</returns>
    [SupportedOSPlatform("Linux")]
    public TcpClientBuilder WithNetworkNamespace(string? networkNamespace)

    {
        _networkNamespace = networkNamespace;

        return this;
    }

    /// <summary>
    ///     Sets the size of the receive buffer in bytes for the TCP connection.
    ///     This value must be non-negative. This represents a hint to the network stack for buffer size optimization.
    /// </summary>
    /// <param name="size">The size of the receive buffer in bytes. Must be greater than or equal to 0.</param>
    /// <returns>The <see cref="TcpClientBuilder" /> instance.</returns>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="size" /> is a negative value.</exception>
    public TcpClientBuilder WithReceiveBufferSize(int size)
    {
        // Zero passes this check and is handed to the socket as is.
        ArgumentOutOfRangeException.ThrowIfNegative(size);

        _receiveBufferSize = size;

        return this;
    }

    /// <summary>
    ///     Sets the size of the send buffer in bytes for the TCP connection.
    ///     This value must be non-negative. This represents a hint to the network stack for buffer size optimization.
    /// </summary>
    /// <param name="size">The size of the send buffer in bytes. Must be greater than or equal to 0.</param>
    /// <returns>The <see cref="TcpClientBuilder" /> instance.</returns>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="size" /> is a negative value.</exception>
    public TcpClientBuilder WithSendBufferSize(int size)
    {
        ArgumentOutOfRangeException.ThrowIfNegative(size);

        _sendBufferSize = size;

        return this;
    }

    /// <summary>
    ///     Enables or disables Nagle's algorithm for the TCP connection.
    /// </summary>
    /// <param name="noDelay">
    ///     <see langword="true" /> to disable Nagle's algorithm; otherwise, <see langword="false" />.
    ///     The default value is <see langword="true" />.
    /// </param>
    /// <returns>The <see cref="TcpClientBuilder" /> instance.</returns>
    /// <remarks>
    ///     Disabling Nagle's algorithm (<c>noDelay = true</c>) can improve latency for small packets but may increase
    ///     network congestion.
    /// </remarks>
    public TcpClientBuilder WithNoDelay(bool noDelay = true)
    {
        _noDelay = noDelay;

        return this;
    }

    /// <summary>
    ///     Configures the linger state for the TCP connection.
    /// </summary>
    /// <param name="enable">Indicates whether the linger option is enabled.</param>
    /// <param name="seconds">
    ///     The amount of time, in seconds, to linger on close if data remains to be sent or
    ///     acknowledged. This value must be non-negative.
    /// </param>
    /// <returns>The <see cref="TcpClientBuilder" /> instance.</returns>
    /// <remarks>
    ///     This method configures how the connection behaves when it is closed. If <paramref name="enable" /> is
    ///     <see langword="true" />, the system will attempt to send any unsent data or wait for acknowledgment for the
    ///     specified <paramref name="seconds" />.
    ///     If <paramref name="seconds" /> is <c>0</c>, the connection is terminated immediately.
    /// </remarks>
    public TcpClientBuilder WithLinger(bool enable, int seconds)
    {
        // LingerOption is created eagerly, so the seconds value is only checked when it is applied
        // to a socket.
        _lingerState = new LingerOption(enable, seconds);

        return this;
    }

    /// <summary>
    /// Captures a snapshot of the current settings so the adapter can apply the same configuration
    /// again to a fresh TcpClient, for example when it recreates the connection.
    /// </summary>
    private Action<TcpClient> ConfigureSocket()
    {
        var settings = new TcpClientSettings
        {
            ReceiveBufferSize = _receiveBufferSize,
            SendBufferSize = _sendBufferSize,
            NoDelay = _noDelay,
            LingerOption = _lingerState,
            LocalIpAddress = _localIp,
            LocalPort = _localPort,
            AddressFamily = _family,
            SocketBuilder = _socketBuilder
        };

        // The settings object is copied out of the builder fields, so later builder calls do not
        // change the delegate, but the SocketBuilder instance is shared by reference.
        return settings.Apply;
    }

    private void ValidateCompatibleAddressFamily(AddressFamily family, string paramName)
    {
        // Only a fixed family is enforced; with Unknown any address family is accepted and the
        // builder family stays Unknown.
        if (_family is AddressFamily.InterNetwork or AddressFamily.InterNetworkV6 && _family != family)
        {
            throw new ArgumentException(
                $"The address family {family} is incompatible with the builder's configured family {_family}.",
                paramName);
        }
    }

    /// <summary>
    /// Mirrors the binding rules of CreateSocket so that every reapply uses the same bind logic as
    /// the first build.
    /// </summary>
    private sealed class TcpClientSettings
    {
        public int? ReceiveBufferSize;
        public int? SendBufferSize;
        public bool? NoDelay;
        public LingerOption? LingerOption;
        public SocketBuilder? SocketBuilder;
        public IPAddress? LocalIpAddress;
        public ushort LocalPort;
        public AddressFamily AddressFamily;

        internal void Apply(TcpClient socket)
        {
            if (ReceiveBufferSize.HasValue)
            {
                socket.ReceiveBufferSize = ReceiveBufferSize.Value;
            }

            if (SendBufferSize.HasValue)
            {
                socket.SendBufferSize = SendBufferSize.Value;
            }

            if (NoDelay.HasValue)
            {
                socket.NoDelay = NoDelay.Value;
            }

            if (LingerOption != null)
            {
                socket.LingerState = LingerOption;
            }

            if (SocketBuilder != null)
            {
                // Each Apply writes the local address and port into the shared SocketBuilder
                // again, which keeps it in line with the captured settings.
                if (LocalIpAddress != null)
                {
                    SocketBuilder.WithLocalIP(LocalIpAddress);
                }

                if (LocalPort != 0)
                {
                    SocketBuilder.WithLocalPort(LocalPort);
                }

                SocketBuilder.ConfigureSocket(socket.Client);
            }
            else if (LocalIpAddress != null)
            {
                // Binds here only when no SocketBuilder exists, because otherwise the
                // SocketBuilder does the binding.
                socket.Client.Bind(new IPEndPoint(LocalIpAddress, LocalPort));
            }
            else if (LocalPort != 0)
            {
                IPAddress any = AddressFamily == AddressFamily.InterNetworkV6 ? IPAddress.IPv6Any : IPAddress.Any;

                socket.Client.Bind(new IPEndPoint(any, LocalPort));
            }
        }
    }
}
