/*
 * Maps the Asset entity for Entity Framework Core, setting its table name, an index on IPAddress,
 * and a one-to-many link to ScanConfigData.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

internal sealed class AssetEntityConfiguration : IEntityTypeConfiguration<Miletra.Discovery.Model.OT.Asset>
{
	public void Configure(EntityTypeBuilder<Miletra.Discovery.Model.OT.Asset> c)
	{
		c.ToTable(StringTable.awd(-1523996031));
		c.HasIndex(asset => asset.IPAddress);
		// WithOne(null) gives ScanConfigData no navigation back to Asset, and Cascade deletes an
		// asset's ScanConfigData rows along with it.
		c.HasMany<Miletra.Discovery.Model.OT.ScanConfigData>(asset => asset.ScannedBy).WithOne(navigationName: null).OnDelete(DeleteBehavior.Cascade);
	}
}
