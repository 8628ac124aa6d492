/*
 * Maps the Schedule entity for Entity Framework Core by setting its table name, a unique index, a
 * collation on Name and JSON text storage for CronInfo.
 */
using System.Text.Json;
using Miletra.Discovery.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

internal sealed class ScheduleConfiguration : IEntityTypeConfiguration<Schedule>
{
    public void Configure(EntityTypeBuilder<Schedule> builder)
    {
        builder.ToTable(StringTable.awd(-1524000999));
        builder.HasIndex(StringTable.awd(-1524000914)).IsUnique(true);

        builder.Property(x => x.Name)
            .UseCollation(StringTable.awd(-1524000909));

        // CronInfo is saved as a JSON string with default serializer options, and a stored JSON
        // null reads back as a new CronInfo rather than null.
        builder.Property(x => x.CronInfo)
            .HasConversion<string>(
                value => JsonSerializer.Serialize(value, JsonSerializerOptions.Default),
                value => JsonSerializer.Deserialize<CronInfo>(value, JsonSerializerOptions.Default) ?? new CronInfo());
    }
}
