using Miletra.Smb.Enums;
using SMBLibrary;
using SMBLibrary.SMB1;

namespace Miletra.Smb.SMB1;

/// <summary>
/// SMB1 (NT LM 0.12): negotiate, with or without extended security, then an anonymous session setup. Without extended
/// security the negotiate answer names the server and its domain; the session setup answer names its OS and LAN manager.
/// </summary>
public sealed class Smb1Client : SmbClientBase
{
    private const string NtLanManagerDialect = "NT LM 0.12";
    private ushort _userId;
    private ushort _multiplexId;

    /// <summary>Asks the server for extended security (NTLMSSP in SPNEGO) in the negotiate request.</summary>
    public bool ForceExtendedSecurity { get; set; }
    public bool UsesExtendedSecurity { get; private set; }
    public string? NativeOs { get; private set; }
    public string? NativeLM { get; private set; }
    /// <summary>The server's domain, from the negotiate answer without extended security.</summary>
    public string? DomainName { get; private set; }
    /// <summary>The server's name, from the negotiate answer without extended security.</summary>
    public string? HostName { get; private set; }

    protected override async Task<bool> NegotiateAsync(CancellationToken cancellationToken)
    {
        _userId = 0;
        var request = new NegotiateRequest();
        request.Dialects.Add(NtLanManagerDialect);
        SMB1Message reply = await ExchangeAsync(request, ForceExtendedSecurity, cancellationToken);
        switch (reply.Commands.FirstOrDefault())
        {
            case NegotiateResponseExtended:
                UsesExtendedSecurity = true;
                return true;
            case NegotiateResponse response:
                UsesExtendedSecurity = false;
                DomainName = response.DomainName;
                HostName = response.ServerName;
                return true;
            default:
                return false;
        }
    }

    protected override async Task<bool> LoginAnonymouslyAsync(AuthenticationMethod authenticationMethod, CancellationToken cancellationToken)
    {
        if (authenticationMethod == AuthenticationMethod.Ntlm && !UsesExtendedSecurity)
        {
            var request = new SessionSetupAndXRequest
            {
                MaxBufferSize = ushort.MaxValue,
                MaxMpxCount = 1,
                Capabilities = Capabilities.Unicode | Capabilities.NTStatusCode,
                OEMPassword = [],
                UnicodePassword = [],
                AccountName = string.Empty,
                PrimaryDomain = string.Empty,
                NativeOS = string.Empty,
                NativeLanMan = string.Empty,
            };
            SMB1Message reply = await ExchangeAsync(request, false, cancellationToken);
            if (reply.Header.Status != NTStatus.STATUS_SUCCESS || reply.Commands.FirstOrDefault() is not SessionSetupAndXResponse response)
                return false;
            _userId = reply.Header.UID;
            NativeOs = response.NativeOS;
            NativeLM = response.NativeLanMan;
            return true;
        }

        if (!UsesExtendedSecurity)
            return false;

        SMB1Message first = await ExchangeAsync(ExtendedSessionSetup(CreateNegotiateToken()), true, cancellationToken);
        if (first.Header.Status != NTStatus.STATUS_MORE_PROCESSING_REQUIRED || first.Commands.FirstOrDefault() is not SessionSetupAndXResponseExtended challenge)
            return false;
        _userId = first.Header.UID;
        NativeOs = challenge.NativeOS;
        NativeLM = challenge.NativeLanMan;

        byte[]? authenticate = ReadChallengeAndCreateAuthenticateToken(challenge.SecurityBlob);
        if (authenticate == null)
            return false;
        SMB1Message second = await ExchangeAsync(ExtendedSessionSetup(authenticate), true, cancellationToken);
        return second.Header.Status == NTStatus.STATUS_SUCCESS;
    }

    private static SessionSetupAndXRequestExtended ExtendedSessionSetup(byte[] securityBlob) => new()
    {
        MaxBufferSize = ushort.MaxValue,
        MaxMpxCount = 1,
        Capabilities = Capabilities.Unicode | Capabilities.NTStatusCode | Capabilities.ExtendedSecurity,
        SecurityBlob = securityBlob,
        NativeOS = string.Empty,
        NativeLanMan = string.Empty,
    };

    private async Task<SMB1Message> ExchangeAsync(SMB1Command command, bool extendedSecurity, CancellationToken cancellationToken)
    {
        var message = new SMB1Message();
        message.Header.Flags = HeaderFlags.CaseInsensitive | HeaderFlags.CanonicalizedPaths;
        message.Header.Flags2 = HeaderFlags2.LongNamesAllowed | HeaderFlags2.NTStatusCode | HeaderFlags2.Unicode
                                | (extendedSecurity ? HeaderFlags2.ExtendedSecurity : 0);
        message.Header.UID = _userId;
        message.Header.MID = ++_multiplexId;
        message.Header.PID = (uint)Environment.ProcessId & 0xFFFF;
        message.Header.TID = 0xFFFF;
        message.Commands.Add(command);
        await SendAsync(message.GetBytes(), cancellationToken);

        while (true)
        {
            SMB1Message reply = SMB1Message.GetSMB1Message(await ReceiveAsync(cancellationToken));
            if (reply.Header.MID == message.Header.MID)
                return reply;
        }
    }
}
