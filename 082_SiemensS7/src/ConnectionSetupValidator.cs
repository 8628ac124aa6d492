/*
 * Sends a fixed connection-request frame through the factory's current network client and checks
 * that a reply arrives and is acknowledged. Transport failures are returned as they are, a reply
 * that is not acknowledged becomes Errors.ConnectionHasNotSuccess, and only an acknowledged reply
 * gives Result.Ok.
 */
using Miletra.FluentResults;
using Miletra.Protocols.OT.Common.NetworkProtocols;
using Miletra.Protocols.SiemensS7;
using Microsoft.Extensions.Logging;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;

[ExcludeFromCodeCoverage]
internal sealed class ConnectionSetupValidator : ProtocolClientBase, IVoidOperation
{
    private readonly IOtNetworkProtocolClientFactory _otNetworkProtocolClientFactory;

    public ConnectionSetupValidator(IOtNetworkProtocolClientFactory otNetworkProtocolClientFactory)
    {
        _otNetworkProtocolClientFactory = otNetworkProtocolClientFactory;
    }

    #region Initial Connection Request
    private static readonly byte[] _connectionRequest = [
        0x03, 0x00, 0x00, 0x19, 0x02, 0xF0, 0x80, 0x32, 0x01, 0x00,
        0x00, 0x00, 0x00, 0x00, 0x08, 0x00, 0x00, 0xF0, 0x00, 0x00,
        0x01, 0x00, 0x01, 0x01, 0xE0
    ];
    #endregion

    [ExcludeFromCodeCoverage(Justification = "Logic will be tested in the ResponseExtensions tests")]
    public async Task<Result> ExecuteAsync(CancellationToken cancellationToken)
    {
        // The client is fetched from the factory on each call, and the same static frame is sent
        // every time; nothing is retried here.
        var connectResult = await _otNetworkProtocolClientFactory
            .GetCurrentClient()
            .Request(_connectionRequest, cancellationToken);

        // A failed request keeps its original errors, converted to a plain Result.
        if (connectResult.IsFailed)
            return connectResult.ToResult();
        
        // A reply that arrived but is not acknowledged gets its own error, separate from transport
        // failures.
        if (!ResponseExtensions.IsAcknowledged(connectResult.Value))
            return Result.Fail(Errors.ConnectionHasNotSuccess);

        return Result.Ok();
    }
}
