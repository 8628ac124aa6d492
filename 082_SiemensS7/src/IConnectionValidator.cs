/*
 * Contract for asynchronously checking a connection, reporting the outcome as a Result.
 */
using Miletra.FluentResults;
using Miletra.Protocols.OT.Common.Model;

internal interface IConnectionValidator
{
    Task<Result> ValidateConnectionAsync(ConnectionInfo connectionInfo, CancellationToken cancellationToken);
}
