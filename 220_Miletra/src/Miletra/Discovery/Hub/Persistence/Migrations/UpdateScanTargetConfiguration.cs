/*
 * Moves the ScanTarget table's certificate and SNMP settings into new columns, and describes the
 * entity model the database matches once that is done. Up runs in a fixed order. It adds
 * CertificatePfx, SnmpRetriesStrt and SnmpTimeoutStrt, then copies every existing row's values
 * into them with one raw SQL update, and only then drops GalCertificate and SnmpRetries, so the
 * copy reads the old columns while they still exist. The certificate ends up as hexadecimal text
 * rather than raw bytes. BuildTargetModel changes nothing in the database; it rebuilds the model
 * as it stands after this migration, which EF Core's migration machinery reads as this migration's
 * target model. Every store type used in that model is one of SQLite's TEXT, INTEGER, REAL or
 * BLOB.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

using Miletra.Discovery.Hub.Persistence;

#nullable disable

namespace Miletra.Discovery.Hub.Persistence.Migrations
{
    /// <summary>
    /// The DbContext attribute ties this migration to HubContext, so it is only picked up when
    /// migrating that context. EF Core orders migrations by the ID in the Migration attribute and
    /// writes that ID into its history table once Up has run.
    /// </summary>
    [DbContext(typeof(HubContext))]
    [Migration("20230811063431_UpdateScanTargetConfiguration")]
    public class UpdateScanTargetConfiguration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // CertificatePfx is nullable, so it can be added to a table that already has rows
            // without a default value. The update below fills it from GalCertificate.
            migrationBuilder.AddColumn<string>(
                name: "CertificatePfx",
                table: "ScanTarget",
                type: "TEXT",
                nullable: true);

            // SnmpRetriesStrt is NOT NULL, and SQLite only lets a NOT NULL column be added to an
            // existing table when it has a non-null default, hence defaultValue 0. The update
            // below overwrites that 0 on every existing row with the row's SnmpRetries. After
            // that, the default only applies to later inserts that leave the column out.
            migrationBuilder.AddColumn<int>(
                name: "SnmpRetriesStrt",
                table: "ScanTarget",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            // Same NOT NULL pattern, with a default of 100. For example, a row whose SnmpTimeout
            // is 250 reads 100 here just after this column is added, and 250 once the update below
            // has run.
            migrationBuilder.AddColumn<int>(
                name: "SnmpTimeoutStrt",
                table: "ScanTarget",
                type: "INTEGER",
                nullable: false,
                defaultValue: 100);

            // The statement has no WHERE clause, so it touches every row in one pass. HEX renders
            // the bytes of GalCertificate as upper-case hexadecimal text, two characters per byte:
            // bytes 0x0A 0xFF become "0AFF", and a 1,024-byte certificate becomes 2,048
            // characters. Code reading CertificatePfx therefore gets hex text, not the original
            // bytes. This call must stay between the AddColumn and DropColumn calls. Any earlier
            // and the target columns don't exist yet; any later and the source columns and their
            // data are already gone.
            migrationBuilder.Sql(
                @"
            update ScanTarget
            set
              CertificatePfx = HEX(GalCertificate),
              SnmpRetriesStrt = SnmpRetries,
              SnmpTimeoutStrt = SnmpTimeout;
            ");

            // GalCertificate is dropped only after the copy, so from here on its contents exist
            // only as the hex text in CertificatePfx.
            migrationBuilder.DropColumn(
                name: "GalCertificate",
                table: "ScanTarget");

            // SnmpRetries is dropped in the same way, once its values have been copied into
            // SnmpRetriesStrt.
            migrationBuilder.DropColumn(
                name: "SnmpRetries",
                table: "ScanTarget");
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // This annotation records the EF Core version that produced the model. It is metadata
            // only and creates no schema.
            modelBuilder
                .HasAnnotation("ProductVersion", "7.0.5");

            // Entity types are named by string rather than by CLR type, so this model can be built
            // without loading the entity classes. Each lambda lists that table's columns with
            // their SQLite store types, followed by keys, indexes and table name.
            modelBuilder.Entity("Miletra.IT.Scanning.Persistence.File", b =>
                {
                    // FileId is a long key marked ValueGeneratedOnAdd, so EF Core leaves it for
                    // the database to assign on insert and reads the new value back. On SQLite, an
                    // INTEGER primary key gets the next rowid.
                    b.Property<long>("FileId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("AgentId")
                        .HasColumnType("INTEGER");

                    // Decimal properties such as AllocatedSize are stored as TEXT because SQLite
                    // has no exact decimal type; the provider converts each value to and from a
                    // string.
                    b.Property<decimal>("AllocatedSize")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("AssetID")
                        .HasColumnType("TEXT");

                    b.Property<byte>("Attributes")
                        .HasColumnType("INTEGER");

                    b.Property<decimal>("BundleID")
                        .HasColumnType("TEXT");

                    b.Property<byte>("CategoryID")
                        .HasColumnType("INTEGER");

                    b.Property<long>("ClusterSize")
                        .HasColumnType("INTEGER");

                    b.Property<decimal>("CompressedSize")
                        .HasColumnType("TEXT");

                    b.Property<byte>("CompressionType")
                        .HasColumnType("INTEGER");

                    // Guid and DateTime values are also kept as TEXT under the SQLite provider, so
                    // CorrelationId and the CreatedAt and UpdatedAt timestamps are stored as
                    // strings.
                    b.Property<Guid>("CorrelationId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("Extension")
                        .HasColumnType("TEXT");

                    // Bool columns such as IsDeleted are stored as INTEGER, 0 or 1, since SQLite
                    // has no boolean type.
                    b.Property<bool>("IsDeleted")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Links")
                        .HasColumnType("INTEGER");

                    b.Property<string>("MD5")
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("Owner")
                        .HasColumnType("TEXT");

                    b.Property<string>("PartitionKey")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("Size")
                        .HasColumnType("TEXT");

                    b.Property<string>("Type")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("UpdatedAt")
                        .HasColumnType("TEXT");

                    b.Property<string>("Username")
                        .HasColumnType("TEXT");

                    b.Property<string>("UserProfile")
                        .HasColumnType("TEXT");

                    b.Property<string>("Version")
                        .HasColumnType("TEXT");

                    b.HasKey("FileId");

                    // AgentId and AssetID each get their own single-column index, so lookups by
                    // either one alone can use an index.
                    b.HasIndex("AgentId");

                    b.HasIndex("AssetID");

                    // This two-column index serves lookups by PartitionKey alone, or by
                    // PartitionKey and Username together. It does not help lookups by Username
                    // alone, because an index is searched from its leftmost column.
                    b.HasIndex("PartitionKey", "Username");

                    b.ToTable("File");
                });

            modelBuilder.Entity("Miletra.IT.Scanning.Persistence.ReclaimsUnused", b =>
                {
                    // ToolId is the only string key in this model flagged as generated on insert.
                    // The other TEXT-typed keys, such as ScanPackId and the Assetid keys, carry no
                    // such flag, so the caller must set them before saving.
                    b.Property<string>("ToolId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<decimal>("CompanyId")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("SiteId")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("SizeOfUnusedMSIs")
                        .HasColumnType("TEXT");

                    b.Property<string>("TempPath")
                        .HasColumnType("TEXT");

                    // TimeOfCheck and TimeOfPreviousCheck are plain strings, while
                    // TimeOfPreviousMSICheck below is a nullable DateTime. So only the latter is
                    // converted as a date, and only it may be null as a date value.
                    b.Property<string>("TimeOfCheck")
                        .HasColumnType("TEXT");

                    b.Property<string>("TimeOfPreviousCheck")
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("TimeOfPreviousMSICheck")
                        .HasColumnType("TEXT");

                    b.Property<string>("ToolManufacturer")
                        .HasColumnType("TEXT");

                    b.Property<string>("ToolPath")
                        .HasColumnType("TEXT");

                    b.Property<string>("ToolProcessPath")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("TotalFixedSpace")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("TotalRetrievedMSIs")
                        .HasColumnType("TEXT");

                    // ReclaimsUnused declares no index besides its primary key, so lookups by any
                    // other column scan the table.
                    b.HasKey("ToolId");

                    b.ToTable("ReclaimsUnused");
                });

            modelBuilder.Entity("Miletra.IT.Scanning.Persistence.ScanInfo", b =>
                {
                    b.Property<long>("ScanId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<decimal>("AssetID")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnType("TEXT");

                    // LastScanDate is nullable, so a ScanInfo row can exist before any scan date
                    // is known; CreatedAt and UpdatedAt always hold a value.
                    b.Property<DateTime?>("LastScanDate")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("UpdatedAt")
                        .HasColumnType("TEXT");

                    b.HasKey("ScanId");

                    // Scan records are looked up by asset through this AssetID index.
                    b.HasIndex("AssetID");

                    b.ToTable("ScanInfo");
                });

            modelBuilder.Entity("Miletra.IT.Scanning.Persistence.Scanner", b =>
                {
                    b.Property<long>("ScannerId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<decimal>("AssetID")
                        .HasColumnType("TEXT");

                    b.Property<string>("CorrelationId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnType("TEXT");

                    // DisplayName_Language and DisplayName_Value are two separate TEXT columns on
                    // the Scanner row itself, not a separate table.
                    b.Property<string>("DisplayName_Language")
                        .HasColumnType("TEXT");

                    b.Property<string>("DisplayName_Value")
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsActive")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsDeleted")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ScannerType")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("UpdatedAt")
                        .HasColumnType("TEXT");

                    // ScannerId is the principal key that ScannerDependency.ScannerId points to in
                    // the relationship configured at the end of this method.
                    b.HasKey("ScannerId");

                    b.HasIndex("AssetID");

                    b.HasIndex("ScannerType");

                    // Because this index is unique, inserting a second Scanner with the same
                    // CorrelationId and ScannerType pair fails with a constraint error.
                    // CorrelationId is a nullable string, and SQLite treats NULLs in a unique
                    // index as distinct, so rows with a null CorrelationId are not held to this
                    // rule.
                    b.HasIndex("CorrelationId", "ScannerType")
                        .IsUnique();

                    b.ToTable("Scanner");
                });

            modelBuilder.Entity("Miletra.IT.Scanning.Persistence.ScannerDependency", b =>
                {
                    b.Property<long>("DependencyId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("DependencyName")
                        .HasColumnType("TEXT");

                    b.Property<string>("DependencyVersion")
                        .HasColumnType("TEXT");

                    // ScannerId is just a long column here. It becomes a required foreign key to
                    // Scanner in the relationship block at the end of this method.
                    b.Property<long>("ScannerId")
                        .HasColumnType("INTEGER");

                    b.HasKey("DependencyId");

                    // This index on ScannerId lets lookups of one scanner's dependencies, and the
                    // cascade delete from Scanner, find the matching rows without scanning the
                    // whole table.
                    b.HasIndex("ScannerId");

                    b.ToTable("ScannerDependency");
                });

            modelBuilder.Entity("Miletra.IT.Scanning.Persistence.ScanPack", b =>
                {
                    // ScanPackId is a decimal key stored as TEXT and is not generated, so every
                    // ScanPack must be given its id before it is saved.
                    b.Property<decimal>("ScanPackId")
                        .HasColumnType("TEXT");

                    // State is kept as raw bytes in a BLOB column; it is the only BLOB in this
                    // entity.
                    b.Property<byte[]>("State")
                        .HasColumnType("BLOB");

                    b.Property<Guid>("WarrantId")
                        .HasColumnType("TEXT");

                    b.HasKey("ScanPackId");

                    // Making WarrantId an alternate key gives it a unique constraint and makes it
                    // required. No two ScanPacks can share a WarrantId, and other entities could
                    // reference a ScanPack through it.
                    b.HasAlternateKey("WarrantId");

                    b.ToTable("ScanPack");
                });

            modelBuilder.Entity("Miletra.IT.Scanning.Persistence.ScanPackHistory", b =>
                {
                    // Id is generated by the database on insert, as with the other long keys, so
                    // many history rows can be added per asset.
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<decimal>("AssetId")
                        .HasColumnType("TEXT");

                    b.Property<int>("CourierType")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("UpdatedAt")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // Rows are found by asset through this AssetId index; AssetId has no
                    // uniqueness rule, so one asset can have many history entries.
                    b.HasIndex("AssetId");

                    b.ToTable("ScanPackHistory");
                });

            modelBuilder.Entity("Miletra.IT.Scanning.Persistence.SmbStatus", b =>
                {
                    // SmbStatus has no id column of its own; all seven of these properties
                    // together form its key.
                    b.Property<bool>("IsDeleted")
                        .HasColumnType("INTEGER");

                    b.Property<decimal>("AssetId")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("LSAssetKey")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("LSSiteKey")
                        .HasColumnType("TEXT");

                    b.Property<byte>("MachineTypeId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("PartitionKey")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("URLSubnet")
                        .HasColumnType("TEXT");

                    // A row is identified by the whole seven-value tuple. Two rows that differ
                    // only in IsDeleted can coexist. Because key columns are required,
                    // PartitionKey cannot be null even though it is a string. EF Core refuses to
                    // change a key property on a tracked entity, so changing any of these values
                    // means deleting the row and adding a new one.
                    b.HasKey("IsDeleted", "AssetId", "LSAssetKey", "LSSiteKey", "MachineTypeId", "PartitionKey", "URLSubnet");

                    // This index leads with IsDeleted and then LSAssetKey and LSSiteKey, matching
                    // queries that filter on the deleted flag together with those two keys.
                    b.HasIndex("IsDeleted", "LSAssetKey", "LSSiteKey");

                    // This second index puts URLSubnet first, for lookups by subnet with or
                    // without the IsDeleted flag.
                    b.HasIndex("URLSubnet", "IsDeleted");

                    b.ToTable("SmbStatus");
                });

            modelBuilder.Entity("Miletra.IT.Ticket.Persistence.StoredScanner", b =>
                {
                    // StoredScanId is a database-generated surrogate key, while the alternate key
                    // below carries the business rule on uniqueness.
                    b.Property<long>("StoredScanId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<decimal>("AssetID")
                        .HasColumnType("TEXT");

                    b.Property<string>("CorrelationId")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("DisplayNameId")
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsDeleted")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Type")
                        .HasColumnType("INTEGER");

                    b.HasKey("StoredScanId");

                    // The alternate key makes AssetID, CorrelationId and Type unique together, and
                    // required. Unlike Scanner's nullable CorrelationId, a StoredScanner's
                    // CorrelationId can never be null.
                    b.HasAlternateKey("AssetID", "CorrelationId", "Type");

                    b.HasIndex("AssetID");

                    b.ToTable("StoredScanner");
                });

            modelBuilder.Entity("Miletra.IT.Ticket.Persistence.Ticket", b =>
                {
                    // TicketId is generated on insert. TicketStatus and TicketStatusMessage below
                    // both carry a TicketId column of the same long type.
                    b.Property<long>("TicketId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("AgentId")
                        .HasColumnType("INTEGER");

                    b.Property<decimal>("AssetID")
                        .HasColumnType("TEXT");

                    b.Property<int>("Category")
                        .HasColumnType("INTEGER");

                    // ClosedAt, FirstDownloadedAt and LastDownloadReceived are non-nullable
                    // DateTimes, so every Ticket row holds a value in each. DeletedAt and
                    // ImportedAt are nullable and may be empty.
                    b.Property<DateTime>("ClosedAt")
                        .HasColumnType("TEXT");

                    b.Property<byte>("ComputerType")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Confidence")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnType("TEXT");

                    b.Property<string>("CreatedBy")
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("DeviceModel")
                        .HasColumnType("INTEGER");

                    b.Property<string>("DeviceModelInfo")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("FirstDownloadedAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("IPOffset")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("ImportedAt")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("LastDownloadReceived")
                        .HasColumnType("TEXT");

                    b.Property<string>("LastTicketType")
                        .HasColumnType("TEXT");

                    b.Property<string>("LocalizedError")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("LogOnUser")
                        .HasColumnType("TEXT");

                    b.Property<string>("Manufacturer")
                        .HasColumnType("TEXT");

                    b.Property<string>("MeasuredError")
                        .HasColumnType("TEXT");

                    b.Property<string>("MessageReceivedHandle")
                        .HasColumnType("TEXT");

                    b.Property<int>("Mode")
                        .HasColumnType("INTEGER");

                    b.Property<decimal>("ParentAssetId")
                        .HasColumnType("TEXT");

                    b.Property<string>("Payload")
                        .HasColumnType("TEXT");

                    b.Property<string>("PayloadManufacturer")
                        .HasColumnType("TEXT");

                    b.Property<string>("PayloadServiceTag")
                        .HasColumnType("TEXT");

                    // Pending, Progress, Mode, Severity, Category and Confidence are stored as
                    // plain INTEGER columns, and TicketStatus and UserStatus as single-byte values
                    // in INTEGER columns.
                    b.Property<int>("Pending")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Port")
                        .HasColumnType("TEXT");

                    b.Property<int>("Progress")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Protocol")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("RulesetId")
                        .HasColumnType("TEXT");

                    b.Property<string>("Scanner")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("ScanPackId")
                        .HasColumnType("TEXT");

                    b.Property<int>("Severity")
                        .HasColumnType("INTEGER");

                    b.Property<decimal>("ShareId")
                        .HasColumnType("TEXT");

                    b.Property<string>("ShareInfo")
                        .HasColumnType("TEXT");

                    b.Property<string>("Source")
                        .HasColumnType("TEXT");

                    b.Property<string>("SourceAgentVersion")
                        .HasColumnType("TEXT");

                    b.Property<string>("SourceAssetName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ThumprintRulesetReferenceId")
                        .HasColumnType("TEXT");

                    b.Property<string>("TicketAction")
                        .HasColumnType("TEXT");

                    b.Property<string>("TicketLastUpdatedBy")
                        .HasColumnType("TEXT");

                    b.Property<byte>("TicketStatus")
                        .HasColumnType("INTEGER");

                    b.Property<string>("TicketType")
                        .HasColumnType("TEXT");

                    b.Property<string>("Transport")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("UserId")
                        .HasColumnType("TEXT");

                    b.Property<byte>("UserStatus")
                        .HasColumnType("INTEGER");

                    b.HasKey("TicketId");

                    // Tickets are looked up by asset through this index.
                    b.HasIndex("AssetID");

                    // ScanPackId has the same decimal type as ScanPack's key and is indexed. The
                    // model declares no relationship on it, so the database does not check that a
                    // matching ScanPack exists.
                    b.HasIndex("ScanPackId");

                    b.ToTable("Ticket");
                });

            modelBuilder.Entity("Miletra.IT.Ticket.Persistence.TicketStatus", b =>
                {
                    // TicketId is both the key and a non-generated column, so there is at most one
                    // TicketStatus row per ticket id, and the caller supplies that id.
                    b.Property<long>("TicketId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Cause")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Completion")
                        .HasColumnType("INTEGER");

                    // EstimatedScanTimeSeconds, as its name reads, holds a whole number of
                    // seconds; Completion and TicketProgress are further INTEGER columns.
                    b.Property<int>("EstimatedScanTimeSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<string>("TicketDesc")
                        .HasColumnType("TEXT");

                    b.Property<string>("TicketDetails")
                        .HasColumnType("TEXT");

                    b.Property<int>("TicketProgress")
                        .HasColumnType("INTEGER");

                    b.HasKey("TicketId");

                    b.ToTable("TicketStatus");
                });

            modelBuilder.Entity("Miletra.IT.Ticket.Persistence.TicketStatusMessage", b =>
                {
                    // Each status message gets its own generated id, so a ticket can accumulate
                    // any number of messages.
                    b.Property<long>("TicketStatusMessageId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<decimal>("DirectoryId")
                        .HasColumnType("TEXT");

                    b.Property<int>("EventCategory")
                        .HasColumnType("INTEGER");

                    b.Property<int>("EventType")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Severity")
                        .HasColumnType("INTEGER");

                    b.Property<long>("TicketId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("Timestamp")
                        .HasColumnType("TEXT");

                    b.HasKey("TicketStatusMessageId");

                    // Messages are fetched per ticket through this non-unique TicketId index.
                    b.HasIndex("TicketId");

                    b.ToTable("TicketStatusMessage");
                });

            modelBuilder.Entity("NorviTec.dbo.Addressinfo", b =>
                {
                    // Assetid is the key, so Addressinfo holds at most one row per asset, and the
                    // caller must set Assetid before saving.
                    b.Property<decimal>("Assetid")
                        .HasColumnType("TEXT");

                    b.Property<long>("BACnet")
                        .HasColumnType("INTEGER");

                    b.Property<long>("EtherNetWork")
                        .HasColumnType("INTEGER");

                    b.Property<long>("IP")
                        .HasColumnType("INTEGER");

                    b.Property<long>("MAC")
                        .HasColumnType("INTEGER");

                    b.Property<long>("MAC_macaddress")
                        .HasColumnType("INTEGER");

                    b.Property<long>("ProtocolType")
                        .HasColumnType("INTEGER");

                    b.Property<decimal>("Scanid")
                        .HasColumnType("TEXT");

                    b.Property<string>("devicename")
                        .HasColumnType("TEXT");

                    b.Property<long>("infotype")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ipsubnet")
                        .HasColumnType("TEXT");

                    b.Property<string>("macaddress")
                        .HasColumnType("TEXT");

                    b.Property<string>("name")
                        .HasColumnType("TEXT");

                    b.Property<long>("subnet")
                        .HasColumnType("INTEGER");

                    b.HasKey("Assetid");

                    // HasDatabaseName gives these indexes fixed names such as Index_BACNet instead
                    // of EF Core's generated IX_ names.
                    b.HasIndex("BACnet")
                        .HasDatabaseName("Index_BACNet");

                    b.HasIndex("EtherNetWork")
                        .HasDatabaseName("Index_EtherNetWork");

                    b.HasIndex("IP")
                        .HasDatabaseName("Index_IP");

                    b.HasIndex("MAC")
                        .HasDatabaseName("Index_MAC");

                    // This index has no explicit name, so EF Core gives it its conventional name,
                    // IX_Addressinfo_MAC_macaddress.
                    b.HasIndex("MAC_macaddress");

                    b.HasIndex("ProtocolType")
                        .HasDatabaseName("Index_ProtocolType");

                    // Index_InfoType orders by infotype and then macaddress; Index_macaddress
                    // below covers lookups by address alone.
                    b.HasIndex("infotype", "macaddress")
                        .HasDatabaseName("Index_InfoType");

                    b.HasIndex("ipsubnet")
                        .HasDatabaseName("Index_ipsubnet");

                    b.HasIndex("macaddress")
                        .HasDatabaseName("Index_macaddress");

                    b.ToTable("Addressinfo");
                });

            modelBuilder.Entity("NorviTec.dbo.Agent", b =>
                {
                    // Agent is keyed by Assetid alone, so there is one Agent row per asset.
                    b.Property<decimal>("Assetid")
                        .HasColumnType("TEXT");

                    // ValueGeneratedOnAddOrUpdate means EF Core does not write LastModified on
                    // insert or update, and instead reads the stored value back after SaveChanges.
                    // The default SQL expression supplies the value when a row is inserted.
                    b.Property<DateTime>("LastModified")
                        .ValueGeneratedOnAddOrUpdate()
                        .HasColumnType("TEXT")
                        .HasDefaultValueSql("GETDATE()");

                    b.Property<string>("LicenceType")
                        .HasColumnType("TEXT");

                    // Most Agent columns are nullable types such as decimal?, int? and DateTime?,
                    // so a partially known agent can still be stored.
                    b.Property<decimal?>("ProxyAssetid")
                        .HasColumnType("TEXT");

                    b.Property<decimal?>("ProxySiteid")
                        .HasColumnType("TEXT");

                    b.Property<decimal?>("Sccmid")
                        .HasColumnType("TEXT");

                    b.Property<decimal?>("Siteid")
                        .HasColumnType("TEXT");

                    b.Property<string>("aget_version")
                        .HasColumnType("TEXT");

                    b.Property<decimal?>("assetkey")
                        .HasColumnType("TEXT");

                    b.Property<string>("assettype")
                        .HasColumnType("TEXT");

                    b.Property<string>("capability")
                        .HasColumnType("TEXT");

                    b.Property<string>("companyCode")
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("created_date")
                        .HasColumnType("TEXT");

                    b.Property<decimal?>("duplicated_assetid")
                        .HasColumnType("TEXT");

                    b.Property<int?>("fk_lssite")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ip")
                        .HasColumnType("TEXT");

                    b.Property<string>("language")
                        .HasColumnType("TEXT");

                    b.Property<string>("mac")
                        .HasColumnType("TEXT");

                    b.Property<string>("machinetype")
                        .HasColumnType("TEXT");

                    b.Property<string>("microkernel_build")
                        .HasColumnType("TEXT");

                    b.Property<string>("microkernel_ver")
                        .HasColumnType("TEXT");

                    b.Property<string>("name")
                        .HasColumnType("TEXT");

                    b.Property<int?>("network_ip_sharing")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("oldmodel")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("scanid")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("scantype")
                        .HasColumnType("INTEGER");

                    b.Property<decimal?>("scantypedetails")
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("timezone")
                        .HasColumnType("TEXT");

                    // version_custom_tag and wmi_version are byte arrays kept as BLOBs.
                    b.Property<byte[]>("version_custom_tag")
                        .HasColumnType("BLOB");

                    b.Property<DateTime?>("warrantdate")
                        .HasColumnType("TEXT");

                    b.Property<string>("warrantid")
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("wmi_version")
                        .HasColumnType("BLOB");

                    b.HasKey("Assetid");

                    b.HasIndex("Sccmid");

                    b.HasIndex("assetkey");

                    b.HasIndex("fk_lssite");

                    // This six-column index helps only queries that filter on companyCode first,
                    // optionally followed by Siteid, ip, mac, machinetype and oldmodel, in that
                    // order.
                    b.HasIndex("companyCode", "Siteid", "ip", "mac", "machinetype", "oldmodel");

                    b.ToTable("Agent");
                });

            modelBuilder.Entity("NorviTec.dbo.Computerinfo", b =>
                {
                    // Computerinfo is keyed by Assetid, so it holds a single hardware record per
                    // asset.
                    b.Property<decimal>("Assetid")
                        .HasColumnType("TEXT");

                    b.Property<string>("CPUType")
                        .HasColumnType("TEXT");

                    b.Property<int>("CardReadersCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("CasShelfCount")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Chipset")
                        .HasColumnType("TEXT");

                    b.Property<int>("Cores")
                        .HasColumnType("INTEGER");

                    b.Property<int>("DVDCount")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("MfgDate")
                        .HasColumnType("TEXT");

                    b.Property<string>("PartNo")
                        .HasColumnType("TEXT");

                    b.Property<string>("SAPMat")
                        .HasColumnType("TEXT");

                    b.Property<string>("UPSSerialNo")
                        .HasColumnType("TEXT");

                    // UPSSizeValue is a double stored as SQLite REAL, the one floating-point
                    // column in this entity; UPSSizeValueunit beside it is an integer.
                    b.Property<double>("UPSSizeValue")
                        .HasColumnType("REAL");

                    b.Property<int>("UPSSizeValueunit")
                        .HasColumnType("INTEGER");

                    b.Property<string>("VGAName")
                        .HasColumnType("TEXT");

                    b.Property<int>("VGENCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("WifiCount")
                        .HasColumnType("INTEGER");

                    b.Property<decimal>("bios_asset_tag")
                        .HasColumnType("TEXT");

                    b.Property<string>("bios_asset_tag_OS")
                        .HasColumnType("TEXT");

                    b.Property<string>("bios_asset_tag_OS_regkey")
                        .HasColumnType("TEXT");

                    b.Property<string>("bios_desc")
                        .HasColumnType("TEXT");

                    b.Property<string>("bios_name")
                        .HasColumnType("TEXT");

                    b.Property<string>("bios_release")
                        .HasColumnType("TEXT");

                    b.Property<string>("bios_serial")
                        .HasColumnType("TEXT");

                    b.Property<string>("bios_serial_os")
                        .HasColumnType("TEXT");

                    b.Property<string>("bios_version")
                        .HasColumnType("TEXT");

                    b.Property<int>("casescrewtype")
                        .HasColumnType("INTEGER");

                    b.Property<string>("cd_drive")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("chassis_type")
                        .HasColumnType("TEXT");

                    b.Property<string>("chassis_type_str")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("cpu_count")
                        .HasColumnType("TEXT");

                    b.Property<string>("cpu_desc")
                        .HasColumnType("TEXT");

                    b.Property<string>("cpu_version")
                        .HasColumnType("TEXT");

                    b.Property<long>("cpuspeed")
                        .HasColumnType("INTEGER");

                    b.Property<long>("cpuvoltage")
                        .HasColumnType("INTEGER");

                    b.Property<string>("desc_Model")
                        .HasColumnType("TEXT");

                    b.Property<string>("descmanufacturer")
                        .HasColumnType("TEXT");

                    b.Property<long>("entity_system_subtypeid")
                        .HasColumnType("INTEGER");

                    b.Property<long>("entity_system_typeid")
                        .HasColumnType("INTEGER");

                    b.Property<string>("entity_systemname")
                        .HasColumnType("TEXT");

                    b.Property<long>("form_factor")
                        .HasColumnType("INTEGER");

                    b.Property<decimal>("installedrammemory")
                        .HasColumnType("TEXT");

                    b.Property<byte>("is_server")
                        .HasColumnType("INTEGER");

                    b.Property<byte>("is_virtual_machine")
                        .HasColumnType("INTEGER");

                    b.Property<long>("isvirtualmachine")
                        .HasColumnType("INTEGER");

                    // lastseen is a non-nullable DateTime, so every Computerinfo row needs a value
                    // here when it is saved.
                    b.Property<DateTime>("lastseen")
                        .HasColumnType("TEXT");

                    b.Property<string>("model")
                        .HasColumnType("TEXT");

                    b.Property<string>("sManufacturer")
                        .HasColumnType("TEXT");

                    b.Property<int>("scanpolicyapplied")
                        .HasColumnType("INTEGER");

                    b.Property<decimal>("UPSState")
                        .HasColumnType("TEXT");

                    b.Property<string>("UPSStateStr")
                        .HasColumnType("TEXT");

                    b.Property<string>("version_Model")
                        .HasColumnType("TEXT");

                    b.HasKey("Assetid");

                    b.HasIndex("bios_serial");

                    b.HasIndex("is_virtual_machine");

                    b.HasIndex("model");

                    // This index begins with the key column Assetid and adds bios_asset_tag, so it
                    // can answer queries on both columns from the index alone.
                    b.HasIndex("Assetid", "bios_asset_tag");

                    b.ToTable("Computerinfo");
                });

            modelBuilder.Entity("NorviTec.dbo.Disk", b =>
                {
                    // Disk is also keyed by Assetid alone, so the table allows one disk row per
                    // asset.
                    b.Property<decimal>("Assetid")
                        .HasColumnType("TEXT");

                    b.Property<string>("DriveType")
                        .HasColumnType("TEXT");

                    b.Property<byte>("MediaType")
                        .HasColumnType("INTEGER");

                    b.Property<long>("SizeKB")
                        .HasColumnType("INTEGER");

                    b.Property<string>("cData_Description")
                        .HasColumnType("TEXT");

                    b.Property<long>("cData_Size")
                        .HasColumnType("INTEGER");

                    b.Property<long>("cData_clustersize")
                        .HasColumnType("INTEGER");

                    b.Property<string>("cData_compressed")
                        .HasColumnType("TEXT");

                    b.Property<string>("cData_drivekey")
                        .HasColumnType("TEXT");

                    b.Property<string>("cData_drivename")
                        .HasColumnType("TEXT");

                    b.Property<string>("cData_encrypted")
                        .HasColumnType("TEXT");

                    b.Property<string>("cData_freespace")
                        .HasColumnType("TEXT");

                    b.Property<string>("cData_freespacemb")
                        .HasColumnType("TEXT");

                    b.Property<long>("cData_freesuperblocks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("cData_freesuperblockskb")
                        .HasColumnType("INTEGER");

                    b.Property<string>("cData_freesuperblocksstr")
                        .HasColumnType("TEXT");

                    b.Property<byte>("cData_json_iscompresseed")
                        .HasColumnType("INTEGER");

                    b.Property<string>("cData_mediatype")
                        .HasColumnType("TEXT");

                    b.Property<string>("cData_path")
                        .HasColumnType("TEXT");

                    b.Property<string>("cData_serialnumber")
                        .HasColumnType("TEXT");

                    b.Property<long>("cData_size")
                        .HasColumnType("INTEGER");

                    b.Property<string>("cData_spaceusedby")
                        .HasColumnType("TEXT");

                    b.Property<string>("cData_translated")
                        .HasColumnType("TEXT");

                    b.Property<string>("cData_type")
                        .HasColumnType("TEXT");

                    b.Property<string>("cData_volumeid")
                        .HasColumnType("TEXT");

                    b.Property<byte>("compressed")
                        .HasColumnType("INTEGER");

                    b.Property<byte>("encrypted")
                        .HasColumnType("INTEGER");

                    b.Property<int>("fk_bootpartition")
                        .HasColumnType("INTEGER");

                    // fk_scanid is a string column with its own index below, but no relationship
                    // is declared on it.
                    b.Property<string>("fk_scanid")
                        .HasColumnType("TEXT");

                    b.Property<string>("interfacetype")
                        .HasColumnType("TEXT");

                    b.Property<string>("model")
                        .HasColumnType("TEXT");

                    b.Property<string>("serialnumber")
                        .HasColumnType("TEXT");

                    b.Property<int>("translated")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("warrantdate")
                        .HasColumnType("TEXT");

                    b.Property<string>("warrentid")
                        .HasColumnType("TEXT");

                    // Indexes follow on drive type, size, scan id and serial number, each as a
                    // separate single-column index.
                    b.HasKey("Assetid");

                    b.HasIndex("DriveType");

                    b.HasIndex("SizeKB");

                    b.HasIndex("fk_scanid");

                    b.HasIndex("serialnumber");

                    b.ToTable("Disk");
                });

            modelBuilder.Entity("NorviTec.dbo.Memcapacity", b =>
                {
                    // Memcapacity likewise holds one row per asset, keyed by Assetid.
                    b.Property<decimal>("Assetid")
                        .HasColumnType("TEXT");

                    // bootup_date is a TimeSpan, which the SQLite provider stores as TEXT.
                    b.Property<TimeSpan>("bootup_date")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("numberOfSlots")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("occupiedBytes")
                        .HasColumnType("TEXT");

                    // occupiedMB is a double stored as REAL, and it has its own index below, so
                    // range queries on memory size can use it.
                    b.Property<double>("occupiedMB")
                        .HasColumnType("REAL");

                    // speed and speedDiv are unsigned 32-bit values. They fit within SQLite's
                    // 64-bit INTEGER, so no value is lost on storage.
                    b.Property<uint>("speed")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("speedDiv")
                        .HasColumnType("INTEGER");

                    b.HasKey("Assetid");

                    b.HasIndex("occupiedMB");

                    b.ToTable("Memcapacity");
                });

            modelBuilder.Entity("NorviTec.dbo.Networkcard", b =>
                {
                    // Networkcard is keyed by Assetid, so only one network card row can exist per
                    // asset.
                    b.Property<decimal>("Assetid")
                        .HasColumnType("TEXT");

                    b.Property<string>("MACNetworkCardType")
                        .HasColumnType("TEXT");

                    b.Property<string>("MACtype")
                        .HasColumnType("TEXT");

                    b.Property<string>("description")
                        .HasColumnType("TEXT");

                    b.Property<string>("ipsubnet")
                        .HasColumnType("TEXT");

                    b.Property<string>("m_DeviceName")
                        .HasColumnType("TEXT");

                    b.Property<string>("mac")
                        .HasColumnType("TEXT");

                    b.Property<string>("macaddress")
                        .HasColumnType("TEXT");

                    b.Property<string>("manufacturermac")
                        .HasColumnType("TEXT");

                    b.Property<string>("mbps")
                        .HasColumnType("TEXT");

                    b.Property<string>("mtu")
                        .HasColumnType("TEXT");

                    b.Property<string>("poey_port_current_state")
                        .HasColumnType("TEXT");

                    b.Property<long>("poey_port_current_statevalue")
                        .HasColumnType("INTEGER");

                    b.Property<string>("poey_port_max_pwr_drawn_from_device")
                        .HasColumnType("TEXT");

                    b.Property<string>("poey_port_max_pwr_handled_by_device")
                        .HasColumnType("TEXT");

                    b.Property<string>("poey_port_power_avialable")
                        .HasColumnType("TEXT");

                    b.Property<string>("poey_port_power_class_based_on_max_draw")
                        .HasColumnType("TEXT");

                    b.Property<string>("poey_port_power_reserved")
                        .HasColumnType("TEXT");

                    b.Property<string>("poeyportcurrentstateRFC1155")
                        .HasColumnType("TEXT");

                    b.HasKey("Assetid");

                    // The AssetMac index starts with the key column Assetid and adds mac;
                    // macaddress is indexed separately below for lookups by address alone.
                    b.HasIndex("Assetid", "mac")
                        .HasDatabaseName("AssetMac");

                    b.HasIndex("macaddress");

                    b.ToTable("Networkcard");
                });

            modelBuilder.Entity("NorviTec.dbo.OSLicense", b =>
                {
                    // OSLicense is keyed by Assetid, so each asset has at most one license row;
                    // scanid is an ordinary decimal column.
                    b.Property<decimal>("Assetid")
                        .HasColumnType("TEXT");

                    b.Property<string>("LicenseFullName")
                        .HasColumnType("TEXT");

                    b.Property<string>("LicenseKeyOS_Path")
                        .HasColumnType("TEXT");

                    b.Property<string>("LicenseName")
                        .HasColumnType("TEXT");

                    b.Property<string>("LicenseSerialNo")
                        .HasColumnType("TEXT");

                    b.Property<string>("LicenseVersion")
                        .HasColumnType("TEXT");

                    b.Property<string>("LicenseWindowsSerial")
                        .HasColumnType("TEXT");

                    b.Property<string>("OSwmicaption")
                        .HasColumnType("TEXT");

                    b.Property<int>("licensetype")
                        .HasColumnType("INTEGER");

                    b.Property<decimal>("scanid")
                        .HasColumnType("TEXT");

                    b.HasKey("Assetid");

                    b.ToTable("OSLicense");
                });

            // Naming ScannerDependency again adds to the entity configured earlier in this method
            // rather than creating a second type. This block holds only its relationship to
            // Scanner.
            modelBuilder.Entity("Miletra.IT.Scanning.Persistence.ScannerDependency", b =>
                {
                    // Each dependency belongs to exactly one Scanner, and a Scanner reaches its
                    // dependencies through the ScannerDependencies collection. Cascade means
                    // deleting a Scanner also deletes its dependency rows. IsRequired keeps
                    // ScannerId non-null, so a dependency cannot exist without its scanner.
                    b.HasOne("Miletra.IT.Scanning.Persistence.Scanner", "Scanner")
                        .WithMany("ScannerDependencies")
                        .HasForeignKey("ScannerId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // This registers the Scanner reference on the dependency side, so loading a
                    // ScannerDependency can fill in its owning Scanner.
                    b.Navigation("Scanner");
                });
#pragma warning restore 612, 618
        }
    }
}
