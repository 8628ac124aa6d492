using Miletra.Discovery.Common.Extensions;
using Miletra.IT.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Miletra.Discovery.Hub.Persistence;

public class ScanConfigurationRepository(
    IDbContextFactory<HubContext> dbContextFactory,
    IScanConfigurationWatcher scanConfigurationWatcher,
    ILogger<ScanConfigurationRepository> logger)
    : IScanConfigurationRepository
{
    public async Task<ScanConfiguration> AddOrReplaceScanConfigurationAsync(ScanConfiguration scanConfiguration)
    {
        await using var context = dbContextFactory.CreateDbContext();

        await context.ScanConfigurations.ExecuteDeleteAsync();
        context.ScanConfigurations.Add(scanConfiguration);
        await context.SaveChangesAsync();

        logger.LogInformation("Scan configuration {ConfigId} Replaced.", scanConfiguration.Id);
        scanConfigurationWatcher.InvokeChange();

        return scanConfiguration;
    }

    public Task<ScanConfiguration?> GetScanConfigurationAsync()
    {
        using var context = dbContextFactory.CreateDbContext();

        return context.ScanConfigurations.OrderByDescending(dto => dto.LastUpdated).FirstOrDefaultAsync();
    }

    public Task<List<ScanConfiguration>> GetScanConfigurationsAsync()
    {
        using var context = dbContextFactory.CreateDbContext();

        return context.ScanConfigurations.ToListAsync();
    }
}
