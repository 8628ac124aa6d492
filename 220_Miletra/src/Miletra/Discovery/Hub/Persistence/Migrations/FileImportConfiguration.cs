/*
 * Adds a FilterCredential table to a SQLite database that links DiscoveryFilters rows to
 * Credential rows, with an AccessCount per link, and removes it again on rollback. EF Core runs Up
 * when the migration is applied and Down when it is reverted. Down drops only the table that Up
 * creates, so the two undo each other. BuildTargetModel rebuilds the full model as it stands after
 * this step, and EF diffs the next migration against it; it does not change the database itself.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
#nullable disable

namespace Miletra.Discovery.Hub.Persistence.Migrations {
    /// <inheritdoc />
    [DbContext(typeof(HubContext))]
    [Migration("20230808112446_FileImportConfiguration")]
    public partial class FileImportConfiguration : Migration {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder) {
            // Id is a surrogate key filled by SQLite autoincrement, so the schema puts no
            // uniqueness on the two foreign key columns, and the same filter and credential pair
            // can appear in more than one row. All four columns are non-null, so every insert must
            // supply both ids and an AccessCount.
            migrationBuilder.CreateTable(
                name: "FilterCredential",
                columns: table => new {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    DiscoveryFiltersId = table.Column<long>(type: "INTEGER", nullable: false),
                    CredentialId = table.Column<long>(type: "INTEGER", nullable: false),
                    AccessCount = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table => {
                    table.PrimaryKey("PK_FilterCredential", x => x.Id);
                    // Cascade means that deleting a Credential row also deletes every
                    // FilterCredential row that points at it, so existing links never block that
                    // delete.
                    table.ForeignKey(
                        name: "FK_FilterCredential_Credential_CredentialId",
                        column: x => x.CredentialId,
                        principalTable: "Credential",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // The same cascade rule applies to DiscoveryFilters: removing a filter removes
                    // all of its links.
                    table.ForeignKey(
                        name: "FK_FilterCredential_DiscoveryFilters_DiscoveryFiltersId",
                        column: x => x.DiscoveryFiltersId,
                        principalTable: "DiscoveryFilters",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder) {
            // Dropping the table discards every link row and its AccessCount, and leaves
            // Credential and DiscoveryFilters unchanged.
            migrationBuilder.DropTable(
                name: "FilterCredential");
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder) {
            // Records the EF Core version that produced this snapshot.
            modelBuilder.HasAnnotation("ProductVersion", "7.0.8");

            // Each of these first thirty calls registers a distinct entity name, so every entity
            // type already exists in the model before any later call refers to it again.
            modelBuilder.Entity(StringTable.Get(-1524006900), ConfigureEntity01);
            modelBuilder.Entity(StringTable.Get(-1524006788), ConfigureEntity02);
            modelBuilder.Entity(StringTable.Get(-1524005968), ConfigureEntity03);
            modelBuilder.Entity(StringTable.Get(-1524006094), ConfigureEntity04);
            modelBuilder.Entity(StringTable.Get(-1524006027), ConfigureEntity05);
            modelBuilder.Entity(StringTable.Get(-1524006274), ConfigureEntity06);
            modelBuilder.Entity(StringTable.Get(-1524003415), ConfigureEntity07);
            modelBuilder.Entity(StringTable.Get(-1524003430), ConfigureEntity08);
            modelBuilder.Entity(StringTable.Get(-1524003459), ConfigureEntity09);
            modelBuilder.Entity(StringTable.Get(-1524005162), ConfigureEntity10);
            modelBuilder.Entity(StringTable.Get(-1524003811), ConfigureEntity11);
            modelBuilder.Entity(StringTable.Get(-1524003717), ConfigureEntity12);
            modelBuilder.Entity(StringTable.Get(-1524003027), ConfigureEntity13);
            modelBuilder.Entity(StringTable.Get(-1524003060), ConfigureEntity14);
            modelBuilder.Entity(StringTable.Get(-1524002960), ConfigureEntity15);
            modelBuilder.Entity(StringTable.Get(-1524003225), ConfigureEntity16);
            modelBuilder.Entity(StringTable.Get(-1524002899), ConfigureEntity17);
            modelBuilder.Entity(StringTable.Get(-1524003959), ConfigureEntity18);
            modelBuilder.Entity(StringTable.Get(-1524004631), ConfigureEntity19);
            modelBuilder.Entity(StringTable.Get(-1524004651), ConfigureEntity20);
            modelBuilder.Entity(StringTable.Get(-1524004691), ConfigureEntity21);
            modelBuilder.Entity(StringTable.Get(-1524003847), ConfigureEntity22);
            modelBuilder.Entity(StringTable.Get(-1524004724), ConfigureEntity23);
            modelBuilder.Entity(StringTable.Get(-1524004834), ConfigureEntity24);
            modelBuilder.Entity(StringTable.Get(-1524004055), ConfigureEntity25);
            modelBuilder.Entity(StringTable.Get(-1524004799), ConfigureEntity26);
            modelBuilder.Entity(StringTable.Get(-1524003924), ConfigureEntity27);
            modelBuilder.Entity(StringTable.Get(-1524001179), ConfigureEntity28);
            modelBuilder.Entity(StringTable.Get(-1524001195), ConfigureEntity29);
            modelBuilder.Entity(StringTable.Get(-1524004802), ConfigureEntity30);

            // This group reuses names registered above. Calling Entity with an existing name
            // returns that same entity type, so these callbacks add configuration to it rather
            // than creating a second type. Placing them after the first group means each entity
            // they touch is already defined.
            modelBuilder.Entity(StringTable.Get(-1524003060), ConfigureEntity31);
            modelBuilder.Entity(StringTable.Get(-1524002960), ConfigureEntity32);
            modelBuilder.Entity(StringTable.Get(-1524003225), ConfigureEntity33);
            modelBuilder.Entity(StringTable.Get(-1524004631), ConfigureEntity34);
            modelBuilder.Entity(StringTable.Get(-1524004651), ConfigureEntity35);
            modelBuilder.Entity(StringTable.Get(-1524004691), ConfigureEntity36);
            modelBuilder.Entity(StringTable.Get(-1524003847), ConfigureEntity37);
            modelBuilder.Entity(StringTable.Get(-1524004834), ConfigureEntity38);
            modelBuilder.Entity(StringTable.Get(-1524004055), ConfigureEntity39);
            modelBuilder.Entity(StringTable.Get(-1524004799), ConfigureEntity40);
            modelBuilder.Entity(StringTable.Get(-1524001179), ConfigureEntity41);
            modelBuilder.Entity(StringTable.Get(-1524001195), ConfigureEntity42);
            modelBuilder.Entity(StringTable.Get(-1524004802), ConfigureEntity43);

            // These five names also come from the first group, and three of them were configured
            // again in the group above. Each one gets a further configuration pass in the same
            // way.
            modelBuilder.Entity(StringTable.Get(-1524003027), ConfigureEntity44);
            modelBuilder.Entity(StringTable.Get(-1524004631), ConfigureEntity45);
            modelBuilder.Entity(StringTable.Get(-1524004691), ConfigureEntity46);
            modelBuilder.Entity(StringTable.Get(-1524004724), ConfigureEntity47);
            modelBuilder.Entity(StringTable.Get(-1524004802), ConfigureEntity48);
        }
    }
}
