using Miletra.OnPremise.AutoUpdate.Domain.Configuration;

namespace Miletra.OnPremise.AutoUpdate.ISA;

/// <summary>
/// Builds the endpoints and parameters for calls to the version service.
/// </summary>
public interface IVersionApiConfigurationProvider
{
    /// <summary>
    /// Creates a <see cref="VersionApiConfiguration"/> with the appropriate endpoints and parameters.
    /// </summary>
    /// <returns>A versions api configuration.</returns>
    VersionApiConfiguration GetConfiguration();
}
