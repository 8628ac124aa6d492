/*
 * Maps NetworkDiscoveryMigration onto dbo.tsysNetworkDiscoveryMigration with a uniqueidentifier
 * key. Unlike the history mapping, no property here is marked required, so whether each column
 * accepts NULL follows from the property types by EF Core convention.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Miletra.OnPremise.AutoUpdate.Domain.Migration;

namespace Miletra.OnPremise.AutoUpdate.Persistence.Mapping;

public class NetworkDiscoveryMigrationMapping : IEntityTypeConfiguration<NetworkDiscoveryMigration>
{
    public void Configure(EntityTypeBuilder<NetworkDiscoveryMigration> builder)
    {
        builder.ToTable("tsysNetworkDiscoveryMigration", "dbo");
        builder.HasKey(x => x.NetworkDiscoveryMigrationId);

        builder.Property(x => x.NetworkDiscoveryMigrationId)
            .HasColumnType("uniqueidentifier");

        builder.Property(x => x.CloudLinkingToken)
            .HasColumnType("nvarchar(max)");

        // OnPremVersion and NetworkDiscoveryVersion share a 20-character limit, while Status
        // allows 255 and CloudLinkingToken has no limit.
        builder.Property(x => x.OnPremVersion)
            .HasColumnType("nvarchar")
            .HasMaxLength(20);

        builder.Property(x => x.NetworkDiscoveryVersion)
            .HasColumnType("nvarchar")
            .HasMaxLength(20);

        builder.Property(x => x.Status)
            .HasColumnType("nvarchar")
            .HasMaxLength(255);

        // Started and Ended use datetime, not datetime2, so stored times are rounded to SQL
        // Server's datetime precision of about 3 milliseconds.
        builder.Property(x => x.Started)
            .HasColumnType("datetime");

        builder.Property(x => x.Ended)
            .HasColumnType("datetime");
    }
}
