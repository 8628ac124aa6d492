/*
 * Maps ApiScanResult entities to the ApiScanResults table. HubContext applies it through its
 * assembly scan, so it needs no explicit registration.
 */
namespace Miletra.Discovery.Hub.Persistence.Mapping;

using Miletra.Discovery.Model.IT;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

public class ApiScanResultMapping : IEntityTypeConfiguration<ApiScanResult>
{
    /// <inheritdoc cref="IEntityTypeConfiguration{TEntity}.Configure"/>
    public void Configure(EntityTypeBuilder<ApiScanResult> builder)
    {
        _ = builder.ToTable("ApiScanResults");
    }
}
