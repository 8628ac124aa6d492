/*
 * Maps the AutoUpdateConfig entity onto the dbo.tsysAutoUpdateConfig table for Entity Framework
 * Core, which calls Configure once while building its model. The class keeps no state of its own.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Miletra.OnPremise.AutoUpdate.Domain;

namespace Miletra.OnPremise.AutoUpdate.Persistence.Mapping
{
    /// <summary>
     /// Entity framework data mapping for Autoupdate Configuration table.
     /// </summary>
    internal class AutoUpdateConfigMapping : IEntityTypeConfiguration<AutoUpdateConfig>
    {
        public AutoUpdateConfigMapping()
        {
        }

        /// <summary>
        /// Configure the data mapping.
        /// </summary>
        /// <param name="builder"> The mapping builder object.</param>
        public void Configure(EntityTypeBuilder<AutoUpdateConfig> builder)
        {
            builder.ToTable("tsysAutoUpdateConfig", "dbo");
            // AutoUpdateId is the primary key and is also declared as a required int column. No
            // other key or index is set here.
            builder.HasKey(x => x.AutoUpdateId);
            builder.Property(x => x.AutoUpdateId).HasColumnType("int").IsRequired();
            // Columns declared without IsRequired, such as this one, take their nullability from
            // the entity's property type. The datetime store type replaces the datetime2 type that
            // EF Core would otherwise choose on SQL Server.
            builder.Property(x => x.AvailableUpdateInstallationTimeFrameStart).HasColumnType("datetime");
            builder.Property(x => x.AutoUpdateType).HasColumnType("int");
            builder.Property(x => x.LastChanged).HasColumnType("datetime").IsRequired();
            builder.Property(x => x.IsAutoUpdateTriggeredByUser).HasColumnType("bit").IsRequired();
            builder.Property(x => x.IsAutoUpdateInstalling).HasColumnType("bit").IsRequired();
            builder.Property(x => x.LastTimeCheckedForUpdates).HasColumnType("datetime");
            builder.Property(x => x.IsFetcherCheckingForUpdates).HasColumnType("bit").IsRequired();
            builder.Property(x => x.PrimaryServer).HasColumnType("nvarchar").HasMaxLength(60);
            builder.Property(x => x.Days).HasColumnType("nvarchar").HasMaxLength(7);
        }
    }
}
