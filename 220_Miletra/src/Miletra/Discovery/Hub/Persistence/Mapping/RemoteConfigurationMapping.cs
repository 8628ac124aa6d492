/*
 * EF Core configuration for RemoteConfiguration that only sets its table name, so its columns, key
 * and relationships follow EF conventions.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Miletra.Discovery.Model;

namespace Miletra.Discovery.Hub.Persistence.Mapping;

public class RemoteConfigurationMapping : IEntityTypeConfiguration<RemoteConfiguration>
{
    public RemoteConfigurationMapping()
    {
    }

    public void Configure(EntityTypeBuilder<RemoteConfiguration> builder)
    {
        builder.ToTable("DiscoveryHub_RemoteConfigurations");
    }
}
