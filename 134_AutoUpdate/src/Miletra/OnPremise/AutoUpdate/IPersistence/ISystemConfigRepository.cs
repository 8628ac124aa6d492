using Miletra.OnPremise.AutoUpdate.Domain;

namespace Miletra.OnPremise.AutoUpdate.IPersistence;

/// <summary>
/// There is a single system config record, so there is no key to select by.
/// </summary>
public interface ISystemConfigRepository
{
    /// <summary>
    /// Returns the one and only systemconfig
    /// </summary>
    Task<SystemConfig> GetSystemConfigAsync(CancellationToken cancellationToken);

    /// <summary>
    /// Update the one and only systemconfig
    /// </summary>
    Task UpdateSystemConfigAsync(SystemConfig systemConfig, CancellationToken cancellationToken);
}
