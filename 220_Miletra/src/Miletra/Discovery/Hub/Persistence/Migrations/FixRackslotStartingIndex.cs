/*
 * An Entity Framework Core migration that sets one integer column to 1 on two rows of one table,
 * and that records the model these rows belong to. Up issues two UpdateData calls that differ only
 * in the key value they match. Down is empty, so reverting this migration leaves the new values in
 * place. BuildTargetModel sets one model annotation and then applies entity configurations in a
 * fixed order. Every table, column, key and entity name comes from StringTable.awd with an integer
 * argument.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Miletra.Discovery.Hub.Persistence.Migrations
{
    [DbContext(typeof(HubContext))]
    [Migration("20220907081254_FixRackslotStartingIndex")]
    [ExcludeFromCodeCoverage]
    public partial class FixRackslotStartingIndex : Migration
    {
        /// <summary>
        /// Both updates share the table, key column and target column. Each becomes one UPDATE that
        /// sets the column to 1 on the row whose key column equals the given key value.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.UpdateData(
                table: StringTable.awd(-1524001683),
                keyColumn: StringTable.awd(-1524000914),
                keyValue: StringTable.awd(-1523974558),
                column: StringTable.awd(-1524002870),
                value: 1);

            // This is the same update as the one above, except that it matches a second key value.
            migrationBuilder.UpdateData(
                table: StringTable.awd(-1524001683),
                keyColumn: StringTable.awd(-1524000914),
                keyValue: StringTable.awd(-1523974585),
                column: StringTable.awd(-1524002870),
                value: 1);
        }

        /// <summary>
        /// The values the rows held before Up are not stored anywhere here, so there is nothing to
        /// restore on rollback.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }

        /// <summary>
        /// Describes the model as it stands once this migration is applied, attached to HubContext
        /// through the DbContext attribute.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            modelBuilder.HasAnnotation(StringTable.awd(-1524006526), StringTable.awd(-1523978143));

            // Each call finds or adds the entity type with the given name and runs its configure
            // method on it.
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
            // The arguments from here on repeat names already registered above. For example,
            // -1523977125 was first passed to ConfigureEntity01. These calls therefore add
            // configuration to existing entity types instead of creating new ones, and they must
            // run after the first registrations.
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
            modelBuilder.Entity(StringTable.awd(-1524004802), ConfigureEntity36);
            modelBuilder.Entity(StringTable.awd(-1524004691), ConfigureEntity37);
            modelBuilder.Entity(StringTable.awd(-1524004724), ConfigureEntity38);
            modelBuilder.Entity(StringTable.awd(-1523978032), ConfigureEntity39);
        }
    }
}
