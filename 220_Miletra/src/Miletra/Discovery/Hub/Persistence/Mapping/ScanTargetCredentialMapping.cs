/*
 * Maps the ScanTargetCredential join entity to its own table, keyed by the credential and target
 * id pair, with a navigation and foreign key to each side.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Miletra.Discovery.Model.Scan;

namespace Miletra.Discovery.Hub.Persistence.Mapping;

public class ScanTargetCredentialMapping : IEntityTypeConfiguration<ScanTargetCredential>
{
    public ScanTargetCredentialMapping()
    {
    }

    public void Configure(EntityTypeBuilder<ScanTargetCredential> builder)
    {
        builder.ToTable("DiscoveryHub_Scan_ScanTargetCredentials");
        // The composite key stores each credential and target pair at most once, so saving a
        // duplicate pair fails.
        builder.HasKey(e => new { e.ScanCredentialId, e.ScanTargetId });
        builder.HasOne(e => e.ScanTarget).WithMany(e => e.ScanTargetCredentials).HasForeignKey(e => e.ScanTargetId);
        builder.HasOne(e => e.ScanCredential).WithMany(e => e.ScanTargetCredentials).HasForeignKey(e => e.ScanCredentialId);
    }
}
