/*
 * Maps SystemConfig onto dbo.TsysConfig, using the Config string as the primary key, so each
 * Config value identifies one row.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.Enum;

namespace Miletra.OnPremise.AutoUpdate.Persistence.Mapping;

internal class SystemConfigMapping : IEntityTypeConfiguration<SystemConfig>
{
    public void Configure(EntityTypeBuilder<SystemConfig> builder)
    {
        builder.ToTable("TsysConfig", "dbo");
        builder.HasKey(x => x.Config);

        // Config is varchar, not nvarchar, so the key holds non-Unicode text of at most 50
        // characters.
        builder.Property(x => x.Config)
            .HasColumnType("varchar")
            .HasMaxLength(50)
            .IsRequired();

        // SchemaVersion is not marked required, unlike InstallationMode.
        builder.Property(x => x.SchemaVersion)
            .HasColumnType("int");

        builder.Property(x => x.InstallationMode)
            .HasColumnType("int")
            .IsRequired();

        builder.Property(x => x.LicenseKey)
            .HasColumnType("nvarchar")
            .HasMaxLength(4000);

        builder.Property(x => x.AssetState)
            .HasColumnType("nvarchar")
            .HasMaxLength(200);
    }
}
