/*
 * Configures how Entity Framework Core stores DeviceFingerprint: its table name and a required Id
 * column with a set store type.
 */
using Miletra.Discovery.Model.IT.Device;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

internal sealed class DeviceFingerprintConfiguration : IEntityTypeConfiguration<DeviceFingerprint>
{
  public void Configure(EntityTypeBuilder<DeviceFingerprint> builder)
  {
    // Table and column type names come from StringTable lookups by integer key.
    builder.ToTable(StringTable.awd(-1524001483));
    builder.Property(x => x.Id).HasColumnType(StringTable.awd(-1524001372)).IsRequired(true);
  }
}
