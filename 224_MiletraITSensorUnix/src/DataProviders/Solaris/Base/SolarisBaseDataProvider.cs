using Miletra.IT.Sensor.Unix.Dto;
using Miletra.Discovery.Model.Proto.Sensor.Unix;

namespace Miletra.IT.Sensor.Unix.DataProviders.Solaris.Base;

/// <summary>
/// Provides the base functionality for gathering data from a Solaris system.
/// </summary>
/// <typeparam name="T">The type of the data to be gathered.</typeparam>
public abstract class SolarisBaseDataProvider<T> : UnixBaseDataProvider<T>
{
    /// <summary>
    /// Gets the distribution information.
    /// </summary>
    /// <returns>The distribution information.</returns>
    public override List<UnixDistributionConfiguration> DistributionConfigurations => new()
    {
        new UnixDistributionConfiguration()
        {
            // Only Solaris is listed, so providers derived from this base are limited to Solaris
            // hosts.
            Distribution = UnixDistribution.Solaris
        }
    };
}
