/*
 * Maps the AutoUpdateHistory entity onto dbo.tsysAutoUpdateHistory, which records installed
 * versions with their description, status and installation date. Each row links to a website
 * install through a foreign key.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Miletra.OnPremise.AutoUpdate.Domain;

namespace Miletra.OnPremise.AutoUpdate.Persistence.Mapping
{
    /// <summary>
    /// Entity framework data mapping for Autoupdate history table.
    /// </summary>
    internal class AutoUpdateHistoryMapping : IEntityTypeConfiguration<AutoUpdateHistory>
    {
        public AutoUpdateHistoryMapping()
        {
        }

        /// <summary>
        /// Configure the data mapping.
        /// </summary>
        /// <param name="builder"> The mapping builder object.</param>
        public void Configure(EntityTypeBuilder<AutoUpdateHistory> builder)
        {
            builder.ToTable("tsysAutoUpdateHistory", "dbo");
            // Only the key is set for AutoUpdateHistoryId. With no explicit value-generation
            // setting, EF Core's conventions decide how its value is produced.
            builder.HasKey(x => x.AutoUpdateHistoryId);
            builder.Property(x => x.Version).HasColumnType("nvarchar").HasMaxLength(20).IsRequired();
            builder.Property(x => x.Description).HasColumnType("nvarchar").HasMaxLength(4000).IsRequired();
            builder.Property(x => x.ScanServer).HasColumnType("nvarchar").HasMaxLength(60);
            // Declares a one-to-many relationship in which one website install has many history
            // rows. The rows are reachable from both sides through WebsiteInstall and
            // AutoUpdateHistory and are joined on WebsiteInstallId.
            builder.HasOne(p => p.WebsiteInstall).WithMany(b => b.AutoUpdateHistory).HasForeignKey(p => p.WebsiteInstallId);
            builder.Property(x => x.WebsiteInstallId).HasColumnType("int");
            builder.Property(x => x.InstallationDate).HasColumnType("datetime").IsRequired();
            builder.Property(x => x.Status).HasColumnType("nvarchar").HasMaxLength(255).IsRequired();
        }
    }
}
