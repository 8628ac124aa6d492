/*
 * Maps LsMudTableState to the LsMudTableState table and sets nothing more, so its key and columns
 * come from EF Core conventions.
 */
using Miletra.Discovery.Common;
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model;
using Miletra.IT.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Miletra.Discovery.Hub.Persistence.Mapping
{
	public class LsMudTableStateMapping : IEntityTypeConfiguration<LsMudTableState>
	{
		public LsMudTableStateMapping()
		{
		}
		public void Configure(EntityTypeBuilder<LsMudTableState> builder)
		{
			builder.ToTable("LsMudTableState");
		}
	}
}
