using Miletra.IT.Sensor.Common.OSScanner;
using Miletra.IT.Sensor.Unix.DataProviders;
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Scan;

namespace Miletra.IT.Sensor.Unix;

public class UnixDataProviderFactory : OsDataProviderFactory<IUnixDataProvider, UnixScan>, IUnixDataProviderFactory
{
    public UnixDataProviderFactory(IEnumerable<IUnixDataProvider> providers) : base(providers)
    {
    }

    /// <summary>
    /// With no sections requested, every provider for the distribution is returned. Otherwise only
    /// providers whose SectionName is listed are returned.
    /// </summary>
    public override IEnumerable<IUnixDataProvider> GetActiveDataProviders(UnixScan scan, SectionsToScan sectionsToScan)
    {
        var distributionProviders = GetDistributionProviders(scan, Providers);

        return sectionsToScan.Count > 0
            ? distributionProviders.Where(e => sectionsToScan.Sections.Contains(e.SectionName))
            : distributionProviders;
    }

    /// <summary>
    /// Single throws unless exactly one matching provider has IsBasicInfoProvider set.
    /// </summary>
    public override IUnixDataProvider GetBasicInfoDataProvider(UnixScan scan) => GetDistributionProviders(scan, Providers).Single(provider => provider.IsBasicInfoProvider);
    
    public static IEnumerable<IUnixDataProvider> GetDistributionProviders(UnixScan scan, IEnumerable<IUnixDataProvider> providers)
    {
        var providersList = providers.ToList();
        var providersFiltered = new List<IUnixDataProvider>();

        // The version must parse as System.Version, such as "7.9". Otherwise only default
        // providers are used. A provider matches the detected distribution from its start version
        // up to its end version, where given.
        if (scan.DistributionInfo!= null && Version.TryParse(scan.DistributionInfo.Version, out var version))
        {
            providersFiltered = providersList
                .Where(provider => provider.DistributionConfigurations.Any(configuration =>
                    configuration.Distribution == scan.DistributionInfo.Distribution &&
                    (configuration.StartVersion is null || version >= configuration.StartVersion) &&
                    (configuration.EndVersion is null || version <= configuration.EndVersion)))
                .ToList();
        }

        // Falls back to the default providers (those naming no distribution) when nothing matched
        // or the version was unusable.
        return providersFiltered.IsNullOrEmpty() ? providersList.Where(provider => provider.DistributionConfigurations.Count == 0) : providersFiltered;
    }
}
