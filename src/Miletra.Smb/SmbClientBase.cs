using System.Net;
using System.Net.Sockets;
using Miletra.Networking;
using Miletra.Networking.Abstractions;
using Miletra.Networking.Resilience;
using Miletra.Smb.Authentication.NTLM;
using Miletra.Smb.Enums;
using SMBLibrary.Authentication.GSSAPI;
using SMBLibrary.Authentication.NTLM;
using SMBLibrary.NetBios;

namespace Miletra.Smb;

/// <summary>
/// What SMB1 and SMB2 share: the TCP transport (direct on 445, or a NetBIOS session on 139), the session-service
/// framing of every message, and the names and version an NTLM CHALLENGE message tells of the server.
/// </summary>
public abstract class SmbClientBase : IAsyncDisposable
{
    private ITcpClient? _client;
    private NetworkStream? _stream;
    private byte[]? _ntlmNegotiate;

    public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(5);
    public ushort SmbOverNetBiosPort { get; set; } = 139;
    public ushort SmbDirectPort { get; set; } = 445;
    public SMBTransportType TransportType { get; set; } = SMBTransportType.DirectTCPTransport;
    /// <summary>Called name of the NetBIOS session (the host's file server name); *SMBSERVER when unknown.</summary>
    public string? NetBiosServiceName { get; set; }

    public string? NetBiosDomainName { get; protected set; }
    public string? NetBiosComputerName { get; protected set; }
    public string? DnsDomainName { get; protected set; }
    public string? DnsComputerName { get; protected set; }
    public string? NtlmTargetName { get; protected set; }
    public NtlmVersion? NtlmVersion { get; protected set; }

    public bool IsConnected => _stream != null;

    /// <summary>Opens the transport and negotiates the dialect; false when the server answers with no usable dialect.</summary>
    public async Task<bool> Connect(IPAddress ipAddress, IPAddress? localIpAddress = null, string? networkNamespace = null,
        CancellationToken cancellationToken = default)
    {
        await DisconnectAsync();
        using var timeout = Linked(cancellationToken);

        var builder = new TcpClientBuilder(ipAddress.AddressFamily);
        if (localIpAddress != null)
            builder.WithLocalIP(localIpAddress);
        if (!string.IsNullOrEmpty(networkNamespace))
            builder.WithNetworkNamespace(networkNamespace);
        builder.Resilience.AddTimeout(ResilienceTarget.Connect, Timeout);
        _client = builder.Build();
        ushort port = TransportType == SMBTransportType.DirectTCPTransport ? SmbDirectPort : SmbOverNetBiosPort;
        await _client.ConnectAsync(ipAddress, port, timeout.Token);
        _stream = _client.GetStream();

        if (TransportType == SMBTransportType.NetBiosOverTCP)
        {
            var sessionRequest = new SessionRequestPacket
            {
                CalledName = NetBiosUtils.GetMSNetBiosName(NetBiosServiceName ?? "*SMBSERVER", NetBiosSuffix.FileServerService),
                CallingName = NetBiosUtils.GetMSNetBiosName(Environment.MachineName, NetBiosSuffix.WorkstationService),
            };
            await _stream.WriteAsync(sessionRequest.GetBytes(), timeout.Token);
            (byte type, _) = await ReadSessionPacketAsync(timeout.Token);
            if (type != (byte)SessionPacketTypeName.PositiveSessionResponse)
                return false;
        }

        return await NegotiateAsync(timeout.Token);
    }

    /// <summary>Logs in with an empty user name and password (a null session).</summary>
    public async Task<bool> LoginAnonymously(AuthenticationMethod authenticationMethod, CancellationToken cancellationToken = default)
    {
        if (_stream == null)
            throw new InvalidOperationException("Not connected.");
        using var timeout = Linked(cancellationToken);
        return await LoginAnonymouslyAsync(authenticationMethod, timeout.Token);
    }

    public async Task DisconnectAsync()
    {
        if (_stream != null)
            await _stream.DisposeAsync();
        _client?.Dispose();
        _stream = null;
        _client = null;
    }

    public async ValueTask DisposeAsync()
    {
        await DisconnectAsync();
        GC.SuppressFinalize(this);
    }

    protected abstract Task<bool> NegotiateAsync(CancellationToken cancellationToken);

    protected abstract Task<bool> LoginAnonymouslyAsync(AuthenticationMethod authenticationMethod, CancellationToken cancellationToken);

    protected Task SendAsync(byte[] smbMessage, CancellationToken cancellationToken)
    {
        var packet = new SessionMessagePacket { Trailer = smbMessage };
        return _stream!.WriteAsync(packet.GetBytes(), cancellationToken).AsTask();
    }

    /// <summary>The next SMB message (session keep-alives are skipped).</summary>
    protected async Task<byte[]> ReceiveAsync(CancellationToken cancellationToken)
    {
        while (true)
        {
            (byte type, byte[] trailer) = await ReadSessionPacketAsync(cancellationToken);
            if (type == (byte)SessionPacketTypeName.SessionMessage)
                return trailer;
        }
    }

    private async Task<(byte Type, byte[] Trailer)> ReadSessionPacketAsync(CancellationToken cancellationToken)
    {
        byte[] header = new byte[4];
        await _stream!.ReadExactlyAsync(header, cancellationToken);
        int length = (header[1] & 0x01) << 16 | header[2] << 8 | header[3];
        byte[] trailer = new byte[length];
        await _stream.ReadExactlyAsync(trailer, cancellationToken);
        return (header[0], trailer);
    }

    /// <summary>A SPNEGO NegTokenInit carrying an anonymous NTLM NEGOTIATE message.</summary>
    protected byte[] CreateNegotiateToken()
    {
        _ntlmNegotiate = SMBLibrary.Client.NTLMAuthenticationHelper.GetNegotiateMessage(true, SMBLibrary.Client.AuthenticationMethod.NTLMv2, false);
        var token = new SimpleProtectedNegotiationTokenInit
        {
            MechanismTypeList = [GSSProvider.NTLMSSPIdentifier],
            MechanismToken = _ntlmNegotiate,
        };
        return token.GetBytes(true);
    }

    /// <summary>
    /// Reads the NTLM CHALLENGE out of the server's SPNEGO answer (names, version) and returns the SPNEGO token with the
    /// anonymous AUTHENTICATE message that answers it; null when the answer holds no challenge.
    /// </summary>
    protected byte[]? ReadChallengeAndCreateAuthenticateToken(byte[]? securityBlob)
    {
        if (securityBlob is not { Length: > 0 } || _ntlmNegotiate == null)
            return null;
        byte[]? challengeBytes = SimpleProtectedNegotiationToken.ReadToken(securityBlob, 0, false) is SimpleProtectedNegotiationTokenResponse response
            ? response.ResponseToken
            : securityBlob;
        if (challengeBytes == null)
            return null;

        var challenge = new ChallengeMessage(challengeBytes);
        NtlmTargetName = challenge.TargetName;
        if (challenge.TargetInfo != null)
        {
            foreach (var pair in challenge.TargetInfo)
            {
                string text = System.Text.Encoding.Unicode.GetString(pair.Value);
                switch (pair.Key)
                {
                    case AVPairKey.NbDomainName: NetBiosDomainName = text; break;
                    case AVPairKey.NbComputerName: NetBiosComputerName = text; break;
                    case AVPairKey.DnsDomainName: DnsDomainName = text; break;
                    case AVPairKey.DnsComputerName: DnsComputerName = text; break;
                }
            }
        }
        if (challenge.Version != null)
            NtlmVersion = new NtlmVersion(challenge.Version.ProductMajorVersion, challenge.Version.ProductMinorVersion,
                challenge.Version.ProductBuild, challenge.Version.NTLMRevisionCurrent);

        byte[] authenticate = SMBLibrary.Client.NTLMAuthenticationHelper.GetAuthenticateMessage(_ntlmNegotiate, challengeBytes,
            string.Empty, string.Empty, string.Empty, null, SMBLibrary.Client.AuthenticationMethod.NTLMv2, out _);
        return new SimpleProtectedNegotiationTokenResponse { ResponseToken = authenticate }.GetBytes();
    }

    private CancellationTokenSource Linked(CancellationToken cancellationToken)
    {
        var source = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        source.CancelAfter(Timeout);
        return source;
    }
}
