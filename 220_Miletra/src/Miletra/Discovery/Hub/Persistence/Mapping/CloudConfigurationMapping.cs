/*
 * Maps CloudConfiguration to the CloudConfigurations table.
 */
namespace Miletra.Discovery.Hub.Persistence.Mapping;

using Miletra.Discovery.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

public class CloudConfigurationMapping : IEntityTypeConfiguration<CloudConfiguration>
{
    public void Configure(EntityTypeBuilder<CloudConfiguration> builder)
    {
        builder.ToTable("CloudConfigurations");
        // DirectoryConnector gets no column, so it is neither saved nor loaded.
        builder.Ignore("DirectoryConnector");
    }
}
