/*
 * Seeds one protocol, one module for that protocol and one version of that module into the hub
 * database, and records the hub model as it stands after that change. Up creates two Guids first
 * and passes them through three InsertData calls in order. The protocol's id becomes the module's
 * ProtocolId, and the module's id becomes the version's ProtocolModuleId, so each parent row is
 * written before the child row that points to it. BuildTargetModel emits no SQL. It describes the
 * mapped entities with their column names, store types and nullability, and EF Core reads that
 * description as this migration's target model.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
#pragma warning disable CS0618

namespace Miletra.Discovery.Hub.Persistence.Migrations
{
    /// <summary>
    /// The DbContext attribute ties this migration to HubContext, so migration tooling applies it
    /// only for that context. EF Core orders migrations by the id in the Migration attribute and
    /// writes that id to its history table once Up has run. Changing the id makes EF treat the
    /// migration as new and run Up again, which inserts a second set of seed rows.
    /// ExcludeFromCodeCoverage keeps this class out of coverage figures.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DbContext(typeof(HubContext))]
    [Migration("20250224091613_ProtocolKNX")]
    public class ProtocolKNX : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // ReSharper disable InconsistentNaming
            const string FIELD0 = "Id";
            // These constants are column names, and several are shared across tables. Each
            // InsertData call lines up its columns array with its values array by position.
            // Reordering one array without the other writes a value into the wrong column, and the
            // database raises no error when the types still fit.
            const string FIELD1 = "Name";
            // Enabled appears in all three inserts. The protocol row gets false, but the module
            // and version rows get the integer 1. That 1 lands in a tinyint(1) column, which the
            // model below maps to bool.
            const string FIELD2 = "Enabled";
            // Deleted is written only for the Protocols row, where it is set to true. The module
            // and version inserts leave the column out, so the database supplies whatever default
            // that column has.
            const string FIELD3 = "Deleted";
            // Port is a literal repeated in both child rows' values arrays, so both rows get 3671.
            // Changing the port means editing both arrays.
            const string FIELD4 = "Port";
            // Timeout takes the same tick count, from the timeout constant below, in both the
            // module row and the version row.
            const string FIELD5 = "Timeout";
            // RetryAttempts is the literal 3 in both child rows. In both columns arrays it sits
            // last, after TimeoutIncrement, so it is the final entry in each values array.
            const string FIELD6 = "RetryAttempts";
            // ProtocolId is written only into ProtocolModules. Its value is id, which links the
            // module row to the protocol row inserted just before it.
            const string FIELD7 = "ProtocolId";
            // ProtocolModuleId is written only into ProtocolModuleVersions. Its value is
            // protocolModuleId, which links the version row to the module row. That row also gets
            // its own fresh Guid inline, because nothing else in Up refers back to it.
            const string FIELD8 = "ProtocolModuleId";
            // Both child inserts list TimeoutIncrement before RetryAttempts. Their values arrays
            // therefore carry timeoutIncrement and then 3, and that order must be kept if either
            // array changes.
            const string FIELD9 = "TimeoutIncrement";
            // ReSharper restore InconsistentNaming
            
            var id = Guid.NewGuid();
            // TimeSpan.TicksPerMillisecond is 10000, so the product is 30000 × 10000 = 300,000,000
            // ticks, which is 30 seconds. The seeded Timeout columns hold TimeSpan ticks, not
            // milliseconds. Because both operands are constants, the value is folded to a long at
            // compile time.
            const long timeout = (long)30000 * TimeSpan.TicksPerMillisecond;
            // The same conversion gives 10000 × 10000 = 100,000,000 ticks, which is 10 seconds,
            // for the TimeoutIncrement columns of both child rows.
            const long timeoutIncrement = (long)10000 * TimeSpan.TicksPerMillisecond;
            // protocolModuleId is created before any insert because it is needed twice: as the
            // module row's Id and as the version row's ProtocolModuleId. Like id above, it is a
            // new Guid on every run, so each database that applies this migration ends up with
            // different ids for these rows.
            var protocolModuleId = Guid.NewGuid();

            // Seed a Protocol for KNX
            migrationBuilder.InsertData(
                table: "Protocols",
                columns: new [] { FIELD0, FIELD1, FIELD2, FIELD3},
                values: new object[] {id, "KNX", false, true});

            // Seed a ProtocolModule for KNX
            migrationBuilder.InsertData(
                table: "ProtocolModules",
                columns: new [] { FIELD0, FIELD7 ,FIELD4 ,FIELD5 ,FIELD9 ,FIELD6, FIELD2},
                values: new object[] { protocolModuleId,id,3671,timeout,timeoutIncrement, 3, 1});

            // Seed a ProtocolModuleVersion for KNX
            migrationBuilder.InsertData(
                table: "ProtocolModuleVersions",
                columns: new [] { FIELD0 ,FIELD1, FIELD8, FIELD2, FIELD4 ,FIELD5 ,FIELD9 ,FIELD6 },
                values: new object[] { Guid.NewGuid(), "0.0.0.1", protocolModuleId, 1, 3671, timeout,timeoutIncrement ,3});
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }

        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
           #pragma warning disable 612, 618
            // The ProductVersion annotation records the EF Core version string the model was built
            // with. EF Core reads it when it compares this model with a later one.
            modelBuilder
                .HasAnnotation("ProductVersion", "8.0.11");

            // Every entity here maps its Guid key to char(36), so ids are stored as 36-character
            // text. ValueGeneratedOnAdd on a Guid key lets EF create the value on the client when
            // an added entity has none.
            modelBuilder.Entity("Miletra.Discovery.Hub.Model.Action", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)")
                        .HasColumnName("Id");

                    // IsRead is a nullable bool. The column can hold null as well as true or
                    // false, and code reading it must handle all three.
                    b.Property<bool?>("IsRead")
                        .HasColumnType("tinyint(1)")
                        .HasColumnName("IsRead");

                    // IsRequired makes the column NOT NULL. varchar(255) limits its length, and a
                    // longer string fails on insert or update. Message is required, while
                    // TriggeringName below is not.
                    b.Property<string>("Message")
                        .IsRequired()
                        .HasColumnType("varchar(255)")
                        .HasColumnName("Message");

                    // TriggeringId is a non-nullable Guid, so every Action row carries a value
                    // here.
                    b.Property<Guid>("TriggeringId")
                        .HasColumnType("char(36)")
                        .HasColumnName("TriggeringId");

                    b.Property<string>("TriggeringName")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("TriggeringName");

                       // TriggeringResource is a plain int column. The model declares no
                       // conversion for it, so the number the entity holds is stored unchanged.
                       b.Property<int>("TriggeringResource")
                        .HasColumnType("int")
                        .HasColumnName("TriggeringResource");

                    // HasKey sets Id as the primary key, so duplicate ids are rejected by the
                    // database.
                    b.HasKey("Id");

                    b.ToTable("Actions");
                });

            // Agent keeps host identity, polling settings and component version columns in one row
            // per agent.
            modelBuilder.Entity("Miletra.Discovery.Hub.Model.Agent", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)")
                        .HasColumnName("Id");

                    b.Property<string>("Description")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("Description");

                    // ValueGeneratedOnAdd on a non-key bool tells EF the store produces the value
                    // on insert. When the property still holds false, its CLR default, EF leaves
                    // the column out of the INSERT and the database default applies. Only true is
                    // sent explicitly. The same pattern applies to the other flags marked this way
                    // below.
                    b.Property<bool>("Enabled")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("tinyint(1)")
                        .HasColumnName("Enabled");

                    b.Property<string>("HostName")
                        .IsRequired()
                        .HasColumnType("varchar(255)")
                        .HasColumnName("HostName");

                     // InstanceIp is stored as text up to 255 characters. InstanceIpVersion is
                     // kept in a separate int column next to it.
                     b.Property<string>("InstanceIp")
                        .IsRequired()
                        .HasColumnType("varchar(255)")
                        .HasColumnName("InstanceIp");

                    b.Property<int>("InstanceIpVersion")
                        .HasColumnType("int")
                        .HasColumnName("InstanceIpVersion");

                     b.Property<Guid>("InstanceId")
                        .HasColumnType("char(36)")
                        .HasColumnName("InstanceId");

                    b.Property<bool>("IsPolling")
                        .HasColumnType("tinyint(1)")
                        .HasColumnName("IsPolling");

                    b.Property<Guid>("MiletraUserId")
                        .HasColumnType("char(36)")
                        .HasColumnName("MiletraUserId");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("varchar(255)")
                        .HasColumnName("Name");

                       // PollingInterval maps a long to bigint with no conversion, so the stored
                       // number is whatever the entity assigns.
                       b.Property<long>("PollingInterval")
                        .HasColumnType("bigint")
                        .HasColumnName("PollingInterval");

                    b.Property<Guid>("ProtocolModuleVersionId")
                        .HasColumnType("char(36)")
                        .HasColumnName("ProtocolModuleVersionId");

                    // A nullable ushort maps to smallint unsigned, which gives a range of 0 to
                    // 65535 or null. Values outside that range cannot be stored.
                    b.Property<ushort?>("VersionLogging")
                        .HasColumnType("smallint unsigned")
                        .HasColumnName("VersionLogging");

                    b.Property<ushort?>("VersionProtocolDiscovery")
                        .HasColumnType("smallint unsigned")
                        .HasColumnName("VersionProtocolDiscovery");

                     // VersionProtocolModule is a string, unlike the two ushort version columns
                     // above, so it can hold dotted text rather than a single number.
                     b.Property<string>("VersionProtocolModule")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("VersionProtocolModule");

                    b.HasKey("Id");

                    b.ToTable("Agents");
                });

            // ApiAuthorization stores a hash and a salt per token together with its validity
            // window. It refers to ApiKeyId and UserId by plain Guid columns.
            modelBuilder.Entity("Miletra.Discovery.Hub.Model.ApiAuthorization", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)")
                        .HasColumnName("Id");

                    // ApiKeyId is non-nullable, so every authorization row names a key.
                    b.Property<Guid>("ApiKeyId")
                        .HasColumnType("char(36)")
                        .HasColumnName("ApiKeyId");

                    // ApiAuthorization dates use datetime(6), which keeps microseconds with no
                    // time zone conversion. MiletraUser below uses timestamp(6) instead.
                    b.Property<DateTime>("CreationDate")
                        .HasColumnType("datetime(6)")
                        .HasColumnName("CreationDate");

                    b.Property<bool>("Deleted")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("tinyint(1)")
                        .HasColumnName("Deleted");

                        b.Property<DateTime>("ExpiryDate")
                        .HasColumnType("datetime(6)")
                        .HasColumnName("ExpiryDate");

                    // TokenHash and TokenSalt are required byte arrays in longblob columns. The
                    // model sets no length on them.
                    b.Property<byte[]>("TokenHash")
                        .IsRequired()
                        .HasColumnType("longblob")
                        .HasColumnName("TokenHash");

                    b.Property<byte[]>("TokenSalt")
                        .IsRequired()
                        .HasColumnType("longblob")
                        .HasColumnName("TokenSalt");

                    b.Property<Guid>("UserId")
                        .HasColumnType("char(36)")
                        .HasColumnName("UserId");

                    b.HasKey("Id");

                    b.ToTable("ApiAuthorizations");
                });

            // ApiKey stores the token bytes together with its lifecycle flags and dates.
            modelBuilder.Entity("Miletra.Discovery.Hub.Model.ApiKey", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)")
                        .HasColumnName("Id");

                    b.Property<DateTime>("CreationDate")
                        .HasColumnType("datetime(6)")
                        .HasColumnName("CreationDate");

                    b.Property<bool>("Deleted")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("tinyint(1)")
                        .HasColumnName("Deleted");

                    // Disabled and Deleted are separate columns, so a key can be in any
                    // combination of the two. Both use the store-generated default when left
                    // false.
                    b.Property<bool>("Disabled")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("tinyint(1)")
                        .HasColumnName("Disabled");
                        
                    b.Property<DateTime>("ExpiryDate")
                        .HasColumnType("datetime(6)")
                        .HasColumnName("ExpiryDate");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("varchar(255)")
                        .HasColumnName("Name");

                    // Token is a required longblob. TokenExists is a separate bool column next to
                    // it and is not derived from Token by the model.
                    b.Property<byte[]>("Token")
                        .IsRequired()
                        .HasColumnType("longblob")
                        .HasColumnName("Token");

                    b.Property<bool>("TokenExists")
                        .HasColumnType("tinyint(1)")
                        .HasColumnName("TokenExists");

                    b.HasKey("Id");

                    b.ToTable("ApiKeys");
                });

            // Collection rows can be archived, locked and modified. Each of those states has its
            // own column.
            modelBuilder.Entity("Miletra.Discovery.Hub.Model.Collection", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)")
                        .HasColumnName("Id");

                    // Archived is a nullable datetime(6). It stays null until a value is assigned,
                    // and Modified below follows the same pattern.
                    b.Property<DateTime?>("Archived")
                        .HasColumnType("datetime(6)")
                        .HasColumnName("Archived");

                    b.Property<string>("Description")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("Description");

                    b.Property<bool>("Locked")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("tinyint(1)")
                        .HasColumnName("Locked");

                    // LockedBy is a non-nullable Guid, so a row always holds some value here, even
                    // when Locked is false.
                    b.Property<Guid>("LockedBy")
                        .HasColumnType("char(36)")
                        .HasColumnName("LockedBy");

                    b.Property<DateTime?>("Modified")
                        .HasColumnType("datetime(6)")
                        .HasColumnName("Modified");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("varchar(255)")
                        .HasColumnName("Name");

                    b.Property<int>("SourceType")
                        .HasColumnType("int")
                        .HasColumnName("SourceType");

                    b.HasKey("Id");

                    b.ToTable("Collections");
                });

            // CollectionActivation records an agent's last run of a collection, with its result,
            // reason and time.
            modelBuilder.Entity("Miletra.Discovery.Hub.Model.CollectionActivation", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)")
                        .HasColumnName("Id");

                    b.Property<string>("AgentName")
                        .IsRequired()
                        .HasColumnType("varchar(255)")
                        .HasColumnName("AgentName");

                    b.Property<int>("CollectionType")
                        .HasColumnType("int")
                        .HasColumnName("CollectionType");

                    b.Property<Guid>("InstanceId")
                        .HasColumnType("char(36)")
                        .HasColumnName("InstanceId");

                    // LastReason is required. An activation saved without a reason string fails
                    // the NOT NULL check.
                    b.Property<string>("LastReason")
                        .IsRequired()
                        .HasColumnType("varchar(255)")
                        .HasColumnName("LastReason");

                    b.Property<int>("LastResult")
                        .HasColumnType("int")
                        .HasColumnName("LastResult");

                    b.Property<DateTime>("LastTimestamp")
                        .HasColumnType("datetime(6)")
                        .HasColumnName("LastTimestamp");

                    b.HasKey("Id");

                    b.ToTable("CollectionActivations");
                });

            // CredentialProfile links to AgentId, InstanceId and ProtocolModuleConfigurationId
            // through plain Guid columns. GroupId is optional.
            modelBuilder.Entity("Miletra.Discovery.Hub.Model.CredentialProfile", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)")
                        .HasColumnName("Id");

                    b.Property<Guid>("AgentId")
                        .HasColumnType("char(36)")
                        .HasColumnName("AgentId");

                    b.Property<bool>("Default")
                        .HasColumnType("tinyint(1)")
                        .HasColumnName("Default");

                    b.Property<Guid?>("GroupId")
                        .HasColumnType("char(36)")
                        .HasColumnName("GroupId");

                     // GroupInformation uses text rather than varchar(255), so it is not held to
                     // the 255-character limit of the Name column.
                     b.Property<string>("GroupInformation")
                        .HasColumnType("text")
                        .HasColumnName("GroupInformation");

                     b.Property<Guid>("InstanceId")
                        .HasColumnType("char(36)")
                        .HasColumnName("InstanceId");

                    // LicenseKey is required and stored as longtext.
                    b.Property<string>("LicenseKey")
                        .IsRequired()
                        .HasColumnType("longtext")
                        .HasColumnName("LicenseKey");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("varchar(255)")
                        .HasColumnName("Name");

                    b.Property<Guid>("ProtocolModuleConfigurationId")
                        .HasColumnType("char(36)")
                        .HasColumnName("ProtocolModuleConfigurationId");

                    b.HasKey("Id");

                    b.ToTable("CredentialProfiles");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.Group", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)")
                        .HasColumnName("Id");

                    // AccountType here is a nullable int, while MiletraUser's AccountType below is
                    // non-nullable.
                    b.Property<int?>("AccountType")
                        .HasColumnType("int")
                        .HasColumnName("AccountType");

                    b.ToTable("Groups");
                });

            // GroupPermission stores one Read flag and one Write flag per GroupId and
            // ResourceType. Both flags use the store default when left false.
            modelBuilder.Entity("Miletra.Discovery.Hub.Model.GroupPermission", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)")
                        .HasColumnName("Id");

                    b.Property<Guid>("GroupId")
                        .HasColumnType("char(36)")
                        .HasColumnName("GroupId");

                    b.Property<bool>("Read")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("tinyint(1)")
                        .HasColumnName("Read");

                    b.Property<int>("ResourceType")
                        .HasColumnType("int")
                        .HasColumnName("ResourceType");

                    b.Property<bool>("Write")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("tinyint(1)")
                        .HasColumnName("Write");

                    b.HasKey("Id");

                    b.ToTable("GroupPermissions");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.MiletraUser", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)")
                        .HasColumnName("Id");

                    b.Property<bool>("AccountEnabled")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("tinyint(1)")
                        .HasColumnName("AccountEnabled");

                    b.Property<int>("AccountType")
                        .HasColumnType("int")
                        .HasColumnName("AccountType");

                    // MiletraUser dates use timestamp(6). MySQL converts timestamp values between
                    // the session time zone and UTC on write and read, so a changed session zone
                    // changes the DateTime read back.
                    b.Property<DateTime>("CreationDate")
                        .HasColumnType("timestamp(6)")
                        .HasColumnName("CreationDate");

                    b.Property<bool>("Deleted")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("tinyint(1)")
                        .HasColumnName("Deleted");

                    b.Property<DateTime?>("ExpirationDate")
                        .HasColumnType("timestamp(6)")
                        .HasColumnName("ExpirationDate");
                        
                    b.Property<DateTime?>("ModificationDate")
                        .HasColumnType("timestamp(6)")
                        .HasColumnName("ModificationDate");
                        
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("varchar(255)")
                        .HasColumnName("Name");

                    // SamAccountName, SsoUserId and UserPrincipalName are all nullable, so a user
                    // row can exist without any of them.
                    b.Property<string>("SamAccountName")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("SamAccountName");

                    b.Property<Guid?>("SsoUserId")
                        .HasColumnType("char(36)")
                        .HasColumnName("SsoUserId");

                    b.Property<string>("UserPrincipalName")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("UserPrincipalName");

                    b.HasKey("Id");

                    b.ToTable("MiletraUsers");
                });

            // Protocol rows carry Enabled and Deleted flags. The Up method above seeds one such
            // row, with Enabled false and Deleted true.
            modelBuilder.Entity("Miletra.Discovery.Hub.Model.Protocol", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)")
                        .HasColumnName("Id");

                    b.Property<bool>("Deleted")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("tinyint(1)")
                        .HasColumnName("Deleted");

                    b.Property<string>("Description")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("Description");

                    b.Property<bool>("Enabled")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("tinyint(1)")
                        .HasColumnName("Enabled");

                    // LastModified is a nullable long in a bigint column, not a date column. The
                    // model declares no conversion for it.
                    b.Property<long?>("LastModified")
                        .HasColumnType("bigint")
                        .HasColumnName("LastModified");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("varchar(255)")
                        .HasColumnName("Name");

                    b.HasKey("Id");

                    b.ToTable("Protocols");
                });

            // ProtocolBatchedQuery ties a CollectionActivationId to a CollectionTaskId and stamps
            // the pair with LastTimestamp.
            modelBuilder.Entity("Miletra.Discovery.Hub.Model.ProtocolBatchedQuery", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)")
                        .HasColumnName("Id");

                    b.Property<Guid>("CollectionActivationId")
                        .HasColumnType("char(36)")
                        .HasColumnName("CollectionActivationId");

                    b.Property<Guid>("CollectionTaskId")
                        .HasColumnType("char(36)")
                        .HasColumnName("CollectionTaskId");

                    b.Property<DateTime>("LastTimestamp")
                        .HasColumnType("datetime(6)")
                        .HasColumnName("LastTimestamp");

                    b.HasKey("Id");

                    b.ToTable("ProtocolBatchedQueries");
                });

            // ProtocolModule holds connection settings per protocol: port, retry count, timeout
            // and timeout increment. Up writes one such row.
            modelBuilder.Entity("Miletra.Discovery.Hub.Model.ProtocolModule", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)")
                        .HasColumnName("Id");

                    // ActivationCount is store-generated on add, so a count of 0 is left out of
                    // the INSERT and the column default applies.
                    b.Property<int>("ActivationCount")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasColumnName("ActivationCount");

                    b.Property<bool>("Deleted")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("tinyint(1)")
                        .HasColumnName("Deleted");

                    b.Property<bool>("Enabled")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("tinyint(1)")
                        .HasColumnName("Enabled");

                    b.Property<int>("Port")
                        .HasColumnType("int")
                        .HasColumnName("Port");

                    b.Property<Guid>("ProtocolId")
                        .HasColumnType("char(36)")
                        .HasColumnName("ProtocolId");

                    b.Property<int>("RetryAttempts")
                        .HasColumnType("int")
                        .HasColumnName("RetryAttempts");

                    // Timeout and TimeoutIncrement are plain bigint columns. Up above fills them
                    // with TimeSpan tick counts.
                    b.Property<long>("Timeout")
                        .HasColumnType("bigint")
                        .HasColumnName("Timeout");

                    b.Property<long>("TimeoutIncrement")
                        .HasColumnType("bigint")
                        .HasColumnName("TimeoutIncrement");

                    b.HasKey("Id");

                    b.ToTable("ProtocolModules");

                    // HasData makes this row part of the model itself. EF Core compares seed data
                    // between models, so editing or removing this object makes the next generated
                    // migration update or delete the row. The rows Up inserts through InsertData
                    // are not listed here, so model comparison does not track them.
                    b.HasData(
                        new
                        {
                            Id = new Guid("6821d037-72bf-4199-8422-bb3b92101bfe"),
                            ActivationCount = 0,
                            Deleted = false,
                            Enabled = false,
                            Port = 3670,
                            ProtocolId = new Guid("54f910dc-bcf3-480d-a3c6-dd934d355750"),
                            RetryAttempts = 3,
                            Timeout = 30000L,
                            TimeoutIncrement = 10000L
                        });
                });

            // ProtocolModuleVersion repeats the module's port, timeout and retry columns per
            // version and adds Filepath, Legacy and Version.
            modelBuilder.Entity("Miletra.Discovery.Hub.Model.ProtocolModuleVersion", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)")
                        .HasColumnName("Id");

                    b.Property<bool>("Deleted")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("tinyint(1)")
                        .HasColumnName("Deleted");

                    b.Property<bool>("Enabled")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("tinyint(1)")
                        .HasColumnName("Enabled");

                    // Filepath is nullable, so a version row can exist with no file path.
                    b.Property<string>("Filepath")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("Filepath");

                    // Legacy uses the store-generated default when false, like the Deleted and
                    // Enabled flags beside it.
                    b.Property<bool>("Legacy")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("tinyint(1)")
                        .HasColumnName("Legacy");

                    b.Property<int>("Port")
                        .HasColumnType("int")
                        .HasColumnName("Port");

                    b.Property<Guid>("ProtocolModuleId")
                        .HasColumnType("char(36)")
                        .HasColumnName("ProtocolModuleId");

                    b.Property<int>("RetryAttempts")
                        .HasColumnType("int")
                        .HasColumnName("RetryAttempts");

                     b.Property<long>("Timeout")
                        .HasColumnType("bigint")
                        .HasColumnName("Timeout");

                    b.Property<long>("TimeoutIncrement")
                        .HasColumnType("bigint")
                        .HasColumnName("TimeoutIncrement");

                    // Version is a required string column limited to 255 characters.
                    b.Property<string>("Version")
                        .IsRequired()
                        .HasColumnType("varchar(255)")
                        .HasColumnName("Version");

                    b.HasKey("Id");

                    b.ToTable("ProtocolModuleVersions");
                });
                
            // Query stores its body as required text in the Xml column. Readonly uses the store
            // default when false.
            modelBuilder.Entity("Miletra.Discovery.Hub.Model.Query", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)")
                        .HasColumnName("Id");

                    b.Property<string>("Description")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("Description");

                    b.Property<bool>("Readonly")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("tinyint(1)")
                        .HasColumnName("Readonly");

                    b.Property<string>("Xml")
                        .IsRequired()
                        .HasColumnType("text")
                        .HasColumnName("Xml");

                    b.HasKey("Id");

                    b.ToTable("Queries");
                });

            // QueryScope has five non-nullable int arguments and a ScopeType. Every row must
            // supply a number for each of them.
            modelBuilder.Entity("Miletra.Discovery.Hub.Model.QueryScope", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)")
                        .HasColumnName("Id");

                    b.Property<int>("Arg1")
                        .HasColumnType("int")
                        .HasColumnName("Arg1");

                    b.Property<int>("Arg2")
                        .HasColumnType("int")
                        .HasColumnName("Arg2");

                    b.Property<int>("Arg3")
                        .HasColumnType("int")
                        .HasColumnName("Arg3");

                    b.Property<int>("Arg4")
                        .HasColumnType("int")
                        .HasColumnName("Arg4");

                    b.Property<int>("Arg5")
                        .HasColumnType("int")
                        .HasColumnName("Arg5");

                    b.Property<int>("ScopeType")
                        .HasColumnType("int")
                        .HasColumnName("ScopeType");

                    b.HasKey("Id");

                    b.ToTable("QueryScopes");
                });

            // Selection refers to CredentialProfileId through a required Guid. ParentId and
            // TransientId are optional Guids, so a selection can exist without either.
            modelBuilder.Entity("Miletra.Discovery.Hub.Model.Selection", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)")
                        .HasColumnName("Id");

                    b.Property<Guid>("CredentialProfileId")
                        .HasColumnType("char(36)")
                        .HasColumnName("CredentialProfileId");

                        b.Property<string>("Description")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("Description");

                    // Includes is required and stored as text, so it is not held to 255
                    // characters.
                    b.Property<string>("Includes")
                        .IsRequired()
                        .HasColumnType("text")
                        .HasColumnName("Includes");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("varchar(255)")
                        .HasColumnName("Name");

                    b.Property<Guid?>("ParentId")
                        .HasColumnType("char(36)")
                        .HasColumnName("ParentId");

                    b.Property<Guid?>("TransientId")
                        .HasColumnType("char(36)")
                        .HasColumnName("TransientId");

                    b.HasKey("Id");

                    b.ToTable("Selections");
                });

            // SelectionReport keeps a single int State with the time it was last set.
            modelBuilder.Entity("Miletra.Discovery.Hub.Model.SelectionReport", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)")
                        .HasColumnName("Id");

                    b.Property<DateTime>("LastTimestamp")
                        .HasColumnType("datetime(6)")
                        .HasColumnName("LastTimestamp");

                    b.Property<int>("State")
                        .HasColumnType("int")
                        .HasColumnName("State");

                    b.HasKey("Id");

                    b.ToTable("SelectionReports");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.SingleSignOnUser", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)")
                        .HasColumnName("Id");

                    // Email and Name are nullable for SingleSignOnUser, while MiletraUser's Name
                    // on the same table is required.
                    b.Property<string>("Email")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("Email");

                    b.Property<string>("Name")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("Name");

                    b.HasKey("Id");

                    // SingleSignOnUser names the same table as MiletraUser above. Changing either
                    // ToTable call changes how the comparison maps both entities.
                    b.ToTable("MiletraUsers");
                });

            // UserGroup pairs a GroupId with a MiletraUserId, both required. The model declares no
            // index over the pair, so it does not stop the same pairing from being stored twice.
            modelBuilder.Entity("Miletra.Discovery.Hub.Model.UserGroup", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)")
                        .HasColumnName("Id");

                    b.Property<Guid>("GroupId")
                        .HasColumnType("char(36)")
                        .HasColumnName("GroupId");

                    b.Property<Guid>("MiletraUserId")
                        .HasColumnType("char(36)")
                        .HasColumnName("MiletraUserId");

                    b.HasKey("Id");

                    b.ToTable("UserGroups");
                });
 #pragma warning restore 612, 618
        }
    }
}
