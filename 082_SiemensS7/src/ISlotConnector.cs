/*
 * Contract for connecting to a byte-numbered slot over a connection, returning a Result.
 */
using Miletra.FluentResults;
using Miletra.Protocols.OT.Common.Model;

internal interface ISlotConnector
{
    Task<Result> ConnectSlotAsync(ConnectionInfo connectionInfo, byte slot, CancellationToken cancellationToken);
}
