/*
 * Maps Device for Entity Framework Core to the Devices table with a required GUID key, two
 * one-to-one links that are deleted along with the device, and a one-to-many link to scan
 * sections.
 */
using Miletra.Discovery.Model.IT.Device;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

internal sealed class DeviceConfiguration : IEntityTypeConfiguration<Device> {
    public void Configure(EntityTypeBuilder<Device> builder) {
        _ = builder.HasKey(x => x.Id);
        _ = builder.Property(x => x.Id).HasColumnType("uniqueidentifier").IsRequired();
        // The fingerprint's own Id is the foreign key, so a fingerprint row carries its device's
        // Id; the next line does the same for scan metadata.
        _ = builder.HasOne(d => d.DeviceFingerprint).WithOne(d => d.Device).HasForeignKey<DeviceFingerprint>(x => x.Id).OnDelete(DeleteBehavior.Cascade);
        _ = builder.HasOne(d => d.DeviceScanMetadata).WithOne(d => d.Device).HasForeignKey<DeviceScanMetadata>(x => x.Id).OnDelete(DeleteBehavior.Cascade);
        // WithOne() with no argument gives sections no navigation back to Device.
        _ = builder.HasMany(x => x.DeviceScanSections).WithOne();
        _ = builder.ToTable("Devices");
    }
}
