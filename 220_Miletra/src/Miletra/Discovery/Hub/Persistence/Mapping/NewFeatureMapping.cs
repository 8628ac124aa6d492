/*
 * Maps NewFeature to the NewFeature table, leaving its columns to EF Core conventions.
 */
using System.Text.Json;
using Miletra.Discovery.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Miletra.Discovery.Hub.Persistence.Mapping
{
	public class NewFeatureMapping : IEntityTypeConfiguration<NewFeature>
	{
		public NewFeatureMapping()
		{
		}
		public void Configure(EntityTypeBuilder<NewFeature> builder)
		{
			builder.ToTable("NewFeature");
		}
	}
}
