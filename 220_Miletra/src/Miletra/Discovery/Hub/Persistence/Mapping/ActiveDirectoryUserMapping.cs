/*
 * Maps ActiveDirectoryUser entities to the ActiveDirectoryUsers table. HubContext applies it
 * through its assembly scan, so it needs no explicit registration.
 */
namespace Miletra.Discovery.Hub.Persistence.Mapping;

using Miletra.Discovery.Model.IT;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

public class ActiveDirectoryUserMapping : IEntityTypeConfiguration<ActiveDirectoryUser>
{
    /// <inheritdoc cref="IEntityTypeConfiguration{TEntity}.Configure"/>
    public void Configure(EntityTypeBuilder<ActiveDirectoryUser> builder)
    {
        _ = builder.ToTable("ActiveDirectoryUsers");
    }
}
