/*
 * Seeds one protocol entry, its connection parameters and one query parameter named "Recursive
 * walk" into the hub database, and records the EF Core model this migration was built against. Up
 * generates fresh Guid keys on each run and passes them through the three inserts, so later rows
 * carry the ids of earlier ones. Timeouts are converted to TimeSpan ticks before they are stored.
 * BuildTargetModel only describes indexes, table names, owned types and one self reference; EF
 * Core reads it when comparing models, and it does not change the database.
 */
using Miletra.Discovery.Hub.Persistence;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using System;

#nullable disable

namespace Miletra.Discovery.Hub.Persistence.Migrations
{
    /// <summary>
    /// Bound to HubContext by the DbContext attribute, so EF Core applies it only to that context's
    /// database, ordered among the other migrations by the id in the Migration attribute.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [DbContext(typeof(HubContext))]
    [Migration("20230403141000_IEC61850Protocol")]
    public class IEC61850Protocol : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Keys come from Guid.NewGuid rather than fixed values, so each database that runs
            // this migration gets different ids for these rows.
            var protocolId = Guid.NewGuid();
            var queryProtocolParameterId = Guid.NewGuid();
            var parameterId = Guid.NewGuid();

            // Timeouts are stored as tick counts of 100 ns each: 30 seconds becomes 300,000,000
            // and 10 seconds becomes 100,000,000. Both parameter rows reuse these same two values.
            var connectionTimeout = TimeSpan.FromSeconds(30).Ticks;
            var requestTimeout = TimeSpan.FromSeconds(10).Ticks;

            // The protocol row is inserted first, and its generated id is written into the
            // ProtocolId column of the next row; IsNetwork is false and UseByDefault is true.
            migrationBuilder.InsertData(
                table: "Protocol",
                columns: new[] { "Id", "Name", "IsNetwork", "DefaultPort", "UseByDefault" },
                values: new object[] { protocolId, "IEC 61850 (Substation Configuration)", false, (ushort)0, true });

            // This row has the same port, timeouts and retry count as the query parameter inserted
            // after it, and its id is kept in queryProtocolParameterId for that later row.
            migrationBuilder.InsertData(
                            table: "ProtocolParameter",
                            columns: new[] { "Id", "ProtocolId", "Port", "ConnectionTimeout", "RequestTimeout", "MaxNoOfRetries", "Type" },
                            values: new object[] { queryProtocolParameterId, protocolId, 102, connectionTimeout, requestTimeout, 3, 0 });

            // Values are matched by position to this row's own columns array, which is ordered
            // differently from the previous insert: Type 0 comes fourth and MaxNoOfRetries 3 comes
            // last.
            migrationBuilder.InsertData(
                            table: "QueryProtocolParameter",
                            columns: new[] { "Id", "Name", "QueryProtocolParameterId", "Type", "Port", "ConnectionTimeout", "RequestTimeout", "MaxNoOfRetries" },
                            values: new object[] { parameterId, "Recursive walk", queryProtocolParameterId, 0, 102, connectionTimeout, requestTimeout, 3 });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder) { }

        /// <summary>
        /// Snapshot of the model at this migration; EF Core compares it with the next migration's
        /// model to work out the changes, and nothing here runs against the database.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder.HasAnnotation("ProductVersion", "7.0.0");

            // Entities are named by string rather than by CLR type, so the snapshot compiles
            // without referencing the entity classes.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Agent", b =>
                {
                    b.HasIndex("Disabled");

                    b.HasIndex("Name");

                    b.ToTable("Agent");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.AgentHabitAttribute", b =>
                {
                    b.HasIndex("Key", "Value");

                    b.ToTable("AgentHabitAttribute");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Protocol", b =>
                {
                    b.HasIndex("IsNetwork");

                    b.HasIndex("Name");

                    b.HasIndex("UseByDefault");

                    b.ToTable("Protocol");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.ProtocolAttributeReferenceEntity", b =>
                {
                    // This composite index names the columns OidEnumTypeId and OidEnumValueKey,
                    // which are the columns that the owned OIDAssignation maps its properties to
                    // further down.
                    b.HasIndex("OidEnumTypeId", "OidEnumValueKey");

                    b.ToTable("ProtocolAttributeReferenceEntity");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.ProtocolParameter", b =>
                {
                    b.HasIndex("ConnectionTimeout");

                    b.HasIndex("Port");

                    b.HasIndex("RequestTimeout");

                    b.HasIndex("Type");

                    b.ToTable("ProtocolParameter");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.QueryProtocol", b =>
                {
                    b.HasIndex("IsNetwork");

                    b.HasIndex("IsReference");

                    b.HasIndex("Name");

                    b.ToTable("QueryProtocol");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.QueryProtocolParameter", b =>
                {
                    b.HasIndex("ConnectionTimeout");

                    b.HasIndex("Name");

                    b.HasIndex("Port");

                    b.HasIndex("QueryProtocolParameterId");

                    b.HasIndex("RequestTimeout");

                    b.HasIndex("Type");

                    b.ToTable("QueryProtocolParameter");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.ProtocolAttributeReferenceEntity", b =>
                {
                    // The discriminator value is the entity's own name, which marks rows of this
                    // type in a table that several types can share.
                    b.HasDiscriminator().HasValue("ProtocolAttributeReferenceEntity");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.ProtocolAttributeReferenceEntity", b =>
                {
                    // Both owned types are stored in the ProtocolAttributeReferenceEntity table
                    // itself and are joined to their owner through
                    // ProtocolAttributeReferenceEntityId.
                    b.OwnsOne("Miletra.Discovery.Common.Decoration.OIDAssignation", "ProtocolAttribute", b1 =>
                        {
                            b1.Property<Guid>("ProtocolAttributeReferenceEntityId")
                                .ValueGeneratedOnAdd()
                                .HasColumnType("TEXT");

                            b1.Property<ushort?>("OidEnumValueKey")
                                .HasColumnType("INTEGER")
                                .HasColumnName("OidEnumValueKey");

                            // The property OidEnumValueType lives in a column named OidEnumTypeId,
                            // limited to 1000 characters. The owned index below names the
                            // property, while the entity-level index above names the column.
                            b1.Property<string>("OidEnumValueType")
                                .HasMaxLength(1000)
                                .HasColumnType("TEXT")
                                .HasColumnName("OidEnumTypeId");

                            b1.HasIndex("OidEnumValueType", "OidEnumValueKey");

                            b1.ToTable("ProtocolAttributeReferenceEntity");

                            b1.WithOwner()
                                .HasForeignKey("ProtocolAttributeReferenceEntityId");
                        });

                    b.OwnsOne("Miletra.Discovery.IT.Model.Core.Http.MimeType", "ProtocolAttributeType", b1 =>
                        {
                            b1.Property<Guid>("ProtocolAttributeReferenceEntityId")
                                .ValueGeneratedOnAdd()
                                .HasColumnType("TEXT");

                            // TagType is kept as an integer in the ProtocolAttributeTypeId column
                            // of the owner's table.
                            b1.Property<int>("TagType")
                                .ValueGeneratedOnAdd()
                                .HasColumnType("INTEGER")
                                .HasColumnName("ProtocolAttributeTypeId");

                            b1.HasKey("ProtocolAttributeReferenceEntityId");

                            b1.ToTable("ProtocolAttributeReferenceEntity");

                            b1.WithOwner()
                                .HasForeignKey("ProtocolAttributeReferenceEntityId");
                        });

                    // These register the two owned references as navigations on the owner, so they
                    // are loaded together with it.
                    b.Navigation("ProtocolAttribute");

                    b.Navigation("ProtocolAttributeType");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.QueryProtocolParameter", b =>
                {
                    // Self reference: a row may point to a parent QueryProtocolParameter through
                    // QueryProtocolParameterId, and the parent lists its children in
                    // QueryProtocolParameters. The null argument means the child has no navigation
                    // back to its parent, and the index on QueryProtocolParameterId above covers
                    // this key.
                    b.HasOne("Miletra.Discovery.Hub.Persistence.QueryProtocolParameter", null)
                        .WithMany("QueryProtocolParameters")
                        .HasForeignKey("QueryProtocolParameterId");
                });
#pragma warning restore 612, 618
        }
    }
}
