/*
 * Reshapes the Asset table as an Entity Framework Core migration. Up removes four
 * maintenance-related columns and makes Status required with a default of READY. Down makes Status
 * optional again and re-creates the four columns as nullable, so after a rollback rows hold NULL
 * there, not the values Up discarded. BuildTargetModel describes the model as it stands after this
 * migration by registering entity types under names from StringTable.awd, each with a
 * configuration delegate. The nested ModelConfigCache keeps one lazily filled static field per
 * registration, so each delegate is created on first use and reused by later builds.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using NodaTime;

#nullable disable

namespace Miletra.Discovery.Hub.Persistence.Migrations
{
    [DbContext(typeof(HubContext))]
    [Migration("20230828133314_StripMaintenanceConfigMigration")]
    public partial class StripMaintenanceConfigMigration : Migration
    {
        /// <summary>
        /// EF Core creates migration instances through a parameterless constructor. The DbContext
        /// and Migration attributes above tie this class to HubContext and supply the id that
        /// orders it among the context's other migrations.
        /// </summary>
        public StripMaintenanceConfigMigration()
        {
        }
        /// <summary>
        /// Applies the schema change. Dropping a column deletes its data in every Asset row, so
        /// nothing removed here can be brought back by Down.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The four drops touch separate columns and do not depend on each other or on the
            // Status change that follows.
            migrationBuilder.DropColumn(
                name: "MaintenanceConfigHour",
                table: "Asset");

            // Column and table names must match the existing schema exactly; a mismatch makes the
            // generated DROP statement fail when the migration runs.
            migrationBuilder.DropColumn(
                name: "MaintenanceConfigDay",
                table: "Asset");

            // Like the two drops above, this removes only the column; no index or constraint on it
            // is handled separately in this method.
            migrationBuilder.DropColumn(
                name: "LastMaintenanceExecution_DayId",
                table: "Asset");

            migrationBuilder.DropColumn(
                name: "LastMaintenanceExecution_HourId",
                table: "Asset");

            // Status becomes NOT NULL with a column default of READY, so inserts that leave Status
            // out receive READY. The old type, CLR type and nullability describe the column as it
            // was, which lets the SQL generator see that only nullability and the default change
            // while the store type stays text.
            migrationBuilder.AlterColumn<string>(
                name: "Status",
                table: "Asset",
                type: "text",
                nullable: false,
                defaultValue: "READY",
                oldClrType: typeof(string),
                oldType: "text",
                oldNullable: true);
        }
        /// <summary>
        /// Undoes Up. The Status change, which Up made last, is reverted first, and then the four
        /// columns are added back in the same order Up dropped them.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Status becomes nullable again. No defaultValue is passed here, so the READY default
            // from Up is not restated by this call.
            migrationBuilder.AlterColumn<string>(
                name: "Status",
                table: "Asset",
                type: "text",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "text");

            // Re-created columns are nullable and have no default. After a rollback, every
            // existing Asset row therefore holds NULL in each of the four columns.
            migrationBuilder.AddColumn<int>(
                name: "MaintenanceConfigHour",
                table: "Asset",
                type: "integer",
                nullable: true);

            // Same form as the hour column above: a nullable integer store type with no default
            // value.
            migrationBuilder.AddColumn<int>(
                name: "MaintenanceConfigDay",
                table: "Asset",
                type: "integer",
                nullable: true);

            // The two LastMaintenanceExecution columns come back nullable, just like the two
            // config columns, so no existing row blocks their creation.
            migrationBuilder.AddColumn<long>(
                name: "LastMaintenanceExecution_DayId",
                table: "Asset",
                type: "integer",
                nullable: true);

            // Last step of Down. Once it runs, the Asset table has the same set of columns it had
            // before Up.
            migrationBuilder.AddColumn<long>(
                name: "LastMaintenanceExecution_HourId",
                table: "Asset",
                type: "integer",
                nullable: true);
        }

        /// <summary>
        /// Builds the target model, which is the shape of the model once this migration is applied.
        /// EF Core reads it through the migration's TargetModel; nothing in this method issues SQL
        /// against the database.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Stores the EF Core product version as an annotation on the model. It is metadata
            // only and does not change the schema.
            modelBuilder.HasAnnotation("ProductVersion", "8.0.0");

            // Each line registers an entity type under the name StringTable.awd returns for its
            // key and passes a configuration delegate. If the cache field is already set, its
            // delegate is used. Otherwise the method group on Instance is turned into a new
            // delegate, stored in the field and passed on, so later builds of the target model
            // skip that allocation.
            modelBuilder.Entity(StringTable.awd(-1523976875), ModelConfigCache.EntityConfigurator01 ?? (ModelConfigCache.EntityConfigurator01 = ModelConfigCache.Instance.ndf));
            modelBuilder.Entity(StringTable.awd(-1524006900), ModelConfigCache.EntityConfigurator02 ?? (ModelConfigCache.EntityConfigurator02 = ModelConfigCache.Instance.ndg));
            modelBuilder.Entity(StringTable.awd(-1524006788), ModelConfigCache.EntityConfigurator03 ?? (ModelConfigCache.EntityConfigurator03 = ModelConfigCache.Instance.ndh));
            modelBuilder.Entity(StringTable.awd(-1524005968), ModelConfigCache.EntityConfigurator04 ?? (ModelConfigCache.EntityConfigurator04 = ModelConfigCache.Instance.ndi));
            modelBuilder.Entity(StringTable.awd(-1523976748), ModelConfigCache.EntityConfigurator05 ?? (ModelConfigCache.EntityConfigurator05 = ModelConfigCache.Instance.ndj));
            modelBuilder.Entity(StringTable.awd(-1524006094), ModelConfigCache.EntityConfigurator06 ?? (ModelConfigCache.EntityConfigurator06 = ModelConfigCache.Instance.ndk));
            modelBuilder.Entity(StringTable.awd(-1524006027), ModelConfigCache.EntityConfigurator07 ?? (ModelConfigCache.EntityConfigurator07 = ModelConfigCache.Instance.ndl));
            modelBuilder.Entity(StringTable.awd(-1524006274), ModelConfigCache.EntityConfigurator08 ?? (ModelConfigCache.EntityConfigurator08 = ModelConfigCache.Instance.ndm));
            modelBuilder.Entity(StringTable.awd(-1524003415), ModelConfigCache.EntityConfigurator09 ?? (ModelConfigCache.EntityConfigurator09 = ModelConfigCache.Instance.ndn));
            modelBuilder.Entity(StringTable.awd(-1524003430), ModelConfigCache.EntityConfigurator10 ?? (ModelConfigCache.EntityConfigurator10 = ModelConfigCache.Instance.ndo));
            modelBuilder.Entity(StringTable.awd(-1524005256), ModelConfigCache.EntityConfigurator11 ?? (ModelConfigCache.EntityConfigurator11 = ModelConfigCache.Instance.ndp));
            // The key on this line appears again further down. Each line still has its own cache
            // field and delegate.
            modelBuilder.Entity(StringTable.awd(-1524005097), ModelConfigCache.EntityConfigurator12 ?? (ModelConfigCache.EntityConfigurator12 = ModelConfigCache.Instance.ndq));
            modelBuilder.Entity(StringTable.awd(-1524005215), ModelConfigCache.EntityConfigurator13 ?? (ModelConfigCache.EntityConfigurator13 = ModelConfigCache.Instance.ndr));
            modelBuilder.Entity(StringTable.awd(-1524005472), ModelConfigCache.EntityConfigurator14 ?? (ModelConfigCache.EntityConfigurator14 = ModelConfigCache.Instance.nds));
            modelBuilder.Entity(StringTable.awd(-1524003378), ModelConfigCache.EntityConfigurator15 ?? (ModelConfigCache.EntityConfigurator15 = ModelConfigCache.Instance.ndt));
            modelBuilder.Entity(StringTable.awd(-1524004920), ModelConfigCache.EntityConfigurator16 ?? (ModelConfigCache.EntityConfigurator16 = ModelConfigCache.Instance.ndu));
            modelBuilder.Entity(StringTable.awd(-1524005538), ModelConfigCache.EntityConfigurator17 ?? (ModelConfigCache.EntityConfigurator17 = ModelConfigCache.Instance.ndv));
            modelBuilder.Entity(StringTable.awd(-1524003584), ModelConfigCache.EntityConfigurator18 ?? (ModelConfigCache.EntityConfigurator18 = ModelConfigCache.Instance.ndw));
            modelBuilder.Entity(StringTable.awd(-1524003459), ModelConfigCache.EntityConfigurator19 ?? (ModelConfigCache.EntityConfigurator19 = ModelConfigCache.Instance.ndx));
            modelBuilder.Entity(StringTable.awd(-1523976807), ModelConfigCache.EntityConfigurator20 ?? (ModelConfigCache.EntityConfigurator20 = ModelConfigCache.Instance.ndy));
            modelBuilder.Entity(StringTable.awd(-1523977617), ModelConfigCache.EntityConfigurator21 ?? (ModelConfigCache.EntityConfigurator21 = ModelConfigCache.Instance.ndz));
            modelBuilder.Entity(StringTable.awd(-1524005687), ModelConfigCache.EntityConfigurator22 ?? (ModelConfigCache.EntityConfigurator22 = ModelConfigCache.Instance.nea));
            modelBuilder.Entity(StringTable.awd(-1524005162), ModelConfigCache.EntityConfigurator23 ?? (ModelConfigCache.EntityConfigurator23 = ModelConfigCache.Instance.neb));
            modelBuilder.Entity(StringTable.awd(-1524003811), ModelConfigCache.EntityConfigurator24 ?? (ModelConfigCache.EntityConfigurator24 = ModelConfigCache.Instance.nec));
            modelBuilder.Entity(StringTable.awd(-1524003717), ModelConfigCache.EntityConfigurator25 ?? (ModelConfigCache.EntityConfigurator25 = ModelConfigCache.Instance.ned));
            modelBuilder.Entity(StringTable.awd(-1524003027), ModelConfigCache.EntityConfigurator26 ?? (ModelConfigCache.EntityConfigurator26 = ModelConfigCache.Instance.nee));
            modelBuilder.Entity(StringTable.awd(-1524003060), ModelConfigCache.EntityConfigurator27 ?? (ModelConfigCache.EntityConfigurator27 = ModelConfigCache.Instance.nef));
            modelBuilder.Entity(StringTable.awd(-1524002960), ModelConfigCache.EntityConfigurator28 ?? (ModelConfigCache.EntityConfigurator28 = ModelConfigCache.Instance.neg));
            modelBuilder.Entity(StringTable.awd(-1524003225), ModelConfigCache.EntityConfigurator29 ?? (ModelConfigCache.EntityConfigurator29 = ModelConfigCache.Instance.neh));
            modelBuilder.Entity(StringTable.awd(-1524002899), ModelConfigCache.EntityConfigurator30 ?? (ModelConfigCache.EntityConfigurator30 = ModelConfigCache.Instance.nei));
            modelBuilder.Entity(StringTable.awd(-1523976781), ModelConfigCache.EntityConfigurator31 ?? (ModelConfigCache.EntityConfigurator31 = ModelConfigCache.Instance.nej));
            modelBuilder.Entity(StringTable.awd(-1524001179), ModelConfigCache.EntityConfigurator32 ?? (ModelConfigCache.EntityConfigurator32 = ModelConfigCache.Instance.nek));
            modelBuilder.Entity(StringTable.awd(-1524001195), ModelConfigCache.EntityConfigurator33 ?? (ModelConfigCache.EntityConfigurator33 = ModelConfigCache.Instance.nel));
            modelBuilder.Entity(StringTable.awd(-1524005220), ModelConfigCache.EntityConfigurator34 ?? (ModelConfigCache.EntityConfigurator34 = ModelConfigCache.Instance.nem));
            // This key was also used above. ModelBuilder.Entity called with a name that is already
            // registered configures that same entity type again instead of adding a second one.
            // When two keys yield the same name, the delegates are applied one after another to a
            // single entity.
            modelBuilder.Entity(StringTable.awd(-1524005097), ModelConfigCache.EntityConfigurator35 ?? (ModelConfigCache.EntityConfigurator35 = ModelConfigCache.Instance.nen));
            modelBuilder.Entity(StringTable.awd(-1524005215), ModelConfigCache.EntityConfigurator36 ?? (ModelConfigCache.EntityConfigurator36 = ModelConfigCache.Instance.neo));
            modelBuilder.Entity(StringTable.awd(-1524005472), ModelConfigCache.EntityConfigurator37 ?? (ModelConfigCache.EntityConfigurator37 = ModelConfigCache.Instance.nep));
            modelBuilder.Entity(StringTable.awd(-1524003378), ModelConfigCache.EntityConfigurator38 ?? (ModelConfigCache.EntityConfigurator38 = ModelConfigCache.Instance.neq));
            modelBuilder.Entity(StringTable.awd(-1524005538), ModelConfigCache.EntityConfigurator39 ?? (ModelConfigCache.EntityConfigurator39 = ModelConfigCache.Instance.ner));
            modelBuilder.Entity(StringTable.awd(-1524003584), ModelConfigCache.EntityConfigurator40 ?? (ModelConfigCache.EntityConfigurator40 = ModelConfigCache.Instance.nes));
            modelBuilder.Entity(StringTable.awd(-1523977617), ModelConfigCache.EntityConfigurator41 ?? (ModelConfigCache.EntityConfigurator41 = ModelConfigCache.Instance.net));
            modelBuilder.Entity(StringTable.awd(-1524003060), ModelConfigCache.EntityConfigurator42 ?? (ModelConfigCache.EntityConfigurator42 = ModelConfigCache.Instance.neu));
            modelBuilder.Entity(StringTable.awd(-1524002960), ModelConfigCache.EntityConfigurator43 ?? (ModelConfigCache.EntityConfigurator43 = ModelConfigCache.Instance.nev));
            modelBuilder.Entity(StringTable.awd(-1524003225), ModelConfigCache.EntityConfigurator44 ?? (ModelConfigCache.EntityConfigurator44 = ModelConfigCache.Instance.nex));
            modelBuilder.Entity(StringTable.awd(-1523976781), ModelConfigCache.EntityConfigurator45 ?? (ModelConfigCache.EntityConfigurator45 = ModelConfigCache.Instance.ney));
            modelBuilder.Entity(StringTable.awd(-1524001179), ModelConfigCache.EntityConfigurator46 ?? (ModelConfigCache.EntityConfigurator46 = ModelConfigCache.Instance.nez));
            modelBuilder.Entity(StringTable.awd(-1524001195), ModelConfigCache.EntityConfigurator47 ?? (ModelConfigCache.EntityConfigurator47 = ModelConfigCache.Instance.nfa));
            modelBuilder.Entity(StringTable.awd(-1524005220), ModelConfigCache.EntityConfigurator48 ?? (ModelConfigCache.EntityConfigurator48 = ModelConfigCache.Instance.nfb));
            modelBuilder.Entity(StringTable.awd(-1524005097), ModelConfigCache.EntityConfigurator49 ?? (ModelConfigCache.EntityConfigurator49 = ModelConfigCache.Instance.nfc));
            modelBuilder.Entity(StringTable.awd(-1524005472), ModelConfigCache.EntityConfigurator50 ?? (ModelConfigCache.EntityConfigurator50 = ModelConfigCache.Instance.nfd));
            modelBuilder.Entity(StringTable.awd(-1524004920), ModelConfigCache.EntityConfigurator51 ?? (ModelConfigCache.EntityConfigurator51 = ModelConfigCache.Instance.nfe));
            modelBuilder.Entity(StringTable.awd(-1524003027), ModelConfigCache.EntityConfigurator52 ?? (ModelConfigCache.EntityConfigurator52 = ModelConfigCache.Instance.nff));
            // Last registration. Adding an entity takes a new line here and a new field in
            // ModelConfigCache, because each line reads and writes only its own field.
            modelBuilder.Entity(StringTable.awd(-1524005220), ModelConfigCache.EntityConfigurator53 ?? (ModelConfigCache.EntityConfigurator53 = ModelConfigCache.Instance.nfg));
        }

        [Serializable]
        private sealed partial class ModelConfigCache
        {
            /// <summary>
            /// One static slot for each registration line in BuildTargetModel, null until the first
            /// build fills it. Because the slots are static, the cached delegates outlive any
            /// migration instance and are shared by all of them. If two threads build the model at
            /// once, both may create a delegate and assign it; either works, since both bind the
            /// same method on Instance.
            /// </summary>
            public static Action<EntityTypeBuilder> EntityConfigurator01;
            public static Action<EntityTypeBuilder> EntityConfigurator02;
            public static Action<EntityTypeBuilder> EntityConfigurator03;
            public static Action<EntityTypeBuilder> EntityConfigurator04;
            public static Action<EntityTypeBuilder> EntityConfigurator05;
            public static Action<EntityTypeBuilder> EntityConfigurator06;
            public static Action<EntityTypeBuilder> EntityConfigurator07;
            public static Action<EntityTypeBuilder> EntityConfigurator08;
            public static Action<EntityTypeBuilder> EntityConfigurator09;
            public static Action<EntityTypeBuilder> EntityConfigurator10;
            public static Action<EntityTypeBuilder> EntityConfigurator11;
            public static Action<EntityTypeBuilder> EntityConfigurator12;
            public static Action<EntityTypeBuilder> EntityConfigurator13;
            public static Action<EntityTypeBuilder> EntityConfigurator14;
            public static Action<EntityTypeBuilder> EntityConfigurator15;
            public static Action<EntityTypeBuilder> EntityConfigurator16;
            public static Action<EntityTypeBuilder> EntityConfigurator17;
            public static Action<EntityTypeBuilder> EntityConfigurator18;
            public static Action<EntityTypeBuilder> EntityConfigurator19;
            public static Action<EntityTypeBuilder> EntityConfigurator20;
            public static Action<EntityTypeBuilder> EntityConfigurator21;
            public static Action<EntityTypeBuilder> EntityConfigurator22;
            public static Action<EntityTypeBuilder> EntityConfigurator23;
            public static Action<EntityTypeBuilder> EntityConfigurator24;
            public static Action<EntityTypeBuilder> EntityConfigurator25;
            public static Action<EntityTypeBuilder> EntityConfigurator26;
            public static Action<EntityTypeBuilder> EntityConfigurator27;
            public static Action<EntityTypeBuilder> EntityConfigurator28;
            public static Action<EntityTypeBuilder> EntityConfigurator29;
            public static Action<EntityTypeBuilder> EntityConfigurator30;
            public static Action<EntityTypeBuilder> EntityConfigurator31;
            public static Action<EntityTypeBuilder> EntityConfigurator32;
            public static Action<EntityTypeBuilder> EntityConfigurator33;
            public static Action<EntityTypeBuilder> EntityConfigurator34;
            public static Action<EntityTypeBuilder> EntityConfigurator35;
            public static Action<EntityTypeBuilder> EntityConfigurator36;
            public static Action<EntityTypeBuilder> EntityConfigurator37;
            public static Action<EntityTypeBuilder> EntityConfigurator38;
            public static Action<EntityTypeBuilder> EntityConfigurator39;
            public static Action<EntityTypeBuilder> EntityConfigurator40;
            public static Action<EntityTypeBuilder> EntityConfigurator41;
            public static Action<EntityTypeBuilder> EntityConfigurator42;
            public static Action<EntityTypeBuilder> EntityConfigurator43;
            public static Action<EntityTypeBuilder> EntityConfigurator44;
            public static Action<EntityTypeBuilder> EntityConfigurator45;
            public static Action<EntityTypeBuilder> EntityConfigurator46;
            public static Action<EntityTypeBuilder> EntityConfigurator47;
            public static Action<EntityTypeBuilder> EntityConfigurator48;
            public static Action<EntityTypeBuilder> EntityConfigurator49;
            public static Action<EntityTypeBuilder> EntityConfigurator50;
            public static Action<EntityTypeBuilder> EntityConfigurator51;
            public static Action<EntityTypeBuilder> EntityConfigurator52;
            /// <summary>
            /// Each field is read and written by exactly one line in BuildTargetModel. If a field
            /// were reused for two lines, the second line would get the first line's delegate once
            /// the field is set.
            /// </summary>
            public static Action<EntityTypeBuilder> EntityConfigurator53;
            /// <summary>
            /// The single object the cached delegates are bound to. It is created during type
            /// initialization and is readonly, so every delegate targets the same instance.
            /// </summary>
            public static readonly ModelConfigCache Instance = new ModelConfigCache();

            /// <summary>
            /// Empty public constructor; within this file, Instance is the only object of this
            /// class that gets created.
            /// </summary>
            public ModelConfigCache()
            {
            }
        }
    }
}
