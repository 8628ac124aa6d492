using System.Text.Json;
using Miletra.Discovery.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Miletra.Discovery.Hub.Persistence.Mapping
{
	public class HubConfigMapping : IEntityTypeConfiguration<HubConfig>
	{
		public HubConfigMapping()
		{
		}
		/// <summary>
		/// Only the table name is configured, so keys and columns follow the default conventions.
		/// </summary>
		public void Configure(EntityTypeBuilder<HubConfig> builder)
		{
			builder.ToTable("HubConfig");
		}
	}
}
