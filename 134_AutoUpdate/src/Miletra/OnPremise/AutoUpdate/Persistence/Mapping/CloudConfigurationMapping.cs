using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Miletra.OnPremise.AutoUpdate.Domain.Migration;

namespace Miletra.OnPremise.AutoUpdate.Persistence.Mapping
{
    /// <summary>
    /// Entity framework data mapping for Cloud Configuration table.
    /// </summary>
    internal class CloudConfigurationMapping : IEntityTypeConfiguration<CloudConfiguration>
    {
        public CloudConfigurationMapping()
        {
        }

        /// <summary>
        /// Configure the data mapping.
        /// </summary>
        /// <param name="builder"> The mapping builder object.</param>
        public void Configure(EntityTypeBuilder<CloudConfiguration> builder)
        {
            // Unlike the other tables, this table name is written in lowercase.
            builder.ToTable("tsyscloudconfiguration", "dbo");
            // Region is the only property mapped beyond the key, and it is required with a 255
            // character limit.
            builder.HasKey(x => x.CloudConfigurationId);
            builder.Property(x => x.Region).HasColumnType("nvarchar").HasMaxLength(255).IsRequired();
        }
    }
}
