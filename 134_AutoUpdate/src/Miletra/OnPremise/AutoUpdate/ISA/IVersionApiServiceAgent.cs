using FluentResults;

using Miletra.OnPremise.AutoUpdate.Domain.CommunicationMessages;

namespace Miletra.OnPremise.AutoUpdate.ISA;

/// <summary>
/// Results come back as FluentResults values, so a failed lookup is a failed result and not an
/// exception.
/// </summary>
public interface IVersionApiServiceAgent
{
    /// <summary>
    /// retrieve latest on-premises package version info
    /// </summary>
    Task<Result<VersionApiVersion>> GetLatestOnPremises(CancellationToken cancellationToken = default);

    /// <summary>
    /// retrieve on-premises package version info
    /// </summary>
    Task<Result<VersionApiVersion>> GetOnPremisesVersion(string version, CancellationToken cancellationToken = default);

    /// <summary>
    /// retrieve latest IT packages version info
    /// </summary>
    Task<Result<VersionApiVersion>> GetLatestIt(CancellationToken cancellationToken = default);
}
