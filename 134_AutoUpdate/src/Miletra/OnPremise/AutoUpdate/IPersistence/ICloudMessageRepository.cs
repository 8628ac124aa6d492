using System.Threading;
using System.Threading.Tasks;

using Miletra.OnPremise.AutoUpdate.Domain;

namespace Miletra.OnPremise.AutoUpdate.IPersistence;

/// <summary>
/// Cloud messages are read here, and each handled message is reported as started and then ended.
/// </summary>
public interface ICloudMessageRepository
{
  /// <summary>
  /// Queries for a revert migration message.
  /// </summary>
  Task<CloudMessage> GetRevertMigration(CancellationToken cancellationToken);

  /// <summary>
  /// Notify the cloud process has been started
  /// </summary>
  Task Started(CloudMessage cloudMessage, CancellationToken cancellationToken);

  /// <summary>
  /// Notify the cloud process has been ended
  /// </summary>
  Task Ended(CloudMessage cloudMessage, CancellationToken cancellationToken);
}
