/*
 * Acts as the hub's Entity Framework Core database context: it exposes its entity sets and builds
 * the model from every mapping class in its assembly. At construction it reads the disabled OT
 * protocol names from the feature manager and uses them as a query filter on protocols. It also
 * subscribes to its own change tracker, so ProtocolConfig rows that become Added or Modified are
 * pushed onto a stack. After a successful save, it pops one entry and publishes two mediator
 * events for it on a background task. On SQLite, DateTimeOffset and TimeSpan properties are stored
 * as integer ticks.
 */
namespace Miletra.Discovery.Hub.Persistence;

using Miletra.Discovery.Hub.Persistence.Mapping;
using Miletra.Discovery.Hub.Persistence.Utils;
using Miletra.Discovery.Model;
using Miletra.Discovery.Model.CredentialVault;
using Miletra.Discovery.Model.IT.Device;
using Miletra.Discovery.Model.OT;
using Miletra.Discovery.Model.Scan;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Miletra.Discovery.Common.Mediator.Events;
using Miletra.Discovery.Model.Sql;
using Miletra.IT.Model;
using Microsoft.EntityFrameworkCore;
using Miletra.Discovery.Model.Certificate;
using Miletra.Discovery.Common.FeatureManager;
using Miletra.Discovery.Model.IT;
using Miletra.Discovery.Common.Extensions;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.DependencyInjection;

public sealed class HubContext : DbContext
{
    /// <summary>
    /// Kept so the mediator is resolved only when a save actually has a ProtocolConfig entry to
    /// publish.
    /// </summary>
    private readonly IServiceProvider _serviceProvider;
    /// <summary>
    /// Read once per context instance; the Protocol query filter uses this instance's list, so
    /// changed feature flags are seen only by contexts created afterwards.
    /// </summary>
    private readonly List<string> _disabledOtProtocols;
    /// <summary>
    /// Filled by OnChangeTrackerOnStateChanged and drained by OnSavedChanges, which takes one entry
    /// per save, the most recently pushed one.
    /// </summary>
    private readonly Stack<EntityStateChangedEventArgs> _protocolConfigEntries = new();

    public HubContext(DbContextOptions<HubContext> options, IServiceProvider serviceProvider) : base(options)
    {
        _serviceProvider = serviceProvider;
        var featureManager = serviceProvider.GetRequiredService<ILsFeatureManager>();
        _disabledOtProtocols = featureManager.GetDisabledOtProtocols();

        // Both handlers are detached again in Dispose and DisposeAsync.
        ChangeTracker.StateChanged += OnChangeTrackerOnStateChanged;
        SavedChanges += OnSavedChanges;
    }

    public DbSet<Sensor> Sensors => Set<Sensor>();

    public DbSet<Schedule> Schedules => Set<Schedule>();

    public DbSet<Miletra.Discovery.Model.HubConfig> HubConfigs => Set<Miletra.Discovery.Model.HubConfig>();

    public DbSet<User> Users => Set<User>();

    public DbSet<Protocol> Protocols => Set<Protocol>();

    public DbSet<ProtocolConfig> ProtocolConfigs => Set<ProtocolConfig>();

    public DbSet<ScanTargetConfiguration> ScanTargetConfigurations => Set<ScanTargetConfiguration>();

    public DbSet<Asset> Assets => Set<Asset>();

    public DbSet<RemoteConfiguration> RemoteConfigurations => Set<RemoteConfiguration>();

    public DbSet<CloudConfiguration> CloudConfigurations => Set<CloudConfiguration>();

    public DbSet<ClassicOnPremConfiguration> ClassicOnPremConfigurations => Set<ClassicOnPremConfiguration>();

    public DbSet<FileImportConfiguration> FileImportConfigurations => Set<FileImportConfiguration>();

    public DbSet<MaintenanceConfig> MaintenanceConfigs => Set<MaintenanceConfig>();

    public DbSet<LsMudTableState> LsMudTableStates => Set<LsMudTableState>();

    public DbSet<NewFeature> NewFeatures => Set<NewFeature>();

    public DbSet<BusConfig> BusConfigs => Set<BusConfig>();

    public DbSet<CredentialVaultConfiguration> CredentialVaultConfiguration => Set<CredentialVaultConfiguration>();

    public DbSet<DbCredentialTag> ScanCredentialTags => Set<DbCredentialTag>();

    public DbSet<DbCredential> ScanCredentials => Set<DbCredential>();

    public DbSet<Device> Devices => Set<Device>();

    public DbSet<ScanConfiguration> ScanConfigurations => Set<ScanConfiguration>();

    public DbSet<CloudEncryption> CloudEncryptions => Set<CloudEncryption>();

    public DbSet<GlobalExclusion> GlobalExclusions => Set<GlobalExclusion>();

    public DbSet<MiletraSiteCommunicationCertificate> MiletraSiteCommunicationCertificates => Set<MiletraSiteCommunicationCertificate>();

    public DbSet<AuthKey> AuthKeys => Set<AuthKey>();

    public DbSet<ActiveDirectoryGroup> ActiveDirectoryGroups => Set<ActiveDirectoryGroup>();

    public DbSet<ActiveDirectoryUser> ActiveDirectoryUsers => Set<ActiveDirectoryUser>();

    public DbSet<ApiScanResult> ApiScanResults => Set<ApiScanResult>();

    public DbSet<ScanTargetExclusion> ScanTargetExclusions => Set<ScanTargetExclusion>();

    public DbSet<ScanTargetCredential> ScanTargetCredentials => Set<ScanTargetCredential>();

    private void OnChangeTrackerOnStateChanged(object? sender, EntityStateChangedEventArgs e)
    {
        if (e.Entry.Entity is not ProtocolConfig)
        {
            return;
        }

        var state = e.NewState;
        // Deleted, Unchanged and Detached transitions are not recorded, so removing a
        // ProtocolConfig publishes nothing.
        if (state is EntityState.Added or EntityState.Modified)
        {
            _protocolConfigEntries.Push(e);
        }
    }

    private void OnSavedChanges(object? sender, SavedChangesEventArgs e)
    {
        // A save with no recorded ProtocolConfig change returns here without resolving the
        // mediator.
        if (_protocolConfigEntries.IsNullOrEmpty())
        {
            return;
        }

        var entry = _protocolConfigEntries.Pop();
        var protocolConfig = (ProtocolConfig)entry.Entry.Entity;
        var mediator = _serviceProvider.GetRequiredService<MassTransit.Mediator.IMediator>();
        // The task is not awaited, so SaveChanges returns to its caller before the events are
        // handled.
        _ = Task.Run(async () =>
        {
            // The first event carries the whole entity and the second only its name, always in
            // this order.
            await mediator.Publish(new ProtocolConfigAddedOrUpdatedEvent(protocolConfig));
            await mediator.Publish(new ProtocolConfigUpdatedEvent(protocolConfig.Name));
        });
    }

    public bool TryGetSensor(Guid sensorId, [NotNullWhen(true)] out Sensor? sensor)
    {
        // SingleOrDefault gives null when no sensor has the id and throws if more than one row
        // matches.
        sensor = Sensors.SingleOrDefault(s => s.Id == sensorId);
        return sensor is not null;
    }

    public bool TryGetUser(string? userName, [NotNullWhen(true)] out User? user)
    {
        // Null, empty or whitespace names return false without querying the database.
        if (string.IsNullOrWhiteSpace(userName))
        {
            user = null;
            return false;
        }

        user = Users.SingleOrDefault(u => u.UserName == userName);
        return user is not null;
    }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // Applies every IEntityTypeConfiguration in this assembly, such as the mapping classes,
        // before the protocol filter and the SQLite conversions are added.
        modelBuilder.ApplyConfigurationsFromAssembly(typeof(HubContext).Assembly);
        ProtocolOverrides(modelBuilder);

        // On SQLite these properties are stored as integer ticks; other providers keep their
        // default mapping.
        if (string.Equals(Database.ProviderName, "Microsoft.EntityFrameworkCore.Sqlite", StringComparison.Ordinal))
        {
            var entityTypes = modelBuilder.Model.GetEntityTypes();

            foreach (var entityType in entityTypes)
            {
                var entityName = entityType.Name;
                var properties = entityType.ClrType.GetProperties();

                // Only properties typed exactly DateTimeOffset match, not DateTimeOffset?. Values
                // are stored as UTC ticks, so 10:00 +02:00 reads back as 08:00 +00:00.
                var dateTimeOffsetProperties = properties.Where(p => p.PropertyType == typeof(DateTimeOffset));
                foreach (var dateTimeOffsetProperty in dateTimeOffsetProperties)
                {
                    modelBuilder.Entity(entityName)
                        .Property(dateTimeOffsetProperty.Name)
                        .HasConversion(new DateTimeOffsetToUtcDateTimeTicksConverter());
                }

                // A TimeSpan becomes its tick count, so one second is stored as 10,000,000.
                var timeSpanProperties = properties.Where(p => p.PropertyType == typeof(TimeSpan));
                foreach (var timeSpanProperty in timeSpanProperties)
                {
                    modelBuilder.Entity(entityName)
                        .Property(timeSpanProperty.Name)
                        .HasConversion(new TimeSpanToTicksConverter());
                }
            }
        }
    }

    private void ProtocolOverrides(ModelBuilder modelBuilder)
    {
        // Protocols whose name is in the disabled list are left out of every query on Protocol
        // unless the query calls IgnoreQueryFilters.
        modelBuilder.Entity<Protocol>()
            .HasQueryFilter(p => !_disabledOtProtocols.Contains(p.Name));
    }

    public override void Dispose()
    {
        // Detaching first means that no handler keeps a reference to this context after it is
        // disposed.
        ChangeTracker.StateChanged -= OnChangeTrackerOnStateChanged;
        SavedChanges -= OnSavedChanges;
        base.Dispose();
    }

    public override ValueTask DisposeAsync()
    {
        ChangeTracker.StateChanged -= OnChangeTrackerOnStateChanged;
        SavedChanges -= OnSavedChanges;
        return base.DisposeAsync();
    }
}
