/*
 * Configures how Entity Framework Core stores Protocol: its table name, a database default of true
 * for Configurable, and an index on Name.
 */
using Miletra.Discovery.Model.OT;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

internal sealed class ProtocolConfiguration : IEntityTypeConfiguration<Protocol>
{
  public void Configure(EntityTypeBuilder<Protocol> builder)
  {
    builder.ToTable(StringTable.awd(-1524001683));
    builder.Property(x => x.Configurable).HasDefaultValue(true);
    // No IsUnique call, so the index allows duplicate names.
    builder.HasIndex(x => x.Name);
  }
}
