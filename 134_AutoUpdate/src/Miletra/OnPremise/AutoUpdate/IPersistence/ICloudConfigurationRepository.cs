/*
 * Declares a single asynchronous, cancellable read of the cloud configuration record.
 */
using Miletra.OnPremise.AutoUpdate.Domain.Migration;

namespace Miletra.OnPremise.AutoUpdate.IPersistence;

public interface ICloudConfigurationRepository
{
    Task<CloudConfiguration> GetConfigAsync(CancellationToken cancellationToken);
}
