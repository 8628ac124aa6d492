/*
 * Maps the AutoUpdateSubcomponent entity onto dbo.tsysAutoUpdateSubcomponent. Each row describes
 * one downloadable part of an update version by name, version, component, hash, URL, file name and
 * size, and belongs to a single AutoUpdateVersion row.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Miletra.OnPremise.AutoUpdate.Domain;

namespace Miletra.OnPremise.AutoUpdate.Persistence.Mapping
{
    /// <summary>
    /// Entity framework data mapping for Autoupdate subcomponent table.
    /// </summary>
    internal class AutoUpdateSubcomponentMapping : IEntityTypeConfiguration<AutoUpdateSubcomponent>
    {
        public AutoUpdateSubcomponentMapping()
        {
        }

        /// <summary>
        /// Configure the data mapping.
        /// </summary>
        /// <param name="builder"> The mapping builder object.</param>
        public void Configure(EntityTypeBuilder<AutoUpdateSubcomponent> builder)
        {
            builder.ToTable("tsysAutoUpdateSubcomponent", "dbo");
            builder.HasKey(x => x.AutoUpdateSubcomponentId);
            // The database generates the key on insert.
            builder.Property(x => x.AutoUpdateSubcomponentId).ValueGeneratedOnAdd();
            builder.Property(x => x.AutoUpdateVersionId).IsRequired();
            // AutoUpdateVersionMapping declares this same relationship from the version side,
            // using the same navigations and foreign key, so both calls describe one relationship.
            // A change to either side must be mirrored in the other.
            builder.HasOne(x => x.AutoUpdateVersion).WithMany(x => x.Subcomponents).HasForeignKey(x => x.AutoUpdateVersionId);
            builder.Property(x => x.Name).HasColumnType("nvarchar").HasMaxLength(255).IsRequired();
            builder.Property(x => x.Version).HasColumnType("nvarchar").HasMaxLength(20).IsRequired();
            builder.Property(x => x.Component).HasColumnType("nvarchar").HasMaxLength(255).IsRequired();
            builder.Property(x => x.Hash).HasColumnType("nvarchar").HasMaxLength(128).IsRequired();
            builder.Property(x => x.Url).HasColumnType("nvarchar").HasMaxLength(1000).IsRequired();
            builder.Property(x => x.FileName).HasColumnType("nvarchar").HasMaxLength(255).IsRequired();
            // FileSizeInBytes is stored as a 32-bit int, so the column holds sizes up to
            // 2,147,483,647 bytes.
            builder.Property(x => x.FileSizeInBytes).HasColumnType("int").IsRequired();
        }
    }
}
