/*
 * Maps FileImportConfiguration to the FileImportConfigurations table, with a database column type
 * for Id and a database default for IsEnabled.
 */
using System.Text.Json;
using Miletra.Discovery.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Miletra.Discovery.Hub.Persistence.Mapping
{
	public class FileImportConfigurationMapping : IEntityTypeConfiguration<FileImportConfiguration>
	{
		public FileImportConfigurationMapping()
		{
		}
		public void Configure(EntityTypeBuilder<FileImportConfiguration> builder)
		{
			builder.ToTable("FileImportConfigurations");
			builder.Property((FileImportConfiguration p) => p.Id).HasColumnType("UNQUALIFIEDID").IsRequired();
			// Rows inserted without a value for IsEnabled get false from the database.
			builder.Property((FileImportConfiguration p) => p.IsEnabled).IsRequired().HasDefaultValue(false);
		}
	}
}
