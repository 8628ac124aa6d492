/*
 * Maps NetworkDiscoveryMigrationHistory onto dbo.tsysNetworkDiscoveryMigrationHistory, keyed by an
 * int id, with every other column required. Each row carries a uniqueidentifier in
 * NetworkDicoveryMigrationId, the same type as the key of the migration table mapped next to it,
 * though no relationship between the two is configured here.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Miletra.OnPremise.AutoUpdate.Domain.Migration;

namespace Miletra.OnPremise.AutoUpdate.Persistence.Mapping;

public class NetworkDiscoveryMigrationHistoryMapping : IEntityTypeConfiguration<NetworkDiscoveryMigrationHistory>
{
    public void Configure(EntityTypeBuilder<NetworkDiscoveryMigrationHistory> builder)
    {
        builder.ToTable("tsysNetworkDiscoveryMigrationHistory", "dbo");
        builder.HasKey(x => x.NetworkDiscoveryMigrationHistoryId);

        builder.Property(x => x.NetworkDiscoveryMigrationHistoryId)
            .HasColumnType("int");

        builder.Property(x => x.NetworkDicoveryMigrationId)
            .HasColumnType("uniqueidentifier")
            .IsRequired();

        // Description uses nvarchar(max) so text of any length fits, whereas HostName and Status
        // are capped at 60 and 255 characters.
        builder.Property(x => x.Description)
            .HasColumnType("nvarchar(max)")
            .IsRequired();

        builder.Property(x => x.HostName)
            .HasColumnType("nvarchar")
            .HasMaxLength(60)
            .IsRequired();

        builder.Property(x => x.Timestamp)
            .HasColumnType("datetime")
            .IsRequired();

        builder.Property(x => x.Status)
            .HasColumnType("nvarchar")
            .HasMaxLength(255)
            .IsRequired();
    }
}
