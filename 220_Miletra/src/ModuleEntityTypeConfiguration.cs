/*
 * Maps the Module entity to its database table for Entity Framework Core. The extended-information
 * dictionary is stored as compact JSON text, and a null deserialization result is read back as an
 * empty dictionary. Firmware history and bus configurations are deleted along with their module,
 * and firmware history loads with every module query.
 */
using Miletra.Discovery.Hub.Persistence;
using Miletra.Discovery.Hub.Persistence.Mapping;
using Miletra.Discovery.Model;
using Miletra.Discovery.Model.OT;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Collections.Generic;
using System.Text.Json;

internal sealed class ModuleEntityTypeConfiguration : IEntityTypeConfiguration<Module>
{
    /// <summary>
    /// Used in both conversion directions, so IP address values round-trip through the same
    /// converter.
    /// </summary>
    private readonly JsonSerializerOptions _metadataJsonOptions = new()
    {
        WriteIndented = false,
        Converters = { new Miletra.Discovery.Common.Converters.JsonConverters.IPAddressJsonConverter() }
    };

    /// <summary>
    /// The column holds text, so this comparer is what lets change tracking notice edits made
    /// inside the dictionary.
    /// </summary>
    private readonly DictionaryComparer _extendedInfoComparer = new();

    public void Configure(EntityTypeBuilder<Module> entity)
    {
        entity.ToTable(Constants.DbTableName.Module);
        entity.Property(p => p.Name).HasDefaultValue(Constants.DevicesTable.DefaultNameValue);

        //Dictionary<string,string> custom conversion
        entity.Property(m => m.ExtendedInformation)
                    .HasConversion(
                        d => JsonSerializer.Serialize(d, _metadataJsonOptions),
                        j => JsonSerializer.Deserialize<Dictionary<string, string>>(j, _metadataJsonOptions) ?? new(),
                        _extendedInfoComparer
                );

        entity.HasIndex(x => x.SerialNumber);
        entity.HasIndex(x => x.Mac);

        entity.HasMany(e => e.FirmwareHistory)
                .WithOne()
                .OnDelete(DeleteBehavior.Cascade);

        entity.HasMany(x => x.BusConfigs)
                .WithOne()
                .OnDelete(DeleteBehavior.Cascade);

        entity.Navigation(x => x.FirmwareHistory).AutoInclude();
        // Each derived module type keeps its own table, which is joined to this one.
        entity.UseTptMappingStrategy();

    }
}
