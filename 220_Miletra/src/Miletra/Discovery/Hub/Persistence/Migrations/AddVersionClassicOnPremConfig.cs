/*
 * Adds a nullable text column, VersionClassicOnPrem, to the Identity table, which the model maps
 * the Device entity onto, and removes it again when the migration is rolled back. EF Core's
 * migrator runs Up going forward and Down going back. The Migration attribute's id orders this
 * step among the HubContext migrations and is the value kept in the migrations history table.
 * BuildTargetModel describes the whole entity model as it stands once this step is applied. It
 * first declares every entity's columns, keys and indexes, then revisits the same entity names to
 * add relationships, owned collections and navigations. Tooling compares against this model when
 * the next migration is produced, so it must agree with the schema that Up leaves behind.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
#nullable disable
namespace Miletra.Discovery.Hub.Persistence.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(HubContext))]
    [Migration("20230810084355_AddVersionClassicOnPremConfig")]
    public class AddVersionClassicOnPremConfig : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is added as nullable TEXT, so rows already in the Identity table need no
            // default value and read back null for VersionClassicOnPrem. The name and table here
            // must match the Device entry in BuildTargetModel, which maps Device to the table
            // named Identity.
            migrationBuilder.AddColumn<string>(
                name: "VersionClassicOnPrem",
                table: "Identity",
                type: "TEXT",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down mirrors Up by dropping the same column from the same table, and any values
            // stored in VersionClassicOnPrem are lost on rollback. The name must stay identical to
            // the one Up adds, or the drop targets a column that does not exist.
            migrationBuilder.DropColumn(
                name: "VersionClassicOnPrem",
                table: "Identity");
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // This annotation is metadata that EF tooling reads with the model description; it
            // changes no table or column.
            modelBuilder
                .HasAnnotation("ProductVersion", "7.0.9");

            // The first pass declares each entity by its full type name, with its scalar
            // properties, key and table. The relationships come in a later block for the same
            // name, and EF merges both blocks into one entity definition.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Account", b =>
                {
                    // ValueGeneratedOnAdd means the database assigns this integer key on insert,
                    // so code adding an Account leaves Identity at its default and reads the
                    // assigned value after saving.
                    b.Property<int>("Identity")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>("IdentitySelectorAccountBehavior")
                        .HasColumnType("INTEGER");

                    // Key is a Guid held in a TEXT column, separate from the integer primary key,
                    // and the model declares no unique index on it.
                    b.Property<Guid>("Key")
                        .HasColumnType("TEXT");

                    // HasMaxLength(100) records a 100-character limit in the model next to the
                    // explicit TEXT column type.
                    b.Property<string>("Service")
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    // Every DateTime property in this model uses the column type name DATETIME.
                    b.Property<DateTime>("Since")
                        .HasColumnType("DATETIME");

                    // The primary key is the Identity property, not an Id. AccountCredential,
                    // AccountFlag, DeviceAccountAssociation and IdentityKey all point at this
                    // value.
                    b.HasKey("Identity");

                    b.ToTable("Account");
                });

            // Each AccountCredential row belongs to one Account through AccountIdentity. The
            // required, cascading relationship is declared in the second pass, so deleting an
            // Account removes its credentials.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.AccountCredential", b =>
                {
                    b.Property<int>("Identity")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>("AccountIdentity")
                        .HasColumnType("INTEGER");

                    // CertificateData and SecretKeyData here are optional byte arrays stored as
                    // BLOB, unlike the required Data column on the CertificateData entity.
                    b.Property<byte[]>("CertificateData")
                        .HasColumnType("BLOB");

                    b.Property<string>("Domain")
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<string>("PasswordScheme")
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    b.Property<int>("Scanner")
                        .HasColumnType("INTEGER");

                    // Secret has the largest limit in this entity, 4000 characters, and it is
                    // optional because it carries no IsRequired.
                    b.Property<string>("Secret")
                        .HasMaxLength(4000)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("SecretKeyData")
                        .HasColumnType("BLOB");

                    b.Property<string>("Username")
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    b.HasKey("Identity");

                    // This index covers the foreign key, so finding an account's credentials, and
                    // the cascade delete from Account, can seek instead of scanning the table.
                    b.HasIndex("AccountIdentity");

                    b.ToTable("AccountCredential");
                });

            // AssetGroup forms a tree through the nullable ParentId, and a null parent marks a
            // root group.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.AssetGroup", b =>
                {
                    b.Property<int>("Identity")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // IsRequired makes Name a NOT NULL column, so a group cannot be saved without
                    // a name.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    b.Property<int?>("ParentId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Type")
                        .HasColumnType("INTEGER");

                    b.HasKey("Identity");

                    // ParentId is indexed because the self-referencing relationship in the second
                    // pass looks up child groups by it.
                    b.HasIndex("ParentId");

                    b.ToTable("AssetGroup");
                });

            // Each filter belongs to one AssetGroup through GroupIdentity. FilterOrder is a plain
            // integer, and the model puts no unique constraint on GroupIdentity with FilterOrder,
            // so two filters of one group can share an order value.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.AssetGroupFilter", b =>
                {
                    b.Property<int>("Identity")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Filter")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    b.Property<int>("FilterOrder")
                        .HasColumnType("INTEGER");

                    // FilterValue allows 2000 characters against 100 for Filter, and both are
                    // required.
                    b.Property<string>("FilterValue")
                        .IsRequired()
                        .HasMaxLength(2000)
                        .HasColumnType("TEXT");

                    b.Property<int>("GroupIdentity")
                        .HasColumnType("INTEGER");

                    b.HasKey("Identity");

                    b.HasIndex("GroupIdentity");

                    b.ToTable("AssetGroupFilter");
                });

            // AssetGroupQuery follows the same layout as AssetGroupFilter: a required group link,
            // an order integer and required text fields, with QueryValue allowed 2000 characters.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.AssetGroupQuery", b =>
                {
                    b.Property<int>("Identity")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>("GroupIdentity")
                        .HasColumnType("INTEGER");

                    b.Property<string>("PropertyName")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    b.Property<int>("QueryOrder")
                        .HasColumnType("INTEGER");

                    b.Property<string>("QueryType")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    b.Property<string>("QueryValue")
                        .IsRequired()
                        .HasMaxLength(2000)
                        .HasColumnType("TEXT");

                    b.HasKey("Identity");

                    b.HasIndex("GroupIdentity");

                    b.ToTable("AssetGroupQuery");
                });

            // BindRequestLog has no relationships in this model, so its rows neither cascade nor
            // block any delete.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.BindRequestLog", b =>
                {
                    b.Property<int>("Identity")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // The BindTime property is typed object and stored in a column named Created
                    // rather than BindTime, so SQL written against this table must use Created.
                    b.Property<object>("BindTime")
                        .HasColumnType("DATETIME")
                        .HasColumnName("Created");

                    b.Property<int>("Port")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Protocol")
                        .HasColumnType("TEXT");

                    // Success is stored in an INTEGER column, and every other bool or bool?
                    // property in this model is stored the same way.
                    b.Property<bool>("Success")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("Timestamp")
                        .HasColumnType("DATETIME");

                    b.HasKey("Identity");

                    b.ToTable("BindRequestLog");
                });

            // The CertificateData entity is stored in a table named Certificate, not
            // CertificateData.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.CertificateData", b =>
                {
                    b.Property<int>("Identity")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // Data is required, so a certificate row cannot be saved without its byte
                    // content.
                    b.Property<byte[]>("Data")
                        .IsRequired()
                        .HasColumnType("BLOB");

                    b.Property<DateTime>("Expiry")
                        .HasColumnType("DATETIME");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Format")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.Property<Guid>("Key")
                        .HasColumnType("TEXT");

                    // On this entity SecretKeyData is required text of at most 100 characters,
                    // while on AccountCredential the same name is an optional BLOB.
                    b.Property<string>("SecretKeyData")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    b.Property<int>("SecretType")
                        .HasColumnType("INTEGER");

                    b.HasKey("Identity");

                    b.ToTable("Certificate");
                });

            // ComponentUpdate is one of three entities keyed by Id rather than Identity; the other
            // two are the asset group and device group association entities.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.ComponentUpdate", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>("Component")
                        .HasColumnType("INTEGER");

                    // CredentialHash, FileName, FolderName and UniqueID are required, and Label is
                    // the only optional string property of this entity.
                    b.Property<string>("CredentialHash")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("CredentialTimestamp")
                        .HasColumnType("DATETIME");

                    b.Property<string>("FileName")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FolderName")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("Label")
                        .HasColumnType("TEXT");

                    b.Property<bool>("Restart")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("Timestamp")
                        .HasColumnType("DATETIME");

                    b.Property<string>("UniqueID")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    // Version is a long in an INTEGER column, so it can hold values beyond the int
                    // range.
                    b.Property<long>("Version")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("ComponentUpdate");
                });

            // Device is the entity mapped to the Identity table that Up extends. The association
            // entities, IdentityNavigation and Device's owned metadata, addresses, proxy hubs and
            // configuration all reference its Identity key.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Device", b =>
                {
                    b.Property<int>("Identity")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // AssetIdentity is a required integer. The second pass ties it to DeviceAsset
                    // with cascade delete, so removing an asset removes its devices.
                    b.Property<int>("AssetIdentity")
                        .HasColumnType("INTEGER");

                    // AuthorizedHubIdentity and ProxyHubIdentity are nullable so that the SetNull
                    // rules in the second pass can clear them when the referenced hub is deleted.
                    b.Property<int?>("AuthorizedHubIdentity")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("AutoUploadEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Build")
                        .HasColumnType("TEXT");

                    // The three connection string properties share a 200-character limit.
                    b.Property<string>("ConnectionHandle")
                        .HasMaxLength(200)
                        .HasColumnType("TEXT");

                    b.Property<string>("ConnectionTarget")
                        .HasMaxLength(200)
                        .HasColumnType("TEXT");

                    b.Property<string>("ConnectionUri")
                        .HasMaxLength(200)
                        .HasColumnType("TEXT");

                    // The raw value properties are typed object and carry explicit column names.
                    // Note that ConnectionUriRawValueProviderGuid is stored in the column
                    // ConnectionUriRawValueProviderId, not under its own name.
                    b.Property<object>("ConnectionUriRawValue")
                        .HasColumnType("TEXT")
                        .HasColumnName("ConnectionUri");

                    b.Property<int?>("ConnectionUriRawValueProvider")
                        .HasColumnType("INTEGER")
                        .HasColumnName("ConnectionUriRawValueProvider");

                    b.Property<object>("ConnectionUriRawValueProviderGuid")
                        .HasColumnType("TEXT")
                        .HasColumnName("ConnectionUriRawValueProviderId");

                    b.Property<string>("Description")
                        .HasMaxLength(200)
                        .HasColumnType("TEXT");

                    b.Property<string>("Domain")
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    b.Property<bool>("Enabled")
                        .HasColumnType("INTEGER");

                    // Fingerprint is the only required string property of Device and allows up to
                    // 550 characters.
                    b.Property<string>("Fingerprint")
                        .IsRequired()
                        .HasMaxLength(550)
                        .HasColumnType("TEXT");

                    b.Property<bool>("GatewayAutoUploadEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<string>("GatewayId")
                        .HasColumnType("TEXT");

                    // GatewayLocationIdentity and PolicyIdentity are optional links. Their
                    // relationships in the second pass set no OnDelete, so EF's default behaviour
                    // for optional relationships applies instead of cascade.
                    b.Property<int?>("GatewayLocationIdentity")
                        .HasColumnType("INTEGER");

                    b.Property<string>("HostName")
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    b.Property<string>("Importance")
                        .HasColumnType("TEXT");

                    b.Property<bool>("LowMemMode")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("LowMemModeRawValue")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    b.Property<string>("Notes")
                        .HasColumnType("TEXT");

                    b.Property<int?>("PolicyIdentity")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("ProxyHubIdentity")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("RemoteScanEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<string>("RuntimeData")
                        .HasColumnType("TEXT");

                    // RuntimeData's raw value properties follow the same column naming as
                    // ConnectionUri's: the provider Guid property is stored in the column
                    // RuntimeDataRawValueProviderId.
                    b.Property<object>("RuntimeDataRawValue")
                        .HasColumnType("TEXT")
                        .HasColumnName("RuntimeData");

                    b.Property<int?>("RuntimeDataRawValueProvider")
                        .HasColumnType("INTEGER")
                        .HasColumnName("RuntimeDataRawValueProvider");

                    b.Property<object>("RuntimeDataRawValueProviderGuid")
                        .HasColumnType("TEXT")
                        .HasColumnName("RuntimeDataRawValueProviderId");

                    b.Property<string>("Version")
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    // This is the property the migration introduces: optional TEXT with no
                    // HasMaxLength, unlike Version just above it. It matches the column that Up
                    // adds to the Identity table.
                    b.Property<string>("VersionClassicOnPrem")
                        .HasColumnType("TEXT");

                    b.HasKey("Identity");

                    // Device has one index per foreign key, so deletes and joins from Asset, Hub,
                    // GatewayLocation and Policy can find the dependent devices without a scan.
                    b.HasIndex("AssetIdentity");

                    b.HasIndex("AuthorizedHubIdentity");

                    b.HasIndex("GatewayLocationIdentity");

                    b.HasIndex("PolicyIdentity");

                    b.HasIndex("ProxyHubIdentity");

                    // Device's table name is Identity, which is why Up and Down name that table
                    // and not Device.
                    b.ToTable("Identity");
                });

            // DeviceAccountAssociation links a Device to an Account with a Priority integer and is
            // stored in the table DeviceAccount. The model sets no unique constraint on the pair,
            // so the same device and account can be linked more than once.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.DeviceAccountAssociation", b =>
                {
                    b.Property<int>("Identity")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>("AccountIdentity")
                        .HasColumnType("INTEGER");

                    // IdentityIdentity is the foreign key to Device's Identity key. The other
                    // association entities and several of Device's owned types use the same
                    // property name.
                    b.Property<int>("IdentityIdentity")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Priority")
                        .HasColumnType("INTEGER");

                    b.HasKey("Identity");

                    b.HasIndex("AccountIdentity");

                    b.HasIndex("IdentityIdentity");

                    b.ToTable("DeviceAccount");
                });

            // DeviceAsset has only its key and maps to the table Asset. Device, DiscoveryRequest
            // and JobSchedule all depend on it through required, cascading foreign keys.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.DeviceAsset", b =>
                {
                    b.Property<int>("Identity")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.HasKey("Identity");

                    b.ToTable("Asset");
                });

            // This entity is stored in the table DeviceAssetGroup and links a Device to an
            // AssetGroup. Cascades on both sides remove a link when either end is deleted.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.DeviceAssetGroupAssociation", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>("GroupIdentity")
                        .HasColumnType("INTEGER");

                    b.Property<int>("IdentityIdentity")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("GroupIdentity");

                    b.HasIndex("IdentityIdentity");

                    b.ToTable("DeviceAssetGroup");
                });

            // DeviceConfiguration is an entity of its own, with required PropertyClass and
            // PropertyId of up to 50 characters each.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.DeviceConfiguration", b =>
                {
                    b.Property<int>("Identity")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("Modified")
                        .HasColumnType("DATETIME");

                    b.Property<string>("PropertyClass")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.Property<string>("PropertyId")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.Property<int>("ServiceFlags")
                        .HasColumnType("INTEGER");

                    b.HasKey("Identity");

                    b.ToTable("DeviceConfiguration");
                });

            // DeviceGroup is stored in the table Group, while the association entity
            // DeviceGroupAssociation is the one stored in the table DeviceGroup. The names are
            // easy to swap when writing SQL.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.DeviceGroup", b =>
                {
                    b.Property<int>("Identity")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.HasKey("Identity");

                    b.ToTable("Group");
                });

            // This entity links a Device to a DeviceGroup through GroupIdentity and
            // IdentityIdentity, and both are indexed.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.DeviceGroupAssociation", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>("GroupIdentity")
                        .HasColumnType("INTEGER");

                    b.Property<int>("IdentityIdentity")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("GroupIdentity");

                    b.HasIndex("IdentityIdentity");

                    b.ToTable("DeviceGroup");
                });

            // DevicePolicy is stored in the table Policy, and Device.PolicyIdentity refers to it.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.DevicePolicy", b =>
                {
                    b.Property<int>("Identity")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.Property<string>("Notes")
                        .HasColumnType("TEXT");

                    b.HasKey("Identity");

                    b.ToTable("Policy");
                });

            // DevicePolicyConfiguration maps to the table PolicyConfiguration and has no foreign
            // key to DevicePolicy in this model.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.DevicePolicyConfiguration", b =>
                {
                    b.Property<int>("Identity")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("PropertyClass")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.Property<string>("PropertyId")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.Property<int>("ServiceFlags")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Type")
                        .HasColumnType("INTEGER");

                    b.HasKey("Identity");

                    b.ToTable("PolicyConfiguration");
                });

            // Each DiscoveryRequest belongs to a DeviceAsset through AssetIdentity and is removed
            // with it, and JobResult rows in turn cascade from each request.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.DiscoveryRequest", b =>
                {
                    b.Property<int>("Identity")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>("AssetIdentity")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Attempts")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("AuthorizationRequest")
                        .HasColumnType("INTEGER");

                    // The nullable int and bool properties here read as null when no value is
                    // stored, so code that reads CancelVerdict or CancelVerdictByScanner must
                    // handle the missing case.
                    b.Property<int?>("CancelVerdict")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("CancelVerdictByScanner")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("CorrelationId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("Created")
                        .HasColumnType("DATETIME");

                    b.Property<string>("Exception")
                        .HasColumnType("TEXT");

                    b.Property<int>("Flags")
                        .HasColumnType("INTEGER");

                    b.Property<int>("LogLevel")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("MaxRetries")
                        .HasColumnType("INTEGER");

                    // MinimumCredits is a non-nullable decimal in a DECIMAL column, so every
                    // request stores a value.
                    b.Property<decimal>("MinimumCredits")
                        .HasColumnType("DECIMAL");

                    b.Property<DateTime?>("Modified")
                        .HasColumnType("DATETIME");

                    b.Property<DateTime?>("NextVisible")
                        .HasColumnType("DATETIME");

                    // Path, State and Type are the required strings of a request, and its other
                    // strings may be null.
                    b.Property<string>("Path")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<int?>("Progress")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("Request")
                        .HasColumnType("INTEGER");

                    b.Property<string>("State")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<int?>("StatusCode")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusReason")
                        .HasColumnType("TEXT");

                    b.Property<string>("SupplyTime")
                        .HasColumnType("TEXT");

                    // TimeInQueue is a nullable TimeSpan stored with the column type TIME.
                    b.Property<TimeSpan?>("TimeInQueue")
                        .HasColumnType("TIME");

                    b.Property<int>("TotalRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Type")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("Version")
                        .HasColumnType("TEXT");

                    b.Property<string>("Warning")
                        .HasColumnType("TEXT");

                    b.HasKey("Identity");

                    b.HasIndex("AssetIdentity");

                    b.ToTable("DiscoveryRequest");
                });

            // GatewayLocation owns its identity ranges and has a one-to-one configuration, and
            // both are declared in the second pass.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.GatewayLocation", b =>
                {
                    b.Property<int>("Identity")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    // Notes here is required and limited to 50 characters, unlike the optional,
                    // unlimited Notes on Device, DevicePolicy and HubIdentity.
                    b.Property<string>("Notes")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.Property<int>("Status")
                        .HasColumnType("INTEGER");

                    b.HasKey("Identity");

                    b.ToTable("GatewayLocation");
                });

            // GatewayLocationConfiguration shares its Identity key with the GatewayLocation it
            // belongs to, as the one-to-one relationship in the second pass sets.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.GatewayLocationConfiguration", b =>
                {
                    b.Property<int>("Identity")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("PropertyClass")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.Property<int>("PropertyFlags")
                        .HasColumnType("INTEGER");

                    b.Property<string>("PropertyId")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.Property<int>("PropertySource")
                        .HasColumnType("INTEGER");

                    // PropertySourcePolicyIdentity is a nullable integer with no relationship in
                    // this model, so nothing ties it to a Policy row.
                    b.Property<int?>("PropertySourcePolicyIdentity")
                        .HasColumnType("INTEGER");

                    b.HasKey("Identity");

                    b.ToTable("GatewayLocationConfiguration");
                });

            // HubIdentity is stored in the table Hub, and Device.AuthorizedHub and Device.ProxyHub
            // point at it.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.HubIdentity", b =>
                {
                    b.Property<int>("Identity")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("Created")
                        .HasColumnType("DATETIME");

                    b.Property<string>("Key")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    b.Property<string>("Notes")
                        .HasColumnType("TEXT");

                    b.Property<string>("Owner")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    // Scanner is required text here, whereas on AccountCredential a property of
                    // the same name is an integer.
                    b.Property<string>("Scanner")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.HasKey("Identity");

                    b.ToTable("Hub");
                });

            // IdentityKey is given a null table name, so EF maps it to no table. Its foreign keys
            // are still declared in the second pass.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Identity.IdentityKey", b =>
                {
                    b.Property<int>("Value")
                        .HasColumnType("INTEGER");

                    b.ToTable((string)null);
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Identity.IdentityNavigation", b =>
                {
                    b.Property<string>("Key")
                        .HasColumnType("TEXT");

                    // PropertyValue and PropertyValueProvider are stored in columns named Value
                    // and ValueProvider.
                    b.Property<object>("PropertyValue")
                        .HasColumnType("TEXT")
                        .HasColumnName("Value");

                    b.Property<int>("PropertyValueProvider")
                        .HasColumnType("INTEGER")
                        .HasColumnName("ValueProvider");

                    b.ToTable((string)null);
                });

            // JobNetworkMessage holds DiscoveryRequestIdentity and HubIdentity as plain integers
            // with no relationship declared, so the model enforces no link to those tables.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.JobNetworkMessage", b =>
                {
                    b.Property<int>("Identity")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // Body is typed object and stored as TEXT.
                    b.Property<object>("Body")
                        .HasColumnType("TEXT");

                    b.Property<int>("DiscoveryRequestIdentity")
                        .HasColumnType("INTEGER");

                    b.Property<int>("HubIdentity")
                        .HasColumnType("INTEGER");

                    b.Property<string>("RequestId")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.Property<int?>("RetryCount")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("Timestamp")
                        .HasColumnType("DATETIME");

                    // Type is required and limited to 20 characters.
                    b.Property<string>("Type")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.HasKey("Identity");

                    b.ToTable("JobNetworkMessage");
                });

            // Each stamp belongs to one JobNetworkMessage through NetworkMessageIdentity and is
            // deleted with it, as the second pass sets.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.JobNetworkMessageStamp", b =>
                {
                    b.Property<int>("Identity")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int?>("DiscoveryRequestState")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Message")
                        .HasMaxLength(500)
                        .HasColumnType("TEXT");

                    b.Property<int>("NetworkMessageIdentity")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("NetworkMessageType")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("Timestamp")
                        .HasColumnType("DATETIME");

                    b.HasKey("Identity");

                    b.ToTable("JobNetworkMessageStamp");
                });

            // Each JobResult belongs to a DiscoveryRequest through DiscoveryRequestIdentity and is
            // deleted when that request is deleted.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.JobResult", b =>
                {
                    b.Property<int>("Identity")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("Created")
                        .HasColumnType("DATETIME");

                    b.Property<int>("DiscoveryRequestIdentity")
                        .HasColumnType("INTEGER");

                    // ErrorCode is limited to 10 characters and is optional.
                    b.Property<string>("ErrorCode")
                        .HasMaxLength(10)
                        .HasColumnType("TEXT");

                    b.Property<string>("ErrorDescription")
                        .HasColumnType("TEXT");

                    b.Property<int>("Kind")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<object>("Value")
                        .HasColumnType("TEXT");

                    b.HasKey("Identity");

                    b.ToTable("JobResult");
                });

            // JobSchedule references DeviceAsset twice, through AssetIdentity and
            // AssetProxyIdentity; both are required, both cascade and both are indexed.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.JobSchedule", b =>
                {
                    b.Property<int>("Identity")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>("AssetIdentity")
                        .HasColumnType("INTEGER");

                    b.Property<int>("AssetProxyIdentity")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Operation")
                        .HasColumnType("INTEGER");

                    // PeriodInMinutes and RepeatCount are non-nullable integers, so every schedule
                    // row stores a value for each.
                    b.Property<int>("PeriodInMinutes")
                        .HasColumnType("INTEGER");

                    b.Property<int>("RepeatCount")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("Since")
                        .HasColumnType("DATETIME");

                    b.Property<int>("Type")
                        .HasColumnType("INTEGER");

                    b.HasKey("Identity");

                    b.HasIndex("AssetIdentity");

                    b.HasIndex("AssetProxyIdentity");

                    b.ToTable("JobSchedule");
                });

            // State stores required StateId and StateValue text with created and modified times,
            // and the model sets no unique index on StateId.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.State", b =>
                {
                    b.Property<int>("Identity")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("Created")
                        .HasColumnType("DATETIME");

                    b.Property<DateTime>("Modified")
                        .HasColumnType("DATETIME");

                    b.Property<string>("StateId")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.Property<string>("StateValue")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.HasKey("Identity");

                    b.ToTable("State");
                });

            // StateKey and StateNavigation, like IdentityKey and IdentityNavigation, are given a
            // null table name and map to no table.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.StateKey", b =>
                {
                    b.Property<int>("Value")
                        .HasColumnType("INTEGER");

                    b.ToTable((string)null);
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.StateNavigation", b =>
                {
                    b.Property<string>("Key")
                        .HasColumnType("TEXT");

                    b.Property<object>("Value")
                        .HasColumnType("TEXT");

                    b.ToTable((string)null);
                });

            // The second pass starts here. Account owns a collection of AccountFlag rows stored in
            // their own AccountFlag table, each keyed by its own database-assigned Identity.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Account", b =>
                {
                    b.OwnsMany("Miletra.Discovery.Hub.Persistence.AccountFlag", "AccountFlags", b1 =>
                        {
                            b1.Property<int>("Identity")
                                .ValueGeneratedOnAdd()
                                .HasColumnType("INTEGER");

                            b1.Property<int>("AccountIdentity")
                                .HasColumnType("INTEGER");

                            b1.Property<int>("ScannerID")
                                .HasColumnType("INTEGER");

                            b1.HasKey("Identity");

                            b1.ToTable("AccountFlag");

                            // WithOwner makes AccountIdentity the foreign key back to the owning
                            // Account. Owned rows exist only under their owner, and EF removes
                            // them with it.
                            b1.WithOwner()
                                .HasForeignKey("AccountIdentity");
                        });
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.AccountCredential", b =>
                {
                    // This relationship is required and cascades: each credential must point at an
                    // existing Account, and deleting the Account deletes its credentials in the
                    // database.
                    b.HasOne("Miletra.Discovery.Hub.Persistence.Account", "Account")
                        .WithMany()
                        .HasForeignKey("AccountIdentity")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Navigation registers the Account property named in HasOne as the navigation
                    // EF populates when loading a credential.
                    b.Navigation("Account");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.AssetGroup", b =>
                {
                    // The self-reference has an optional key and cascades, so deleting a group
                    // deletes its children, and those deletes cascade on down the tree. For
                    // example, removing a root with two children and one grandchild removes four
                    // groups.
                    b.HasOne("Miletra.Discovery.Hub.Persistence.AssetGroup", "Parent")
                        .WithMany()
                        .HasForeignKey("ParentId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.Navigation("Parent");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.AssetGroupFilter", b =>
                {
                    // Filters require their group and cascade with it, so deleting a group,
                    // including one removed through the parent cascade above, also deletes its
                    // filters.
                    b.HasOne("Miletra.Discovery.Hub.Persistence.AssetGroup", "Group")
                        .WithMany()
                        .HasForeignKey("GroupIdentity")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Group");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.AssetGroupQuery", b =>
                {
                    // Queries follow the same rule as filters: they are required on their group
                    // and are deleted with it.
                    b.HasOne("Miletra.Discovery.Hub.Persistence.AssetGroup", "Group")
                        .WithMany()
                        .HasForeignKey("GroupIdentity")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Group");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Device", b =>
                {
                    // A device requires its DeviceAsset. Deleting the asset deletes the device row
                    // and, through the cascades declared on the association entities, the device's
                    // link rows.
                    b.HasOne("Miletra.Discovery.Hub.Persistence.DeviceAsset", "Asset")
                        .WithMany()
                        .HasForeignKey("AssetIdentity")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // With SetNull, deleting a HubIdentity row keeps the devices that named it as
                    // their authorized hub and sets their AuthorizedHubIdentity to null.
                    b.HasOne("Miletra.Discovery.Hub.Persistence.HubIdentity", "AuthorizedHub")
                        .WithMany()
                        .HasForeignKey("AuthorizedHubIdentity")
                        .OnDelete(DeleteBehavior.SetNull);

                    // No OnDelete is given, so this optional link and the Policy link below use
                    // EF's default for optional relationships rather than cascade.
                    b.HasOne("Miletra.Discovery.Hub.Persistence.GatewayLocation", "GatewayLocation")
                        .WithMany()
                        .HasForeignKey("GatewayLocationIdentity");

                    b.HasOne("Miletra.Discovery.Hub.Persistence.DevicePolicy", "Policy")
                        .WithMany()
                        .HasForeignKey("PolicyIdentity");

                    // The proxy hub follows the same SetNull rule as AuthorizedHub, so deleting
                    // the hub clears ProxyHubIdentity on devices that used it.
                    b.HasOne("Miletra.Discovery.Hub.Persistence.HubIdentity", "ProxyHub")
                        .WithMany()
                        .HasForeignKey("ProxyHubIdentity")
                        .OnDelete(DeleteBehavior.SetNull);

                    // Device owns its configuration entries, each tied back to the device through
                    // IdentityIdentity, which is indexed.
                    b.OwnsMany("Miletra.Discovery.Hub.Persistence.Configuration.DbIdentityConfiguration", "Configuration", b1 =>
                        {
                            b1.Property<int>("Identity")
                                .ValueGeneratedOnAdd()
                                .HasColumnType("INTEGER");

                            b1.Property<int>("IdentityIdentity")
                                .HasColumnType("INTEGER");

                            b1.Property<DateTime>("Modified")
                                .HasColumnType("DATETIME");

                            b1.Property<string>("PropertyClass")
                                .IsRequired()
                                .HasColumnType("TEXT");

                            // PropertyClass and PropertyGuid are required, while PropertyInt,
                            // PropertyString, PropertyType and PropertyValue are all nullable, so
                            // an entry may fill any of these value fields or none.
                            b1.Property<string>("PropertyGuid")
                                .IsRequired()
                                .HasColumnType("TEXT");

                            b1.Property<int?>("PropertyInt")
                                .HasColumnType("INTEGER");

                            b1.Property<string>("PropertyString")
                                .HasColumnType("TEXT");

                            b1.Property<int?>("PropertyType")
                                .HasColumnType("INTEGER");

                            b1.Property<string>("PropertyValue")
                                .HasColumnType("TEXT");

                            b1.Property<int>("ServiceFlags")
                                .HasColumnType("INTEGER");

                            b1.HasKey("Identity");

                            b1.HasIndex("IdentityIdentity");

                            b1.ToTable("DeviceConfiguration", (string)null);

                            b1.WithOwner()
                                .HasForeignKey("IdentityIdentity");
                        });

                    // Metadata entries have their own Identity key and point back through
                    // MetadataIdentity. Key is required up to 100 characters, Value and
                    // ValueProvider are optional, and nothing makes Key unique per device.
                    b.OwnsMany("Miletra.Discovery.Hub.Persistence.IdentityMetadata", "Metadata", b1 =>
                        {
                            b1.Property<int>("Identity")
                                .ValueGeneratedOnAdd()
                                .HasColumnType("INTEGER");

                            b1.Property<string>("Key")
                                .IsRequired()
                                .HasMaxLength(100)
                                .HasColumnType("TEXT");

                            b1.Property<int>("MetadataIdentity")
                                .HasColumnType("INTEGER");

                            b1.Property<string>("Value")
                                .HasColumnType("TEXT");

                            b1.Property<int?>("ValueProvider")
                                .HasColumnType("INTEGER");

                            b1.HasKey("Identity");

                            b1.HasIndex("MetadataIdentity");

                            b1.ToTable("IdentityMetadata");

                            b1.WithOwner()
                                .HasForeignKey("MetadataIdentity");
                        });

                    // Network addresses have no surrogate key. The composite key of owner and
                    // Address means a device holds each address string once, and adding the same
                    // address twice for one device fails.
                    b.OwnsMany("Miletra.Discovery.Hub.Persistence.NetworkAddress", "NetworkAddressesRaw", b1 =>
                        {
                            b1.Property<int>("IdentityIdentity")
                                .HasColumnType("INTEGER");

                            // The Address property is stored in a column named IP and limited to
                            // 50 characters. Because it is part of the key, it cannot be null.
                            b1.Property<string>("Address")
                                .HasMaxLength(50)
                                .HasColumnType("TEXT")
                                .HasColumnName("IP");

                            b1.Property<bool>("WakeOnLanCapable")
                                .HasColumnType("INTEGER");

                            b1.HasKey("IdentityIdentity", "Address");

                            b1.ToTable("NetworkAddress");

                            b1.WithOwner()
                                .HasForeignKey("IdentityIdentity");
                        });

                    // Proxy hub entries are keyed by owner and HubIdentity, so a device lists each
                    // hub at most once. ProxyType is stored in the column Proxy, and HubIdentity
                    // is indexed for lookups by hub.
                    b.OwnsMany("Miletra.Discovery.Hub.Persistence.ProxyHub", "ProxyHubRaw", b1 =>
                        {
                            b1.Property<int>("IdentityIdentity")
                                .HasColumnType("INTEGER");

                            b1.Property<int>("HubIdentity")
                                .HasColumnType("INTEGER");

                            b1.Property<int>("ProxyType")
                                .HasColumnType("INTEGER")
                                .HasColumnName("Proxy");

                            b1.HasKey("IdentityIdentity", "HubIdentity");

                            b1.HasIndex("HubIdentity");

                            b1.ToTable("IdentityProxyHub");

                            b1.WithOwner()
                                .HasForeignKey("IdentityIdentity");
                        });

                    // These Navigation calls register every reference and owned navigation
                    // declared above for Device, so EF can populate them when loading a device.
                    b.Navigation("Asset");

                    b.Navigation("AuthorizedHub");

                    b.Navigation("Configuration");

                    b.Navigation("GatewayLocation");

                    b.Navigation("Metadata");

                    b.Navigation("NetworkAddressesRaw");

                    b.Navigation("Policy");

                    b.Navigation("ProxyHub");

                    b.Navigation("ProxyHubRaw");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.DeviceAccountAssociation", b =>
                {
                    // Both ends cascade, so an account link row is removed when either its Account
                    // or its Device is deleted.
                    b.HasOne("Miletra.Discovery.Hub.Persistence.Account", "Account")
                        .WithMany()
                        .HasForeignKey("AccountIdentity")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Miletra.Discovery.Hub.Persistence.Device", "Identity")
                        .WithMany()
                        .HasForeignKey("IdentityIdentity")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Account");

                    b.Navigation("Identity");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.DeviceAssetGroupAssociation", b =>
                {
                    // Asset group links follow the same pattern: deleting the AssetGroup or the
                    // Device deletes the link rows.
                    b.HasOne("Miletra.Discovery.Hub.Persistence.AssetGroup", "Group")
                        .WithMany()
                        .HasForeignKey("GroupIdentity")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Miletra.Discovery.Hub.Persistence.Device", "Identity")
                        .WithMany()
                        .HasForeignKey("IdentityIdentity")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Group");

                    b.Navigation("Identity");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.DeviceGroupAssociation", b =>
                {
                    // Device group links follow the same pattern: deleting the DeviceGroup or the
                    // Device removes the association.
                    b.HasOne("Miletra.Discovery.Hub.Persistence.DeviceGroup", "Group")
                        .WithMany()
                        .HasForeignKey("GroupIdentity")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Miletra.Discovery.Hub.Persistence.Device", "Identity")
                        .WithMany()
                        .HasForeignKey("IdentityIdentity")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Group");

                    b.Navigation("Identity");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.DiscoveryRequest", b =>
                {
                    // Requests require their asset and are deleted with it, and JobResult rows
                    // then cascade from the deleted requests.
                    b.HasOne("Miletra.Discovery.Hub.Persistence.DeviceAsset", "Asset")
                        .WithMany()
                        .HasForeignKey("AssetIdentity")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Asset");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.GatewayLocation", b =>
                {
                    // GatewayLocation owns its ranges in the table GatewayLocationIdentityRange,
                    // where Address and SubnetMask are each limited to 15 characters.
                    b.OwnsMany("Miletra.Discovery.Hub.Persistence.GatewayLocationIdentityRange", "GatewayLocationIdentityRange", b1 =>
                        {
                            b1.Property<int>("Identity")
                                .ValueGeneratedOnAdd()
                                .HasColumnType("INTEGER");

                            b1.Property<string>("Address")
                                .HasMaxLength(15)
                                .HasColumnType("TEXT");

                            b1.Property<string>("SubnetMask")
                                .HasMaxLength(15)
                                .HasColumnType("TEXT");

                            b1.HasKey("Identity");

                            b1.ToTable("GatewayLocationIdentityRange");

                            b1.WithOwner()
                                .HasForeignKey("Identity");
                        });
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.GatewayLocationConfiguration", b =>
                {
                    // This is a one-to-one relationship. GatewayLocationConfiguration's Identity
                    // is both its key and its foreign key to GatewayLocation, which exposes it as
                    // RawGatewayLocationConfiguration, and deleting a location deletes its
                    // configuration row.
                    b.HasOne("Miletra.Discovery.Hub.Persistence.GatewayLocation", "GatewayLocation")
                        .WithOne("RawGatewayLocationConfiguration")
                        .HasForeignKey("Miletra.Discovery.Hub.Persistence.GatewayLocationConfiguration", "Identity")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("GatewayLocation");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Identity.IdentityKey", b =>
                {
                    // IdentityKey's single Value property is the foreign key to three principals:
                    // Account, DeviceAssetGroupAssociation and DeviceGroupAssociation. None has a
                    // navigation on either side, and each cascades.
                    b.HasOne("Miletra.Discovery.Hub.Persistence.Account", null)
                        .WithMany()
                        .HasForeignKey("Value")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Miletra.Discovery.Hub.Persistence.DeviceAssetGroupAssociation", null)
                        .WithMany()
                        .HasForeignKey("Value")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Miletra.Discovery.Hub.Persistence.DeviceGroupAssociation", null)
                        .WithMany()
                        .HasForeignKey("Value")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Identity.IdentityNavigation", b =>
                {
                    // IdentityNavigation links to Device through its Key property and is deleted
                    // with the device.
                    b.HasOne("Miletra.Discovery.Hub.Persistence.Device", "Navigation")
                        .WithMany()
                        .HasForeignKey("Key")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Navigation");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.JobNetworkMessageStamp", b =>
                {
                    // Stamps require their message, so deleting a JobNetworkMessage deletes its
                    // stamps.
                    b.HasOne("Miletra.Discovery.Hub.Persistence.JobNetworkMessage", "NetworkMessage")
                        .WithMany()
                        .HasForeignKey("NetworkMessageIdentity")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("NetworkMessage");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.JobResult", b =>
                {
                    // Results require their request and are deleted in the database when the
                    // request is deleted.
                    b.HasOne("Miletra.Discovery.Hub.Persistence.DiscoveryRequest", "DiscoveryRequest")
                        .WithMany()
                        .HasForeignKey("DiscoveryRequestIdentity")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("DiscoveryRequest");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.JobSchedule", b =>
                {
                    b.HasOne("Miletra.Discovery.Hub.Persistence.DeviceAsset", "Asset")
                        .WithMany()
                        .HasForeignKey("AssetIdentity")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Deleting a DeviceAsset removes every schedule that uses it, whether as the
                    // asset or as the proxy.
                    b.HasOne("Miletra.Discovery.Hub.Persistence.DeviceAsset", "AssetProxy")
                        .WithMany()
                        .HasForeignKey("AssetProxyIdentity")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Asset");

                    b.Navigation("AssetProxy");
                });

            // GatewayLocation's navigations are registered last because
            // RawGatewayLocationConfiguration exists only once the one-to-one relationship with
            // GatewayLocationConfiguration has been declared above.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.GatewayLocation", b =>
                {
                    b.Navigation("GatewayLocationIdentityRange");

                    b.Navigation("RawGatewayLocationConfiguration");
                });
        }
    }
}
