/*
 * Maps the LicenseToken entity onto the dbo.tsysLicenseTokens table for Entity Framework Core,
 * with LicenseTokenId as the key and every mapped column required. Environment and TokenType are
 * stored as int columns, Token as nvarchar up to 4000 characters and LastChanged as datetime.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Miletra.OnPremise.AutoUpdate.Domain.Configuration;
using Miletra.OnPremise.AutoUpdate.Enum;

namespace Miletra.OnPremise.AutoUpdate.Persistence.Mapping;

internal class LicenseTokenMap : IEntityTypeConfiguration<LicenseToken>
{
    public void Configure(EntityTypeBuilder<LicenseToken> builder)
    {
        builder.ToTable("tsysLicenseTokens", "dbo");
        builder.HasKey(x => x.LicenseTokenId);

        builder.Property(x => x.LicenseTokenId)
            .HasColumnName("LicenseTokenId")
            .HasColumnType("int")
            .IsRequired();

        builder.Property(x => x.Environment)
            .HasColumnName("Environment")
            .HasColumnType("int")
            .IsRequired();

        builder.Property(x => x.TokenType)
            .HasColumnName("TokenType")
            .HasColumnType("int")
            .IsRequired();

        builder.Property(x => x.Token)
            .HasColumnName("Token")
            .HasColumnType("nvarchar")
            .HasMaxLength(4000)
            .IsRequired();

        builder.Property(x => x.LastChanged)
            .HasColumnName("LastChanged")
            .HasColumnType("datetime")
            .IsRequired();

        // ErrorMessage has no column, so any value set on it is not saved and is not filled in
        // when an entity is loaded.
        builder.Ignore(x => x.ErrorMessage);
    }
}
