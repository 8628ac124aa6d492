using Miletra.IT.Model;

namespace Miletra.Discovery.Hub.Persistence;

/// <summary>
/// Repository for scan configurations in the local Hub database
/// </summary>
public interface IScanConfigurationRepository
{
    /// <summary>
    /// Retrieves the scan configuration
    /// </summary>
    Task<ScanConfiguration> GetScanConfigurationAsync();
    /// <summary>
    /// Replaces the current scan or instantiates a new one if it doesn't exist locally
    /// </summary>
    Task<ScanConfiguration> AddOrReplaceScanConfigurationAsync(ScanConfiguration scanConfiguration);

    /// <summary>
    /// Retrieves the scan configurations
    /// </summary>
    Task<List<ScanConfiguration>> GetScanConfigurationsAsync();
}
