using Miletra.FluentResults;
using Miletra.Protocols.OT.Common.Model;
using Miletra.Protocols.OT.Common.NetworkProtocols;
using Miletra.Protocols.SiemensS7;

/// <summary>
/// Opens the scope's connection to one rack/slot: TCP connect (retries of the connection info), COTP connection
/// request (reply must be a connection confirm), then the S7 setup communication (ConnectionSetupValidator).
/// Validating a connection means reaching the CPU of an S7-1200/1500: rack 0, slot 1.
/// </summary>
internal sealed class SlotConnector(IOtNetworkProtocolClientFactory factory, IVoidOperation setupCommunication) : ISlotConnector, IConnectionValidator
{
    public Task<Result> ValidateConnectionAsync(ConnectionInfo connectionInfo, CancellationToken cancellationToken) =>
        ConnectSlotAsync(connectionInfo, RackConfigRules.CreateInstanceFromModuleAddress(0, 1), cancellationToken);

    public async Task<Result> ConnectSlotAsync(ConnectionInfo connectionInfo, byte slot, CancellationToken cancellationToken)
    {
        var connected = await factory.ConnectAsync(connectionInfo, cancellationToken);
        if (connected.IsFailed)
            return connected.ToResult();

        var reply = await connected.Value.Request(S7Requests.CotpConnectRequest(slot), cancellationToken);
        if (reply.IsFailed)
            return reply.ToResult();
        if (!reply.Value.HasHeaderMarker())
            return Result.Fail(Errors.CotpConnectionNotConfirmed);

        return await setupCommunication.ExecuteAsync(cancellationToken);
    }
}
