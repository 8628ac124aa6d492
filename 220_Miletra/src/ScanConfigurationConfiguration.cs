/*
 * Maps ScanConfiguration for Entity Framework Core to the ScanConfigurations table, keyed by Id
 * stored as a required uniqueidentifier column, with no relationships configured.
 */
using Miletra.IT.Model;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

internal sealed class ScanConfigurationConfiguration : IEntityTypeConfiguration<ScanConfiguration> {
    public void Configure(EntityTypeBuilder<ScanConfiguration> builder) {
        _ = builder.ToTable("ScanConfigurations");
        _ = builder.HasKey(x => x.Id);
        _ = builder.Property(x => x.Id).HasColumnType("uniqueidentifier").IsRequired();
    }
}
