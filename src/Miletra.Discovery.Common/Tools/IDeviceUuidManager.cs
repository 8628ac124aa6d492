// Missing product code (Miletra.Discovery.Common.Tools), written from 218's CreateOrUpdateSensorConsumer.
namespace Miletra.Discovery.Common.Tools;

public interface IDeviceUuidManager
{
    /// <summary>This machine's device id, made and kept the first time it is asked for.</summary>
    Task<Guid> GetOrCreateMiletraDeviceUuid(CancellationToken cancellationToken = default);
}
