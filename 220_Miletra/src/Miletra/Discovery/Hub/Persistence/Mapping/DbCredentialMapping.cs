/*
 * Maps the DbCredential entity for Entity Framework Core: Id is the key, Name must be unique, and
 * two of its properties get explicit column types. Tags and ScanTargets are many-to-many links
 * through join entities, and CredentialSourceType is never stored.
 */
using Miletra.Discovery.Model.Scan;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Miletra.Discovery.Hub.Persistence.Mapping
{
	public class DbCredentialMapping : IEntityTypeConfiguration<DbCredential>
	{
		public DbCredentialMapping()
		{
		}
		public void Configure(EntityTypeBuilder<DbCredential> builder)
		{
			builder.HasKey((DbCredential p) => p.Id);
			builder.Property((DbCredential p) => p.Id).IsRequired();
			builder.Property((DbCredential p) => p.Name).IsRequired();
			builder.Property((DbCredential p) => p.Properties).IsRequired();
			builder.Property((DbCredential p) => p.LastValidated).HasColumnType("DATETIME");
			builder.Property((DbCredential p) => p.CredentialTypes).HasColumnType("INT");
			builder.Property((DbCredential p) => p.CredentialVaultMetaData);
			builder.Property((DbCredential p) => p.CloudId);
			// The join entity uses ScanCredentialTagId for the tag side and ScanCredentialId for
			// the credential side, in place of the names EF would infer.
			builder.HasMany((DbCredential p) => p.Tags).WithMany((Miletra.Discovery.Model.CredentialVault.DbCredentialTag p) => p.Credentials).UsingEntity<ScanCredentialTagDbCredential>(
				r => r.HasOne<Miletra.Discovery.Model.CredentialVault.DbCredentialTag>().WithMany().HasForeignKey(j => j.ScanCredentialTagId), l => l.HasOne<DbCredential>().WithMany().HasForeignKey(j => j.ScanCredentialId));
			// With no lambdas given, ScanTargetCredential's key columns are set by EF convention.
			builder.HasMany((DbCredential p) => p.ScanTargets).WithMany((ScanTargetConfiguration p) => p.Credentials).UsingEntity<ScanTargetCredential>();
			// A unique index, so saving a second credential with the same Name fails in the
			// database.
			builder.HasIndex((DbCredential p) => p.Name).IsUnique();
			builder.Ignore((DbCredential p) => p.CredentialSourceType);
		}
	}
}
