/*
 * Maps the ScanTargetExclusion entity to its relational table for Entity Framework Core, taking
 * the table name from StringTable.awd at run time instead of a string literal.
 */
#pragma warning disable 219, 162

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

internal sealed class ScanTargetExclusionConfiguration : Microsoft.EntityFrameworkCore.IEntityTypeConfiguration<Miletra.Discovery.Model.Scan.ScanTargetExclusion>
{
    public void Configure(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<Miletra.Discovery.Model.Scan.ScanTargetExclusion> builder)
    {
        // Only the table name is set here, so keys, columns and relationships follow EF Core
        // conventions unless they are configured elsewhere.
        Microsoft.EntityFrameworkCore.RelationalEntityTypeBuilderExtensions.ToTable<Miletra.Discovery.Model.Scan.ScanTargetExclusion>(builder, StringTable.awd(-1524001017));
    }
}
