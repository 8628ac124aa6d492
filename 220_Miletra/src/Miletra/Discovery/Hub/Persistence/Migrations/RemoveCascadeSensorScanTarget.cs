/*
 * Makes the SensorId column of the SensorScanTargets table nullable and recreates its foreign key
 * to Sensors without cascading delete. Down restores the non-nullable column and the cascading
 * key. EF Core calls Up or Down when the database is moved across this migration. BuildTargetModel
 * gives EF Core a snapshot of the entity model tied to this migration, written with string entity
 * names so it does not depend on the current model classes. In both directions the foreign key is
 * dropped before the column is altered and added back afterwards, and that order is required.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using NodaTime;

#nullable disable

namespace Miletra.Discovery.Hub.Persistence.Migrations;

/// <summary>
/// Binds the migration to HubContext, so only that context's migration tooling picks it up. The id
/// string orders it among that context's migrations, and it is the value recorded in the migrations
/// history table once applied.
/// </summary>
[DbContext(typeof(HubContext))]
[Migration("20230418135237_RemoveCascadeSensorScanTarget")]
public class RemoveCascadeSensorScanTarget : Migration
{
    /// <summary>
    /// Relaxes SensorScanTargets.SensorId so a scan target can exist without a sensor, and stops
    /// sensor deletes from cascading to it.
    /// </summary>
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // The constraint must go first, because SQL Server refuses to ALTER COLUMN a column that a
        // foreign key constraint references.
        migrationBuilder.DropForeignKey(
            name: "FK_SensorScanTargets_Sensors_SensorId",
            table: "SensorScanTargets");

        // The old definition is restated as oldClrType and oldType so EF Core can generate the
        // ALTER from the previous shape. Existing rows keep their values, because only nullability
        // widens.
        migrationBuilder.AlterColumn<Guid>(
            name: "SensorId",
            table: "SensorScanTargets",
            type: "uniqueidentifier",
            nullable: true,
            oldClrType: typeof(Guid),
            oldType: "uniqueidentifier");

        // The same constraint name is reused so Down can drop it by name. No onDelete argument is
        // passed, so the key takes the MigrationBuilder default, ReferentialAction.NoAction. With
        // that setting, deleting a Sensor that scan targets still reference is rejected by the
        // database instead of removing those targets.
        migrationBuilder.AddForeignKey(
            name: "FK_SensorScanTargets_Sensors_SensorId",
            table: "SensorScanTargets",
            column: "SensorId",
            principalTable: "Sensors",
            principalColumn: "Id");
    }

    /// <summary>
    /// Reverses Up in the same drop, alter, re-add order, for the same constraint reason.
    /// </summary>
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        migrationBuilder.DropForeignKey(
            name: "FK_SensorScanTargets_Sensors_SensorId",
            table: "SensorScanTargets");

        // The column becomes non-nullable again. oldNullable: true tells EF Core it is leaving a
        // nullable state, and defaultValue gives the column a value to use where none is supplied.
        migrationBuilder.AlterColumn<Guid>(
            name: "SensorId",
            table: "SensorScanTargets",
            type: "uniqueidentifier",
            nullable: false,
            defaultValue: new Guid("00000000-0000-0000-0000-000000000000"),
            oldClrType: typeof(Guid),
            oldType: "uniqueidentifier",
            oldNullable: true);

        // Cascade is restored, so deleting a Sensor again deletes every SensorScanTargets row that
        // points at it.
        migrationBuilder.AddForeignKey(
            name: "FK_SensorScanTargets_Sensors_SensorId",
            table: "SensorScanTargets",
            column: "SensorId",
            principalTable: "Sensors",
            principalColumn: "Id",
            onDelete: ReferentialAction.Cascade);
    }

    /// <summary>
    /// Builds the model EF Core pairs with the database state this migration leads to, exposed
    /// through the migration's TargetModel. Each entity is named by its full type name as a string,
    /// so the snapshot keeps compiling after the model classes change.
    /// </summary>
    protected override void BuildTargetModel(ModelBuilder modelBuilder)
    {
        // Records which EF Core version produced the snapshot.
        modelBuilder
            .HasAnnotation("ProductVersion", "6.0.4");

        // Id has no ValueGeneratedOnAdd here, unlike most entities below. A new check therefore
        // needs its Id set before it is inserted. The same holds for ChannelCategory.
        modelBuilder.Entity("Miletra.Discovery.Common.Models.ActiveProbeCheck", b =>
        {
            b.Property<Guid>("Id")
                .HasColumnType("uniqueidentifier");

            b.Property<Guid>("ActiveProbeId")
                .HasColumnType("uniqueidentifier");

            // The count, threshold and similar decimal properties all share the same declared
            // numeric column type.
            b.Property<decimal>("Auto")
                .HasColumnType("numeric(19:4)");

            b.Property<Guid>("ChannelId")
                .HasColumnType("uniqueidentifier");

            b.Property<Guid?>("ConnectionProfileId")
                .HasColumnType("uniqueidentifier");

            b.Property<Guid?>("CredentialId")
                .HasColumnType("uniqueidentifier");

            b.Property<decimal>("CurrentFailCount")
                .HasColumnType("numeric(19:4)");

            b.Property<decimal>("CurrentSuccessCount")
                .HasColumnType("numeric(19:4)");

            b.Property<string>("Ipaddress")
                .IsUnicode(false)
                .HasColumnType("varchar(15)")
                .HasColumnName("IPAddress");

            // The property name and the column name differ only in casing here, so SQL that names
            // the column must use IPNetworkId.
            b.Property<Guid?>("IpnetworkId")
                .HasColumnType("uniqueidentifier")
                .HasColumnName("IPNetworkId");

            // Lock and StatusChangeAt are NodaTime Instant values stored in datetime2. Reading and
            // writing them depends on a NodaTime value conversion in the context. A null Lock
            // means the column holds no instant.
            b.Property<Instant?>("Lock")
                .HasColumnType("datetime2");

            b.Property<decimal>("MaxFailCount")
                .HasColumnType("numeric(19:4)");

            b.Property<decimal>("MaxSuccessCount")
                .HasColumnType("numeric(19:4)");

            b.Property<Guid>("MessengerId")
                .HasColumnType("uniqueidentifier");

            b.Property<Guid>("MonitoredElementId")
                .HasColumnType("uniqueidentifier");

            b.Property<decimal>("Remote")
                .HasColumnType("numeric(19:4)");

            b.Property<Instant?>("StatusChangeAt")
                .HasColumnType("datetime2");

            b.Property<Guid?>("StatusChangeProbeId")
                .HasColumnType("uniqueidentifier");

            // Each column that references another row, such as ActiveProbeId, ChannelId,
            // ConnectionProfileId and CredentialId, gets its own index below. Lookups by any one
            // of them can use the index instead of scanning the table.
            b.HasKey("Id");

            b.HasIndex("ActiveProbeId");

            b.HasIndex("ChannelId");

            b.HasIndex("ConnectionProfileId");

            b.HasIndex("CredentialId");

            b.HasIndex("IpnetworkId");

            b.HasIndex("MessengerId");

            b.HasIndex("MonitoredElementId");

            b.HasIndex("StatusChangeProbeId");

            b.ToTable("ActiveProbeChecks");
        });

        // Holds default fail and success counts and maximums, with Id generated on add. Only
        // ActiveProbeCheck carries current and maximum counts among the entities shown.
        modelBuilder.Entity("Miletra.Discovery.Common.Models.ActiveProbeSetting", b =>
        {
            b.Property<Guid>("Id")
                .ValueGeneratedOnAdd()
                .HasColumnType("uniqueidentifier");

            b.Property<decimal>("DefaultCurrentFailCount")
                .HasColumnType("numeric(19:4)");

            b.Property<decimal>("DefaultCurrentSuccessCount")
                .HasColumnType("numeric(19:4)");

            b.Property<decimal>("DefaultMaxFailCount")
                .HasColumnType("numeric(19:4)");

            b.Property<decimal>("DefaultMaxSuccessCount")
                .HasColumnType("numeric(19:4)");

            b.HasKey("Id");

            b.ToTable("ActiveProbeSettings");
        });

        modelBuilder.Entity("Miletra.Discovery.Common.Models.ChannelCategory", b =>
        {
            b.Property<Guid>("Id")
                .HasColumnType("uniqueidentifier");

            b.Property<Guid?>("ChannelBaseId")
                .HasColumnType("uniqueidentifier");

            // Name is required and limited to 255 unicode characters. Saving a category with a
            // null Name fails validation or the NOT NULL constraint.
            b.Property<string>("Name")
                .IsRequired()
                .HasMaxLength(255)
                .HasColumnType("nvarchar(255)");

            b.Property<Guid?>("URBYId")
                .HasColumnType("uniqueidentifier");

            b.HasKey("Id");

            b.HasIndex("ChannelBaseId");

            b.ToTable("ChannelCategories");
        });

        modelBuilder.Entity("Miletra.Discovery.Common.Models.ConnectionProfile", b =>
        {
            b.Property<Guid>("Id")
                .ValueGeneratedOnAdd()
                .HasColumnType("uniqueidentifier");

            b.Property<string>("Description")
                .IsUnicode(false)
                .HasColumnType("text");

            b.Property<string>("Name")
                .IsUnicode(false)
                .HasMaxLength(50)
                .HasColumnType("varchar(50)");

            // A string array has no direct SQL Server column type. The value must pass through a
            // conversion that packs the whole array into this single nvarchar(max) column.
            b.Property<string[]>("Settings")
                .HasColumnType("nvarchar(max)");

            b.HasKey("Id");

            b.ToTable("ConnectionProfiles");
        });

        modelBuilder.Entity("Miletra.Discovery.Common.Models.Credential", b =>
        {
            b.Property<Guid>("Id")
                .ValueGeneratedOnAdd()
                .HasColumnType("uniqueidentifier");

            b.Property<int?>("AccessMask")
                .HasColumnType("int");

            b.Property<string>("Description")
                .IsUnicode(false)
                .HasMaxLength(256)
                .HasColumnType("varchar(256)");

            // Name is the only required text here, limited to 128 non-unicode characters.
            // Description may be null and holds up to 256.
            b.Property<string>("Name")
                .IsRequired()
                .IsUnicode(false)
                .HasMaxLength(128)
                .HasColumnType("varchar(128)");

            b.Property<Guid?>("TypeId")
                .IsRequired()
                .HasMaxLength(38)
                .HasColumnType("uniqueidentifier");

            b.HasKey("Id");

            b.ToTable("Credentials");
        });

        modelBuilder.Entity("Miletra.Discovery.Common.Models.EventLogActivation", b =>
        {
            b.Property<Guid>("Id")
                .ValueGeneratedOnAdd()
                .HasColumnType("uniqueidentifier");

            // ActionBody and PreconditionValue are raw bytes. Each has a matching varchar(30)
            // Encoding column that stores, next to the bytes, how they are to be read.
            b.Property<byte[]>("ActionBody")
                .HasColumnType("varbinary(max)");

            b.Property<string>("ActionBodyEncoding")
                .IsUnicode(false)
                .HasColumnType("varchar(30)");

            b.Property<Guid>("ActionContextId")
                .HasColumnType("uniqueidentifier");

            b.Property<string>("Description")
                .IsUnicode(false)
                .HasMaxLength(256)
                .HasColumnType("varchar(256)");

            // char(2) is fixed-length, so SQL Server pads a one-character value with a space to
            // two characters.
            b.Property<string>("Language")
                .HasColumnType("char(2)");

            // PreconditionTypeId and the primary and secondary action entries each pair an
            // optional id with an optional name of up to 256 unicode characters.
            b.Property<Guid?>("PreconditionTypeId")
                .HasColumnType("uniqueidentifier");

            b.Property<string>("PreconditionTypeName")
                .HasMaxLength(256)
                .HasColumnType("nvarchar(256)");

            b.Property<byte[]>("PreconditionValue")
                .HasColumnType("varbinary(max)");

            b.Property<string>("PreconditionValueEncoding")
                .IsUnicode(false)
                .HasColumnType("varchar(30)");

            b.Property<Guid?>("PrimaryActionId")
                .HasColumnType("uniqueidentifier");

            b.Property<string>("PrimaryActionName")
                .HasMaxLength(256)
                .HasColumnType("nvarchar(256)");

            b.Property<Guid?>("SecondaryActionId")
                .HasColumnType("uniqueidentifier");

            b.Property<string>("SecondaryActionName")
                .HasMaxLength(256)
                .HasColumnType("nvarchar(256)");

            b.HasKey("Id");

            // ActionContextId is a non-nullable Guid, so every activation row must carry one. It
            // and PreconditionTypeId are indexed.
            b.HasIndex("ActionContextId");

            b.HasIndex("PreconditionTypeId");

            b.ToTable("EventLogActivations");
        });

        modelBuilder.Entity("Miletra.Discovery.Common.Models.FileConfigurationTemplate", b =>
        {
            b.Property<Guid>("Id")
                .ValueGeneratedOnAdd()
                .HasColumnType("uniqueidentifier");

            b.Property<string>("Name")
                .IsUnicode(false)
                .HasMaxLength(50)
                .HasColumnType("varchar(50)");

            b.Property<string>("Settings")
                .HasColumnType("nvarchar(max)");

            b.HasKey("Id");

            b.ToTable("FileConfigurationTemplates");
        });

        modelBuilder.Entity("Miletra.Discovery.Common.Models.LocalApplicationScriptExecution", b =>
        {
            b.Property<Guid>("Id")
                .ValueGeneratedOnAdd()
                .HasColumnType("uniqueidentifier");

            // Checks are owned entities. They have no standalone DbSet, are loaded and saved
            // through their owning script, and are removed when removed from the owner's Checks
            // collection.
            b.OwnsMany("Miletra.Discovery.Common.Models.ApplicationScriptCheck", "Checks", b1 =>
            {
                // ApplicationScriptId is both the foreign key back to the owner and the first part
                // of the composite key. A check is therefore identified by its owner's id together
                // with its own Id.
                b1.Property<Guid>("ApplicationScriptId")
                    .HasColumnType("uniqueidentifier");

                b1.Property<Guid>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier");

                b1.Property<int>("AccessMask")
                    .HasColumnType("int");

                b1.Property<Instant>("Added")
                    .HasColumnType("datetime2");

                // The column name Credential_Id differs from the property name CredentialId, and
                // queries written in SQL must use the column name.
                b1.Property<Guid?>("CredentialId")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("Credential_Id");

                b1.Property<string>("FilePath")
                    .IsUnicode(false)
                    .HasMaxLength(128)
                    .HasColumnType("varchar(128)");

                // The file timestamp is kept as text of at most 20 non-unicode characters, not as
                // a date column.
                b1.Property<string>("FileTimestampUtc")
                    .IsUnicode(false)
                    .HasMaxLength(20)
                    .HasColumnType("varchar(20)");

                b1.Property<string>("Options")
                    .HasColumnType("char(2)");

                b1.HasKey("ApplicationScriptId", "Id");

                b1.HasIndex("CredentialId");

                // The install and uninstall scripts below map their Checks to this same
                // ApplicationScriptCheck table, with the same composite key and columns.
                b1.ToTable("ApplicationScriptCheck");

                b1.WithOwner("ApplicationScript")
                    .HasForeignKey("ApplicationScriptId");

                b1.Navigation("ApplicationScript");
            });
        });

        // Has the same owned Checks shape as LocalApplicationScriptExecution.
        modelBuilder.Entity("Miletra.Discovery.Common.Models.LocalApplicationScriptInstall", b =>
        {
            b.Property<Guid>("Id")
                .ValueGeneratedOnAdd()
                .HasColumnType("uniqueidentifier");

            b.OwnsMany("Miletra.Discovery.Common.Models.ApplicationScriptCheck", "Checks", b1 =>
            {
                b1.Property<Guid>("ApplicationScriptId")
                    .HasColumnType("uniqueidentifier");

                b1.Property<Guid>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier");

                b1.Property<int>("AccessMask")
                    .HasColumnType("int");

                b1.Property<Instant>("Added")
                    .HasColumnType("datetime2");

                b1.Property<Guid?>("CredentialId")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("Credential_Id");

                b1.Property<string>("FilePath")
                    .IsUnicode(false)
                    .HasMaxLength(128)
                    .HasColumnType("varchar(128)");

                b1.Property<string>("FileTimestampUtc")
                    .IsUnicode(false)
                    .HasMaxLength(20)
                    .HasColumnType("varchar(20)");

                b1.Property<string>("Options")
                    .HasColumnType("char(2)");

                b1.HasKey("ApplicationScriptId", "Id");

                b1.HasIndex("CredentialId");

                b1.ToTable("ApplicationScriptCheck");

                b1.WithOwner("ApplicationScript")
                    .HasForeignKey("ApplicationScriptId");

                b1.Navigation("ApplicationScript");
            });
        });

        // Has the same owned Checks shape as LocalApplicationScriptExecution and
        // LocalApplicationScriptInstall.
        modelBuilder.Entity("Miletra.Discovery.Common.Models.LocalApplicationScriptUninstall", b =>
        {
            b.Property<Guid>("Id")
                .ValueGeneratedOnAdd()
                .HasColumnType("uniqueidentifier");

            b.OwnsMany("Miletra.Discovery.Common.Models.ApplicationScriptCheck", "Checks", b1 =>
            {
                b1.Property<Guid>("ApplicationScriptId")
                    .HasColumnType("uniqueidentifier");

                b1.Property<Guid>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier");

                b1.Property<int>("AccessMask")
                    .HasColumnType("int");

                b1.Property<Instant>("Added")
                    .HasColumnType("datetime2");

                b1.Property<Guid?>("CredentialId")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("Credential_Id");

                b1.Property<string>("FilePath")
                    .IsUnicode(false)
                    .HasMaxLength(128)
                    .HasColumnType("varchar(128)");

                b1.Property<string>("FileTimestampUtc")
                    .IsUnicode(false)
                    .HasMaxLength(20)
                    .HasColumnType("varchar(20)");

                b1.Property<string>("Options")
                    .HasColumnType("char(2)");

                b1.HasKey("ApplicationScriptId", "Id");

                b1.HasIndex("CredentialId");

                b1.ToTable("ApplicationScriptCheck");

                b1.WithOwner("ApplicationScript")
                    .HasForeignKey("ApplicationScriptId");

                b1.Navigation("ApplicationScript");
            });
        });

        // Deleting a FileConfigurationTemplate also deletes every LocalFileConfiguration whose
        // TemplateId points at it.
        modelBuilder.Entity("Miletra.Discovery.Common.Models.LocalFileConfiguration", b =>
        {
            b.HasOne("Miletra.Discovery.Common.Models.FileConfigurationTemplate", "Template")
                .WithMany()
                .HasForeignKey("TemplateId")
                .OnDelete(DeleteBehavior.Cascade);

            b.Navigation("Template");
        });

        // LocalGroup and LocalIdentity each hold an optional MatchResultId reference to the other
        // type. Neither relationship sets a delete behavior here.
        modelBuilder.Entity("Miletra.Discovery.Common.Models.LocalGroup", b =>
        {
            b.HasOne("Miletra.Discovery.Common.Models.LocalIdentity", "MatchResult")
                .WithMany()
                .HasForeignKey("MatchResultId");

            b.Navigation("MatchResult");
        });

        modelBuilder.Entity("Miletra.Discovery.Common.Models.LocalIdentity", b =>
        {
            // A self-reference with no navigation on this side, passed as null. LocalIdentityId on
            // one identity places it in the IdentityGroups collection of another.
            b.HasOne("Miletra.Discovery.Common.Models.LocalIdentity", null)
                .WithMany("IdentityGroups")
                .HasForeignKey("LocalIdentityId");

            b.HasOne("Miletra.Discovery.Common.Models.LocalGroup", "MatchResult")
                .WithMany()
                .HasForeignKey("MatchResultId");
        });

        modelBuilder.Entity("Miletra.Discovery.Common.Models.RegistryAssemblySearch", b =>
        {
            // RegistryAssemblySearch and RegistrySettings reference each other one-to-one from
            // both sides. Each side has its own required foreign key, SettingsId here and
            // AssemblySearchId below, and both use cascade delete.
            b.HasOne("Miletra.Discovery.Common.Models.RegistrySettings", "Settings")
                .WithOne("AssemblySearch")
                .HasForeignKey("Miletra.Discovery.Common.Models.RegistryAssemblySearch", "SettingsId")
                .OnDelete(DeleteBehavior.Cascade)
                .IsRequired();

            b.Navigation("Settings");
        });

        modelBuilder.Entity("Miletra.Discovery.Common.Models.RegistrySettings", b =>
        {
            b.HasOne("Miletra.Discovery.Common.Models.RegistryAssemblySearch", "AssemblySearch")
                .WithOne("Settings")
                .HasForeignKey("Miletra.Discovery.Common.Models.RegistrySettings", "AssemblySearchId")
                .OnDelete(DeleteBehavior.Cascade)
                .IsRequired();

            b.Navigation("AssemblySearch");
        });

        modelBuilder.Entity("Miletra.Discovery.Common.Models.SensorAccessStatus", b =>
        {
            // The relationship is optional, but it still cascades: deleting a Sensor deletes its
            // access status rows.
            b.HasOne("Miletra.Discovery.Common.Models.Sensor", "Sensor")
                .WithMany()
                .HasForeignKey("SensorId")
                .OnDelete(DeleteBehavior.Cascade);

            b.Navigation("Sensor");
        });

        modelBuilder.Entity("Miletra.Discovery.Common.Models.SensorScanTarget", b =>
        {
            b.HasOne("Miletra.Discovery.Common.Models.Sensor", "Sensor")
                .WithMany("ScanTargets")
                .HasForeignKey("SensorId")
                .OnDelete(DeleteBehavior.Cascade)
                .IsRequired();

            b.Navigation("Sensor");
        });

        modelBuilder.Entity("Miletra.Discovery.Common.Models.SensorScheduledReport", b =>
        {
            // Deleting a Sensor cascades to its scheduled reports, which the Sensor reaches
            // through ScheduledReports.
            b.HasOne("Miletra.Discovery.Common.Models.Sensor", "Sensor")
                .WithMany("ScheduledReports")
                .HasForeignKey("SensorId")
                .OnDelete(DeleteBehavior.Cascade);

            b.Navigation("Sensor");
        });

        modelBuilder.Entity("Miletra.Discovery.Common.Models.SnmpTrap", b =>
        {
            // The credential is optional and sets no delete behavior. An SnmpCredential lists its
            // traps through Traps.
            b.HasOne("Miletra.Discovery.Common.Models.SnmpCredential", "Credential")
                .WithMany("Traps")
                .HasForeignKey("CredentialId");

            b.Navigation("Credential");
        });

        modelBuilder.Entity("Miletra.Discovery.Common.Models.StatusPage$CertificateExpirationCheck", b =>
        {
            // The four status page check types all attach to a StatusPage$Group through GroupId
            // and share the group's Checks collection. None of them has a navigation back to the
            // group.
            b.HasOne("Miletra.Discovery.Common.Models.StatusPage$Group", null)
                .WithMany("Checks")
                .HasForeignKey("GroupId");
        });

        modelBuilder.Entity("Miletra.Discovery.Common.Models.StatusPage$ExternalProbeCheck", b =>
        {
            b.HasOne("Miletra.Discovery.Common.Models.StatusPage$Group", null)
                .WithMany("Checks")
                .HasForeignKey("GroupId");
        });

        modelBuilder.Entity("Miletra.Discovery.Common.Models.StatusPage$Group", b =>
        {
            // Groups nest. A group may sit under another group through GroupId, or directly under
            // a page through PageId, and both keys are optional.
            b.HasOne("Miletra.Discovery.Common.Models.StatusPage$Group", null)
                .WithMany("Groups")
                .HasForeignKey("GroupId");

            b.HasOne("Miletra.Discovery.Common.Models.StatusPage$Page", null)
                .WithMany("Groups")
                .HasForeignKey("PageId");
        });

        modelBuilder.Entity("Miletra.Discovery.Common.Models.StatusPage$Mapping", b =>
        {
            b.HasOne("Miletra.Discovery.Common.Models.StatusPage$Group", null)
                .WithMany("Mappings")
                .HasForeignKey("GroupId");
        });

        modelBuilder.Entity("Miletra.Discovery.Common.Models.StatusPage$ResponseTimeCheck", b =>
        {
            b.HasOne("Miletra.Discovery.Common.Models.StatusPage$Group", null)
                .WithMany("Checks")
                .HasForeignKey("GroupId");
        });

        modelBuilder.Entity("Miletra.Discovery.Common.Models.StatusPage$UptimeCheck", b =>
        {
            b.HasOne("Miletra.Discovery.Common.Models.StatusPage$Group", null)
                .WithMany("Checks")
                .HasForeignKey("GroupId");
        });

        modelBuilder.Entity("Miletra.Discovery.Common.Models.TCPRemasteredSettings", b =>
        {
            // A one-to-one self-reference. OriginalSettingsId on one TCPRemasteredSettings row
            // links it to the row reached through OriginalSettings.
            b.HasOne("Miletra.Discovery.Common.Models.TCPRemasteredSettings", null)
                .WithOne("OriginalSettings")
                .HasForeignKey("Miletra.Discovery.Common.Models.TCPRemasteredSettings", "OriginalSettingsId");
        });

        modelBuilder.Entity("Miletra.Discovery.Common.Models.ThreadRequirement", b =>
        {
            b.HasOne("Miletra.Discovery.Common.Models.ThreadPool", null)
                .WithMany("Threads")
                .HasForeignKey("ThreadPoolId");
        });

        modelBuilder.Entity("Miletra.Discovery.Common.Models.WMISettings", b =>
        {
            // A self-reference where InstanceId on a row puts it into another WMISettings row's
            // Instances collection.
            b.HasOne("Miletra.Discovery.Common.Models.WMISettings", null)
                .WithMany("Instances")
                .HasForeignKey("InstanceId");
        });

        // This second group of blocks declares the principal-side navigations. It comes after all
        // relationships above, so both ends of each one already exist when the navigation is
        // named.
        modelBuilder.Entity("Miletra.Discovery.Common.Models.RegistryAssemblySearch", b =>
        {
            b.Navigation("Settings");
        });

        modelBuilder.Entity("Miletra.Discovery.Common.Models.RegistrySettings", b =>
        {
            b.Navigation("AssemblySearch");
        });

        modelBuilder.Entity("Miletra.Discovery.Common.Models.SnmpCredential", b =>
        {
            b.Navigation("Traps");
        });

        // Checks, Groups and Mappings are the three collections that the relationships above point
        // at on StatusPage$Group.
        modelBuilder.Entity("Miletra.Discovery.Common.Models.StatusPage$Group", b =>
        {
            b.Navigation("Checks");

            b.Navigation("Groups");

            b.Navigation("Mappings");
        });

        modelBuilder.Entity("Miletra.Discovery.Common.Models.StatusPage$Page", b =>
        {
            b.Navigation("Groups");
        });

        modelBuilder.Entity("Miletra.Discovery.Common.Models.TCPRemasteredSettings", b =>
        {
            b.Navigation("OriginalSettings");
        });

        modelBuilder.Entity("Miletra.Discovery.Common.Models.ThreadPool", b =>
        {
            b.Navigation("Threads");
        });

        modelBuilder.Entity("Miletra.Discovery.Common.Models.WMISettings", b =>
        {
            b.Navigation("Instances");
        });
    }
}
