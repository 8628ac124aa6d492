/*
 * Reads and updates the auto-update configuration rows through Entity Framework Core. Each method
 * opens its own short-lived context from the factory and disposes it when the call ends, so no
 * change tracking carries over between calls. Reads and most writes act on one configuration row;
 * the reset acts on every flagged row. When the table is empty, the writes change nothing and the
 * read returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.IBL.Helper;
using Miletra.OnPremise.AutoUpdate.IPersistence;
using Microsoft.EntityFrameworkCore;

namespace Miletra.OnPremise.AutoUpdate.Persistence.Repository;

internal class AutoUpdateConfigRepository : IAutoUpdateConfigRepository
{
    private readonly IDbContextFactory<AutoUpdateContext> dbContextFactory;
    private readonly IDateTimeService dateTimeService;
    public AutoUpdateConfigRepository(IDbContextFactory<AutoUpdateContext> dbContextFactory, IDateTimeService dateTimeService)
    {
        this.dbContextFactory = dbContextFactory;

        this.dateTimeService = dateTimeService;
    }
    public async Task<AutoUpdateConfig> GetConfigAsync(CancellationToken cancellationToken)
    {
        // The factory creates a separate context per call, so concurrent callers never share one
        // context instance.
        await using AutoUpdateContext dbContext = await this.dbContextFactory.CreateDbContextAsync(cancellationToken);

        // Ordering by AutoUpdateId makes the chosen row deterministic, e.g. ids 3 and 1 yield row
        // 1; no rows yields null.
        return await dbContext.AutoUpdateConfig
            .OrderBy(x => x.AutoUpdateId)
            .FirstOrDefaultAsync(cancellationToken);
    }

    public async Task SetPrimaryServer(string serverName, CancellationToken cancellationToken)
    {
        await using AutoUpdateContext dbContext = await this.dbContextFactory.CreateDbContextAsync(cancellationToken);

        // Every config row is loaded, and only the first one in the returned list is modified.
        List<AutoUpdateConfig> configList = await dbContext.AutoUpdateConfig.ToListAsync(cancellationToken);
        AutoUpdateConfig? config = configList.FirstOrDefault();
        if (config != null)
        {
            config.PrimaryServer = serverName;
            dbContext.AutoUpdateConfig.Update(config);
            await dbContext.SaveChangesAsync(cancellationToken);
        }
    }
    public async Task SetLastCheck(CancellationToken cancellationToken)
    {
        await using AutoUpdateContext dbContext = await this.dbContextFactory.CreateDbContextAsync(cancellationToken);


        List<AutoUpdateConfig> configList = await dbContext.AutoUpdateConfig.ToListAsync(cancellationToken);
        AutoUpdateConfig? config = configList.FirstOrDefault();
        if (config != null)
        {
            // The timestamp comes from the date-time service's database time, and clearing the
            // checking flag in the same save marks the fetcher's check as finished.
            config.LastTimeCheckedForUpdates = this.dateTimeService.GetDatabaseDateTime();
            config.IsFetcherCheckingForUpdates = false;
            dbContext.AutoUpdateConfig.Update(config);
            await dbContext.SaveChangesAsync(cancellationToken);
        }
    }

    public async Task ResetCheckingForUpdates(CancellationToken cancellationToken)
    {
        await using AutoUpdateContext dbContext = await this.dbContextFactory.CreateDbContextAsync(cancellationToken);


        // ExecuteUpdateAsync sends one bulk UPDATE straight to the database without loading
        // entities or calling SaveChanges, and it clears the flag on every row that has it set.
        await dbContext.AutoUpdateConfig
            .Where(x => x.IsFetcherCheckingForUpdates)
            .ExecuteUpdateAsync(x => x.SetProperty(cu => cu.IsFetcherCheckingForUpdates, false),
                cancellationToken);
    }

    public async Task DisableTriggered(CancellationToken cancellationToken)
    {
        await using AutoUpdateContext dbContext = await this.dbContextFactory.CreateDbContextAsync(cancellationToken);


        // This picks the same lowest-id row that GetConfigAsync returns, so the user trigger is
        // cleared on the row callers read.
        AutoUpdateConfig? config = await dbContext.AutoUpdateConfig.OrderBy(x=>x.AutoUpdateId).FirstOrDefaultAsync(cancellationToken);
        if (config != null)
        {
            config.IsAutoUpdateTriggeredByUser = false;
            await dbContext.SaveChangesAsync(cancellationToken);
        }
    }
}
