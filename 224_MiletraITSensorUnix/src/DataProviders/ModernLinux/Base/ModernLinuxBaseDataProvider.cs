/*
 * Defines the minimum versions of seven Linux distributions for the abstract base of modern-Linux
 * data providers. Every subclass inherits this list unless it overrides the property.
 */
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.CompatibilityList;
using Miletra.IT.Sensor.Unix.DataProviders.ModernLinux.Base;

namespace Miletra.IT.Sensor.Unix.DataProviders.ModernLinux.Base;

public abstract class ModernLinuxBaseDataProvider<T> : UnixBaseDataProvider<T>
{
    protected ModernLinuxBaseDataProvider() { }

    /// <summary>
    /// The expression body builds a new list on each read, so a caller's changes to the returned
    /// list are lost on the next access.
    /// </summary>
    public override List<Dto.UnixDistributionConfiguration> DistributionConfigurations =>
    [
        new()
        {
            Distribution = UnixDistribution.AlibabaLinux,
            StartVersion = new Version(8, 0)
        },
        new()
        {
            Distribution = UnixDistribution.AlmaLinux,
            StartVersion = new Version(14, 4)
        },
        new()
        {
            Distribution = UnixDistribution.AmazonLinuxV2,
            StartVersion = new Version(20, 0)
        },
        new()
        {
            Distribution = UnixDistribution.CentOs,
            StartVersion = new Version(7, 0)
        },
        new()
        {
            Distribution = UnixDistribution.Debian,
            StartVersion = new Version(7, 0)
        },
        new()
        {
            Distribution = UnixDistribution.OpenEulerDistrib,
            StartVersion = new Version(15, 0)
        },
        new()
        {
            Distribution = UnixDistribution.OpenSuSe,
            StartVersion = new Version(12, 0)
        }
    ];
}
