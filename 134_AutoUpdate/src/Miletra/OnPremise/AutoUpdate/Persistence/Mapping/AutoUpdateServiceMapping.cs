using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Miletra.OnPremise.AutoUpdate.Domain;

namespace Miletra.OnPremise.AutoUpdate.Persistence.Mapping
{
    /// <summary>
    /// Entity framework data mapping for Autoupdate Service table.
    /// </summary>
    internal class AutoUpdateServiceMapping : IEntityTypeConfiguration<AutoUpdateServiceSys>
    {
        public AutoUpdateServiceMapping()
        {
        }

        /// <summary>
        /// Configure the data mapping.
        /// </summary>
        /// <param name="builder"> The mapping builder object.</param>
        public void Configure(EntityTypeBuilder<AutoUpdateServiceSys> builder)
        {
            builder.ToTable("tsysAutoUpdateService", "dbo");
            builder.HasKey(x => x.AutoUpdateServiceId);
            // ServerName is the only required text column, and it uses the 60 character server
            // name limit.
            builder.Property(x => x.ServerName).HasColumnType("nvarchar").HasMaxLength(60).IsRequired();
            builder.Property(x => x.Version).HasColumnType("nvarchar").HasMaxLength(50);
            // The names say these two datetime columns are UTC, and the datetime column type
            // stores no time zone.
            builder.Property(x => x.ServicestartedUtc).HasColumnType("datetime");
            builder.Property(x => x.ServiceLastPolledUtc).HasColumnType("datetime");
        }
    }
}
