/*
 * An Entity Framework Core migration that adds two nullable string columns to one table in Up and
 * drops them again in Down. BuildTargetModel records the whole model as it stands once this
 * migration is applied. Every table, column, type and entity name comes from StringTable.awd
 * lookups, so Up and Down must use matching keys to stay exact inverses.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using NodaTime;

namespace Miletra.Discovery.Hub.Persistence.Migrations;

[DbContext(typeof(HubContext))]
[Migration("20220728111828_ScanSummary")]
[ExcludeFromCodeCoverage]
public partial class ScanSummary : Migration
{
    /// <summary>
    /// Both columns go on the table keyed -1523976446 with the store type keyed -1524001372.
    /// Because they are nullable, existing rows simply get null and no default value is needed.
    /// </summary>
    protected override void Up(MigrationBuilder migrationBuilder)
    {
      migrationBuilder.AddColumn<string>(
            name: StringTable.awd(-1524000564),
            table: StringTable.awd(-1523976446),
            type: StringTable.awd(-1524001372),
            nullable: true);
      // Differs from the first column only in its name key (-1524000549 versus -1524000564).
      migrationBuilder.AddColumn<string>(
            name: StringTable.awd(-1524000549),
            table: StringTable.awd(-1523976446),
            type: StringTable.awd(-1524001372),
            nullable: true);
    }

    /// <summary>
    /// Reverses Up by dropping both columns with the same keys. Any values written to them since Up
    /// ran are lost.
    /// </summary>
    protected override void Down(MigrationBuilder migrationBuilder)
    {
      migrationBuilder.DropColumn(name: StringTable.awd(-1524000564), table: StringTable.awd(-1523976446));
      migrationBuilder.DropColumn(name: StringTable.awd(-1524000549), table: StringTable.awd(-1523976446));
    }

    /// <summary>
    /// The model built here is the target state EF Core associates with this migration. Changing it
    /// without changing Up would make the two disagree.
    /// </summary>
    protected override void BuildTargetModel(ModelBuilder modelBuilder)
    {
#pragma warning disable 612, 618
      // Sets a single model-wide annotation. Obsolete-member warnings 612 and 618 are suppressed
      // around this whole block.
      modelBuilder.HasAnnotation(StringTable.awd(-1524006526), StringTable.awd(-1523978143));

      // Each call configures the entity type with the given name through a separate method. Later
      // calls with an already used name reuse that entity type rather than creating a second one.
      modelBuilder.Entity(StringTable.awd(-1523977125), ConfigureEntity01);

      modelBuilder.Entity(StringTable.awd(-1524004802), ConfigureEntity02);

      modelBuilder.Entity(StringTable.awd(-1523977783), ConfigureEntity03);

      modelBuilder.Entity(StringTable.awd(-1524003959), ConfigureEntity04);

      modelBuilder.Entity(StringTable.awd(-1523978123), ConfigureEntity05);

      modelBuilder.Entity(StringTable.awd(-1523978148), ConfigureEntity06);

      modelBuilder.Entity(StringTable.awd(-1524004651), ConfigureEntity07);

      modelBuilder.Entity(StringTable.awd(-1523977341), ConfigureEntity08);

      modelBuilder.Entity(StringTable.awd(-1523977233), ConfigureEntity09);

      modelBuilder.Entity(StringTable.awd(-1523977263), ConfigureEntity10);

      modelBuilder.Entity(StringTable.awd(-1524004691), ConfigureEntity11);

      modelBuilder.Entity(StringTable.awd(-1523977935), ConfigureEntity12);

      modelBuilder.Entity(StringTable.awd(-1524003847), ConfigureEntity13);

      modelBuilder.Entity(StringTable.awd(-1524004724), ConfigureEntity14);

      modelBuilder.Entity(StringTable.awd(-1524004834), ConfigureEntity15);

      modelBuilder.Entity(StringTable.awd(-1523977467), ConfigureEntity16);

      modelBuilder.Entity(StringTable.awd(-1523976592), ConfigureEntity17);

      modelBuilder.Entity(StringTable.awd(-1524004799), ConfigureEntity18);

      modelBuilder.Entity(StringTable.awd(-1524003924), ConfigureEntity19);

      modelBuilder.Entity(StringTable.awd(-1523978032), ConfigureEntity20);

      modelBuilder.Entity(StringTable.awd(-1523977365), ConfigureEntity21);

      modelBuilder.Entity(StringTable.awd(-1524001179), ConfigureEntity22);

      modelBuilder.Entity(StringTable.awd(-1524001195), ConfigureEntity23);

      // Reuses the key from the first Entity call, so ConfigureEntity24 adds to the entity type
      // ConfigureEntity01 set up.
      modelBuilder.Entity(StringTable.awd(-1523977125), ConfigureEntity24);

      modelBuilder.Entity(StringTable.awd(-1524004802), ConfigureEntity25);

      modelBuilder.Entity(StringTable.awd(-1523977783), ConfigureEntity26);

      modelBuilder.Entity(StringTable.awd(-1524004651), ConfigureEntity27);

      modelBuilder.Entity(StringTable.awd(-1524004691), ConfigureEntity28);

      modelBuilder.Entity(StringTable.awd(-1523977935), ConfigureEntity29);

      modelBuilder.Entity(StringTable.awd(-1524003847), ConfigureEntity30);

      modelBuilder.Entity(StringTable.awd(-1524004834), ConfigureEntity31);

      modelBuilder.Entity(StringTable.awd(-1523976592), ConfigureEntity32);

      modelBuilder.Entity(StringTable.awd(-1524004799), ConfigureEntity33);

      modelBuilder.Entity(StringTable.awd(-1524001179), ConfigureEntity34);

      modelBuilder.Entity(StringTable.awd(-1524001195), ConfigureEntity35);

      // The key -1524004802 is configured a third time here, after ConfigureEntity02 and
      // ConfigureEntity25.
      modelBuilder.Entity(StringTable.awd(-1524004802), ConfigureEntity36);

      modelBuilder.Entity(StringTable.awd(-1524004691), ConfigureEntity37);

      modelBuilder.Entity(StringTable.awd(-1524004724), ConfigureEntity38);

      modelBuilder.Entity(StringTable.awd(-1523978032), ConfigureEntity39);
#pragma warning restore 612, 618
    }
}
