/*
 * Maps the HubConfig entity to the HubConfig table and leaves the rest of its schema to EF Core
 * conventions.
 */
using System.Text.Json;
using Miletra.Discovery.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Miletra.Discovery.Hub.Persistence.Mapping
{
	public class HubConfigMapping : IEntityTypeConfiguration<Miletra.Discovery.Model.HubConfig>
	{
		public HubConfigMapping()
		{
		}
		public void Configure(EntityTypeBuilder<Miletra.Discovery.Model.HubConfig> builder)
		{
			builder.ToTable("HubConfig");
		}
	}
}
