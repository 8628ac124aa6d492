using Miletra.Smb.Enums;
using SMBLibrary;
using SMBLibrary.SMB2;

namespace Miletra.Smb.SMB2;

/// <summary>
/// SMB2 (2.0.2, 2.1, 3.0): negotiate, then an anonymous NTLMSSP session setup whose CHALLENGE tells the server's names
/// and Windows version.
/// </summary>
public sealed class Smb2Client : SmbClientBase
{
    private ulong _messageId;
    private ulong _sessionId;
    private SMB2Dialect _dialect;

    protected override async Task<bool> NegotiateAsync(CancellationToken cancellationToken)
    {
        _messageId = 0;
        _sessionId = 0;
        var request = new NegotiateRequest
        {
            SecurityMode = SecurityMode.SigningEnabled,
            ClientGuid = Guid.NewGuid(),
            ClientStartTime = DateTime.FromFileTimeUtc(0),
            Dialects = { SMB2Dialect.SMB202, SMB2Dialect.SMB210, SMB2Dialect.SMB300 },
        };
        if (await ExchangeAsync(request, cancellationToken) is not NegotiateResponse response || response.Header.Status != NTStatus.STATUS_SUCCESS)
            return false;
        _dialect = response.DialectRevision;
        return true;
    }

    protected override async Task<bool> LoginAnonymouslyAsync(AuthenticationMethod authenticationMethod, CancellationToken cancellationToken)
    {
        SMB2Command first = await ExchangeAsync(SessionSetup(CreateNegotiateToken()), cancellationToken);
        if (first.Header.Status != NTStatus.STATUS_MORE_PROCESSING_REQUIRED || first is not SessionSetupResponse challenge)
            return false;
        _sessionId = first.Header.SessionID;

        byte[]? authenticate = ReadChallengeAndCreateAuthenticateToken(challenge.SecurityBuffer);
        if (authenticate == null)
            return false;
        SMB2Command second = await ExchangeAsync(SessionSetup(authenticate), cancellationToken);
        return second.Header.Status == NTStatus.STATUS_SUCCESS;
    }

    private static SessionSetupRequest SessionSetup(byte[] securityBuffer) => new()
    {
        SecurityMode = SecurityMode.SigningEnabled,
        SecurityBuffer = securityBuffer,
    };

    private async Task<SMB2Command> ExchangeAsync(SMB2Command request, CancellationToken cancellationToken)
    {
        request.Header.MessageID = _messageId++;
        request.Header.SessionID = _sessionId;
        request.Header.Credits = 1;
        request.Header.CreditCharge = (ushort)(_dialect > SMB2Dialect.SMB202 ? 1 : 0);
        await SendAsync(request.GetBytes(), cancellationToken);

        while (true)
        {
            SMB2Command reply = SMB2Command.ReadResponse(await ReceiveAsync(cancellationToken), 0);
            if (reply.Header.MessageID == request.Header.MessageID && reply.Header.Status != NTStatus.STATUS_PENDING)
                return reply;
        }
    }
}
