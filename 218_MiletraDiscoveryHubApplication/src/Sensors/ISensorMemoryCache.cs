using Microsoft.Extensions.Caching.Memory;

namespace Miletra.Discovery.Hub.Application.Sensors
{
    /// <summary>
    /// Exposes one shared memory cache, so cached sensor data is visible to every consumer.
    /// </summary>
    public interface ISensorMemoryCache
    {
        /// <summary>
        /// Returns the memory cache that is automatically used for caching by the sensor handler and validator fields.
        /// </summary>
        IMemoryCache Cache { get; }
    }
}
