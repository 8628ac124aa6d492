/*
 * Base class for data providers that apply to four distributions. Each distribution has a minimum
 * version: Fedora and RHEL from 7.0, SLES from 15.0 and openSUSE from 12.0.
 */
using Miletra.IT.Sensor.Unix.Dto;

namespace Miletra.IT.Sensor.Unix.DataProviders.RedHat.Base;

public abstract class RedHatBaseDataProvider<T> : UnixBaseDataProvider<T>
{
    protected RedHatBaseDataProvider()
    { }

    /// <summary>
    /// The expression-bodied getter builds a new list on every read, so a caller that changes the
    /// list does not affect later reads.
    /// </summary>
    public override List<UnixDistributionConfiguration> DistributionConfigurations => new()
    {
        new UnixDistributionConfiguration
        {
            Distribution = Discovery.Model.Proto.Sensor.Unix.UnixDistribution.Fedora,
            StartVersion = new Version(7, 0)
        },
        new UnixDistributionConfiguration
        {
            Distribution = Discovery.Model.Proto.Sensor.Unix.UnixDistribution.Rhel,
            StartVersion = new Version(7, 0)
        },
        new UnixDistributionConfiguration
        {
            Distribution = Discovery.Model.Proto.Sensor.Unix.UnixDistribution.Sles,
            StartVersion = new Version(15, 0)
        },
        new UnixDistributionConfiguration
        {
            Distribution = Discovery.Model.Proto.Sensor.Unix.UnixDistribution.Opensuse,
            StartVersion = new Version(12, 0)
        }
    };
}
