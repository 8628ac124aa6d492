/*
 * Changes the Type column of the Credentials table from nullable to required and back, as an
 * Entity Framework Core migration. Up makes the column non-null with a default, and Down restores
 * nullability. BuildTargetModel describes the whole model as it stands once this migration is
 * applied, registering each entity type by a name fetched from StringTable and configuring it with
 * a matching ConfigureEntity method.
 */
#nullable disable

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Miletra.Discovery.Hub.Persistence.Migrations
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(global::Miletra.Discovery.Hub.Persistence.HubContext))]
    [global::Microsoft.EntityFrameworkCore.Migrations.Migration("20230914115205_ScanCredentialChange")]
    public partial class ScanCredentialChange : global::Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Keeps the column as TEXT and changes only its nullability and default. The
            // oldClrType, oldType and oldNullable arguments describe the column's current state so
            // the provider can generate the right change. The default gives a value to inserts
            // that omit Type once the column no longer accepts null.
            migrationBuilder.AlterColumn<string>(
                name: "Type",
                table: "Credentials",
                type: "TEXT",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "TEXT",
                oldNullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Makes Type nullable again. No defaultValue is passed here, so after rolling back the
            // column has no default. Values already stored stay as they are.
            migrationBuilder.AlterColumn<string>(
                name: "Type",
                table: "Credentials",
                type: "TEXT",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "TEXT");
        }

        /// <summary>
        /// EF Core reads this model as the schema snapshot for this migration, so it must match the
        /// entity configuration at the point Up has run. Editing it without changing Up and Down
        /// would make the snapshot disagree with the migration.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Records the EF Core tooling version as a model annotation; it does not change the
            // schema.
            modelBuilder
                .HasAnnotation("ProductVersion", "8.0.6");

            // Each call adds or looks up an entity type by the name StringTable.Get returns for
            // its key, then runs the paired action on that entity's builder. The numeric keys are
            // passed through as they are and must not be changed.
            modelBuilder.Entity(StringTable.Get(-1524006900), ConfigureEntity01);
            modelBuilder.Entity(StringTable.Get(-1524006788), ConfigureEntity02);
            modelBuilder.Entity(StringTable.Get(-1524005968), ConfigureEntity03);
            modelBuilder.Entity(StringTable.Get(-1524005908), ConfigureEntity04);
            modelBuilder.Entity(StringTable.Get(-1523976748), ConfigureEntity05);
            modelBuilder.Entity(StringTable.Get(-1524006094), ConfigureEntity06);
            modelBuilder.Entity(StringTable.Get(-1524006027), ConfigureEntity07);
            modelBuilder.Entity(StringTable.Get(-1524006274), ConfigureEntity08);
            modelBuilder.Entity(StringTable.Get(-1524003415), ConfigureEntity09);
            modelBuilder.Entity(StringTable.Get(-1524003430), ConfigureEntity10);
            modelBuilder.Entity(StringTable.Get(-1524005256), ConfigureEntity11);
            // This key appears again in the two groups below. If Get returns the same name each
            // time, those later calls reach this same entity type, and their actions add to its
            // configuration rather than creating a second type.
            modelBuilder.Entity(StringTable.Get(-1524005097), ConfigureEntity12);
            modelBuilder.Entity(StringTable.Get(-1524005215), ConfigureEntity13);
            modelBuilder.Entity(StringTable.Get(-1524005472), ConfigureEntity14);
            modelBuilder.Entity(StringTable.Get(-1524003378), ConfigureEntity15);
            modelBuilder.Entity(StringTable.Get(-1524004920), ConfigureEntity16);
            modelBuilder.Entity(StringTable.Get(-1524005538), ConfigureEntity17);
            modelBuilder.Entity(StringTable.Get(-1524003584), ConfigureEntity18);
            modelBuilder.Entity(StringTable.Get(-1524003459), ConfigureEntity19);
            modelBuilder.Entity(StringTable.Get(-1523976807), ConfigureEntity20);
            modelBuilder.Entity(StringTable.Get(-1523977617), ConfigureEntity21);
            modelBuilder.Entity(StringTable.Get(-1524005687), ConfigureEntity22);
            modelBuilder.Entity(StringTable.Get(-1524005162), ConfigureEntity23);
            modelBuilder.Entity(StringTable.Get(-1524003811), ConfigureEntity24);
            modelBuilder.Entity(StringTable.Get(-1524003717), ConfigureEntity25);
            modelBuilder.Entity(StringTable.Get(-1524003027), ConfigureEntity26);
            modelBuilder.Entity(StringTable.Get(-1524003060), ConfigureEntity27);
            modelBuilder.Entity(StringTable.Get(-1524002960), ConfigureEntity28);
            modelBuilder.Entity(StringTable.Get(-1524003225), ConfigureEntity29);
            modelBuilder.Entity(StringTable.Get(-1524002899), ConfigureEntity30);
            modelBuilder.Entity(StringTable.Get(-1523976781), ConfigureEntity31);
            modelBuilder.Entity(StringTable.Get(-1524000868), ConfigureEntity32);
            modelBuilder.Entity(StringTable.Get(-1524001179), ConfigureEntity33);
            modelBuilder.Entity(StringTable.Get(-1524001195), ConfigureEntity34);
            modelBuilder.Entity(StringTable.Get(-1524005220), ConfigureEntity35);

            // This group and the next reuse keys from the first group. ModelBuilder.Entity returns
            // the existing entity type for a known name, so these actions extend entities already
            // registered above.
            modelBuilder.Entity(StringTable.Get(-1524005097), ConfigureEntity36);
            modelBuilder.Entity(StringTable.Get(-1524005215), ConfigureEntity37);
            modelBuilder.Entity(StringTable.Get(-1524005472), ConfigureEntity38);
            modelBuilder.Entity(StringTable.Get(-1524003378), ConfigureEntity39);
            modelBuilder.Entity(StringTable.Get(-1524005538), ConfigureEntity40);
            modelBuilder.Entity(StringTable.Get(-1524003584), ConfigureEntity41);
            modelBuilder.Entity(StringTable.Get(-1523977617), ConfigureEntity42);
            modelBuilder.Entity(StringTable.Get(-1524003060), ConfigureEntity43);
            modelBuilder.Entity(StringTable.Get(-1524002960), ConfigureEntity44);
            modelBuilder.Entity(StringTable.Get(-1524003225), ConfigureEntity45);
            modelBuilder.Entity(StringTable.Get(-1523976781), ConfigureEntity46);
            modelBuilder.Entity(StringTable.Get(-1524000868), ConfigureEntity47);
            modelBuilder.Entity(StringTable.Get(-1524001179), ConfigureEntity48);
            modelBuilder.Entity(StringTable.Get(-1524001195), ConfigureEntity49);
            modelBuilder.Entity(StringTable.Get(-1524005220), ConfigureEntity50);

            // The last group configures five entities that were already configured in one or both
            // earlier groups.
            modelBuilder.Entity(StringTable.Get(-1524005097), ConfigureEntity51);
            modelBuilder.Entity(StringTable.Get(-1524005472), ConfigureEntity52);
            modelBuilder.Entity(StringTable.Get(-1524004920), ConfigureEntity53);
            modelBuilder.Entity(StringTable.Get(-1524003027), ConfigureEntity54);
            // This key is used once in each of the three groups, so the name it returns is
            // configured by ConfigureEntity35, ConfigureEntity50 and ConfigureEntity55 in that
            // order.
            modelBuilder.Entity(StringTable.Get(-1524005220), ConfigureEntity55);
        }
    }
}
