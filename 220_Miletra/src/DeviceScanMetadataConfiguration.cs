using Miletra.Discovery.Model.IT.Device;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

/// <summary>
/// configurations for <see cref="DeviceScanMetadata"/>.
/// </summary>
internal sealed class DeviceScanMetadataConfiguration : IEntityTypeConfiguration<DeviceScanMetadata> {
    /// <inheritdoc/>
    public void Configure(EntityTypeBuilder<DeviceScanMetadata> builder) {
        // Primary Key
        builder.HasKey(x => x.Id);

        // Properties
        builder.Property(x => x.Id)
            .HasColumnType("UNIQUEIDENTIFIER")
            .IsRequired();

        // Table name
        builder.ToTable("Device");
    }
}
