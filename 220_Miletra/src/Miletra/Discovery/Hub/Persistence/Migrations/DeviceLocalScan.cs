/*
 * Adds a non-nullable boolean IsLocalScan column to the Devices table and removes it again on
 * rollback. Up and Down are inverse steps: Up creates the flag as an INTEGER column and fills
 * every existing row with false, while Down drops the column together with whatever values it
 * held. BuildTargetModel never touches the database. It describes the whole entity model as it
 * stands once Up has run, and EF Core uses that description as this migration's target model.
 * Within that model, IsLocalScan is declared only on the Device entity, which is the entity whose
 * table Up and Down change.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using NodaTime;

#nullable disable

namespace Miletra.Discovery.Hub.Persistence.Migrations
{
    /// <summary>
    /// DbContext ties the migration to HubContext, so only that context's migrator picks it up.
    /// Migration supplies the ID that EF Core writes to its migrations history table once Up
    /// succeeds. Migrations are applied in ascending order of that ID string, so it has to sort
    /// after every earlier HubContext migration for the schema to be built in the right sequence.
    /// </summary>
    [DbContext(typeof(HubContext))]
    [Migration("20240527123036_DeviceLocalScan")]
    public class DeviceLocalScan : Migration
    {
        /// <summary>
        /// Runs when the database is migrated forward past this migration's ID. The history table
        /// entry is what stops it from running twice against the same database.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The new column is NOT NULL. SQLite only lets ALTER TABLE ADD COLUMN add such a
            // column when it has a non-null default, so defaultValue false meets that rule and
            // also gives each existing Devices row IsLocalScan = 0. The CLR bool is stored as
            // INTEGER, the same column type every bool property in the target model below uses,
            // for example Skip and Disabled.
            migrationBuilder.AddColumn<bool>(
                name: "IsLocalScan",
                table: "Devices",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);
        }
    
        /// <summary>
        /// Reverses Up when the database is migrated back to an earlier migration. Dropping
        /// IsLocalScan discards every stored flag. Migrating forward again refills each row with
        /// the default false rather than restoring the earlier values.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Only the column and table names are needed here. The target model gives IsLocalScan
            // no index and no foreign key, because Devices is indexed only on SessionId, so
            // nothing has to be removed before the column goes.
            migrationBuilder.DropColumn(
                name: "IsLocalScan",
                table: "Devices");
        }

        /// <summary>
        /// Describes, without touching the database, the full model EF Core takes to exist once Up
        /// has run: each entity with its columns, keys, indexes, relationships and owned types.
        /// Entities are addressed by type-name strings rather than class references, and properties
        /// by name and CLR type. Editing this method changes only what EF believes the schema
        /// looked like after this step. It does not change the schema itself.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
           modelBuilder.HasAnnotation("ProductVersion", "8.0.4");
        
           // Application records keyed by a Guid held in a TEXT column. ValueGeneratedOnAdd lets
           // EF supply the key on insert when the entity has none. DeviceId and SessionId are both
           // nullable, so a row may point to a device, a session, both or neither. The
           // relationship section further down makes each link cascade on delete.
           modelBuilder.Entity("Miletra.Discovery.Hub.Model.Aggregate.ApplicationInfo", b =>
           {
               b.Property<Guid>("Id")
                   .ValueGeneratedOnAdd()
                   .HasColumnType("TEXT");

               // SQLite has no dedicated date or GUID type. This is why Guid, DateTimeOffset and
               // NodaTime Instant values throughout the model sit in TEXT columns.
               b.Property<DateTimeOffset>("CreatedOn")
                   .HasColumnType("TEXT");

               b.Property<Guid?>("DeviceId")
                   .HasColumnType("TEXT");

               b.Property<string>("DisplayName")
                   .HasColumnType("TEXT");

               // A non-nullable Instant whose column default is FromUnixTimeTicks(0), the Unix
               // epoch. The property is also ValueGeneratedOnAdd, so EF leaves it out of an INSERT
               // when the entity still holds the CLR default, and the database then writes the
               // epoch. A row inserted without setting InstallDate therefore reads back as the
               // epoch, never as null.
               b.Property<Instant>("InstallDate")
                   .ValueGeneratedOnAdd()
                   .HasColumnType("TEXT")
                   .HasDefaultValue(NodaTime.Instant.FromUnixTimeTicks(0L));

               b.Property<string>("Publisher")
                   .HasColumnType("TEXT");

               b.Property<Guid?>("SessionId")
                   .HasColumnType("TEXT");

               b.Property<DateTimeOffset>("UpdatedOn")
                   .HasColumnType("TEXT");

               b.Property<string>("Version")
                   .HasColumnType("TEXT");

               // Each of the two nullable foreign keys gets its own index. Loading the
               // applications of one device or one session, and the cascading deletes declared
               // below, can then find matching rows without scanning the table.
               b.HasKey("Id");

               b.HasIndex("DeviceId");

               b.HasIndex("SessionId");

               b.ToTable("ApplicationInfo");
           });

           // Per-install records that can link to an ApplicationInfo, a device and a session
           // through three nullable foreign keys, and each key is indexed below. FileSize is a
           // nullable long in an INTEGER column, so a missing size stays null instead of turning
           // into zero.
           modelBuilder.Entity("Miletra.Discovery.Hub.Model.Aggregate.ApplicationInstance", b =>
           {
               b.Property<Guid>("Id")
                   .ValueGeneratedOnAdd()
                   .HasColumnType("TEXT");

               b.Property<Guid?>("ApplicationInfoId")
                   .HasColumnType("TEXT");

               b.Property<DateTimeOffset>("CreatedOn")
                   .HasColumnType("TEXT");

               b.Property<Guid?>("DeviceId")
                   .HasColumnType("TEXT");

               b.Property<string>("Executable")
                   .HasColumnType("TEXT");

               b.Property<long?>("FileSize")
                   .HasColumnType("INTEGER");

               // Follows the same epoch-default rule as ApplicationInfo.InstallDate: an insert
               // that leaves the value at its CLR default stores the epoch.
               b.Property<Instant>("InstallDate")
                   .ValueGeneratedOnAdd()
                   .HasColumnType("TEXT")
                   .HasDefaultValue(NodaTime.Instant.FromUnixTimeTicks(0L));

               b.Property<string>("Name")
                   .HasColumnType("TEXT");

               b.Property<Guid?>("SessionId")
                   .HasColumnType("TEXT");

               b.Property<DateTimeOffset>("UpdatedOn")
                   .HasColumnType("TEXT");

               b.Property<string>("Version")
                   .HasColumnType("TEXT");

               b.HasKey("Id");

               b.HasIndex("ApplicationInfoId");

               b.HasIndex("DeviceId");

               b.HasIndex("SessionId");

               // The rows live in a table named ApplicationInstall, not one named after the
               // entity. Raw SQL and later migrations must use this table name.
               b.ToTable("ApplicationInstall");
           });

           // The Devices table that Up and Down alter. SessionId is its only foreign key, and it
           // is non-nullable and marked required below, so every device row must belong to an
           // existing session. Apart from the bool IsLocalScan, PowerStatus is the only
           // non-nullable field among the hardware and BIOS values. The others are nullable
           // strings or nullable numbers, so missing values stay null rather than taking a
           // placeholder.
           modelBuilder.Entity("Miletra.Discovery.Hub.Model.Aggregate.Device", b =>
           {
               b.Property<Guid>("Id")
                   .ValueGeneratedOnAdd()
                   .HasColumnType("TEXT");

               b.Property<string>("BiosManufacturer")
                   .HasColumnType("TEXT");

               b.Property<string>("BiosName")
                   .HasColumnType("TEXT");

               // A nullable Instant with no default, unlike LogTime further down. A null here
               // stays null, whereas a LogTime left unset on insert falls back to the epoch.
               b.Property<Instant?>("BiosReleaseDate")
                   .HasColumnType("TEXT");

               b.Property<string>("BiosSerial")
                   .HasColumnType("TEXT");

               b.Property<string>("BiosVersion")
                   .HasColumnType("TEXT");

               b.Property<long?>("BootDevice")
                   .HasColumnType("INTEGER");

               b.Property<string>("Caption")
                   .HasColumnType("TEXT");

               b.Property<string>("Chassis")
                   .HasColumnType("TEXT");

               b.Property<int?>("ChassisId")
                   .HasColumnType("INTEGER");

               b.Property<short?>("ChassisTypes")
                   .HasColumnType("INTEGER");

               b.Property<string>("Class")
                   .HasColumnType("TEXT");

               b.Property<string>("Comment")
                   .HasColumnType("TEXT");

               b.Property<string>("CoreInfo")
                   .HasColumnType("TEXT");

               b.Property<DateTimeOffset>("CreatedOn")
                   .HasColumnType("TEXT");

               b.Property<string>("Domain")
                   .HasColumnType("TEXT");

               b.Property<bool?>("ETSupported")
                   .HasColumnType("INTEGER");

               b.Property<short?>("ETorigin")
                   .HasColumnType("INTEGER");

               b.Property<Instant?>("EncodingDate")
                   .HasColumnType("TEXT");

               b.Property<int?>("EncodingVersion")
                   .HasColumnType("INTEGER");

               b.Property<string>("Extensions")
                   .HasColumnType("TEXT");

               b.Property<string>("FriendlyName")
                   .HasColumnType("TEXT");

               b.Property<short?>("HStatus")
                   .HasColumnType("INTEGER");

               b.Property<string>("HypervisorPresent")
                   .HasColumnType("TEXT");

               // The property Up adds. The target model gives it no default value, so the false
               // default in Up only fills rows that already existed when the column was created.
               // Every later insert through EF writes whatever the entity holds, which is false
               // for a bool that was never set.
               b.Property<bool>("IsLocalScan")
                   .HasColumnType("INTEGER");

               b.Property<string>("LinuxAccountId")
                   .HasColumnType("TEXT");

               b.Property<string>("LinuxBranch")
                   .HasColumnType("TEXT");

               b.Property<int?>("LinuxProcessCount")
                   .HasColumnType("INTEGER");

               b.Property<string>("LinuxProcessorCache")
                   .HasColumnType("TEXT");

               b.Property<int?>("LinuxProcessorCacheL1Size")
                   .HasColumnType("INTEGER");

               b.Property<int?>("LinuxProcessorCacheL2Size")
                   .HasColumnType("INTEGER");

               b.Property<int?>("LinuxProcessorCacheL3Size")
                   .HasColumnType("INTEGER");

               b.Property<string>("LocalScannerVersion")
                   .HasColumnType("TEXT");

               // Uses the epoch default and ValueGeneratedOnAdd pairing described for InstallDate.
               // An unset LogTime on insert is stored as the Unix epoch.
               b.Property<Instant>("LogTime")
                   .ValueGeneratedOnAdd()
                   .HasColumnType("TEXT")
                   .HasDefaultValue(NodaTime.Instant.FromUnixTimeTicks(0L));

               b.Property<string>("Manufacturer")
                   .HasColumnType("TEXT");

               b.Property<string>("Model")
                   .HasColumnType("TEXT");

               b.Property<string>("MonitorEdid")
                   .HasColumnType("TEXT");

               b.Property<Instant?>("MonitorEdidUpdatedAt")
                   .HasColumnType("TEXT");

               b.Property<string>("Name")
                   .HasColumnType("TEXT");

               b.Property<string>("OseVersion")
                   .HasColumnType("TEXT");

               b.Property<string>("PartNumber")
                   .HasColumnType("TEXT");

               b.Property<string>("PowerManagementCapabilities")
                   .HasColumnType("TEXT");

               // A non-nullable int with no database default. EF always includes it in INSERT
               // statements, so a row whose entity never set PowerStatus stores 0.
               b.Property<int>("PowerStatus")
                   .HasColumnType("INTEGER");

               b.Property<string>("ProductName")
                   .HasColumnType("TEXT");

               b.Property<string>("ProductVersion")
                   .HasColumnType("TEXT");

               b.Property<string>("Revision")
                   .HasColumnType("TEXT");

               // A non-nullable Guid. Together with the required relationship declared later, this
               // means a Device cannot be saved without pointing at a session.
               b.Property<Guid>("SessionId")
                   .HasColumnType("TEXT");

               b.Property<bool?>("SetupMaintenance")
                   .HasColumnType("INTEGER");

               b.Property<string>("SetupTargetComputer")
                   .HasColumnType("TEXT");

               b.Property<int?>("SetupTargetOU")
                   .HasColumnType("INTEGER");

               b.Property<int?>("SetupWipe")
                   .HasColumnType("INTEGER");

               b.Property<int?>("SetupWorkgroup")
                   .HasColumnType("INTEGER");

               b.Property<string>("SmbIOSVersion")
                   .HasColumnType("TEXT");

               b.Property<string>("SmbMajorVersion")
                   .HasColumnType("TEXT");

               b.Property<string>("SmbMinorVersion")
                   .HasColumnType("TEXT");

               b.Property<string>("SoftwareElementState")
                   .HasColumnType("TEXT");

               b.Property<string>("Status")
                   .HasColumnType("TEXT");

               b.Property<string>("SystemSkuNumber")
                   .HasColumnType("TEXT");

               b.Property<string>("Tag")
                   .HasColumnType("TEXT");

               b.Property<string>("TemperatureProbes")
                   .HasColumnType("TEXT");

               b.Property<string>("Type")
                   .HasColumnType("TEXT");

               b.Property<DateTimeOffset>("UpdatedOn")
                   .HasColumnType("TEXT");

               b.Property<string>("UserDomain")
                   .HasColumnType("TEXT");

               b.Property<string>("UserName")
                   .HasColumnType("TEXT");

               b.Property<string>("UtilityTool")
                   .HasColumnType("TEXT");

               b.Property<string>("Vendor")
                   .HasColumnType("TEXT");

               b.Property<string>("VisualActiveArea")
                   .HasColumnType("TEXT");

               b.Property<string>("WmiProvider")
                   .HasColumnType("TEXT");

               b.Property<int?>("WmiTimeout")
                   .HasColumnType("INTEGER");

               b.Property<string>("WmiVersion")
                   .HasColumnType("TEXT");

               // Only SessionId is indexed on Devices. Queries that filter on other columns, such
               // as Name, Domain or the new IsLocalScan flag, have no index to use in this model.
               b.HasKey("Id");

               b.HasIndex("SessionId");

               b.ToTable("Devices");
           });

           // Endpoint records that can hang off a device and a session through nullable, indexed
           // foreign keys. LastResponded follows the epoch default rule. Port is a string column,
           // so SQL ordering on it is textual: for example, '443' sorts before '80'.
           modelBuilder.Entity("Miletra.Discovery.Hub.Model.Aggregate.ProtocolInfo", b =>
           {
               b.Property<Guid>("Id")
                   .ValueGeneratedOnAdd()
                   .HasColumnType("TEXT");

               b.Property<string>("Address")
                   .HasColumnType("TEXT");

               b.Property<DateTimeOffset>("CreatedOn")
                   .HasColumnType("TEXT");

               b.Property<Guid?>("DeviceId")
                   .HasColumnType("TEXT");

               b.Property<string>("InterfaceType")
                   .HasColumnType("TEXT");

               b.Property<Instant>("LastResponded")
                   .ValueGeneratedOnAdd()
                   .HasColumnType("TEXT")
                   .HasDefaultValue(NodaTime.Instant.FromUnixTimeTicks(0L));

               b.Property<string>("Port")
                   .HasColumnType("TEXT");

               b.Property<Guid?>("SessionId")
                   .HasColumnType("TEXT");

               b.Property<DateTimeOffset>("UpdatedOn")
                   .HasColumnType("TEXT");

               b.HasKey("Id");

               b.HasIndex("DeviceId");

               b.HasIndex("SessionId");

               b.ToTable("Protocols");
           });

           // Holds only a key and a nullable TimeCompleted. Sessions refer to it through
           // DiscoverySession.ActivePortScanId, and the relationship section makes deleting a port
           // scan cascade to those sessions.
           modelBuilder.Entity("Miletra.Discovery.Model.Aggregate.ActivePortScan", b =>
           {
               b.Property<Guid>("Id")
                   .ValueGeneratedOnAdd()
                   .HasColumnType("TEXT");

               b.Property<Instant?>("TimeCompleted")
                   .HasColumnType("TEXT");

               b.HasKey("Id");

               b.ToTable("ActivePortScans");
           });

           // Each credential row belongs to exactly one FingerprintConfiguration through a
           // non-nullable, indexed foreign key. Deleting that configuration deletes its
           // credentials. Data is free-form TEXT whose format this model does not constrain, and
           // Type is a bare non-null integer.
           modelBuilder.Entity("Miletra.Discovery.Model.Aggregate.CredentialsConfiguration", b =>
           {
               b.Property<Guid>("Id")
                   .ValueGeneratedOnAdd()
                   .HasColumnType("TEXT");

               b.Property<DateTimeOffset>("CreatedOn")
                   .HasColumnType("TEXT");

               b.Property<string>("Data")
                   .HasColumnType("TEXT");

               b.Property<Guid>("FingerprintConfigurationId")
                   .HasColumnType("TEXT");

               b.Property<int?>("Index")
                   .HasColumnType("INTEGER");

               b.Property<int>("Type")
                   .HasColumnType("INTEGER");

               b.Property<DateTimeOffset>("UpdatedOn")
                   .HasColumnType("TEXT");

               b.HasKey("Id");

               b.HasIndex("FingerprintConfigurationId");

               b.ToTable("Credentials");
           });

           // Like ActivePortScan, this holds just a key and a nullable completion time. It is the
           // parent of ScanJob rows, which are removed with it because of the cascade declared
           // later.
           modelBuilder.Entity("Miletra.Discovery.Model.Aggregate.DeviceScan", b =>
           {
               b.Property<Guid>("Id")
                   .ValueGeneratedOnAdd()
                   .HasColumnType("TEXT");

               b.Property<Instant?>("TimeCompleted")
                   .HasColumnType("TEXT");

               b.HasKey("Id");

               b.ToTable("DeviceScans");
           });

           // Method configurations bound to a FingerprintConfiguration and to an Integration
           // through two non-nullable, indexed keys. Both relationships are required and cascade,
           // so deleting either parent deletes the configuration. Method, LastRunResult,
           // MethodConfigurationStatus and JobReferenceGenerator are stored as bare integers, so
           // the database holds only the number and none of its meaning.
           modelBuilder.Entity("Miletra.Discovery.Model.Aggregate.DiscoveryMethodConfiguration", b =>
           {
               b.Property<Guid>("Id")
                   .ValueGeneratedOnAdd()
                   .HasColumnType("TEXT");

               b.Property<bool>("AutoCreateScanTargets")
                   .HasColumnType("INTEGER");

               b.Property<DateTimeOffset>("CreatedOn")
                   .HasColumnType("TEXT");

               b.Property<Guid>("FingerprintConfigurationId")
                   .HasColumnType("TEXT");

               b.Property<Guid>("IntegrationId")
                   .HasColumnType("TEXT");

               b.Property<int>("JobReferenceGenerator")
                   .HasColumnType("INTEGER");

               b.Property<int>("LastRetryCount")
                   .HasColumnType("INTEGER");

               b.Property<int>("LastRunResult")
                   .HasColumnType("INTEGER");

               b.Property<bool>("MakeInfrastructureDevice")
                   .HasColumnType("INTEGER");

               b.Property<int>("MethodConfigurationStatus")
                   .HasColumnType("INTEGER");

               b.Property<int>("Method")
                   .HasColumnType("INTEGER");

               // IsRequired makes Name a NOT NULL column. It is the only string in this entity
               // that rejects null, because ScanTargetCreationConfiguration accepts it.
               b.Property<string>("Name")
                   .IsRequired()
                   .HasColumnType("TEXT");

               b.Property<int>("Order")
                   .HasColumnType("INTEGER");

               b.Property<string>("ScanTargetCreationConfiguration")
                   .HasColumnType("TEXT");

               b.Property<bool>("Skip")
                   .HasColumnType("INTEGER");

               b.Property<DateTimeOffset>("UpdatedOn")
                   .HasColumnType("TEXT");

               b.HasKey("Id");

               b.HasIndex("FingerprintConfigurationId");

               b.HasIndex("IntegrationId");

               b.ToTable("DiscoveryMethodConfigurations");
           });

           // Session records whose counters, BytesDownloaded, BytesUploaded,
           // NbrOfIpAddressesInScope and TotalDevices, are non-null INTEGER columns. EF always
           // writes them, so an unset counter starts at 0. The long counters map to SQLite's
           // 64-bit INTEGER and hold values up to Int64.MaxValue. Both foreign keys are nullable
           // and indexed.
           modelBuilder.Entity("Miletra.Discovery.Model.Aggregate.DiscoverySession", b =>
           {
               b.Property<Guid>("Id")
                   .ValueGeneratedOnAdd()
                   .HasColumnType("TEXT");

               b.Property<Guid?>("ActivePortScanId")
                   .HasColumnType("TEXT");

               b.Property<long>("BytesDownloaded")
                   .HasColumnType("INTEGER");

               b.Property<long>("BytesUploaded")
                   .HasColumnType("INTEGER");

               b.Property<Guid>("EnvironmentId")
                   .HasColumnType("TEXT");

               b.Property<Guid?>("FingerprintConfigurationId")
                   .HasColumnType("TEXT");

               b.Property<long>("NbrOfIpAddressesInScope")
                   .HasColumnType("INTEGER");

               b.Property<string>("Proxy")
                   .HasColumnType("TEXT");

               b.Property<int>("SessionStatus")
                   .HasColumnType("INTEGER");

               b.Property<Instant?>("TimeCompleted")
                   .HasColumnType("TEXT");

               b.Property<int>("TotalDevices")
                   .HasColumnType("INTEGER");

               b.HasKey("Id");

               b.HasIndex("ActivePortScanId");

               b.HasIndex("FingerprintConfigurationId");

               b.ToTable("DiscoverySessions");
           });

           // The parent of CredentialsConfiguration and DiscoveryMethodConfiguration rows, and
           // both are deleted with it through cascades. Sessions that point to it are handled
           // differently, as described at the DiscoverySession relationship.
           // UsageInfo_ActiveToolUsage and UsageInfo_ActiveUsage are plain non-null int properties
           // of the entity. Unlike the prefixed SNMP columns, they have no owned-type mapping in
           // this model.
           modelBuilder.Entity("Miletra.Discovery.Model.Aggregate.FingerprintConfiguration", b =>
           {
               b.Property<Guid>("Id")
                   .ValueGeneratedOnAdd()
                   .HasColumnType("TEXT");

               b.Property<string>("Configuration")
                   .HasColumnType("TEXT");

               b.Property<int>("ConfigurationStatus")
                   .HasColumnType("INTEGER");

               b.Property<int>("ConfigurationType")
                   .HasColumnType("INTEGER");

               b.Property<DateTimeOffset>("CreatedOn")
                   .HasColumnType("TEXT");

               b.Property<bool>("Disabled")
                   .HasColumnType("INTEGER");

               b.Property<Guid>("EnvironmentId")
                   .HasColumnType("TEXT");

               // The same IsRequired rule as DiscoveryMethodConfiguration.Name: a configuration
               // without a name fails at the database as a NOT NULL violation.
               b.Property<string>("Name")
                   .IsRequired()
                   .HasColumnType("TEXT");

               b.Property<int>("Order")
                   .HasColumnType("INTEGER");

               b.Property<DateTimeOffset>("UpdatedOn")
                   .HasColumnType("TEXT");

               b.Property<int>("UsageInfo_ActiveToolUsage")
                   .HasColumnType("INTEGER");

               b.Property<int>("UsageInfo_ActiveUsage")
                   .HasColumnType("INTEGER");

               b.HasKey("Id");

               b.ToTable("FingerprintConfigurations");
           });

           // Local scan jobs whose only relationship is the optional, indexed SubnetMapDetailId,
           // which cascades on delete. DeviceId here is a required string, not a Guid foreign key,
           // and no relationship uses it, so the database does not check it against Devices.
           // Fingerprint is also NOT NULL.
           modelBuilder.Entity("Miletra.Discovery.Model.Aggregate.LocalScanJob", b =>
           {
               b.Property<Guid>("Id")
                   .ValueGeneratedOnAdd()
                   .HasColumnType("TEXT");

               b.Property<string>("AgentVersion")
                   .HasColumnType("TEXT");

               // StartTime and CompletionTime are nullable Instants that stay null until set.
               // CreationTime below is non-nullable with no default, so EF writes it on every
               // insert. It is a separate column from the DateTimeOffset CreatedOn.
               b.Property<Instant?>("CompletionTime")
                   .HasColumnType("TEXT");

               b.Property<Instant>("CreationTime")
                   .HasColumnType("TEXT");

               b.Property<DateTimeOffset>("CreatedOn")
                   .HasColumnType("TEXT");

               b.Property<string>("DeviceId")
                   .IsRequired()
                   .HasColumnType("TEXT");

               b.Property<Guid>("EnvironmentId")
                   .HasColumnType("TEXT");

               b.Property<Guid?>("ExtensionId")
                   .HasColumnType("TEXT");

               b.Property<string>("Fingerprint")
                   .IsRequired()
                   .HasColumnType("TEXT");

               b.Property<string>("IpAddress")
                   .HasColumnType("TEXT");

               b.Property<int>("JobReferenceGenerator")
                   .HasColumnType("INTEGER");

               b.Property<string>("Name")
                   .HasColumnType("TEXT");

               b.Property<int>("NbrOfRetries")
                   .HasColumnType("INTEGER");

               b.Property<string>("OperatingSystem")
                   .HasColumnType("TEXT");

               b.Property<string>("ResultReason")
                   .HasColumnType("TEXT");

               b.Property<int>("RunStatus")
                   .HasColumnType("INTEGER");

               b.Property<int>("ScheduledScanCount")
                   .HasColumnType("INTEGER");

               b.Property<string>("Site")
                   .HasColumnType("TEXT");

               b.Property<Instant?>("StartTime")
                   .HasColumnType("TEXT");

               b.Property<Guid?>("SubnetMapDetailId")
                   .HasColumnType("TEXT");

               b.Property<Guid>("TenantId")
                   .HasColumnType("TEXT");

               b.Property<DateTimeOffset>("UpdatedOn")
                   .HasColumnType("TEXT");

               b.Property<string>("Username")
                   .HasColumnType("TEXT");

               b.HasKey("Id");

               b.HasIndex("SubnetMapDetailId");

               b.ToTable("LocalScanJobs");
           });

           // Scan jobs belonging to a DeviceScan through a non-nullable, indexed DeviceScanId.
           // They can also point to a ProtocolInfo through a nullable, indexed key. The three
           // Instant times share the epoch default, so these columns never hold null: a job
           // inserted with none of them set reads back with TimeScheduled, TimeStarted and
           // TimeCompleted all equal to the epoch.
           modelBuilder.Entity("Miletra.Discovery.Model.Aggregate.ScanJob", b =>
           {
               b.Property<Guid>("Id")
                   .ValueGeneratedOnAdd()
                   .HasColumnType("TEXT");

               b.Property<DateTimeOffset>("CreatedOn")
                   .HasColumnType("TEXT");

               b.Property<Guid>("DeviceScanId")
                   .HasColumnType("TEXT");

               b.Property<int>("JobReferenceGenerator")
                   .HasColumnType("INTEGER");

               b.Property<Guid?>("ProtocolInfoId")
                   .HasColumnType("TEXT");

               b.Property<int>("ScanType")
                   .HasColumnType("INTEGER");

               b.Property<Instant>("TimeCompleted")
                   .ValueGeneratedOnAdd()
                   .HasColumnType("TEXT")
                   .HasDefaultValue(NodaTime.Instant.FromUnixTimeTicks(0L));

               b.Property<Instant>("TimeScheduled")
                   .ValueGeneratedOnAdd()
                   .HasColumnType("TEXT")
                   .HasDefaultValue(NodaTime.Instant.FromUnixTimeTicks(0L));

               b.Property<Instant>("TimeStarted")
                   .ValueGeneratedOnAdd()
                   .HasColumnType("TEXT")
                   .HasDefaultValue(NodaTime.Instant.FromUnixTimeTicks(0L));

               b.Property<DateTimeOffset>("UpdatedOn")
                   .HasColumnType("TEXT");

               b.HasKey("Id");

               b.HasIndex("DeviceScanId");

               b.HasIndex("ProtocolInfoId");

               b.ToTable("ScanJobs");
           });

           // One row per SNMP configuration. Its owned credentials are flattened into the
           // Credentials_ prefixed columns of this same row, as the OwnsOne mapping in the
           // relationship section sets out. The protocol and security-level values are non-null
           // integers. The username, version and passphrase columns are nullable TEXT.
           modelBuilder.Entity("Miletra.Discovery.Model.Aggregate.SnmpConfiguration", b =>
           {
               b.Property<Guid>("Id")
                   .ValueGeneratedOnAdd()
                   .HasColumnType("TEXT");

               b.Property<string>("Credentials_AuthenticationSettings_PassphraseSecret")
                   .HasColumnType("TEXT");

               b.Property<int>("Credentials_AuthenticationSettings_Protocol")
                   .HasColumnType("INTEGER");

               b.Property<string>("Credentials_PrivacySettings_PassphraseSecret")
                   .HasColumnType("TEXT");

               b.Property<int>("Credentials_PrivacySettings_Protocol")
                   .HasColumnType("INTEGER");

               b.Property<int>("Credentials_SecurityLevel")
                   .HasColumnType("INTEGER");

               b.Property<string>("Credentials_Username")
                   .HasColumnType("TEXT");

               b.Property<string>("Credentials_Version")
                   .HasColumnType("TEXT");

               b.HasKey("Id");

               b.ToTable("Snmp");
           });

           // Holds three job configurations, Assignment, SequentialWalk and SnmpTwoWalk, in one
           // SnmpGeneric row. Each group repeats the same seven credential columns behind its own
           // prefix and adds a FingerprintConfigurationId and a retry delay, and SnmpTwoWalk also
           // has BulkWalkStepCount. The unprefixed Credentials_ group has no owned-type mapping in
           // the relationship section, so it is a plain set of entity properties.
           modelBuilder.Entity("Miletra.Discovery.Model.Aggregate.SnmpGenericConfiguration", b =>
           {
               b.Property<Guid>("Id")
                   .ValueGeneratedOnAdd()
                   .HasColumnType("TEXT");

               b.Property<string>("Assignment_Credentials_AuthenticationSettings_PassphraseSecret")
                   .HasColumnType("TEXT");

               b.Property<int>("Assignment_Credentials_AuthenticationSettings_Protocol")
                   .HasColumnType("INTEGER");

               b.Property<string>("Assignment_Credentials_PrivacySettings_PassphraseSecret")
                   .HasColumnType("TEXT");

               b.Property<int>("Assignment_Credentials_PrivacySettings_Protocol")
                   .HasColumnType("INTEGER");

               b.Property<int>("Assignment_Credentials_SecurityLevel")
                   .HasColumnType("INTEGER");

               b.Property<string>("Assignment_Credentials_Username")
                   .HasColumnType("TEXT");

               b.Property<string>("Assignment_Credentials_Version")
                   .HasColumnType("TEXT");

               // A non-null Guid with no foreign key and no index in this model. The database
               // therefore does not check that it names an existing FingerprintConfiguration, and
               // the same holds for the SequentialWalk and SnmpTwoWalk counterparts.
               b.Property<Guid>("Assignment_FingerprintConfigurationId")
                   .HasColumnType("TEXT");

               // The retry delay is a non-null int of whole seconds. It is written on every
               // insert, so a group whose delay was never set stores 0.
               b.Property<int>("Assignment_RetryOptions_DelayInSeconds")
                   .HasColumnType("INTEGER");

               b.Property<string>("Credentials_AuthenticationSettings_PassphraseSecret")
                   .HasColumnType("TEXT");

               b.Property<int>("Credentials_AuthenticationSettings_Protocol")
                   .HasColumnType("INTEGER");

               b.Property<string>("Credentials_PrivacySettings_PassphraseSecret")
                   .HasColumnType("TEXT");

               b.Property<int>("Credentials_PrivacySettings_Protocol")
                   .HasColumnType("INTEGER");

               b.Property<int>("Credentials_SecurityLevel")
                   .HasColumnType("INTEGER");

               b.Property<string>("Credentials_Username")
                   .HasColumnType("TEXT");

               b.Property<string>("Credentials_Version")
                   .HasColumnType("TEXT");

               b.Property<string>("SequentialWalk_Credentials_AuthenticationSettings_PassphraseSecret")
                   .HasColumnType("TEXT");

               b.Property<int>("SequentialWalk_Credentials_AuthenticationSettings_Protocol")
                   .HasColumnType("INTEGER");

               b.Property<string>("SequentialWalk_Credentials_PrivacySettings_PassphraseSecret")
                   .HasColumnType("TEXT");

               b.Property<int>("SequentialWalk_Credentials_PrivacySettings_Protocol")
                   .HasColumnType("INTEGER");

               b.Property<int>("SequentialWalk_Credentials_SecurityLevel")
                   .HasColumnType("INTEGER");

               b.Property<string>("SequentialWalk_Credentials_Username")
                   .HasColumnType("TEXT");

               b.Property<string>("SequentialWalk_Credentials_Version")
                   .HasColumnType("TEXT");

               b.Property<Guid>("SequentialWalk_FingerprintConfigurationId")
                   .HasColumnType("TEXT");

               b.Property<int>("SequentialWalk_RetryOptions_DelayInSeconds")
                   .HasColumnType("INTEGER");

               // Only the SnmpTwoWalk group carries a bulk-walk step count. The Assignment and
               // SequentialWalk groups have no such column, since their owned type is JobConfig
               // and not SnmpTwoWalkJobConfig.
               b.Property<int>("SnmpTwoWalk_BulkWalkStepCount")
                   .HasColumnType("INTEGER");

               b.Property<string>("SnmpTwoWalk_Credentials_AuthenticationSettings_PassphraseSecret")
                   .HasColumnType("TEXT");

               b.Property<int>("SnmpTwoWalk_Credentials_AuthenticationSettings_Protocol")
                   .HasColumnType("INTEGER");

               b.Property<string>("SnmpTwoWalk_Credentials_PrivacySettings_PassphraseSecret")
                   .HasColumnType("TEXT");

               b.Property<int>("SnmpTwoWalk_Credentials_PrivacySettings_Protocol")
                   .HasColumnType("INTEGER");

               b.Property<int>("SnmpTwoWalk_Credentials_SecurityLevel")
                   .HasColumnType("INTEGER");

               b.Property<string>("SnmpTwoWalk_Credentials_Username")
                   .HasColumnType("TEXT");

               b.Property<string>("SnmpTwoWalk_Credentials_Version")
                   .HasColumnType("TEXT");

               b.Property<Guid>("SnmpTwoWalk_FingerprintConfigurationId")
                   .HasColumnType("TEXT");

               b.Property<int>("SnmpTwoWalk_RetryOptions_DelayInSeconds")
                   .HasColumnType("INTEGER");

               b.HasKey("Id");

               b.ToTable("SnmpGeneric");
           });

           // The parent of LocalScanJob rows through the Jobs collection, and deleting a detail
           // cascades to its jobs. The three counters are non-null ints that default to 0 when
           // unset. EndTime is a nullable Instant that stays null until assigned.
           modelBuilder.Entity("Miletra.Discovery.Model.Aggregate.SubnetMapDetail", b =>
           {
               b.Property<Guid>("Id")
                   .ValueGeneratedOnAdd()
                   .HasColumnType("TEXT");

               b.Property<DateTimeOffset>("CreatedOn")
                   .HasColumnType("TEXT");

               b.Property<Instant?>("EndTime")
                   .HasColumnType("TEXT");

               b.Property<Guid>("EnvironmentId")
                   .HasColumnType("TEXT");

               b.Property<int>("FilteredOutNumber")
                   .HasColumnType("INTEGER");

               b.Property<int>("NotReachable")
                   .HasColumnType("INTEGER");

               b.Property<int>("ReachableIpNumber")
                   .HasColumnType("INTEGER");

               b.Property<DateTimeOffset>("UpdatedOn")
                   .HasColumnType("TEXT");

               b.HasKey("Id");

               b.ToTable("SubnetMapDetails");
           });

           // The Agents table has a primary key but no secondary index and takes part in no
           // relationship in this model. Its memory figures are non-null longs.
           // LastKnownEndpointConnectionDate is a nullable DateTime, not a DateTimeOffset, so the
           // stored value carries no offset. StateTime is a non-null Instant with no default, so
           // EF writes it on every insert.
           modelBuilder.Entity("Miletra.IT.Hub.Model.Aggregate.Agent", b =>
           {
               b.Property<Guid>("Id")
                   .ValueGeneratedOnAdd()
                   .HasColumnType("TEXT");

               b.Property<DateTimeOffset?>("ActivationDate")
                   .HasColumnType("TEXT");

               b.Property<string>("CPUArchitecture")
                   .HasColumnType("TEXT");

               b.Property<string>("CPUInfo")
                   .HasColumnType("TEXT");

               b.Property<string>("CPULoad")
                   .HasColumnType("TEXT");

               b.Property<string>("CpuBrandString")
                   .HasColumnType("TEXT");

               b.Property<string>("CpuVendorId")
                   .HasColumnType("TEXT");

               b.Property<DateTimeOffset>("CreatedOn")
                   .HasColumnType("TEXT");

               b.Property<string>("DisplayName")
                   .HasColumnType("TEXT");

               b.Property<int>("DisplayState")
                   .HasColumnType("INTEGER");

               b.Property<string>("District")
                   .HasColumnType("TEXT");

               b.Property<string>("Domain")
                   .HasColumnType("TEXT");

               b.Property<bool>("ETSupport")
                   .HasColumnType("INTEGER");

               b.Property<string>("ExeCompanyName")
                   .HasColumnType("TEXT");

               b.Property<string>("ExePath")
                   .HasColumnType("TEXT");

               b.Property<string>("ExeVersion")
                   .HasColumnType("TEXT");

               b.Property<string>("ExtensionVersions")
                   .HasColumnType("TEXT");

               b.Property<string>("FQDN")
                   .HasColumnType("TEXT");

               b.Property<string>("FullName")
                   .HasColumnType("TEXT");

               b.Property<string>("GroupId")
                   .HasColumnType("TEXT");

               b.Property<string>("HashCode")
                   .HasColumnType("TEXT");

               b.Property<string>("InfrastructureId")
                   .HasColumnType("TEXT");

               b.Property<string>("KeyFingerPrint")
                   .HasColumnType("TEXT");

               b.Property<DateTime?>("LastKnownEndpointConnectionDate")
                   .HasColumnType("TEXT");

               b.Property<Guid?>("LimeGroupId")
                   .HasColumnType("TEXT");

               b.Property<long>("MemoryLoad")
                   .HasColumnType("INTEGER");

               b.Property<string>("MemoryStatus")
                   .HasColumnType("TEXT");

               b.Property<long>("MemoryTotal")
                   .HasColumnType("INTEGER");

               b.Property<long>("MemoryVirtualTotal")
                   .HasColumnType("INTEGER");

               b.Property<long>("MemoryVirtualUsed")
                   .HasColumnType("INTEGER");

               b.Property<long>("MemoryphysicalFree")
                   .HasColumnType("INTEGER");

               b.Property<string>("Model")
                   .HasColumnType("TEXT");

               b.Property<string>("Name")
                   .HasColumnType("TEXT");

               // A short stored in an INTEGER column. SQLite keeps integers at whatever width they
               // need, so the 16-bit range is enforced by the CLR type alone.
               b.Property<short>("OSArchitecture")
                   .HasColumnType("INTEGER");

               b.Property<string>("OSBuild")
                   .HasColumnType("TEXT");

               b.Property<string>("OSEdition")
                   .HasColumnType("TEXT");

               b.Property<string>("OSReleaseNumber")
                   .HasColumnType("TEXT");

               b.Property<string>("OSVersion")
                   .HasColumnType("TEXT");

               b.Property<string>("OUPath")
                   .HasColumnType("TEXT");

               b.Property<int>("OperatingSystem")
                   .HasColumnType("INTEGER");

               b.Property<string>("PackageId")
                   .HasColumnType("TEXT");

               b.Property<int>("PhysicalCpus")
                   .HasColumnType("INTEGER");

               b.Property<long>("PhysicalDiskCount")
                   .HasColumnType("INTEGER");

               b.Property<string>("PhysicalNetworkCardSpeeds")
                   .HasColumnType("TEXT");

               b.Property<int>("PhysicalNics")
                   .HasColumnType("INTEGER");

               b.Property<string>("PhysicalProcessorInfo")
                   .HasColumnType("TEXT");

               b.Property<bool>("RemoteUpdateSupport")
                   .HasColumnType("INTEGER");

               b.Property<int>("State")
                   .HasColumnType("INTEGER");

               b.Property<Instant>("StateTime")
                   .HasColumnType("TEXT");

               b.Property<int?>("Status")
                   .HasColumnType("INTEGER");

               b.Property<int>("TotalAllocatedVMMemory")
                   .HasColumnType("INTEGER");

               b.Property<DateTimeOffset>("UpdatedOn")
                   .HasColumnType("TEXT");

               b.Property<Guid>("UplinkServerId")
                   .HasColumnType("TEXT");

               b.Property<string>("Version")
                   .HasColumnType("TEXT");

               b.Property<int>("WmiLock")
                   .HasColumnType("INTEGER");

               b.HasKey("Id");

               b.ToTable("Agents");
           });

           // From here on, each entity is opened again by name to declare its relationships apart
           // from the columns above. The null argument means ApplicationInfo has no navigation to
           // its parent, and only the parent exposes a collection, named in WithMany. Both links
           // are optional yet cascade, so deleting the device or the session deletes the
           // application rows rather than just clearing their keys.
           modelBuilder.Entity("Miletra.Discovery.Hub.Model.Aggregate.ApplicationInfo", b =>
           {
               b.HasOne("Miletra.Discovery.Hub.Model.Aggregate.Device", null)
                   .WithMany("ApplicationInfo")
                   .HasForeignKey("DeviceId")
                   .OnDelete(DeleteBehavior.Cascade);

               b.HasOne("Miletra.Discovery.Hub.Model.Aggregate.DiscoverySession", null)
                   .WithMany("ApplicationInfo")
                   .HasForeignKey("SessionId")
                   .OnDelete(DeleteBehavior.Cascade);
           });

           // An install row has three cascading parents and is deleted when any one of them is
           // deleted. Devices cascade from their session, so deleting a session reaches an install
           // row both directly and through its device, and either path removes it.
           modelBuilder.Entity("Miletra.Discovery.Hub.Model.Aggregate.ApplicationInstance", b =>
           {
               b.HasOne("Miletra.Discovery.Hub.Model.Aggregate.ApplicationInfo", null)
                   .WithMany("InstallInfo")
                   .HasForeignKey("ApplicationInfoId")
                   .OnDelete(DeleteBehavior.Cascade);

               b.HasOne("Miletra.Discovery.Hub.Model.Aggregate.Device", null)
                   .WithMany("ApplicationInstallationInfo")
                   .HasForeignKey("DeviceId")
                   .OnDelete(DeleteBehavior.Cascade);

               b.HasOne("Miletra.Discovery.Hub.Model.Aggregate.DiscoverySession", null)
                   .WithMany("ApplicationInstallationInfo")
                   .HasForeignKey("SessionId")
                   .OnDelete(DeleteBehavior.Cascade);
           });

           // The only required link on Device. EF refuses to save a device without a session, and
           // deleting the session deletes all of its devices. Through the cascades above, it also
           // deletes their applications, installs and protocols.
           modelBuilder.Entity("Miletra.Discovery.Hub.Model.Aggregate.Device", b =>
           {
               b.HasOne("Miletra.Discovery.Hub.Model.Aggregate.DiscoverySession", null)
                   .WithMany("Devices")
                   .HasForeignKey("SessionId")
                   .OnDelete(DeleteBehavior.Cascade)
                   .IsRequired();
           });

           // Protocol rows cascade from both their device and their session. Scan jobs that point
           // to a protocol are not deleted with it, because the ScanJob relationship below sets no
           // delete behaviour.
           modelBuilder.Entity("Miletra.Discovery.Hub.Model.Aggregate.ProtocolInfo", b =>
           {
               b.HasOne("Miletra.Discovery.Hub.Model.Aggregate.Device", null)
                   .WithMany("ProtocolsInfo")
                   .HasForeignKey("DeviceId")
                   .OnDelete(DeleteBehavior.Cascade);

               b.HasOne("Miletra.Discovery.Hub.Model.Aggregate.DiscoverySession", null)
                   .WithMany("ProtocolsInfo")
                   .HasForeignKey("SessionId")
                   .OnDelete(DeleteBehavior.Cascade);
           });

           // Required and cascading, which matches the non-nullable FingerprintConfigurationId
           // column, so a credential row cannot outlive its configuration.
           modelBuilder.Entity("Miletra.Discovery.Model.Aggregate.CredentialsConfiguration", b =>
           {
               b.HasOne("Miletra.Discovery.Model.Aggregate.FingerprintConfiguration", null)
                   .WithMany("Credentials")
                   .HasForeignKey("FingerprintConfigurationId")
                   .OnDelete(DeleteBehavior.Cascade)
                   .IsRequired();
           });

           // Both parents are required. Deleting either the fingerprint configuration or the
           // integration removes the method configuration, and the indexes declared earlier keep
           // those cascades from scanning the table.
           modelBuilder.Entity("Miletra.Discovery.Model.Aggregate.DiscoveryMethodConfiguration", b =>
           {
               b.HasOne("Miletra.Discovery.Model.Aggregate.FingerprintConfiguration", null)
                   .WithMany("DiscoveryMethodConfigurations")
                   .HasForeignKey("FingerprintConfigurationId")
                   .OnDelete(DeleteBehavior.Cascade)
                   .IsRequired();

               b.HasOne("Miletra.Discovery.Hub.Model.Aggregate.Integration", null)
                   .WithMany("DiscoveryMethodConfigurations")
                   .HasForeignKey("IntegrationId")
                   .OnDelete(DeleteBehavior.Cascade)
                   .IsRequired();
           });

           // ActivePortScan deletion cascades to sessions. The FingerprintConfiguration link is
           // the only one here that names a navigation on the dependent, and its empty WithMany
           // gives the configuration no collection of sessions. No OnDelete is set, so EF's
           // default for an optional relationship, ClientSetNull, applies: EF nulls the key only
           // on sessions it is tracking, and the database constraint itself takes no action.
           modelBuilder.Entity("Miletra.Discovery.Model.Aggregate.DiscoverySession", b =>
           {
               b.HasOne("Miletra.Discovery.Model.Aggregate.ActivePortScan", null)
                   .WithMany("DiscoverySessions")
                   .HasForeignKey("ActivePortScanId")
                   .OnDelete(DeleteBehavior.Cascade);

               b.HasOne("Miletra.Discovery.Model.Aggregate.FingerprintConfiguration", "FingerprintConfiguration")
                   .WithMany()
                   .HasForeignKey("FingerprintConfigurationId");

               b.Navigation("FingerprintConfiguration");
           });

           // Optional but cascading: a job without a SubnetMapDetailId survives, while a job
           // linked to a detail is deleted together with that detail.
           modelBuilder.Entity("Miletra.Discovery.Model.Aggregate.LocalScanJob", b =>
           {
               b.HasOne("Miletra.Discovery.Model.Aggregate.SubnetMapDetail", null)
                   .WithMany("Jobs")
                   .HasForeignKey("SubnetMapDetailId")
                   .OnDelete(DeleteBehavior.Cascade);
           });

           // Deleting a DeviceScan removes its jobs. The optional ProtocolInfo link has no
           // OnDelete, so it falls back to ClientSetNull in the same way as the session's
           // FingerprintConfiguration link.
           modelBuilder.Entity("Miletra.Discovery.Model.Aggregate.ScanJob", b =>
           {
               b.HasOne("Miletra.Discovery.Model.Aggregate.DeviceScan", null)
                   .WithMany("Jobs")
                   .HasForeignKey("DeviceScanId")
                   .OnDelete(DeleteBehavior.Cascade);

               b.HasOne("Miletra.Discovery.Hub.Model.Aggregate.ProtocolInfo", null)
                   .WithMany("ScanJobs")
                   .HasForeignKey("ProtocolInfoId");
           });

           modelBuilder.Entity("Miletra.Discovery.Model.Aggregate.SnmpConfiguration", b =>
           {
               // OwnsOne maps the credentials as part of their owner. The key SnmpConfigurationId
               // serves as both the primary key and the foreign key back to the owner.
               // ToTable("Snmp") together with the HasColumnName calls puts every field into the
               // owner's own row: for example, SecurityLevel is stored in
               // Credentials_SecurityLevel.
               b.OwnsOne("Miletra.Discovery.Model.ValueObject.EnhancedSnmpCredentials", "Credentials", b1 =>
                   {
                       b1.Property<Guid>("SnmpConfigurationId")
                           .HasColumnType("TEXT");

                       b1.Property<string>("AuthenticationSettings_PassphraseSecret")
                           .HasColumnType("TEXT")
                           .HasColumnName("Credentials_AuthenticationSettings_PassphraseSecret");

                       b1.Property<int>("AuthenticationSettings_Protocol")
                           .HasColumnType("INTEGER")
                           .HasColumnName("Credentials_AuthenticationSettings_Protocol");

                       b1.Property<string>("PrivacySettings_PassphraseSecret")
                           .HasColumnType("TEXT")
                           .HasColumnName("Credentials_PrivacySettings_PassphraseSecret");

                       b1.Property<int>("PrivacySettings_Protocol")
                           .HasColumnType("INTEGER")
                           .HasColumnName("Credentials_PrivacySettings_Protocol");

                       b1.Property<int>("SecurityLevel")
                           .HasColumnType("INTEGER")
                           .HasColumnName("Credentials_SecurityLevel");

                       b1.Property<string>("Username")
                           .HasColumnType("TEXT")
                           .HasColumnName("Credentials_Username");

                       b1.Property<string>("Version")
                           .HasColumnType("TEXT")
                           .HasColumnName("Credentials_Version");

                       // Because the owned type's key is the owner's key, the credentials share
                       // the owner's Id value. There is never more than one credential set per
                       // Snmp row.
                       b1.HasKey("SnmpConfigurationId");

                       b1.ToTable("Snmp");

                       b1.WithOwner()
                           .HasForeignKey("SnmpConfigurationId");
                   });

               // Marks the owned credentials as a required dependent. EF then expects them on
               // every SnmpConfiguration and creates an instance on load even when the nullable
               // credential columns are all null.
               b.Navigation("Credentials")
                   .IsRequired();
           });

           modelBuilder.Entity("Miletra.Discovery.Model.Aggregate.SnmpGenericConfiguration", b =>
           {
               // Two levels of ownership: JobConfig belongs to the generic configuration and
               // itself owns a credential set. Both levels map to SnmpGeneric, so everything lands
               // in one row, and each column name carries the full path. For example,
               // SecurityLevel under Assignment.Credentials is stored in
               // Assignment_Credentials_SecurityLevel.
               b.OwnsOne("Miletra.Discovery.Model.ValueObject.JobConfig", "Assignment", b1 =>
                   {
                       b1.Property<Guid>("SnmpGenericConfigurationId")
                           .HasColumnType("TEXT");

                       b1.Property<int>("RetryOptions_DelayInSeconds")
                           .HasColumnType("INTEGER")
                           .HasColumnName("Assignment_RetryOptions_DelayInSeconds");

                       b1.OwnsOne("Miletra.Discovery.Model.ValueObject.EnhancedSnmpCredentials", "Credentials", b2 =>
                           {
                               // The nested key is named after its owner type and the owner's key,
                               // JobConfig plus SnmpGenericConfigurationId. Since the whole chain
                               // shares one row, it holds the same value as the generic
                               // configuration's Id.
                               b2.Property<Guid>("JobConfigSnmpGenericConfigurationId")
                                   .HasColumnType("TEXT");

                               b2.Property<string>("AuthenticationSettings_PassphraseSecret")
                                   .HasColumnType("TEXT")
                                   .HasColumnName("Assignment_Credentials_AuthenticationSettings_PassphraseSecret");

                               b2.Property<int>("AuthenticationSettings_Protocol")
                                   .HasColumnType("INTEGER")
                                   .HasColumnName("Assignment_Credentials_AuthenticationSettings_Protocol");

                               b2.Property<string>("PrivacySettings_PassphraseSecret")
                                   .HasColumnType("TEXT")
                                   .HasColumnName("Assignment_Credentials_PrivacySettings_PassphraseSecret");

                               b2.Property<int>("PrivacySettings_Protocol")
                                   .HasColumnType("INTEGER")
                                   .HasColumnName("Assignment_Credentials_PrivacySettings_Protocol");

                               b2.Property<int>("SecurityLevel")
                                   .HasColumnType("INTEGER")
                                   .HasColumnName("Assignment_Credentials_SecurityLevel");

                               b2.Property<string>("Username")
                                   .HasColumnType("TEXT")
                                   .HasColumnName("Assignment_Credentials_Username");

                               b2.Property<string>("Version")
                                   .HasColumnType("TEXT")
                                   .HasColumnName("Assignment_Credentials_Version");

                               b2.HasKey("JobConfigSnmpGenericConfigurationId");

                               b2.ToTable("SnmpGeneric");

                               b2.WithOwner()
                                   .HasForeignKey("JobConfigSnmpGenericConfigurationId");
                           });

                       b1.HasKey("SnmpGenericConfigurationId");

                       b1.ToTable("SnmpGeneric");

                       // The first WithOwner call ties JobConfig to the generic configuration
                       // through SnmpGenericConfigurationId. The second keeps that same key and
                       // names JobConfig's navigation back to its owner FingerprintConfiguration,
                       // which Navigation registers at the end of this block.
                       b1.WithOwner()
                           .HasForeignKey("SnmpGenericConfigurationId");

                       b1.WithOwner("FingerprintConfiguration")
                           .HasForeignKey("SnmpGenericConfigurationId");

                       b1.Navigation("Credentials");

                       b1.Navigation("FingerprintConfiguration");
                   });

               // The same shape as Assignment and the same JobConfig type. Only the
               // SequentialWalk_ column prefix differs, so the three blocks have to change
               // together to keep the column layout consistent.
               b.OwnsOne("Miletra.Discovery.Model.ValueObject.JobConfig", "SequentialWalk", b1 =>
                   {
                       b1.Property<Guid>("SnmpGenericConfigurationId")
                           .HasColumnType("TEXT");

                       b1.Property<int>("RetryOptions_DelayInSeconds")
                           .HasColumnType("INTEGER")
                           .HasColumnName("SequentialWalk_RetryOptions_DelayInSeconds");

                       b1.OwnsOne("Miletra.Discovery.Model.ValueObject.EnhancedSnmpCredentials", "Credentials", b2 =>
                           {
                               b2.Property<Guid>("JobConfigSnmpGenericConfigurationId")
                                   .HasColumnType("TEXT");

                               b2.Property<string>("AuthenticationSettings_PassphraseSecret")
                                   .HasColumnType("TEXT")
                                   .HasColumnName("SequentialWalk_Credentials_AuthenticationSettings_PassphraseSecret");

                               b2.Property<int>("AuthenticationSettings_Protocol")
                                   .HasColumnType("INTEGER")
                                   .HasColumnName("SequentialWalk_Credentials_AuthenticationSettings_Protocol");

                               b2.Property<string>("PrivacySettings_PassphraseSecret")
                                   .HasColumnType("TEXT")
                                   .HasColumnName("SequentialWalk_Credentials_PrivacySettings_PassphraseSecret");

                               b2.Property<int>("PrivacySettings_Protocol")
                                   .HasColumnType("INTEGER")
                                   .HasColumnName("SequentialWalk_Credentials_PrivacySettings_Protocol");

                               b2.Property<int>("SecurityLevel")
                                   .HasColumnType("INTEGER")
                                   .HasColumnName("SequentialWalk_Credentials_SecurityLevel");

                               b2.Property<string>("Username")
                                   .HasColumnType("TEXT")
                                   .HasColumnName("SequentialWalk_Credentials_Username");

                               b2.Property<string>("Version")
                                   .HasColumnType("TEXT")
                                   .HasColumnName("SequentialWalk_Credentials_Version");

                               b2.HasKey("JobConfigSnmpGenericConfigurationId");

                               b2.ToTable("SnmpGeneric");

                               b2.WithOwner()
                                   .HasForeignKey("JobConfigSnmpGenericConfigurationId");
                           });

                       b1.HasKey("SnmpGenericConfigurationId");

                       b1.ToTable("SnmpGeneric");

                       b1.WithOwner()
                           .HasForeignKey("SnmpGenericConfigurationId");

                       b1.WithOwner("FingerprintConfiguration")
                           .HasForeignKey("SnmpGenericConfigurationId");

                       b1.Navigation("Credentials");

                       b1.Navigation("FingerprintConfiguration");
                   });

               // Uses SnmpTwoWalkJobConfig instead of JobConfig and adds BulkWalkStepCount. The
               // different owner type name changes the nested credential key to
               // SnmpTwoWalkJobConfigSnmpGenericConfigurationId, while the Assignment and
               // SequentialWalk credentials both use JobConfigSnmpGenericConfigurationId.
               b.OwnsOne("Miletra.Discovery.Model.ValueObject.SnmpTwoWalkJobConfig", "SnmpTwoWalk", b1 =>
                   {
                       b1.Property<Guid>("SnmpGenericConfigurationId")
                           .HasColumnType("TEXT");

                       b1.Property<int>("BulkWalkStepCount")
                           .HasColumnType("INTEGER")
                           .HasColumnName("SnmpTwoWalk_BulkWalkStepCount");

                       b1.Property<int>("RetryOptions_DelayInSeconds")
                           .HasColumnType("INTEGER")
                           .HasColumnName("SnmpTwoWalk_RetryOptions_DelayInSeconds");

                       b1.OwnsOne("Miletra.Discovery.Model.ValueObject.EnhancedSnmpCredentials", "Credentials", b2 =>
                           {
                               b2.Property<Guid>("SnmpTwoWalkJobConfigSnmpGenericConfigurationId")
                                   .HasColumnType("TEXT");

                               b2.Property<string>("AuthenticationSettings_PassphraseSecret")
                                   .HasColumnType("TEXT")
                                   .HasColumnName("SnmpTwoWalk_Credentials_AuthenticationSettings_PassphraseSecret");

                               b2.Property<int>("AuthenticationSettings_Protocol")
                                   .HasColumnType("INTEGER")
                                   .HasColumnName("SnmpTwoWalk_Credentials_AuthenticationSettings_Protocol");

                               b2.Property<string>("PrivacySettings_PassphraseSecret")
                                   .HasColumnType("TEXT")
                                   .HasColumnName("SnmpTwoWalk_Credentials_PrivacySettings_PassphraseSecret");

                               b2.Property<int>("PrivacySettings_Protocol")
                                   .HasColumnType("INTEGER")
                                   .HasColumnName("SnmpTwoWalk_Credentials_PrivacySettings_Protocol");

                               b2.Property<int>("SecurityLevel")
                                   .HasColumnType("INTEGER")
                                   .HasColumnName("SnmpTwoWalk_Credentials_SecurityLevel");

                               b2.Property<string>("Username")
                                   .HasColumnType("TEXT")
                                   .HasColumnName("SnmpTwoWalk_Credentials_Username");

                               b2.Property<string>("Version")
                                   .HasColumnType("TEXT")
                                   .HasColumnName("SnmpTwoWalk_Credentials_Version");

                               // As with the other nested keys, this holds the generic
                               // configuration's Id, because the two-walk settings and their
                               // credentials occupy the same SnmpGeneric row.
                               b2.HasKey("SnmpTwoWalkJobConfigSnmpGenericConfigurationId");

                               b2.ToTable("SnmpGeneric");

                               b2.WithOwner()
                                   .HasForeignKey("SnmpTwoWalkJobConfigSnmpGenericConfigurationId");
                           });

                       b1.HasKey("SnmpGenericConfigurationId");

                       b1.ToTable("SnmpGeneric");

                       b1.WithOwner()
                           .HasForeignKey("SnmpGenericConfigurationId");

                       b1.WithOwner("FingerprintConfiguration")
                           .HasForeignKey("SnmpGenericConfigurationId");

                       b1.Navigation("Credentials");

                       b1.Navigation("FingerprintConfiguration");
                   });

               // None of the three navigations is marked IsRequired, unlike Credentials on
               // SnmpConfiguration. EF treats Assignment, SequentialWalk and SnmpTwoWalk as
               // optional owned dependents of the generic configuration.
               b.Navigation("Assignment");

               b.Navigation("SequentialWalk");

               b.Navigation("SnmpTwoWalk");
           });
#pragma warning restore 612, 618
        }
    }
}
