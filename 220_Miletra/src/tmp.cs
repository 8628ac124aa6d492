/*
 * Entity Framework Core mapping rules for two entities: a unique composite index on connection
 * details, and the table, key and columns for site communication certificates.
 */
using Microsoft.EntityFrameworkCore;

internal sealed class ConnectionDetailConfiguration : Microsoft.EntityFrameworkCore.IEntityTypeConfiguration<Miletra.Discovery.Model.OT.ConnectionDetail> {
    public void Configure(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<Miletra.Discovery.Model.OT.ConnectionDetail> builder) {
        // The index covers both properties together, so only a repeated pair of values is
        // rejected; either value alone may repeat.
        builder.HasIndex(new string[] { StringTable.Get(-1524001395), StringTable.Get(-1524001380) }).IsUnique(true);
    }
}
internal sealed class CertificateConfiguration : Microsoft.EntityFrameworkCore.IEntityTypeConfiguration<Miletra.Discovery.Model.Certificate.MiletraSiteCommunicationCertificate> {
    public void Configure(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<Miletra.Discovery.Model.Certificate.MiletraSiteCommunicationCertificate> builder) {
        builder.ToTable(StringTable.Get(-1524001567));
        // Id is the primary key; the following Property calls map members as columns with default
        // settings.
        builder.HasKey(certificate => certificate.Id);
        builder.Property(certificate => certificate.Name);
        builder.Property(certificate => certificate.NotAfter);
        builder.Property(certificate => certificate.NotBefore);
        builder.Property(certificate => certificate.CertificateData);
    }
}
