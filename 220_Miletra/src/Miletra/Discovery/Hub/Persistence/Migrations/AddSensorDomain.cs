/*
 * Evolves the hub database schema by one step: Up adds a nullable text column named Domain to the
 * sensors table, and Down removes it again. BuildTargetModel describes the entity model as it
 * stands once this migration has run. It builds that model in three passes over the entity types:
 * first each type's own configuration, then relationships, then navigations. The DbContext
 * attribute ties the migration to HubContext, and the Migration attribute's id orders it among the
 * other migrations.
 */
using Miletra.Discovery.Hub.Persistence;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using NodaTime;

#nullable disable

namespace Miletra.Discovery.Hub.Persistence.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(HubContext))]
    [Migration("20230623071741_AddSensorDomain")]
    public partial class AddSensorDomain : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is nullable, so existing sensor rows need no value and simply hold NULL;
            // making it required would call for a default value for those rows.
            migrationBuilder.AddColumn<string>(
                name: "Domain",
                table: "sensors",
                type: "TEXT",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // This exactly reverses Up, and any values already stored in Domain are lost when the
            // column is dropped.
            migrationBuilder.DropColumn(
                name: "Domain",
                table: "sensors");
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Records the EF Core version the model was built with, as an annotation on the model
            // itself.
            modelBuilder
                .HasAnnotation("ProductVersion", "7.0.5");

            // In the first pass, every entity type is declared through its own configuration
            // callback before any relationship is set up, so a later relationship can refer to any
            // of these types by name.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Domain.Pingable.Pingable", ConfigurePingable);
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Domain.Pingable.PingableLink", ConfigurePingableLink);
            modelBuilder.Entity(EntityType03, ConfigureEntityType03);
            modelBuilder.Entity(EntityType04, ConfigureEntityType04);
            modelBuilder.Entity(EntityType05, ConfigureEntityType05);
            modelBuilder.Entity(EntityType06, ConfigureEntityType06);
            modelBuilder.Entity(EntityType07, ConfigureEntityType07);
            modelBuilder.Entity(EntityType08, ConfigureEntityType08);
            modelBuilder.Entity(EntityType09, ConfigureEntityType09);
            modelBuilder.Entity(EntityType10, ConfigureEntityType10);
            modelBuilder.Entity(EntityType11, ConfigureEntityType11);
            modelBuilder.Entity(EntityType12, ConfigureEntityType12);
            modelBuilder.Entity(EntityType13, ConfigureEntityType13);
            modelBuilder.Entity(EntityType14, ConfigureEntityType14);
            modelBuilder.Entity(EntityType15, ConfigureEntityType15);
            modelBuilder.Entity(EntityType16, ConfigureEntityType16);
            modelBuilder.Entity(EntityType17, ConfigureEntityType17);
            modelBuilder.Entity(EntityType18, ConfigureEntityType18);
            modelBuilder.Entity(EntityType19, ConfigureEntityType19);
            modelBuilder.Entity(EntityType20, ConfigureEntityType20);
            modelBuilder.Entity(EntityType21, ConfigureEntityType21);
            modelBuilder.Entity(EntityType22, ConfigureEntityType22);
            modelBuilder.Entity(EntityType23, ConfigureEntityType23);
            modelBuilder.Entity(EntityType24, ConfigureEntityType24);
            modelBuilder.Entity(EntityType25, ConfigureEntityType25);
            modelBuilder.Entity(EntityType26, ConfigureEntityType26);

            // In the second pass, only the listed subset of types configures relationships, and it
            // runs after all types exist so that each relationship can name its target type.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Domain.Pingable.Pingable", ConfigurePingableRelationships);
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Domain.Pingable.PingableLink", ConfigurePingableLinkRelationships);
            modelBuilder.Entity(EntityType12, ConfigureEntityType12Relationships);
            modelBuilder.Entity(EntityType13, ConfigureEntityType13Relationships);
            modelBuilder.Entity(EntityType16, ConfigureEntityType16Relationships);
            modelBuilder.Entity(EntityType17, ConfigureEntityType17Relationships);
            modelBuilder.Entity(EntityType18, ConfigureEntityType18Relationships);
            modelBuilder.Entity(EntityType19, ConfigureEntityType19Relationships);
            modelBuilder.Entity(EntityType21, ConfigureEntityType21Relationships);
            modelBuilder.Entity(EntityType22, ConfigureEntityType22Relationships);
            modelBuilder.Entity(EntityType23, ConfigureEntityType23Relationships);
            modelBuilder.Entity(EntityType25, ConfigureEntityType25Relationships);
            modelBuilder.Entity(EntityType26, ConfigureEntityType26Relationships);

            // Navigations come last because a navigation can only be configured once the
            // relationship it belongs to has been defined in the second pass.
            modelBuilder.Entity(EntityType12, ConfigureEntityType12Navigations);
            modelBuilder.Entity(EntityType17, ConfigureEntityType17Navigations);
            modelBuilder.Entity(EntityType20, ConfigureEntityType20Navigations);
        }
    }
}
