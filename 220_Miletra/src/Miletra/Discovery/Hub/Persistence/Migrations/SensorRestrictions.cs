/*
 * Adds one nullable string column to an existing table of the HubContext database, and removes it
 * again when the migration is reverted. Up and Down look up the column name, the table name and
 * the store type through StringTable.awd, and both use the same keys, so Down drops exactly the
 * column that Up added. BuildTargetModel describes the whole model as it stands after this step.
 * It sets one model-wide annotation and then registers entity types one after another, handing
 * each to its own ConfigureEntity callback.
 */
#nullable disable

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Miletra.Discovery.Hub.Persistence.Migrations;

/// <inheritdoc />
[DbContext(typeof(HubContext))]
[Migration("20231023123111_SensorRestrictions")]
public partial class SensorRestrictions : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Because the column is nullable, the table's existing rows need no default value and get
        // NULL in the new column.
        migrationBuilder.AddColumn<string>(
            name: StringTable.awd(-1524000001),
            table: StringTable.awd(-1524000954),
            type: StringTable.awd(-1524001372),
            nullable: true);
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // These are the same two keys Up uses, so reverting removes only the column added there,
        // and any values stored in it are lost.
        migrationBuilder.DropColumn(
            name: StringTable.awd(-1524000001),
            table: StringTable.awd(-1524000954));
    }

    /// <inheritdoc />
    protected override void BuildTargetModel(ModelBuilder modelBuilder)
    {
#pragma warning disable 612, 618
        // This is a model-level annotation; like every name in this migration, its key and value
        // are looked up through the string table.
        modelBuilder
            .HasAnnotation(StringTable.awd(-1524006526), StringTable.awd(-1523979108));

        // Each Entity call adds the named entity type to the model if it is not there yet, then
        // runs the given callback on its builder. Configuration is therefore applied in the order
        // of these calls.
        modelBuilder.Entity(StringTable.awd(-1524006900), ConfigureEntity01);
        modelBuilder.Entity(StringTable.awd(-1524006788), ConfigureEntity02);
        modelBuilder.Entity(StringTable.awd(-1524005968), ConfigureEntity03);
        modelBuilder.Entity(StringTable.awd(-1524005908), ConfigureEntity04);
        modelBuilder.Entity(StringTable.awd(-1523976748), ConfigureEntity05);
        modelBuilder.Entity(StringTable.awd(-1524006094), ConfigureEntity06);
        modelBuilder.Entity(StringTable.awd(-1524006027), ConfigureEntity07);
        modelBuilder.Entity(StringTable.awd(-1524006274), ConfigureEntity08);
        modelBuilder.Entity(StringTable.awd(-1524003415), ConfigureEntity09);
        modelBuilder.Entity(StringTable.awd(-1524003430), ConfigureEntity10);
        modelBuilder.Entity(StringTable.awd(-1524005256), ConfigureEntity11);
        modelBuilder.Entity(StringTable.awd(-1524005097), ConfigureEntity12);
        modelBuilder.Entity(StringTable.awd(-1524005215), ConfigureEntity13);
        modelBuilder.Entity(StringTable.awd(-1524005472), ConfigureEntity14);
        modelBuilder.Entity(StringTable.awd(-1524003378), ConfigureEntity15);
        modelBuilder.Entity(StringTable.awd(-1524004920), ConfigureEntity16);
        modelBuilder.Entity(StringTable.awd(-1524005538), ConfigureEntity17);
        modelBuilder.Entity(StringTable.awd(-1524003584), ConfigureEntity18);
        modelBuilder.Entity(StringTable.awd(-1524003459), ConfigureEntity19);
        modelBuilder.Entity(StringTable.awd(-1523976807), ConfigureEntity20);
        modelBuilder.Entity(StringTable.awd(-1524005749), ConfigureEntity21);
        modelBuilder.Entity(StringTable.awd(-1524005687), ConfigureEntity22);
        modelBuilder.Entity(StringTable.awd(-1524005162), ConfigureEntity23);
        modelBuilder.Entity(StringTable.awd(-1524003811), ConfigureEntity24);
        modelBuilder.Entity(StringTable.awd(-1524003717), ConfigureEntity25);
        modelBuilder.Entity(StringTable.awd(-1524003027), ConfigureEntity26);
        modelBuilder.Entity(StringTable.awd(-1524003060), ConfigureEntity27);
        modelBuilder.Entity(StringTable.awd(-1524002960), ConfigureEntity28);
        modelBuilder.Entity(StringTable.awd(-1524003225), ConfigureEntity29);
        modelBuilder.Entity(StringTable.awd(-1524002899), ConfigureEntity30);
        modelBuilder.Entity(StringTable.awd(-1523976781), ConfigureEntity31);
        modelBuilder.Entity(StringTable.awd(-1524000868), ConfigureEntity32);
        modelBuilder.Entity(StringTable.awd(-1524001179), ConfigureEntity33);
        modelBuilder.Entity(StringTable.awd(-1524001195), ConfigureEntity34);
        modelBuilder.Entity(StringTable.awd(-1524005220), ConfigureEntity35);
        // This name is the one already passed with ConfigureEntity12, so ConfigureEntity36
        // configures that same entity type on top of what the earlier callback set. From here on
        // several names repeat in the same way.
        modelBuilder.Entity(StringTable.awd(-1524005097), ConfigureEntity36);
        modelBuilder.Entity(StringTable.awd(-1524005215), ConfigureEntity37);
        modelBuilder.Entity(StringTable.awd(-1524005472), ConfigureEntity38);
        modelBuilder.Entity(StringTable.awd(-1524003378), ConfigureEntity39);
        modelBuilder.Entity(StringTable.awd(-1524005538), ConfigureEntity40);
        modelBuilder.Entity(StringTable.awd(-1524003584), ConfigureEntity41);
        modelBuilder.Entity(StringTable.awd(-1524005749), ConfigureEntity42);
        modelBuilder.Entity(StringTable.awd(-1524003060), ConfigureEntity43);
        modelBuilder.Entity(StringTable.awd(-1524002960), ConfigureEntity44);
        modelBuilder.Entity(StringTable.awd(-1524003225), ConfigureEntity45);
        modelBuilder.Entity(StringTable.awd(-1523976781), ConfigureEntity46);
        modelBuilder.Entity(StringTable.awd(-1524000868), ConfigureEntity47);
        modelBuilder.Entity(StringTable.awd(-1524001179), ConfigureEntity48);
        modelBuilder.Entity(StringTable.awd(-1524001195), ConfigureEntity49);
        modelBuilder.Entity(StringTable.awd(-1524005220), ConfigureEntity50);
        // This is the third use of the name given with ConfigureEntity12 and ConfigureEntity36,
        // and all three callbacks shape a single entity type.
        modelBuilder.Entity(StringTable.awd(-1524005097), ConfigureEntity51);
        modelBuilder.Entity(StringTable.awd(-1524005472), ConfigureEntity52);
        modelBuilder.Entity(StringTable.awd(-1524004920), ConfigureEntity53);
        modelBuilder.Entity(StringTable.awd(-1524003027), ConfigureEntity54);
        // This name was also passed with ConfigureEntity35 and ConfigureEntity50, so
        // ConfigureEntity55 is the last of three callbacks applied to that entity type.
        modelBuilder.Entity(StringTable.awd(-1524005220), ConfigureEntity55);
#pragma warning restore 612, 618
    }
}
