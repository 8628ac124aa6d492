/*
 * Entity Framework Core context that exposes the auto-update tables and builds its model from
 * every entity configuration class in this assembly. The database connection is not fixed when the
 * context is registered. Each new context instance reads a connection string from the shared
 * memory cache under the key "conn" as it configures itself, and points at a MariaDB server only
 * when that value is present. A new context therefore picks up whatever connection string is in
 * the cache at that moment.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.Domain.Configuration;
using Miletra.OnPremise.AutoUpdate.Domain.Migration;

namespace Miletra.OnPremise.AutoUpdate.Persistence;

public class AutoUpdateContext(DbContextOptions<AutoUpdateContext> options, IMemoryCache cache)
    : DbContext(options)
{
    /// <summary>
    /// Shared cache used only in OnConfiguring. Whatever code writes "conn" into it controls which
    /// database new contexts open.
    /// </summary>
    private IMemoryCache _cache = cache;

    public DbSet<AsServer> AsServer => Set<AsServer>();

    public DbSet<SystemConfig> SystemConfig => Set<SystemConfig>();

    public DbSet<AutoUpdateVersion> AutoUpdateVersions => Set<AutoUpdateVersion>();

    public DbSet<AutoUpdateConfig> AutoUpdateConfig => Set<AutoUpdateConfig>();

    public DbSet<LicenseToken> LicenseToken => Set<LicenseToken>();

    public DbSet<AutoUpdateHistory> AutoUpdateHistory => Set<AutoUpdateHistory>();

    public DbSet<WebsiteInstall> WebsiteInstall => Set<WebsiteInstall>();

    public DbSet<AutoUpdateFile> AutoUpdateFile => Set<AutoUpdateFile>();

    public DbSet<NetworkDiscoveryMigration> NetworkDiscoveryMigration =>
        Set<NetworkDiscoveryMigration>();

    public DbSet<NetworkDiscoveryMigrationHistory> NetworkDiscoveryMigrationHistory =>
        Set<NetworkDiscoveryMigrationHistory>();

    public DbSet<AutoUpdateServiceSys> AutoUpdateService => Set<AutoUpdateServiceSys>();

    public DbSet<CloudConfiguration> CloudConfiguration => Set<CloudConfiguration>();

    public DbSet<NetworkDiscoveryMigrationPrerequisitesResult> NetworkDiscoveryMigrationPrerequisites =>
        Set<NetworkDiscoveryMigrationPrerequisitesResult>();

    public DbSet<CloudMessage> CloudMessage => Set<CloudMessage>();

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // Picks up every IEntityTypeConfiguration implementation in this assembly, internal ones
        // such as AsServerMapping included, so a new mapping class takes effect without being
        // listed here. Each one needs a parameterless constructor.
        modelBuilder.ApplyConfigurationsFromAssembly(typeof(AutoUpdateContext).Assembly);
    }

    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        // A missing key leaves value null, and text becomes null through the null-conditional
        // call.
        _cache.TryGetValue("conn", out object? value);
        string? text = value?.ToString();
        // If the cache has no connection string, or only an empty one, no provider is added here
        // and only the constructor options apply. If those name no provider either, EF Core throws
        // when the context is first used. Stating the server version explicitly avoids opening a
        // connection to detect it. Ignoring schemas makes names such as "dbo" in the mappings be
        // left out of the SQL.
        if (!string.IsNullOrEmpty(text))
        {
            // The product database is MariaDB here (SQL Server stand-in, see stubs/SqlServer).
            optionsBuilder.UseMySql(
                Miletra.SqlServer.SqlServerDb.ToMariaDb(text),
                new MariaDbServerVersion(new Version(10, 11)),
                a => a.SchemaBehavior(Pomelo.EntityFrameworkCore.MySql.Infrastructure.MySqlSchemaBehavior.Ignore)
            );
        }
    }
}
