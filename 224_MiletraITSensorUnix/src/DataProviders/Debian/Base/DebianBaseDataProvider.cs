/*
 * Base for data providers that cover Debian-family systems. It sets the distribution
 * configurations to Debian from 8.0, Ubuntu from 14.4 and Linux Mint from 20.0, and leaves the
 * data type and how it is read to subclasses.
 */
using System.Collections.Generic;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Dto;

namespace Miletra.IT.Sensor.Unix.DataProviders.Debian.Base;

public abstract class DebianBaseDataProvider<T>: UnixBaseDataProvider<T>
{
    protected DebianBaseDataProvider()
    {
        
    }

    /// <summary>
    /// A new list is built on every read of this property, so a caller that changes it does not
    /// affect later reads.
    /// </summary>
    public override List<UnixDistributionConfiguration> DistributionConfigurations => new() {
        new UnixDistributionConfiguration
        {
            Distribution =  UnixDistribution.Debian,
            StartVersion = new System.Version(8, 0)
        },
        new UnixDistributionConfiguration
        {
            Distribution = UnixDistribution.Ubuntu,
            StartVersion = new System.Version(14, 4)
        },
        new UnixDistributionConfiguration
        {
            Distribution = UnixDistribution.LinuxMint,
            StartVersion = new System.Version(20, 0)
        }
    };
}
