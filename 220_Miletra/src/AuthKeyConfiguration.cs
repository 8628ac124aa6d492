/*
 * Maps AuthKey for Entity Framework Core, with Id as the primary key and AuthKeyType and
 * Properties as mapped properties.
 */
using Miletra.Discovery.Model;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

/// <summary>
/// configurations for <see cref="AuthKey"/>.
/// </summary>
internal sealed class AuthKeyConfiguration : IEntityTypeConfiguration<AuthKey> {
    /// <inheritdoc/>
    public void Configure(EntityTypeBuilder<AuthKey> builder) {
        // Primary Key
        builder.HasKey(x => x.Id);
        // Calls without further settings keep Entity Framework's conventional column mapping.
        builder.Property(x => x.Id);
        builder.Property(x => x.AuthKeyType);
        builder.Property(x => x.Properties);
    }
}
