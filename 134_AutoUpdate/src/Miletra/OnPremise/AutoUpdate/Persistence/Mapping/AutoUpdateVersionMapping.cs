/*
 * Maps the AutoUpdateVersion entity onto dbo.tsysAutoUpdateVersion. Each row is one update version
 * with its description, severity, validity flag, download details and schema version, and it owns
 * a collection of subcomponent rows.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Miletra.OnPremise.AutoUpdate.Domain;

namespace Miletra.OnPremise.AutoUpdate.Persistence.Mapping
{
    /// <summary>
    /// Entity framework data mapping for Autoupdate version table.
    /// </summary>
    internal class AutoUpdateVersionMapping : IEntityTypeConfiguration<AutoUpdateVersion>
    {
        public AutoUpdateVersionMapping()
        {
        }

        /// <summary>
        /// Configure the data mapping.
        /// </summary>
        /// <param name="builder"> The mapping builder object.</param>
        public void Configure(EntityTypeBuilder<AutoUpdateVersion> builder)
        {
            builder.ToTable("tsysAutoUpdateVersion", "dbo");
            builder.HasKey(x => x.AutoUpdateVersionId);
            // The database generates the key on insert, and subcomponent rows refer to it through
            // AutoUpdateVersionId.
            builder.Property(x => x.AutoUpdateVersionId).ValueGeneratedOnAdd();
            builder.Property(x => x.Version).HasColumnType("nvarchar").HasMaxLength(20).IsRequired();
            builder.Property(x => x.VersionSortable).HasColumnType("nvarchar").HasMaxLength(16).IsRequired();
            builder.Property(x => x.Description).HasColumnType("nvarchar").HasMaxLength(4000).IsRequired();
            builder.Property(x => x.Severity).HasColumnType("int").IsRequired();
            builder.Property(x => x.IsValid).HasColumnType("bit").IsRequired();
            builder.Property(x => x.SpaceRequiredInMb).HasColumnType("int").IsRequired();
            builder.Property(x => x.IsManualInstallationRequired).HasColumnType("bit").IsRequired();
            // DownloadUrl, FileName and Hash are not marked required here, unlike the subcomponent
            // columns of the same names. Their nullability therefore follows the entity's property
            // types.
            builder.Property(x => x.DownloadUrl).HasColumnType("nvarchar").HasMaxLength(1000);
            builder.Property(x => x.FileName).HasColumnType("nvarchar").HasMaxLength(255);
            // FileSizeInBytes is a required 32-bit int, which limits stored sizes to 2,147,483,647
            // bytes.
            builder.Property(x => x.FileSizeInBytes).HasColumnType("int").IsRequired();
            builder.Property(x => x.Hash).HasColumnType("nvarchar").HasMaxLength(128);
            builder.Property(x => x.SchemaVersion).HasColumnType("nvarchar").HasMaxLength(10).IsRequired();
            // Mirrors the relationship declared in AutoUpdateSubcomponentMapping from the other
            // side. Both must keep the same navigations and foreign key so that EF Core treats
            // them as one relationship.
            builder.HasMany(x => x.Subcomponents).WithOne(x => x.AutoUpdateVersion).HasForeignKey(x => x.AutoUpdateVersionId);
        }
    }
}
