/*
 * Provides an eager-loading query for assets that pulls in their bus configurations and modules
 * through nested includes.
 */
using Miletra.Discovery.Model.OT;
using Microsoft.EntityFrameworkCore;

namespace Miletra.Discovery.Hub.Persistence.Extensions;

public static class AssetDbSetExtensions
{
    public static IQueryable<Asset> LoadBusConfigs(this DbSet<Asset> assetDbSet)
    {
        // Loads five bus-config/module levels, and deeper ones stay unloaded; AsSplitQuery runs
        // separate SQL queries instead of one wide join.
        return assetDbSet
            .Include(s => s.BusConfigs!)
            .ThenInclude(b => b.Modules!)
            .ThenInclude(m => m.BusConfigs!)
            .ThenInclude(b => b.Modules!)
            .ThenInclude(m => m.BusConfigs!)
            .ThenInclude(b => b.Modules!)
            .ThenInclude(m => m.BusConfigs!)
            .ThenInclude(b => b.Modules!)
            .ThenInclude(m => m.BusConfigs!)
            .ThenInclude(b => b.Modules!)
            .AsSplitQuery();
    }
}
