/*
 * Seeds one row each into Protocol, ProfinetProtocolSettings and SettingsLink when the migration
 * is applied, and records the EF Core model this migration targets. Up creates three fresh GUIDs
 * on each run and reuses them across the inserts, so the seeded rows refer to one another through
 * those values. BuildTargetModel is read by EF Core tooling rather than run against data. It
 * declares every entity's columns, maps three protocol kinds onto the single Protocol table with a
 * discriminator, attaches an owned SettingsLink collection to Protocol, and links each protocol
 * kind to its own settings table through a required key that blocks deletes.
 */
#region

using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using System.Diagnostics.CodeAnalysis;

#endregion

namespace Miletra.Discovery.Hub.Persistence.Migrations;

/// <summary>
/// CA1861 is suppressed because every InsertData call passes inline array literals. DbContext ties
/// this migration to HubContext. The Migration id sets its place in the sorted migration history,
/// so changing it reorders or re-runs the migration.
/// </summary>
[SuppressMessage(
    "Performance",
    "CA1861:Avoid constant arrays as arguments",
    Justification = "Automatic generated code by EF core migration."
)]
[ExcludeFromCodeCoverage]
[DbContext(typeof(HubContext))]
[Migration("20230118103234_ProfinetProtocol")]
public class ProfinetProtocol : Migration
{
    #region Public Methods

    /// <summary>
    /// The inserts run in the order written, and the columns and values arrays are matched by
    /// position. Adding a column to one array without adding the matching value to the other shifts
    /// every later value into the wrong column.
    /// </summary>
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // These ids are generated each time Up runs, so two databases migrated separately get
        // different ids for the same seeded rows.
        var protocolGuid = Guid.NewGuid();
        var profinetSettingsGuid = Guid.NewGuid();
        var settingsLinkSettingsGuid = Guid.NewGuid();

        // Ticks are 100-nanosecond units, so the 15-second value is 15 × 10,000,000 = 150,000,000
        // and the 10-second value is 100,000,000. Both are long values, not TimeSpan objects.
        var def15sTimeSpan = TimeSpan.FromSeconds(15).Ticks;
        var default10sTimeSpan = TimeSpan.FromSeconds(10).Ticks;

        // The base protocol row is inserted first with IsDeleted and IsPassive set to false, and
        // its id is reused in the next insert.
        migrationBuilder.InsertData(
            table: "Protocol",
            columns: [ "Id", "CreatedOnUtc", "IsDeleted", "MaxAllowedPluginErrorsPerSpace", "IsPassive" ],
            values: [
                protocolGuid, new DateTime(2022, 10, 1, 12, 0, 0, DateTimeKind.Utc), false, (ushort)0, false
            ]
        );

        // The row uses the 15-second connection timeout, the 10-second retry timeout and 3
        // retries. Both IP columns get -1.
        migrationBuilder.InsertData(
            table: "ProfinetProtocolSettings",
            columns: [
                "Id", "CreatedOnUtc", "UpdatedFromIp", "ConnectionTimeout",
                "RetryTimeout", "MaxRetries", "CreatedFromIp"
            ],
            values: [
                profinetSettingsGuid, protocolGuid, -1, def15sTimeSpan, default10sTimeSpan, 3, -1
            ]
        );

        // The insert repeats the same timeouts and retry count as the settings row. The value for
        // ProtocolId is the settings id generated above.
        migrationBuilder.InsertData(
            table: "SettingsLink",
            columns: [
                "Id", "CreatedOnUtc", "ProtocolId", "CreatedFromIp", "UpdatedFromIp", "ConnectionTimeout", "RetryTimeout", "MaxRetries"
            ],
            values: [
                settingsLinkSettingsGuid, new DateTime(2022, 10, 1, 12, 0, 0, DateTimeKind.Utc), profinetSettingsGuid, -1, -1, def15sTimeSpan,
                default10sTimeSpan, 3
            ]
        );
    }

    protected override void Down(MigrationBuilder migrationBuilder)
    {
    }

    /// <summary>
    /// Tooling rebuilds the model as it stood at this migration, for example to diff against the
    /// next migration's model. Warnings 612 and 618 are disabled inside so that obsolete APIs used
    /// in the snapshot do not fail the build.
    /// </summary>
    [SuppressMessage("Design", "MA0051:Method too long", Justification = "Equal to all migration files.")]
    [SuppressMessage("Maintainability", "CA1506:Avoid excessive class coupling", Justification = "Equal to al migration files.")]
    [SuppressMessage("ReSharper", "FormatStringProblem", Justification = "Equal to all migration files.")]
    protected override void BuildTargetModel(ModelBuilder modelBuilder)
    {
#pragma warning disable 612, 618
        // Records which EF Core version produced the snapshot. Only tooling reads it, and it does
        // not reach the database.
        modelBuilder.HasAnnotation("ProductVersion", "8.0.3");

        // UpdatedOnUtc is marked as generated on both insert and update, so EF expects the store
        // to supply it and reads it back instead of writing it.
        modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.DataBaseModel.AppSettings", b =>
        {
            b.Property<Guid>("Id")
                .ValueGeneratedOnAdd()
                .HasColumnType("uniqueidentifier");

            b.Property<DateTime>("CreatedOnUtc")
                .HasColumnType("datetime2");

            b.Property<int?>("ModifiedByUserId")
                .HasColumnType("int");

            b.Property<string>("TokenRenewalPassphrase")
                .HasColumnType("nvarchar(max)");

            b.Property<DateTime>("UpdatedOnUtc")
                .ValueGeneratedOnAddOrUpdate()
                .HasColumnType("datetime2");

            b.HasKey("Id");

            b.ToTable("AppSettings");
        });

        // Protocol is the root of a hierarchy whose three subtypes share this table, so the table
        // also carries each subtype's settings-id column.
        modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.DataBaseModel.Protocol", b =>
        {
            b.Property<Guid>("Id")
                .ValueGeneratedOnAdd()
                .HasColumnType("uniqueidentifier");

            b.Property<DateTime>("CreatedOnUtc")
                .HasColumnType("datetime2");

            b.Property<bool>("IsDeleted")
                .HasColumnType("bit");

            b.Property<bool>("IsPassive")
                .HasColumnType("bit");

            // smallint holds -32,768 to 32,767, which bounds this count.
            b.Property<short>("MaxAllowedPluginErrorsPerSpace")
                .HasColumnType("smallint");

            b.Property<int?>("ModifiedByUserId")
                .HasColumnType("int");

            b.Property<DateTime>("UpdatedOnUtc")
                .ValueGeneratedOnAddOrUpdate()
                .HasColumnType("datetime2");

            b.HasKey("Id");

            b.ToTable("Protocol");
        });

        // The SQL time type covers only values under 24 hours, so any TimeSpan mapped here must
        // stay below one day.
        modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.DataBaseModel.Protocols.EsxiProtocolSettings", b =>
        {
            b.Property<Guid>("Id")
                .ValueGeneratedOnAdd()
                .HasColumnType("uniqueidentifier");

            b.Property<TimeSpan>("ConnectionIndex")
                .HasColumnType("time");

            b.Property<TimeSpan>("ConnectionTimeout")
                .HasColumnType("time");

            b.Property<DateTime>("CreatedOnUtc")
                .HasColumnType("datetime2");

            b.Property<int?>("CreatedFromIp")
                .HasColumnType("int");

            b.Property<bool>("HasLocalConnection")
                .HasColumnType("bit");

            b.Property<int>("MaxRetries")
                .HasColumnType("int");

            b.Property<TimeSpan>("RetryTimeout")
                .HasColumnType("time");

            b.Property<DateTime>("UpdatedOnUtc")
                .ValueGeneratedOnAddOrUpdate()
                .HasColumnType("datetime2");

            b.Property<int?>("UpdatedFromIp")
                .HasColumnType("int");

            b.HasKey("Id");


            b.ToTable("EsxiProtocolSettings");
        });

        modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.DataBaseModel.Protocols.EsxiProtocol", b =>
        {
            // Rows of this subtype live in the Protocol table and are told apart by the
            // discriminator value "Esxi". The index on EsxiSettingId serves the settings
            // relationship declared further down.
            b.HasBaseType("Miletra.Discovery.Hub.Persistence.DataBaseModel.Protocol");

            b.Property<Guid>("EsxiSettingId")
                .HasColumnType("uniqueidentifier");

            b.HasIndex("EsxiSettingId");

            b.ToTable("Protocol");

            b
                .HasDiscriminator()
                .HasValue("Esxi");
        });

        // Same column shape as the Esxi settings table. The settings row seeded in Up goes into
        // this table.
        modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.DataBaseModel.Protocols.ProfinetProtocolSettings", b =>
        {
            b.Property<Guid>("Id")
                .ValueGeneratedOnAdd()
                .HasColumnType("uniqueidentifier");

            b.Property<TimeSpan>("ConnectionIndex")
                .HasColumnType("time");

            b.Property<TimeSpan>("ConnectionTimeout")
                .HasColumnType("time");

            b.Property<DateTime>("CreatedOnUtc")
                .HasColumnType("datetime2");

            b.Property<int?>("CreatedFromIp")
                .HasColumnType("int");

            b.Property<bool>("HasLocalConnection")
                .HasColumnType("bit");

            b.Property<int>("MaxRetries")
                .HasColumnType("int");

            b.Property<TimeSpan>("RetryTimeout")
                .HasColumnType("time");

            b.Property<DateTime>("UpdatedOnUtc")
                .ValueGeneratedOnAddOrUpdate()
                .HasColumnType("datetime2");

            b.Property<int?>("UpdatedFromIp")
                .HasColumnType("int");

            b.HasKey("Id");


            b.ToTable("ProfinetProtocolSettings");
        });

        modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.DataBaseModel.Protocols.ProfinetProtocol", b =>
        {
            // Profinet protocols share the Protocol table and are identified by the discriminator
            // value "Profinet".
            b.HasBaseType("Miletra.Discovery.Hub.Persistence.DataBaseModel.Protocol");

            b.Property<Guid>("ProfinetSettingId")
                .HasColumnType("uniqueidentifier");

            b.HasIndex("ProfinetSettingId");

            b.ToTable("Protocol");

            b
                .HasDiscriminator()
                .HasValue("Profinet");
        });

        // Compared with the other settings tables, this one adds two time columns, DefaultWaitTime
        // and MaxTimeWindow.
        modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.DataBaseModel.Protocols.VCenterProtocolSettings", b =>
        {
            b.Property<Guid>("Id")
                .ValueGeneratedOnAdd()
                .HasColumnType("uniqueidentifier");

            b.Property<TimeSpan>("ConnectionIndex")
                .HasColumnType("time");

            b.Property<TimeSpan>("ConnectionTimeout")
                .HasColumnType("time");

            b.Property<DateTime>("CreatedOnUtc")
                .HasColumnType("datetime2");

            b.Property<int?>("CreatedFromIp")
                .HasColumnType("int");

            b.Property<TimeSpan>("DefaultWaitTime")
                .HasColumnType("time");

            b.Property<bool>("HasLocalConnection")
                .HasColumnType("bit");

            b.Property<TimeSpan>("MaxTimeWindow")
                .HasColumnType("time");

            b.Property<int>("MaxRetries")
                .HasColumnType("int");

            b.Property<TimeSpan>("RetryTimeout")
                .HasColumnType("time");

            b.Property<DateTime>("UpdatedOnUtc")
                .ValueGeneratedOnAddOrUpdate()
                .HasColumnType("datetime2");

            b.Property<int?>("UpdatedFromIp")
                .HasColumnType("int");

            b.HasKey("Id");


            b.ToTable("VCenterProtocolSettings");
        });

        modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.DataBaseModel.Protocols.VCenterProtocol", b =>
        {
            // VCenter protocols share the Protocol table and are identified by the discriminator
            // value "VCenter".
            b.HasBaseType("Miletra.Discovery.Hub.Persistence.DataBaseModel.Protocol");

            b.Property<Guid>("VCenterSettingId")
                .HasColumnType("uniqueidentifier");

            b.HasIndex("VCenterSettingId");

            b.ToTable("Protocol");

            b
                .HasDiscriminator()
                .HasValue("VCenter");
        });

        // This second configuration of Protocol comes after all entities are declared and is
        // merged with the first. It adds the owned collection, whose rows sit in their own table
        // keyed by their own Id and exist only as part of a Protocol.
        modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.DataBaseModel.Protocol", b =>
        {
            b.OwnsMany("Miletra.Discovery.Hub.Persistence.DataBaseModel.SettingsLink", "SettingsLink", b1 =>
            {
                b1.Property<Guid>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier");

                b1.Property<TimeSpan>("ConnectionIndex")
                    .HasColumnType("time");

                b1.Property<TimeSpan>("ConnectionTimeout")
                    .HasColumnType("time");

                b1.Property<DateTime>("CreatedOnUtc")
                    .HasColumnType("datetime2");

                b1.Property<int?>("CreatedFromIp")
                    .HasColumnType("int");

                b1.Property<TimeSpan>("DefaultWaitTime")
                    .HasColumnType("time");

                b1.Property<bool>("HasLocalConnection")
                    .HasColumnType("bit");

                b1.Property<TimeSpan>("MaxTimeWindow")
                    .HasColumnType("time");

                b1.Property<int>("MaxRetries")
                    .HasColumnType("int");

                b1.Property<Guid>("ProtocolId")
                    .HasColumnType("uniqueidentifier");

                b1.Property<TimeSpan>("RetryTimeout")
                    .HasColumnType("time");

                b1.Property<DateTime>("UpdatedOnUtc")
                    .ValueGeneratedOnAddOrUpdate()
                    .HasColumnType("datetime2");

                b1.Property<int?>("UpdatedFromIp")
                    .HasColumnType("int");

                b1.HasKey("Id");

                b1.HasIndex("ProtocolId");

                b1.ToTable("SettingsLink");

                // ProtocolId is the owner key, so every SettingsLink row must point to an existing
                // Protocol row. The index on ProtocolId supports loading a protocol's links.
                b1.WithOwner()
                    .HasForeignKey("ProtocolId");
            });

            b.Navigation("SettingsLink");
        });

        modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.DataBaseModel.Protocols.EsxiProtocol", b =>
        {
            // WithMany with no inverse navigation lets several Esxi protocols share one settings
            // row. Restrict stops that settings row from being deleted while any protocol still
            // references it. IsRequired means each Esxi protocol must have a settings row.
            b.HasOne("Miletra.Discovery.Hub.Persistence.DataBaseModel.Protocols.EsxiProtocolSettings", "EsxiSetting")
                .WithMany()
                .HasForeignKey("EsxiSettingId")
                .OnDelete(DeleteBehavior.Restrict)
                .IsRequired();

            b.Navigation("EsxiSetting");
        });

        modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.DataBaseModel.Protocols.ProfinetProtocol", b =>
        {
            // The same rules apply to Profinet: many protocols may share one settings row, the row
            // cannot be deleted while referenced, and the key must be set.
            b.HasOne("Miletra.Discovery.Hub.Persistence.DataBaseModel.Protocols.ProfinetProtocolSettings", "ProfinetSetting")
                .WithMany()
                .HasForeignKey("ProfinetSettingId")
                .OnDelete(DeleteBehavior.Restrict)
                .IsRequired();

            b.Navigation("ProfinetSetting");
        });

        modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.DataBaseModel.Protocols.VCenterProtocol", b =>
        {
            // The same rules apply to VCenter: many protocols may share one settings row, the row
            // cannot be deleted while referenced, and each VCenter protocol needs one.
            b.HasOne("Miletra.Discovery.Hub.Persistence.DataBaseModel.Protocols.VCenterProtocolSettings", "VCenterSetting")
                .WithMany()
                .HasForeignKey("VCenterSettingId")
                .OnDelete(DeleteBehavior.Restrict)
                .IsRequired();

            b.Navigation("VCenterSetting");
        });
#pragma warning restore 612, 618
    }
    #endregion
}
