/*
 * Configures the ChangeTracking entity's table, default value and indexes, referring to its
 * properties by string name.
 */
namespace Miletra.Discovery.Hub.Persistence.Mapping;

using Miletra.Discovery.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

public class ChangeTrackingMapping : IEntityTypeConfiguration<ChangeTracking>
{
    public void Configure(EntityTypeBuilder<ChangeTracking> builder)
    {
        builder.ToTable("ChangeTrackings");
        // Rows inserted without a value for Enabled start disabled.
        builder.Property("Enabled").HasDefaultValue(false);
        // Two rows with the same name, type and namespace make the save fail.
        builder.HasIndex("PropertyName", "PropertyType", "PropertyNamespace").IsUnique();
        builder.HasIndex("PropertyNamespace");
        builder.HasIndex("Enabled");
    }
}
