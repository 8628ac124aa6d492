/*
 * Maps the AutoUpdateFile entity onto dbo.tsysAutoUpdateFile. Each row stores a downloaded file's
 * bytes together with its name, type, owning version id and download time.
 */
using Miletra.OnPremise.AutoUpdate.Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Miletra.OnPremise.AutoUpdate.Persistence.Mapping
{
    /// <summary>
    /// Entity framework data mapping for Autoupdate file table.
    /// </summary>
    public class AutoUpdateFileMapping : IEntityTypeConfiguration<AutoUpdateFile>
    {
        public AutoUpdateFileMapping()
        {
        }

        /// <summary>
        /// Configure the data mapping.
        /// </summary>
        /// <param name="builder"> The mapping builder object.</param>
        public void Configure(EntityTypeBuilder<AutoUpdateFile> builder)
        {
            builder.ToTable("tsysAutoUpdateFile", "dbo");
            builder.HasKey(x => x.AutoUpdateFileId);
            // The database generates the key on insert, so new entities can be added without
            // setting AutoUpdateFileId.
            builder.Property(x => x.AutoUpdateFileId).ValueGeneratedOnAdd();
            builder.Property(x => x.AutoUpdateVersionId).HasColumnType("int").IsRequired();
            builder.Property(x => x.AutoUpdateFileType).HasColumnType("int").IsRequired();
            // The whole file body is kept in one varbinary(max) column of the row. It is read
            // along with the other columns whenever the full entity is loaded.
            builder.Property(x => x.File).HasColumnType("varbinary(max)").IsRequired();
            builder.Property(x => x.FileName).HasColumnType("nvarchar").HasMaxLength(255).IsRequired();
            builder.Property(x => x.DownloadTimestamp).HasColumnType("datetime").IsRequired();
        }
    }
}
