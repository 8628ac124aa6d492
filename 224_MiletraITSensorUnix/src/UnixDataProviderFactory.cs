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
        // providers are used.
        if (scan.DistributionInfo!= null && Version.TryParse(scan.DistributionInfo.Version, out var version))
        {
            providersFiltered = providersList
                .Where(provider => provider.UnixDistributionConfiguration.Any(configuration =>
                    ((configuration.Distribution == scan.DistributionInfo.Name &&
                      version >= new Version(configuration.MinVersion) &&
                      (version <= new Version(configuration.MaxVersion) || configuration.MaxVersion == "0.0.0.0")))))
                .ToList();
        }

        // Falls back to providers with IsDefault "1" when nothing matched or the version was
        // unusable.
        return providersFiltered.IsNullOrEmpty() ? providersList.Where(provider => provider.UnixDistributionConfiguration.Any(configuration => configuration.IsDefault == "1")) : providersFiltered;
    }
}
