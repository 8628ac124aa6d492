using Miletra.Discovery.Hub.Persistence;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using System;
using System.Diagnostics.CodeAnalysis;

#nullable disable

namespace Miletra.Discovery.Hub.Persistence.Migrations
{
    [DbContext(typeof(HubContext))]
    [Migration("20220831094831_FinsProtocol")]
    [ExcludeFromCodeCoverage]
    public class FinsProtocol : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            var serialModeId = Guid.NewGuid();
            var serialPortSettingsId = Guid.NewGuid();
            var deviceSettingsId = Guid.NewGuid();

            migrationBuilder.InsertData(
                table: "Miletra.Discovery.TransportDefinitions#ConnectionSettings",
                columns: new[] { "Id", "Discriminator", "ConnectionTimeout", "SendTimeout" },
                values: new object[]
                {
                    serialModeId,
                    "Miletra.Discovery.Hub.Persistence.FinnsTcpSerialMode",
                    false,
                    (ushort)0
                });

            migrationBuilder.InsertData(
                table: "Miletra.Discovery.TransportDefinitions#SerialPortSettings",
                columns: new[] { "Id", "FinnsSerialMode_Id", "BaudRate", "ConnectionTimeout", "SendTimeout", "Parity", "StopBits" },
                values: new object[]
                {
                    serialPortSettingsId,
                    serialModeId,
                    9600,
                    new TimeSpan(0, 0, 30).Ticks,
                    new TimeSpan(0, 0, 10).Ticks,
                    3,
                    0
                });

            migrationBuilder.InsertData(
                table: "Miletra.Discovery.TransportDefinitions#FinnsDeviceSettings",
                columns: new[] { "Id", "Discriminator", "SerialPortSettings_Id", "StopBits", "BaudRate", "ConnectionTimeout", "SendTimeout", "Parity" },
                values: new object[]
                {
                    deviceSettingsId,
                    "Miletra.Discovery.Hub.Persistence.FinnsDeviceProtocolSettings",
                    serialPortSettingsId,
                    false,
                    9600,
                    new TimeSpan(0, 0, 30).Ticks,
                    new TimeSpan(0, 0, 10).Ticks,
                    3
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {

        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "7.0.3");

            modelBuilder.Entity("Miletra.Discovery.Communicator.Model.Bac.BacV3Notification", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("AgentId")
                        .HasColumnType("TEXT");

                    b.Property<byte>("BacId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("ReceivedAt")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("Miletra.Discovery.Communicator.Model.Bac.BacV3Notification");
                });

            modelBuilder.Entity("Miletra.Discovery.TransportDefinitions.BacnetDeviceSettings", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<string>("Discriminator")
                        .IsRequired()
                        .HasMaxLength(8)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsHybridNetwork")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("SerialPortSettingsId")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("Miletra.Discovery.TransportDefinitions#BacnetDeviceSettings", (string)null);

                    b.HasDiscriminator<string>("Discriminator").HasValue("BacnetDeviceSettings");

                    b.UseTphMappingStrategy();
                });

            modelBuilder.Entity("Miletra.Discovery.Common.Protocols.Entities.Bacnet.BacnetDevice", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int?>("HubDevId")
                        .HasColumnType("INTEGER");

                    b.Property<ushort?>("VendorId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("HubDevId")
                        .IsUnique();

                    b.ToTable("Miletra.Discovery.Common.Protocols.Entities.Bacnet.BacnetDevice");
                });

            modelBuilder.Entity("Miletra.Discovery.Common.Protocols.Entities.Bacnet.BacnetObject", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long?>("BacnetDeviceId")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("ConfigurationId")
                        .HasColumnType("INTEGER");

                    b.Property<byte?>("OpCode")
                        .HasColumnType("INTEGER");

                    b.Property<int>("OuiType")
                        .HasColumnType("INTEGER");

                    b.Property<int>("VendorId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("BacnetDeviceId");

                    b.HasIndex("ConfigurationId");

                    b.ToTable("Miletra.Discovery.Common.Protocols.Entities.Bacnet.BacnetObject");
                });

            modelBuilder.Entity("Miletra.Discovery.Common.Protocols.Entities.Indigo.IndigoCacheEntry", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("IndigoHubDeviceId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Key")
                        .HasColumnType("TEXT");

                    b.Property<string>("Value")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasAlternateKey("IndigoHubDeviceId", "Key");

                    b.ToTable("Miletra.Discovery.Common.Protocols.Entities.Indigo.IndigoCacheEntry");
                });

            modelBuilder.Entity("Miletra.Discovery.Common.Protocols.Entities.Indigo.IndigoStateTextEntity", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long?>("IndigoHubDeviceId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Index")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StateText")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasAlternateKey("IndigoHubDeviceId", "Index");

                    b.ToTable("Miletra.Discovery.Common.Protocols.Entities.Indigo.IndigoStateTextEntity");
                });

            modelBuilder.Entity("Miletra.Discovery.Common.Protocols.Entities.Opto.OptoEventLogItem", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("AgentId")
                        .HasColumnType("TEXT");

                    b.Property<string>("Json")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("ReceiveTime")
                        .HasColumnType("TEXT");

                    b.Property<int>("Type")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("Miletra.Discovery.Common.Protocols.Entities.Opto.OptoEventLogItem");
                });

            modelBuilder.Entity("Miletra.Discovery.Common.Protocols.Entities.Zmodem.ZmodemConfigurationLog", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("DeviceId")
                        .IsRequired()
                        .HasMaxLength(255)
                        .HasColumnType("TEXT");

                    b.Property<string>("Json")
                        .HasColumnType("TEXT");

                    b.Property<string>("RxFrame")
                        .HasColumnType("TEXT");

                    b.Property<string>("TxFrame")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("Miletra.Discovery.Common.Protocols.Entities.Zmodem.ZmodemConfigurationLog");
                });

            modelBuilder.Entity("Miletra.Discovery.Communicator.Model.DeviceDriver.DecisionGoalMessage", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int?>("DecisionResultId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Target")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("Time")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("DecisionResultId");

                    b.ToTable("Miletra.Discovery.Communicator.Model.DeviceDriver.DecisionGoalMessage");
                });

            modelBuilder.Entity("Miletra.Discovery.Communicator.Model.DeviceDriver.DecisionResult", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("AgentId")
                        .HasColumnType("TEXT");

                    b.Property<int>("DeviceId")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("Failed")
                        .HasColumnType("INTEGER");

                    b.Property<byte>("FailureCounter")
                        .HasColumnType("INTEGER");

                    b.Property<string>("GoalJson")
                        .HasColumnType("TEXT");

                    b.Property<string>("GoalName")
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("ReadTime")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("RequestTime")
                        .HasColumnType("TEXT");

                    b.Property<string>("ResultJson")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("Miletra.Discovery.Communicator.Model.DeviceDriver.DecisionResult");
                });

            modelBuilder.Entity("Miletra.Discovery.Communicator.Model.DeviceDriver.DeviceDriverMessage", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("AgentId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("DeserialisedAt")
                        .HasColumnType("TEXT");

                    b.Property<string>("ExceptionJson")
                        .HasColumnType("TEXT");

                    b.Property<int?>("ExceptionStackTrace")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("PingId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("ProcessedAt")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("ReceivedAt")
                        .HasColumnType("TEXT");

                    b.Property<string>("SerialisedDecision")
                        .IsRequired()
                        .HasMaxLength(5000)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("PingId");

                    b.ToTable("Miletra.Discovery.Communicator.Model.DeviceDriver.DeviceDriverMessage");
                });

            modelBuilder.Entity("Miletra.Discovery.Communicator.Model.DeviceDriver.HeartbeatEntry", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("AgentId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("ReceivedAt")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("Miletra.Discovery.Communicator.Model.DeviceDriver.HeartbeatEntry");
                });

            modelBuilder.Entity("Miletra.Discovery.Communicator.Model.DeviceDriver.PingEntry", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("AgentId")
                        .HasColumnType("TEXT");

                    b.Property<string>("ExceptionJson")
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("FinishedTime")
                        .HasColumnType("TEXT");

                    b.Property<string>("GoalName")
                        .IsRequired()
                        .HasMaxLength(512)
                        .HasColumnType("TEXT");

                    b.Property<Guid>("PingGuid")
                        .HasColumnType("TEXT");

                    b.Property<int>("Port")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("ReceivedTime")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServerAddress")
                        .IsRequired()
                        .HasMaxLength(512)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("PingGuid");

                    b.HasIndex("ServerAddress", "FinishedTime", "ReceivedTime");

                    b.ToTable("Miletra.Discovery.Communicator.Model.DeviceDriver.PingEntry");
                });

            modelBuilder.Entity("Miletra.Discovery.TransportDefinitions.FinnsDeviceProtocolSettings", b =>
                {
                    b.HasBaseType("Miletra.Discovery.TransportDefinitions.BacnetDeviceSettings");

                    b.Property<ushort>("DeviceNetworkNodeNumber")
                        .HasColumnType("INTEGER");

                    b.Property<byte>("DeviceNumber")
                        .HasColumnType("INTEGER");

                    b.Property<byte?>("EndNodeNumber")
                        .HasColumnType("INTEGER");

                    b.Property<int>("FinnsTransportProtocol")
                        .HasColumnType("INTEGER");

                    b.ToTable("Miletra.Discovery.TransportDefinitions#FinnsDeviceSettings", (string)null);

                    b.HasDiscriminator().HasValue("Miletra.Discovery.Hub.Persistence.FinnsDeviceProtocolSettings");
                });

            modelBuilder.Entity("Miletra.Discovery.Common.Protocols.Entities.Bacnet.BacnetDevice", b =>
                {
                    b.HasOne("Miletra.Discovery.Common.Protocols.Entities.Bacnet.BacnetObject", "Configuration")
                        .WithMany("Devices")
                        .HasForeignKey("BacnetDeviceId");

                    b.HasOne("Miletra.Discovery.Common.Protocols.Entities.Bacnet.BacnetObject", null)
                        .WithMany("Configurations")
                        .HasForeignKey("ConfigurationId");

                    b.Navigation("Configuration");
                });

            modelBuilder.Entity("Miletra.Discovery.Common.Protocols.Entities.Bacnet.BacnetObject", b =>
                {
                    b.HasOne("Miletra.Discovery.Common.Protocols.Entities.Bacnet.BacnetDevice", null)
                        .WithMany("ObjectList")
                        .HasForeignKey("BacnetDeviceId");

                    b.OwnsMany("Miletra.Discovery.Common.Protocols.Entities.Bacnet.BacnetPropertyEntry", "BacnetPropertyEntryList", b1 =>
                        {
                            b1.Property<int>("Id")
                                .ValueGeneratedOnAdd()
                                .HasColumnType("INTEGER");

                            b1.Property<int?>("DataType")
                                .HasColumnType("INTEGER");

                            b1.Property<string>("DecodedValue")
                                .HasColumnType("TEXT");

                            b1.Property<uint?>("InstanceId")
                                .HasColumnType("INTEGER");

                            b1.Property<int?>("ObjectType")
                                .HasColumnType("INTEGER");

                            b1.Property<long?>("PropertyId")
                                .HasColumnType("INTEGER");

                            b1.Property<int?>("RawValue")
                                .HasColumnType("INTEGER");

                            b1.Property<string>("Reason")
                                .HasColumnType("TEXT");

                            b1.Property<int?>("Service")
                                .HasColumnType("INTEGER");

                            b1.Property<string>("Tag")
                                .HasColumnType("TEXT");

                            b1.Property<int?>("ValueTag")
                                .HasColumnType("INTEGER");

                            b1.Property<long?>("BacnetObjectId")
                                .HasColumnType("INTEGER");

                            b1.HasKey("Id");

                            b1.HasIndex("BacnetObjectId");

                            b1.ToTable("Miletra.Discovery.Common.Protocols.Entities.Bacnet.BacnetObject#BacnetPropertyEntryList");

                            b1.WithOwner()
                                .HasForeignKey("BacnetObjectId");
                        });

                    b.Navigation("BacnetPropertyEntryList");
                });

            modelBuilder.Entity("Miletra.Discovery.Common.Protocols.Entities.Indigo.IndigoCacheEntry", b =>
                {
                    b.HasOne("Miletra.Discovery.Communicator.Model.DeviceDriver.PingEntry", "IndigoHubDevice")
                        .WithMany("CacheEntries")
                        .HasForeignKey("IndigoHubDeviceId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("IndigoHubDevice");
                });

            modelBuilder.Entity("Miletra.Discovery.Common.Protocols.Entities.Indigo.IndigoStateTextEntity", b =>
                {
                    b.HasOne("Miletra.Discovery.Communicator.Model.DeviceDriver.PingEntry", "IndigoHubDevice")
                        .WithMany("StateTexts")
                        .HasForeignKey("IndigoHubDeviceId");

                    b.Navigation("IndigoHubDevice");
                });

            modelBuilder.Entity("Miletra.Discovery.Communicator.Model.DeviceDriver.DecisionGoalMessage", b =>
                {
                    b.HasOne("Miletra.Discovery.Communicator.Model.DeviceDriver.DecisionResult", "DecisionResult")
                        .WithMany("Messages")
                        .HasForeignKey("DecisionResultId");

                    b.Navigation("DecisionResult");
                });

            modelBuilder.Entity("Miletra.Discovery.Communicator.Model.DeviceDriver.DeviceDriverMessage", b =>
                {
                    b.HasOne("Miletra.Discovery.Communicator.Model.DeviceDriver.PingEntry", "Ping")
                        .WithMany()
                        .HasForeignKey("PingId");

                    b.OwnsOne("Miletra.Discovery.Communicator.Model.DeviceDriver.DesignDecision", "DeserialisedDecision", b1 =>
                        {
                            b1.Property<int>("DeviceDriverMessageId")
                                .HasColumnType("INTEGER");

                            b1.Property<string>("GoalName")
                                .IsRequired()
                                .HasColumnType("TEXT");

                            b1.Property<string>("CounterKey")
                                .HasColumnType("TEXT");

                            b1.Property<bool?>("CounterKeyMissing")
                                .IsRequired()
                                .HasColumnType("INTEGER");

                            b1.Property<bool>("HasPublishedForTheFirstTime")
                                .HasColumnType("INTEGER");

                            b1.Property<string>("MainCacheKey")
                                .HasColumnType("TEXT");

                            b1.Property<int>("PublishCounter")
                                .HasColumnType("INTEGER");

                            b1.Property<int>("PublishCounterMax")
                                .HasColumnType("INTEGER");

                            b1.HasIndex("DeviceDriverMessageId")
                                .IsUnique();

                            b1.ToTable("Miletra.Discovery.Communicator.Model.DeviceDriver.DeviceDriverMessage#DesignDecision");

                            b1.WithOwner()
                                .HasForeignKey("DeviceDriverMessageId");
                        });

                    b.Navigation("DeserialisedDecision");

                    b.Navigation("Ping");
                });

            modelBuilder.Entity("Miletra.Discovery.Communicator.Model.DeviceDriver.PingEntry", b =>
                {
                    b.OwnsOne("Miletra.Discovery.Communicator.Model.DeviceDriver.DevicePortDefinition", "Device", b1 =>
                        {
                            b1.Property<int>("PingEntryId")
                                .HasColumnType("INTEGER");

                            b1.Property<int>("DeviceType")
                                .HasColumnType("INTEGER");

                            b1.Property<int>("Port")
                                .HasColumnType("INTEGER");

                            b1.Property<int>("Id")
                                .HasColumnType("INTEGER");

                            b1.HasIndex("PingEntryId")
                                .IsUnique();

                            b1.ToTable("Miletra.Discovery.Communicator.Model.DeviceDriver.PingEntry#DevicePortDefinition");

                            b1.WithOwner()
                                .HasForeignKey("PingEntryId");
                        });

                    b.OwnsOne("Miletra.Discovery.Common.Protocols.Entities.Fins.FinnsDeviceSettingsEntry", "FinnsDeviceSettings", b1 =>
                        {
                            b1.Property<int>("PingEntryId")
                                .HasColumnType("INTEGER");

                            b1.Property<string>("Discriminator")
                                .IsRequired()
                                .HasMaxLength(8)
                                .HasColumnType("TEXT");

                            b1.Property<int>("Id")
                                .HasColumnType("INTEGER");

                            b1.HasIndex("PingEntryId")
                                .IsUnique();

                            b1.ToTable("Miletra.Discovery.Communicator.Model.DeviceDriver.PingEntry#BacnetDeviceSettings");

                            b1.WithOwner()
                                .HasForeignKey("PingEntryId");

                            b1.OwnsOne("Miletra.Discovery.Common.Protocols.Settings.SerialPortSettings", "SerialPortSettings", b2 =>
                                {
                                    b2.Property<int>("BacnetDeviceSettingsEntryPingEntryId")
                                        .HasColumnType("INTEGER");

                                    b2.Property<int>("BaudRate")
                                        .HasColumnType("INTEGER");

                                    b2.Property<long>("ConnectionTimeout")
                                        .HasColumnType("INTEGER");

                                    b2.Property<string>("Discriminator")
                                        .IsRequired()
                                        .HasMaxLength(8)
                                        .HasColumnType("TEXT");

                                    b2.Property<int>("Parity")
                                        .HasColumnType("INTEGER");

                                    b2.Property<long>("SendTimeout")
                                        .HasColumnType("INTEGER");

                                    b2.Property<int>("StopBits")
                                        .HasColumnType("INTEGER");

                                    b2.HasKey("BacnetDeviceSettingsEntryPingEntryId");

                                    b2.ToTable("Miletra.Discovery.Communicator.Model.DeviceDriver.PingEntry#FinnsDeviceSettings.SerialPortSettings");

                                    b2.WithOwner()
                                        .HasForeignKey("BacnetDeviceSettingsEntryPingEntryId");
                                });

                            b1.Navigation("SerialPortSettings");
                        });

                    b.Navigation("Device");

                    b.Navigation("FinnsDeviceSettings");
                });

            modelBuilder.Entity("Miletra.Discovery.TransportDefinitions.BacnetDeviceSettings", b =>
                {
                    b.OwnsOne("Miletra.Discovery.Common.Protocols.Settings.SerialPortSettings", "SerialPortSettings", b1 =>
                        {
                            b1.Property<Guid>("BacnetDeviceSettingsId")
                                .HasColumnType("TEXT");

                            b1.Property<int>("BaudRate")
                                .HasColumnType("INTEGER");

                            b1.Property<long>("ConnectionTimeout")
                                .HasColumnType("INTEGER");

                            b1.Property<int>("Parity")
                                .HasColumnType("INTEGER");

                            b1.Property<long>("SendTimeout")
                                .HasColumnType("INTEGER");

                            b1.Property<int>("StopBits")
                                .HasColumnType("INTEGER");

                            b1.HasKey("BacnetDeviceSettingsId");

                            b1.ToTable("Miletra.Discovery.TransportDefinitions#BacnetDeviceSettings");

                            b1.WithOwner()
                                .HasForeignKey("BacnetDeviceSettingsId");
                        });

                    b.Navigation("SerialPortSettings")
                        .IsRequired();
                });

            modelBuilder.Entity("Miletra.Discovery.TransportDefinitions.FinnsDeviceProtocolSettings", b =>
                {
                    b.OwnsOne("Miletra.Discovery.Common.Protocols.Entities.Fins.FinsProtocolSettings", "FinsProtocolSettings", b1 =>
                        {
                            b1.Property<Guid>("FinnsDeviceProtocolSettingsId")
                                .HasColumnType("TEXT");

                            b1.Property<int>("IpMode")
                                .HasColumnType("INTEGER");

                            b1.Property<bool>("IpTransmissionMode")
                                .HasColumnType("INTEGER");

                            b1.Property<int>("Port")
                                .HasColumnType("INTEGER");

                            b1.HasKey("FinnsDeviceProtocolSettingsId");

                            b1.ToTable("Miletra.Discovery.TransportDefinitions#FinnsDeviceSettings");

                            b1.WithOwner()
                                .HasForeignKey("FinnsDeviceProtocolSettingsId");
                        });

                    b.Navigation("FinsProtocolSettings");
                });

            modelBuilder.Entity("Miletra.Discovery.Common.Protocols.Entities.Bacnet.BacnetDevice", b =>
                {
                    b.Navigation("ObjectList");
                });

            modelBuilder.Entity("Miletra.Discovery.Common.Protocols.Entities.Bacnet.BacnetObject", b =>
                {
                    b.Navigation("Configurations");

                    b.Navigation("Devices");
                });

            modelBuilder.Entity("Miletra.Discovery.Communicator.Model.DeviceDriver.DecisionResult", b =>
                {
                    b.Navigation("Messages");
                });

            modelBuilder.Entity("Miletra.Discovery.Communicator.Model.DeviceDriver.PingEntry", b =>
                {
                    b.Navigation("CacheEntries");

                    b.Navigation("StateTexts");
                });
#pragma warning restore 612, 618
        }
    }
}
