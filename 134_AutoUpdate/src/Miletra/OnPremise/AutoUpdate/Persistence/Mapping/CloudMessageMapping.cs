/*
 * Maps the CloudMessage entity onto dbo.tsysCloudMessages, with a database-generated key, a
 * required integer message type, and three timestamps for when a message was added, started and
 * ended.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Miletra.OnPremise.AutoUpdate.Domain;

namespace Miletra.OnPremise.AutoUpdate.Persistence.Mapping
{
    /// <summary>
    /// Entity framework data mapping for CloudMessage table.
    /// </summary>
    internal class CloudMessageMapping : IEntityTypeConfiguration<CloudMessage>
    {
        public CloudMessageMapping()
        {
        }

        /// <summary>
        /// Configure the data mapping.
        /// </summary>
        /// <param name="builder"> The mapping builder object.</param>
        public void Configure(EntityTypeBuilder<CloudMessage> builder)
        {
            builder.ToTable("tsysCloudMessages", "dbo");
            builder.HasKey(x => x.CloudMessagesId);
            builder.Property(x => x.CloudMessagesId).ValueGeneratedOnAdd();
            builder.Property(x => x.CloudMessageType).HasColumnType("int").IsRequired();
            // The three timestamps are not marked required, so their nullability follows the
            // entity's property types. They use SQL Server's datetime type rather than datetime2.
            builder.Property(x => x.Added).HasColumnType("datetime");
            builder.Property(x => x.Started).HasColumnType("datetime");
            builder.Property(x => x.Ended).HasColumnType("datetime");
        }
    }
}
