/*
 * Maps the AsServer entity onto the existing table tsysASServers, giving explicit column types and
 * lengths for the server name, proxy settings, version and listen port. EF Core applies it through
 * the context's assembly scan. ServerName is the key, so there is one row per server name.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Miletra.OnPremise.AutoUpdate.Domain;

namespace Miletra.OnPremise.AutoUpdate.Persistence.Mapping;

internal class AsServerMapping : IEntityTypeConfiguration<AsServer>
{
    public void Configure(EntityTypeBuilder<AsServer> builder)
    {
        // Under the MariaDB setup in AutoUpdateContext, the "dbo" schema is ignored and only the
        // table name is used.
        builder.ToTable("tsysASServers", "dbo");
        // The natural key makes the server name the row's identity, and EF Core does not generate
        // it, so callers must set it.
        builder.HasKey((AsServer x) => x.ServerName);
        // Required and limited to 60 characters, matching its role as the primary key.
        builder
            .Property((AsServer x) => x.ServerName)
            .HasColumnType("nvarchar")
            .HasMaxLength(60)
            .IsRequired();
        builder.Property((AsServer x) => x.EnableProxy).HasColumnType("bit");
        builder.Property((AsServer x) => x.ProxyName).HasColumnType("nvarchar").HasMaxLength(100);
        builder.Property((AsServer x) => x.ProxyPort).HasColumnType("int");
        builder.Property((AsServer x) => x.EnableProxyAuth).HasColumnType("bit");
        builder
            .Property((AsServer x) => x.ProxyLogin)
            .HasColumnType("nvarchar")
            .HasMaxLength(255);
        builder
            .Property((AsServer x) => x.ProxyPassword)
            .HasColumnType("nvarchar")
            .HasMaxLength(1000);
        builder
            .Property((AsServer x) => x.ProxyDomain)
            .HasColumnType("nvarchar")
            .HasMaxLength(255);
        builder.Property((AsServer x) => x.ProxyTimeout).HasColumnType("int");
        // Stored as an int column, apart from the password text itself.
        builder.Property((AsServer x) => x.ProxyPasswordKeyHash).HasColumnType("int");
        builder
            .Property((AsServer x) => x.Version)
            .HasColumnType("varchar")
            .HasMaxLength(50)
            .IsRequired();
        // Mapped as a required numeric column, not int like ProxyPort.
        builder.Property((AsServer x) => x.ListenPort).HasColumnType("numeric").IsRequired();
    }
}
