/*
 * Seeds one linked chain of rows and records the entity model this migration targets. Up creates a
 * PCOM configuration, an array configuration that points at it, and a host that points at that
 * array configuration, passing fresh GUIDs between the three inserts so each row refers to the one
 * before. BuildTargetModel declares the Action, ActionList and PCOM entity types, their columns
 * and relationships, and then their navigations. Up and BuildTargetModel share no state; EF Core
 * calls each separately.
 */
#nullable disable

using System;
using Miletra.Discovery.Hub.Persistence;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Miletra.Discovery.Hub.Persistence.Migrations
{
    /// <summary>
    /// HubContext ties this migration to that context's database. EF Core orders migrations by the
    /// Migration attribute's ID and records that ID in its history table once Up has run.
    /// </summary>
    [DbContext(typeof(HubContext))]
    [Migration("20240304135649_PCOMProtocol")]
    public class PCOMProtocol : Migration
    {
        /// <summary>
        /// Runs once when the migration is applied. The three inserts must stay in this order,
        /// because each row carries the ID of a row inserted just before it.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // New GUIDs on every run, so a seeded database gets IDs no other database shares. Code
            // that needs these rows has to find them by their other columns or references, not by
            // a fixed ID.
            var configurationId = Guid.NewGuid();
            var arrayPosId = Guid.NewGuid();
            var hostId = Guid.NewGuid();
            
            // The timeouts are stored as TimeSpan ticks of 100 ns each. For example, 30 s is 30 ×
            // 10,000,000 = 300,000,000 ticks, and the 10 s sleep timeout is 100,000,000 ticks.
            long defaultMaximumTimeout = TimeSpan.FromSeconds(30).Ticks;
            long defaultSleepTimeout = TimeSpan.FromSeconds(10).Ticks;
            
            // The configuration row comes first because the array configuration refers to it. The
            // model maps is_ignore_unknown_characters to IsIgnoreUnknownCharacters and
            // send_rcv_timeout to UsingSendReceiveTimeout; this row sets both flags to true.
            migrationBuilder.InsertData(
                table: "pcom_configurations",
                columns: new[] { "id", "date_created", "is_ignore_unknown_characters", "maximum_timeout", "send_rcv_timeout" },
                values: new object[] { configurationId, "2023-10-12 07:56:39", true, (ushort)0, true });
            
            // The array configuration refers to the configuration through pcom_configuration_id.
            // The model declares that link as a required cascade foreign key, so inserting this
            // row before the configuration would fail wherever the database enforces the key.
            migrationBuilder.InsertData(
                table: "protocol_array_configurations",
                columns: new[] { "id", "pcom_configuration_id", "count_limit", "maximum_timeout", "sleep_timeout", "date_length", "type" },
                values: new object[] { arrayPosId, configurationId, 20256, defaultMaximumTimeout, defaultSleepTimeout, 3, 0 });
            
            // The host repeats the array configuration's count limit, tick timeouts and
            // date_length, and refers to it through protocol_array_configuration_id, which needs
            // arrayPosId from the previous insert.
            migrationBuilder.InsertData(
                table: "protocol_hosts",
                columns: new[] { "id", "date_created", "protocol_array_configuration_id", "type", "count_limit", "maximum_timeout", "sleep_timeout", "date_length" },
                values: new object[] { hostId, "2023-07-30 18:52:21", arrayPosId, 0, 20256, defaultMaximumTimeout, defaultSleepTimeout, 3 });
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }

        /// <summary>
        /// Declares the entity model as this migration leaves it; EF Core reads it through the
        /// migration's target model rather than from the context classes.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // A model annotation only; it adds no table or column.
            modelBuilder
                .HasAnnotation("ProductVersion", "8.0.1");

            // The key is a Guid with ValueGeneratedOnAdd, so EF Core supplies an ID when an Action
            // is added without one.
            modelBuilder.Entity("Miletra.Discovery.Model.Action", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier")
                        .HasColumnName("id");
                    // action_list_id is a plain required column here; the ActionList relationship
                    // below uses ActionListId1 instead.
                    b.Property<Guid>("ActionListId")
                        .HasColumnType("uniqueidentifier")
                        .HasColumnName("action_list_id");

                    // No HasColumnName, so by convention the column is named after the property.
                    // The same holds for the other properties ending in 1.
                    b.Property<Guid?>("ActionListId1")
                        .HasColumnType("uniqueidentifier");
                    // Indexes the column that the Action to ActionList relationship uses as its
                    // foreign key.
                    b.HasIndex("ActionListId1");
                });

            modelBuilder.Entity("Miletra.Discovery.Model.ActionList", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier")
                        .HasColumnName("id");
                    b.Property<DateTime>("DateCreated")
                        .HasColumnType("datetime")
                        .HasColumnName("date_created");
                    b.Property<DateTime?>("DateCreated1")
                        .HasColumnType("datetime");
                    // Required and limited to 100 characters by its column type, so a longer name
                    // cannot be stored in this column.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("nvarchar(100)")
                        .HasColumnName("name");
                    b.Property<int>("Type")
                        .HasColumnType("int");
                    b.Property<string>("Type1")
                        .IsRequired()
                        .HasColumnType("nvarchar(150)");

                    // Type1 is required with up to 150 characters and is indexed for lookups; the
                    // int Type property sits alongside it.
                    b.HasIndex("Type1");
                });

            modelBuilder.Entity("Miletra.Discovery.Model.Protocol.PCOM.ArrayConfiguration", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier")
                        .HasColumnName("id");
                    // The ushort property is stored in a smallint column. The seeded count_limit
                    // of 20256 lies within smallint's signed 16-bit range.
                    b.Property<ushort>("CountLimit")
                        .HasColumnType("smallint")
                        .HasColumnName("count_limit");
                    b.Property<DateTime>("DateCreated")
                        .HasColumnType("datetime")
                        .HasColumnName("date_created");
                    b.Property<DateTime?>("DateCreated1")
                        .HasColumnType("datetime");
                    // Backs the required cascade relationship to Configuration declared further
                    // down.
                    b.Property<Guid>("PCOMConfigurationId")
                        .HasColumnType("uniqueidentifier")
                        .HasColumnName("pcom_configuration_id");
                    // The TimeoutDate property maps to the date_length column, which Up fills with
                    // 3.
                    b.Property<long>("TimeoutDate")
                        .HasColumnType("bigint")
                        .HasColumnName("date_length");
                    b.Property<long?>("TimeoutDate1")
                        .HasColumnType("bigint");
                    // maximum_timeout and sleep_timeout below hold the tick counts computed in Up,
                    // 300,000,000 and 100,000,000 for the seeded row.
                    b.Property<long>("TimeoutMaximum")
                        .HasColumnType("bigint")
                        .HasColumnName("maximum_timeout");
                    b.Property<long?>("TimeoutMaximum1")
                        .HasColumnType("bigint");
                    b.Property<long>("TimeoutSleep")
                        .HasColumnType("bigint")
                        .HasColumnName("sleep_timeout");
                    b.Property<long?>("TimeoutSleep1")
                        .HasColumnType("bigint");
                    b.Property<int>("Type")
                        .HasColumnType("int")
                        .HasColumnName("type");
                    b.Property<string>("Type1")
                        .IsRequired()
                        .HasColumnType("nvarchar(150)");

                    // Indexes the configuration foreign key, so reading all array configurations
                    // of one configuration does not need a full scan.
                    b.HasIndex("PCOMConfigurationId");
                    b.HasIndex("Type1");
                });

            // Configuration is the parent side of ArrayConfiguration, and its ArrayConfigurations
            // navigation collects the rows that point at it.
            modelBuilder.Entity("Miletra.Discovery.Model.Protocol.PCOM.Configuration", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier")
                        .HasColumnName("id");
                    b.Property<DateTime>("DateCreated")
                        .HasColumnType("datetime")
                        .HasColumnName("date_created");
                    b.Property<DateTime?>("DateCreated1")
                        .HasColumnType("datetime");
                    b.Property<bool>("IsIgnoreUnknownCharacters")
                        .HasColumnType("bit")
                        .HasColumnName("is_ignore_unknown_characters");
                    // maximum_timeout is declared as bigint here, while the array configuration's
                    // column of the same name holds ticks.
                    b.Property<long>("MaximumTimeout")
                        .HasColumnType("bigint")
                        .HasColumnName("maximum_timeout");
                    b.Property<long?>("MaximumTimeout1")
                        .HasColumnType("bigint");
                    b.Property<bool>("UsingSendReceiveTimeout")
                        .HasColumnType("bit")
                        .HasColumnName("send_rcv_timeout");
                    b.Property<bool?>("UsingSendReceiveTimeout1")
                        .HasColumnType("bit");
                });

            // Host ends up in protocol_hosts (see ToTable below), the table Up seeds with hostId.
            modelBuilder.Entity("Miletra.Discovery.Model.Protocol.PCOM.Host", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier")
                        .HasColumnName("id");
                    b.Property<DateTime>("DateCreated")
                        .HasColumnType("datetime")
                        .HasColumnName("date_created");
                    b.Property<DateTime?>("DateCreated1")
                        .HasColumnType("datetime");
                    b.Property<Guid?>("Id1")
                        .HasColumnType("uniqueidentifier");
                    b.Property<int>("Level")
                        .HasColumnType("int");
                    b.Property<int?>("Level1")
                        .HasColumnType("int");
                    // This column name does not follow the property name, so SQL against
                    // protocol_hosts must use protocol_array_configurations_parameter_beginning
                    // for LinkedCountLimit.
                    b.Property<int>("LinkedCountLimit")
                        .HasColumnType("int")
                        .HasColumnName("protocol_array_configurations_parameter_beginning");
                    b.Property<int?>("LinkedCountLimit1")
                        .HasColumnType("int");
                    b.Property<int>("LinkedDateLength")
                        .HasColumnType("int")
                        .HasColumnName("protocol_array_configurations_parameter_separator");
                    b.Property<int?>("LinkedDateLength1")
                        .HasColumnType("int");
                    // LinkedTimeoutDate, LinkedTimeoutMaximum and LinkedTimeoutSleep have no
                    // explicit names, so their columns take the property names.
                    b.Property<long>("LinkedTimeoutDate")
                        .HasColumnType("bigint");
                    b.Property<long?>("LinkedTimeoutDate1")
                        .HasColumnType("bigint");
                    b.Property<long>("LinkedTimeoutMaximum")
                        .HasColumnType("bigint");
                    b.Property<long?>("LinkedTimeoutMaximum1")
                        .HasColumnType("bigint");
                    b.Property<long>("LinkedTimeoutSleep")
                        .HasColumnType("bigint");
                    b.Property<long?>("LinkedTimeoutSleep1")
                        .HasColumnType("bigint");
                    // Port is a ushort stored in an int column, which holds the full 0 to 65535
                    // range.
                    b.Property<ushort>("Port")
                        .HasColumnType("int")
                        .HasColumnName("port");
                    b.Property<Guid?>("ProtocolArrayConfigurationId1")
                        .HasColumnType("uniqueidentifier");
                    b.Property<Guid>("ParentId")
                        .HasColumnType("uniqueidentifier")
                        .HasColumnName("parent_id");
                    // The column is protocol_array_configuration_id, the one Up fills with
                    // arrayPosId.
                    b.Property<Guid>("ProtocolArrayConfigurationsId")
                        .HasColumnType("uniqueidentifier")
                        .HasColumnName("protocol_array_configuration_id");
                    // The key is set explicitly here, unlike the Action, ActionList,
                    // ArrayConfiguration and Configuration blocks above.
                    b.HasKey("Id");
                    b.ToTable("protocol_hosts");
                });

            // Declares the same properties, column names and table as Host.
            modelBuilder.Entity("Miletra.Discovery.Model.Protocol.PCOM.Protocol", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier")
                        .HasColumnName("id");
                    b.Property<DateTime>("DateCreated")
                        .HasColumnType("datetime")
                        .HasColumnName("date_created");
                    b.Property<DateTime?>("DateCreated1")
                        .HasColumnType("datetime");
                    b.Property<Guid?>("Id1")
                        .HasColumnType("uniqueidentifier");
                    b.Property<int>("Level")
                        .HasColumnType("int");
                    b.Property<int?>("Level1")
                        .HasColumnType("int");
                    b.Property<int>("LinkedCountLimit")
                        .HasColumnType("int")
                        .HasColumnName("protocol_array_configurations_parameter_beginning");
                    b.Property<int?>("LinkedCountLimit1")
                        .HasColumnType("int");
                    b.Property<int>("LinkedDateLength")
                        .HasColumnType("int")
                        .HasColumnName("protocol_array_configurations_parameter_separator");
                    b.Property<int?>("LinkedDateLength1")
                        .HasColumnType("int");
                    b.Property<long>("LinkedTimeoutDate")
                        .HasColumnType("bigint");
                    b.Property<long?>("LinkedTimeoutDate1")
                        .HasColumnType("bigint");
                    b.Property<long>("LinkedTimeoutMaximum")
                        .HasColumnType("bigint");
                    b.Property<long?>("LinkedTimeoutMaximum1")
                        .HasColumnType("bigint");
                    b.Property<long>("LinkedTimeoutSleep")
                        .HasColumnType("bigint");
                    b.Property<long?>("LinkedTimeoutSleep1")
                        .HasColumnType("bigint");
                    b.Property<ushort>("Port")
                        .HasColumnType("int")
                        .HasColumnName("port");
                    b.Property<Guid?>("ProtocolArrayConfigurationId1")
                        .HasColumnType("uniqueidentifier");
                    b.Property<Guid>("ParentId")
                        .HasColumnType("uniqueidentifier")
                        .HasColumnName("parent_id");
                    b.Property<Guid>("ProtocolArrayConfigurationsId")
                        .HasColumnType("uniqueidentifier")
                        .HasColumnName("protocol_array_configuration_id");
                    b.HasKey("Id");
                    // Protocol is also configured against protocol_hosts, with the same key column
                    // id.
                    b.ToTable("protocol_hosts");
                });

            modelBuilder.Entity("Miletra.Discovery.Model.Action", b =>
                {
                    // The foreign key is the nullable ActionListId1, so an Action may exist
                    // without a list; ActionList.Actions is the inverse collection.
                    b.HasOne("Miletra.Discovery.Model.ActionList", "ActionList")
                        .WithMany("Actions")
                        .HasForeignKey("ActionListId1");
                    b.Navigation("ActionList");
                });

            modelBuilder.Entity("Miletra.Discovery.Model.Protocol.PCOM.ArrayConfiguration", b =>
                {
                    // A required link with cascade delete: deleting a configuration also deletes
                    // its array configurations, including the seeded one.
                    b.HasOne("Miletra.Discovery.Model.Protocol.PCOM.Configuration", "PCOMConfiguration")
                        .WithMany("ArrayConfigurations")
                        .HasForeignKey("PCOMConfigurationId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                    b.Navigation("PCOMConfiguration");
                });

            modelBuilder.Entity("Miletra.Discovery.Model.Protocol.PCOM.Host", b =>
                {
                    // A Protocol's Hosts collection pairs with each Host's Parent navigation.
                    b.HasOne("Miletra.Discovery.Model.Protocol.PCOM.Protocol", "Parent")
                        .WithMany("Hosts")
                        .HasForeignKey("ParentId1");
                    // The null navigation makes this link one-directional: Protocol sees these
                    // rows as ProtocolHosts, but Host has no property pointing back.
                    b.HasOne("Miletra.Discovery.Model.Protocol.PCOM.Protocol", null)
                        .WithMany("ProtocolHosts")
                        .HasForeignKey("ProtocolId1");
                    b.Navigation("Parent");
                });

            // From here on the blocks only declare navigations that the relationship blocks above
            // already connected.
            modelBuilder.Entity("Miletra.Discovery.Model.Action", b =>
                {
                    b.Navigation("ActionList");
                });

            modelBuilder.Entity("Miletra.Discovery.Model.ActionList", b =>
                {
                    b.Navigation("Actions");
                });

            modelBuilder.Entity("Miletra.Discovery.Model.Protocol.PCOM.ArrayConfiguration", b =>
                {
                    b.Navigation("PCOMConfiguration");
                });

            modelBuilder.Entity("Miletra.Discovery.Model.Protocol.PCOM.Configuration", b =>
                {
                    b.Navigation("ArrayConfigurations");
                });

            modelBuilder.Entity("Miletra.Discovery.Model.Protocol.PCOM.Host", b =>
                {
                    // Exposes a ProtocolArrayConfigurations navigation on Host.
                    b.Navigation("ProtocolArrayConfigurations");
                });

            // Protocol reaches hosts through two collections, Hosts and ProtocolHosts, each backed
            // by its own relationship above.
            modelBuilder.Entity("Miletra.Discovery.Model.Protocol.PCOM.Protocol", b =>
                {
                    b.Navigation("Hosts");
                    b.Navigation("ProtocolHosts");

                    // Protocol also exposes a ProtocolArrayConfigurations navigation, as Host
                    // does.
                    b.Navigation("ProtocolArrayConfigurations");
                });
        #pragma warning restore 612, 618
        }
    }
}
