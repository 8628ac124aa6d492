/*
 * Entity Framework Core mapping for BusConfig and DeviceScanSection, applied when the model is
 * built. BusConfig owns its modules, and DeviceScanSection keys on a MEDIUMINT Id with two
 * properties left unmapped.
 */
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Miletra.Discovery.Model.OT;
using Miletra.Discovery.Model.IT.Device;

internal sealed class BusConfigConfiguration : IEntityTypeConfiguration<BusConfig>
{
	public void Configure(EntityTypeBuilder<BusConfig> entity)
	{
		entity.ToTable("BusConfig");
		// Passing null to WithOne gives the module side no back navigation, and Cascade removes
		// the modules with their BusConfig row.
		entity.HasMany((BusConfig model) => model.Modules).WithOne((string)null).OnDelete(DeleteBehavior.Cascade);
	}
}
internal sealed class DeviceScanSectionConfiguration : IEntityTypeConfiguration<DeviceScanSection>
{
	public void Configure(EntityTypeBuilder<DeviceScanSection> model)
	{
		model.HasKey((DeviceScanSection d) => d.Id);
		model.Property((DeviceScanSection d) => d.Id).HasColumnType("MEDIUMINT").IsRequired();
		// The key is read and written through its property accessors, not a backing field, so any
		// getter or setter logic runs on load and save.
		model.Property((DeviceScanSection d) => d.ScanSectionKey).UsePropertyAccessMode(PropertyAccessMode.Property);
		// Ignored members get no columns and are never loaded or saved.
		model.Ignore((DeviceScanSection d) => d.ScanSectionKeyInfo);
		model.Ignore((DeviceScanSection d) => d.ScanSectionName);
		model.ToTable("DeviceScanSection");
	}
}
