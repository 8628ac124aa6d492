/*
 * Maps ActiveDirectoryGroup entities to the ActiveDirectoryGroups table. HubContext applies it
 * through its assembly scan, so it needs no explicit registration.
 */
namespace Miletra.Discovery.Hub.Persistence.Mapping;

using Miletra.Discovery.Model.IT;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

public class ActiveDirectoryGroupMapping : IEntityTypeConfiguration<ActiveDirectoryGroup>
{
    /// <inheritdoc cref="IEntityTypeConfiguration{TEntity}.Configure"/>
    public void Configure(EntityTypeBuilder<ActiveDirectoryGroup> builder)
    {
        _ = builder.ToTable("ActiveDirectoryGroups");
    }
}
