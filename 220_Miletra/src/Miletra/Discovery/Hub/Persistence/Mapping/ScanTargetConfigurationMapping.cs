/*
 * Configures how EF Core stores ScanTargetConfiguration. It sets the table, three many-to-many
 * links through explicit join entities, a one-to-many link to exclusions, and a sensor reference
 * whose deletion is not cascaded.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Miletra.Discovery.Model.OT;
using Miletra.Discovery.Model.Scan;

namespace Miletra.Discovery.Hub.Persistence.Mapping;

public class ScanTargetConfigurationMapping : IEntityTypeConfiguration<ScanTargetConfiguration>
{
    public ScanTargetConfigurationMapping()
    {
    }

    public void Configure(EntityTypeBuilder<ScanTargetConfiguration> builder)
    {
        builder.ToTable("DiscoveryHub_ScanTargetConfigurations");
        // In UsingEntity the first lambda configures the ProtocolConfig side and the second the
        // ScanTargetConfiguration side, which makes ProtocolConfigId and ScanTargetId the join's
        // foreign keys.
        builder.HasMany(e => e.Protocols).WithMany(e => e.ScanTargetConfigurations).UsingEntity<ScanTargetProtocolConfig>(
            r => r.HasOne<ProtocolConfig>().WithMany().HasForeignKey(j => j.ProtocolConfigId), l => l.HasOne<ScanTargetConfiguration>().WithMany().HasForeignKey(j => j.ScanTargetId));
        builder.HasMany(e => e.Schedules).WithMany(e => e.ScanTargetConfigurations).UsingEntity<ScanTargetSchedule>(
            r => r.HasOne<Model.Schedule>().WithMany().HasForeignKey(j => j.ScheduleId), l => l.HasOne<ScanTargetConfiguration>().WithMany().HasForeignKey(j => j.ScanTargetId));
        // No lambdas here; ScanTargetCredentialMapping supplies this join's table, composite key
        // and foreign keys.
        builder.HasMany(e => e.Credentials).WithMany(e => e.ScanTargets).UsingEntity<ScanTargetCredential>();
        builder.HasMany(e => e.Exclusions).WithOne(e => e.ScanTarget);
        // With NoAction the database does not cascade a sensor delete to scan targets, so rows
        // referencing it must be handled first.
        builder.HasOne(e => e.Sensor).WithMany().HasForeignKey(e => e.SensorId).OnDelete(DeleteBehavior.NoAction);
    }
}
