/*
 * Seeds a default policy group, one protocol under it and one probe schema under that protocol,
 * and records the EF Core model as it stood at this migration. Up creates three new Guids and
 * inserts the rows parent first, so each child's foreign key column points at a row that already
 * exists: PolicyGroup, then Protocol through PolicyGroupId, then ProbeSchema through ProtocolId.
 * Both child rows share the same tick constants, so they carry the same Interval, Timeout and
 * Retries values. BuildTargetModel declares every entity's columns, keys and indexes first, then
 * wires the relationships in a second pass; EF Core compares against this snapshot when it builds
 * the next migration.
 */
using System;
using Miletra.Discovery.Hub.Persistence;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Miletra.Discovery.Hub.Persistence.Migrations
{
    /// <summary>
    /// The attributes bind the migration to HubContext and give the id that EF Core records in its
    /// migrations history table; changing the id string makes EF treat this as a different
    /// migration that has not been applied.
    /// </summary>
    [DbContext(typeof(HubContext))]
    [Migration("20240712074006_ProtocolProConOS")]
    public class ProtocolProConOS : Migration
    {
        /// <summary>
        /// The rows are written as raw column and value arrays, not through entity classes, so no
        /// entity defaults or client-side value generation run.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The ids are generated when the migration runs, so every database that applies it
            // gets different values, and these seeded rows cannot be found later by a fixed id.
            var policyGroupId = Guid.NewGuid();
            var protocolId = Guid.NewGuid();
            // TimeSpan.TicksPerSecond is 10,000,000, so timeout is 300,000,000 ticks and retry is
            // 100,000,000 ticks, stored as long to match the long Interval and Timeout properties
            // in the model.
            const long timeout = 30*TimeSpan.TicksPerSecond;
            const long retry = 10*TimeSpan.TicksPerSecond;
            var probeSchemaId = Guid.NewGuid();
            // The cast boxes ScanningPriority as ushort to match the ushort? property, where a
            // bare 0 would be boxed as int; IsDefault is set true and IsDefaultAzure false for
            // this group.
            migrationBuilder.InsertData(
                table: "PolicyGroup",
                columns: ["Id", "Name", "IsDefaultAzure", "ScanningPriority", "IsDefault"],
                values: [policyGroupId, "All_Servers", false, (ushort)0, true]);
            // Values map to columns by position, so Interval receives the 30-second timeout
            // constant, Timeout receives the 10-second retry constant, Retries is 3 and Priority
            // is 0; ProtocolSettingsId is not listed and stays null, which the Guid? property
            // allows.
            migrationBuilder.InsertData(
                table: "Protocol",
                columns: ["Id", "PolicyGroupId", "VendorId", "Interval", "Timeout", "Retries", "Priority"],
                values: [protocolId, policyGroupId, 20547, timeout, retry, 3, 0]);
            // Inserted last because it points at protocolId; VendorId, Interval, Timeout and
            // Retries repeat the protocol row's values in the same positional order, and Name is a
            // fixed literal.
            migrationBuilder.InsertData(
                table: "ProbeSchema",
                columns: [
                    "Id", "Name", "ProtocolId", "Priority",
                    "VendorId", "Interval", "Timeout", "Retries"
                ],
                values: [
                    probeSchemaId, "c206cc58-6cb3-4544-9ebe-320133d6fe90", protocolId, 0,
                    20547, timeout, retry, 3
                ]);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }

        /// <summary>
        /// Entities are named by CLR type-name strings rather than types, so this snapshot keeps
        /// compiling even after the classes themselves change.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            modelBuilder
                .HasAnnotation("ProductVersion", "8.0.4");

            // Guids are stored as TEXT and every integer width (short, byte, ushort, long) as
            // INTEGER; ValueGeneratedOnAdd lets EF generate the Guid when an entity is added
            // without one, which the seed rows above bypass by supplying their own.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Core.Protocol", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("Interval")
                        .HasColumnType("INTEGER");

                    b.Property<short>("Priority")
                        .HasColumnType("INTEGER");

                    b.Property<Guid?>("ProtocolSettingsId")
                        .HasColumnType("TEXT");

                    b.Property<byte>("Retries")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Timeout")
                        .HasColumnType("INTEGER");

                    b.Property<ushort>("VendorId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("PolicyGroupId");

                    // The unique index allows at most one protocol per settings row, which backs
                    // the one-to-one relationship configured further down.
                    b.HasIndex("ProtocolSettingsId")
                        .IsUnique();

                    b.ToTable("Protocol");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Core.ProtocolSettings", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // Both Username and Password are IsRequired, so neither column accepts null.
                    b.Property<string>("Password")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("Username")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("ProtocolSettings");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Integration.ProbeRequest", b =>
                {
                    // RequestId has no ValueGeneratedOnAdd, so callers must supply it; together
                    // with ProbeSchemaId it forms the key, allowing one row per request and schema
                    // pair.
                    b.Property<Guid>("RequestId")
                        .HasColumnType("TEXT");

                    b.Property<int>("CurrentStep")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Order")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("ProbeSchemaId")
                        .HasColumnType("TEXT");

                    b.Property<string>("Summary")
                        .HasColumnType("TEXT");

                    b.HasKey("RequestId", "ProbeSchemaId");

                    b.HasIndex("ProbeSchemaId");

                    // The composite index leads with Order, so it serves filters on Order or on
                    // Order with CurrentStep, but not on CurrentStep alone.
                    b.HasIndex("Order", "CurrentStep");

                    b.ToTable("ProbeRequest");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Integration.ProbeRequestUnit", b =>
                {
                    b.Property<Guid>("ProbeRequestId")
                        .HasColumnType("TEXT");

                    b.Property<Guid>("UnitId")
                        .HasColumnType("TEXT");

                    b.Property<Guid>("ProbeSchemaId")
                        .HasColumnType("TEXT");

                    // CompletedAt is the only nullable timestamp here; RequestedAt and ExpireAt
                    // must always hold a value.
                    b.Property<DateTime?>("CompletedAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("CurrentStep")
                        .HasColumnType("INTEGER");

                    b.Property<string>("DeviceAddress")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("EndpointService")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("ExpireAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("Order")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("RequestedAt")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("SiteId")
                        .HasColumnType("TEXT");

                    b.Property<string>("Summary")
                        .HasColumnType("TEXT");

                    // The key is the ProbeRequestId and UnitId pair, so one unit id can appear
                    // once per request.
                    b.HasKey("ProbeRequestId", "UnitId");

                    b.HasIndex("ProbeRequestId");

                    b.HasIndex("ProbeSchemaId");

                    b.HasIndex("SiteId");

                    // Same Order then CurrentStep index as ProbeRequest, with the same
                    // leading-column rule.
                    b.HasIndex("Order", "CurrentStep");

                    b.ToTable("ProbeRequestUnit");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Integration.ProbeResponse", b =>
                {
                    b.Property<Guid>("RequestId")
                        .HasColumnType("TEXT");

                    b.Property<Guid>("UnitId")
                        .HasColumnType("TEXT");

                    // ProbeResponse has only its key columns, and that key is also its foreign key
                    // to ProbeRequestUnit, which makes each response one to one with a unit.
                    b.HasKey("RequestId", "UnitId");

                    b.HasIndex("RequestId", "UnitId")
                        .IsUnique();

                    b.ToTable("ProbeResponse");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Integration.ProbeSchema", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsDisabled")
                        .HasColumnType("INTEGER");

                    // IntegrationId and Title are both required, and the unique index below
                    // forbids two schemas sharing the same pair.
                    b.Property<string>("IntegrationId")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("LastModification")
                        .HasColumnType("TEXT");

                    b.Property<byte>("StepEvaluationMode")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Title")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<long>("Timeout")
                        .HasColumnType("INTEGER");

                    b.Property<byte>("Retry")
                        .HasColumnType("INTEGER");

                    b.Property<int>("FilterMode")
                        .HasColumnType("INTEGER");

                    // ProtocolId is a non-nullable Guid, so every schema row must reference a
                    // protocol; this is why Up inserts the protocol row first.
                    b.Property<Guid>("ProtocolId")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("ProtocolId");

                    b.HasIndex("IntegrationId", "Title")
                        .IsUnique();

                    b.ToTable("ProbeSchema");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Integration.ProbeSchemaStep", b =>
                {
                    b.Property<int>("Step")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("ProbeSchemaId")
                        .HasColumnType("TEXT");

                    b.Property<string>("Description")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<byte>("Kind")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<byte>("Policy")
                        .HasColumnType("INTEGER");

                    b.Property<byte>("Type")
                        .HasColumnType("INTEGER");

                    // Step is keyed together with ProbeSchemaId, so step numbers must be unique
                    // within a schema but may repeat across schemas.
                    b.HasKey("Step", "ProbeSchemaId");

                    b.HasIndex("ProbeSchemaId");

                    b.HasIndex("Step", "ProbeSchemaId")
                        .IsUnique();

                    b.ToTable("ProbeSchemaStep");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.PolicyGroup", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("ChannelId")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("CustomLocationId")
                        .HasColumnType("TEXT");

                    b.Property<string>("CustomLocationName")
                        .HasColumnType("TEXT");

                    b.Property<string>("CustomLocationSecurityAccount")
                        .HasColumnType("TEXT");

                    b.Property<char?>("CustomLocationSecurityKey")
                        .HasColumnType("TEXT");

                    b.Property<string>("CustomLocationUncPath")
                        .HasColumnType("TEXT");

                    b.Property<uint?>("CustomLocationWanSegment")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("IsDefaultAzure")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<ushort?>("ScanningPriority")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("ValidityType")
                        .HasColumnType("INTEGER");

                    // IsDefault is the only non-nullable flag on PolicyGroup; Name is the only
                    // other required column, and both are set by the seed insert.
                    b.Property<bool>("IsDefault")
                        .HasColumnType("INTEGER");

                    b.Property<Guid?>("ProbeAppSettingsId")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("ProbeAppSettingsId");

                    b.ToTable("PolicyGroup");
                });

            // The null navigation name means Protocol has no navigation back to its group, while
            // WithMany("Protocols") gives PolicyGroup a Protocols collection; NoAction leaves
            // deleting a group that still has protocols to the database's foreign key check
            // instead of cascading.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Core.Protocol", b =>
                {
                    b.HasOne("Miletra.Discovery.Hub.Persistence.PolicyGroup", null)
                        .WithMany("Protocols")
                        .HasForeignKey("PolicyGroupId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // No IsRequired or OnDelete is set, so this one-to-one link is optional and
                    // ProtocolSettingsId may be null.
                    b.HasOne("Miletra.Discovery.Hub.Persistence.Core.ProtocolSettings", null)
                        .WithOne()
                        .HasForeignKey("Miletra.Discovery.Hub.Persistence.Core.Protocol", "ProtocolSettingsId");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Integration.ProbeRequest", b =>
                {
                    b.HasOne("Miletra.Discovery.Hub.Persistence.Integration.ProbeSchema", null)
                        .WithMany()
                        .HasForeignKey("ProbeSchemaId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            // A unit requires both its request and its schema, while SiteId is nullable, so a unit
            // may have no site.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Integration.ProbeRequestUnit", b =>
                {
                    b.HasOne("Miletra.Discovery.Hub.Persistence.Integration.ProbeRequest", null)
                        .WithMany()
                        .HasForeignKey("ProbeRequestId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    b.HasOne("Miletra.Discovery.Hub.Persistence.Integration.ProbeSchema", null)
                        .WithMany()
                        .HasForeignKey("ProbeSchemaId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    b.HasOne("Miletra.Discovery.Hub.Persistence.Site", null)
                        .WithMany()
                        .HasForeignKey("SiteId")
                        .OnDelete(DeleteBehavior.NoAction);
                });

            // The only explicit Cascade in the model: deleting a ProbeRequestUnit also deletes its
            // ProbeResponse, matched on the RequestId and UnitId pair.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Integration.ProbeResponse", b =>
                {
                    b.HasOne("Miletra.Discovery.Hub.Persistence.Integration.ProbeRequestUnit", null)
                        .WithOne()
                        .HasForeignKey("Miletra.Discovery.Hub.Persistence.Integration.ProbeResponse", "RequestId", "UnitId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Integration.ProbeSchema", b =>
                {
                    b.HasOne("Miletra.Discovery.Hub.Persistence.Core.Protocol", null)
                        .WithMany()
                        .HasForeignKey("ProtocolId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            // Steps require their schema, and with NoAction a schema that still has steps is not
            // deleted along with them.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Integration.ProbeSchemaStep", b =>
                {
                    b.HasOne("Miletra.Discovery.Hub.Persistence.Integration.ProbeSchema", null)
                        .WithMany()
                        .HasForeignKey("ProbeSchemaId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            // The link to ProbeAppSettings is optional, using the nullable ProbeAppSettingsId
            // column and its plain, non-unique index.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.PolicyGroup", b =>
                {
                    b.HasOne("Miletra.Discovery.Hub.Persistence.Core.ProbeAppSettings", null)
                        .WithMany()
                        .HasForeignKey("ProbeAppSettingsId");
                });
        }
    }
}
