/*
 * Describes, as a string-keyed EF Core model snapshot, the database shape that the SRTPProtocol
 * migration targets, while the partial half that carries the Migration attribute supplies Up,
 * which seeds rows into Factsets, InventoryItems and ScanTasks. Each explicit entity block names
 * its CLR properties, maps them to PostgreSQL column types, and sets keys, indexes and table
 * names. After the five explicit blocks, further entities are registered only by a name and a
 * configuration method. EF Core diffs this target model against the previous snapshot, so the
 * blocks must match the schema the migration leaves in place.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using NodaTime;

#nullable disable

namespace Miletra.Discovery.Hub.Persistence.Migrations
{
    /// <inheritdoc />
    public partial class SRTPProtocol : Migration
    {
        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            modelBuilder
                .HasAnnotation("ProductVersion", "8.0.0");

            // Entities are addressed by full type-name strings rather than CLR types, so this
            // snapshot compiles without referencing those classes; the strings must still equal
            // the names the live model uses, or diffs will see a dropped table and a new one.
            modelBuilder.Entity("Miletra.Discovery.Common.Model.Database.AssetSymbolAssociation", b =>
                {
                    // ValueGeneratedOnAdd on a Guid key lets EF Core create the value on the
                    // client when an inserted entity still holds an empty Guid, so callers need
                    // not set Id themselves.
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uuid");

                    b.Property<Guid>("Constant")
                        .HasColumnType("uuid");

                    b.Property<Guid>("JobId")
                        .HasColumnType("uuid");

                    b.Property<Guid>("Symbol")
                        .HasColumnType("uuid");

                    b.HasKey("Id");

                    b.HasIndex("JobId");

                    // The two composite indexes list the same columns in opposite order, so a
                    // filter on Symbol alone or on Constant alone each finds an index whose
                    // leading column matches; removing either slows lookups that start from that
                    // side.
                    b.HasIndex("Symbol", "Constant");

                    b.HasIndex("Constant", "Symbol");

                    b.ToTable("AssetSymbolAssociations");
                });

            modelBuilder.Entity("Miletra.Discovery.Common.Model.Database.Attributes.TargetedAttribute", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uuid");

                    b.Property<Guid>("AssetId")
                        .HasColumnType("uuid");

                    b.Property<Guid>("AttributeId")
                        .HasColumnType("uuid");

                    // Guid? makes CandidateId the optional column of this entity; the other Guid
                    // properties are value types and so map to NOT NULL columns.
                    b.Property<Guid?>("CandidateId")
                        .HasColumnType("uuid");

                    b.Property<Guid>("ConstantId")
                        .HasColumnType("uuid");

                    b.Property<Guid>("FactsetId")
                        .HasColumnType("uuid");

                    b.Property<Guid>("SymbolId")
                        .HasColumnType("uuid");

                    b.HasKey("Id");

                    b.HasIndex("Id", "FactsetId");

                    b.ToTable("TargetedAttributes");
                });

            modelBuilder.Entity("Miletra.Discovery.Common.Model.Database.Factset", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uuid");

                    // With nullable reference types disabled, a string property maps to a nullable
                    // column unless IsRequired is set, so InventoryId is NOT NULL here while
                    // InventoryItem.AssetId further down stays nullable.
                    b.Property<string>("InventoryId")
                        .IsRequired()
                        .HasColumnType("text");

                    b.Property<bool>("IsDeleted")
                        .HasColumnType("boolean");

                    b.Property<bool>("IsVerified")
                        .HasColumnType("boolean");

                    // The seed row in Up writes Sequence as (ushort)0; the explicit cast keeps the
                    // inserted value's CLR type equal to this ushort property, which is stored in
                    // a smallint column.
                    b.Property<ushort>("Sequence")
                        .HasColumnType("smallint");

                    b.HasKey("Id");

                    b.ToTable("Factsets");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Common.Models.Database.InventoryItem", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uuid");

                    b.Property<string>("AssetId")
                        .HasColumnType("text");

                    b.Property<Guid>("FactsetId")
                        .HasColumnType("uuid");

                    b.Property<Guid>("JobId")
                        .HasColumnType("uuid");

                    b.Property<int>("LastAuxBuild")
                        .HasColumnType("integer");

                    b.Property<int>("LastBuild")
                        .HasColumnType("integer");

                    b.Property<int>("MaxConcurrentScans")
                        .HasColumnType("integer");

                    b.Property<int?>("MaximumBuildOverride")
                        .HasColumnType("integer");

                    // Timeouts are held as long tick counts in bigint columns; for example Up
                    // seeds TimeSpan.FromSeconds(10).Ticks, which is 10 × 10,000,000 =
                    // 100,000,000, and 300,000,000 for the 30-second SlotTimeout.
                    b.Property<long>("MutualExclusionTimeout")
                        .HasColumnType("bigint");

                    b.Property<int>("NextBuild")
                        .HasColumnType("integer");

                    b.Property<int>("NextAuxBuild")
                        .HasColumnType("integer");

                    b.Property<long>("NextScan")
                        .HasColumnType("bigint");

                    b.Property<long>("NodaScanEnd")
                        .HasColumnType("bigint");

                    b.Property<long>("NodaScanStart")
                        .HasColumnType("bigint");

                    // The seeded ScannerKey 18245 fits both the ushort range of 0 to 65535 and the
                    // smallint range of up to 32767.
                    b.Property<ushort>("ScannerKey")
                        .HasColumnType("smallint");

                    b.Property<Guid?>("SlotAssignmentId")
                        .HasColumnType("uuid");

                    b.Property<long>("SlotTimeout")
                        .HasColumnType("bigint");

                    b.Property<Guid>("BootstrapId")
                        .HasColumnType("uuid");

                    b.HasKey("Id");

                    // JobId is indexed so that inventory items belonging to one job can be found
                    // without scanning the table.
                    b.HasIndex("JobId");

                    b.ToTable("InventoryItems");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Common.Models.Database.ScanTask", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uuid");

                    b.Property<uint>("InventoryId")
                        .HasColumnType("integer");

                    b.Property<ulong>("QueryId")
                        .HasColumnType("bigint");

                    b.Property<Guid>("SlotId")
                        .HasColumnType("uuid");

                    b.HasKey("Id");

                    // InventoryId and SlotId get separate single-column indexes, so each can be
                    // used when it is filtered on its own.
                    b.HasIndex("InventoryId");

                    b.HasIndex("SlotId");

                    b.ToTable("ScanTasks");
                });

            // Each remaining entity is registered by name together with a delegate that receives
            // its EntityTypeBuilder; that delegate's body decides the columns, keys and
            // relationships.
            modelBuilder.Entity("Entity06", ConfigureEntity06);
            modelBuilder.Entity("Entity07", ConfigureEntity07);
            modelBuilder.Entity("Entity08", ConfigureEntity08);
            modelBuilder.Entity("Entity09", ConfigureEntity09);
            modelBuilder.Entity("Entity10", ConfigureEntity10);
            modelBuilder.Entity("Entity11", ConfigureEntity11);
            modelBuilder.Entity("Entity12", ConfigureEntity12);
            modelBuilder.Entity("Entity13", ConfigureEntity13);
            modelBuilder.Entity("Entity14", ConfigureEntity14);
            modelBuilder.Entity("Entity15", ConfigureEntity15);
            modelBuilder.Entity("Entity16", ConfigureEntity16);
            modelBuilder.Entity("Entity17", ConfigureEntity17);
            modelBuilder.Entity("Entity18", ConfigureEntity18);
            modelBuilder.Entity("Entity19", ConfigureEntity19);
            modelBuilder.Entity("Entity20", ConfigureEntity20);
            modelBuilder.Entity("Entity21", ConfigureEntity21);
            modelBuilder.Entity("Entity22", ConfigureEntity22);
            modelBuilder.Entity("Entity23", ConfigureEntity23);
            modelBuilder.Entity("Entity24", ConfigureEntity24);
            modelBuilder.Entity("Entity25", ConfigureEntity25);
            modelBuilder.Entity("Entity26", ConfigureEntity26);
            modelBuilder.Entity("Entity27", ConfigureEntity27);
            modelBuilder.Entity("Entity28", ConfigureEntity28);
            modelBuilder.Entity("Entity29", ConfigureEntity29);
            modelBuilder.Entity("Entity30", ConfigureEntity30);
            modelBuilder.Entity("Entity31", ConfigureEntity31);
            modelBuilder.Entity("Entity32", ConfigureEntity32);
            modelBuilder.Entity("Entity33", ConfigureEntity33);
            modelBuilder.Entity("Entity34", ConfigureEntity34);
            modelBuilder.Entity("Entity35", ConfigureEntity35);
            // From here on, the names repeat ones registered above, and ModelBuilder.Entity with
            // an existing name returns the same entity type, so each later delegate adds to or
            // overrides what an earlier one set, and reordering these calls can change the final
            // model.
            modelBuilder.Entity("Entity12", ConfigureEntity36);
            modelBuilder.Entity("Entity13", ConfigureEntity37);
            modelBuilder.Entity("Entity14", ConfigureEntity38);
            modelBuilder.Entity("Entity15", ConfigureEntity39);
            modelBuilder.Entity("Entity17", ConfigureEntity40);
            modelBuilder.Entity("Entity18", ConfigureEntity41);
            modelBuilder.Entity("Entity21", ConfigureEntity42);
            modelBuilder.Entity("Entity27", ConfigureEntity43);
            modelBuilder.Entity("Entity28", ConfigureEntity44);
            modelBuilder.Entity("Entity29", ConfigureEntity45);
            modelBuilder.Entity("Entity31", ConfigureEntity46);
            modelBuilder.Entity("Entity32", ConfigureEntity47);
            modelBuilder.Entity("Entity33", ConfigureEntity48);
            modelBuilder.Entity("Entity34", ConfigureEntity49);
            modelBuilder.Entity("Entity35", ConfigureEntity50);
            // Entity12, Entity14 and Entity35 receive a third delegate in this group, and Entity16
            // and Entity26 a second; where delegates set the same facet of an entity, the last
            // call for that name wins.
            modelBuilder.Entity("Entity12", ConfigureEntity51);
            modelBuilder.Entity("Entity14", ConfigureEntity52);
            modelBuilder.Entity("Entity16", ConfigureEntity53);
            modelBuilder.Entity("Entity26", ConfigureEntity54);
            modelBuilder.Entity("Entity35", ConfigureEntity55);
        }
    }
}
