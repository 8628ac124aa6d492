using System;
using System.Collections.Generic;
using Miletra.Discovery.Hub.Persistence;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using NodaTime;

#nullable disable

namespace Miletra.Discovery.Hub.Persistence.Migrations
{
    [DbContext(typeof(HubContext))]
    [Migration("20240612183551_SensorWarningConfig")]
    public class SensorWarningConfig : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<string>(
                name: "WarningConfig",
                table: "Sensors",
                type: "TEXT",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "WarningConfig",
                table: "Sensors");
        }

        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder.HasAnnotation("ProductVersion", "8.0.6");
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.CachedAgentInfo", b =>
                {
                    b.Property<string>("IpAddress")
                        .HasColumnType("TEXT");

                    b.Property<int>("AgentId")
                        .HasColumnType("TEXT");

                    b.Property<string>("WorkerType")
                        .HasColumnType("TEXT");

                    b.Property<int?>("HostingPlatformId")
                        .HasColumnType("TEXT");

                    b.Property<int?>("HostingRackId")
                        .HasColumnType("TEXT");

                    b.Property<DateTimeOffset?>("LastCall")
                        .HasColumnType("TEXT");

                    b.Property<string>("Version")
                        .HasColumnType("TEXT");

                    b.ComplexProperty<Dictionary<string, object>>("AgentIdentities", "Miletra.Discovery.Hub.Persistence.CachedAgentInfo.AgentIdentities#Dictionary<string, string>", b1 =>
                        {
                            b1.IsRequired();

                            b1.Property<string>("IPAddress")
                                .IsRequired()
                                .HasColumnType("TEXT");

                            b1.Property<string>("InstallationId")
                                .IsRequired()
                                .HasColumnType("TEXT");
                        });

                    b.HasKey("IpAddress");

                    b.ToTable("Agents");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.EnvironmentLogRetention", b =>
                {
                    b.Property<int?>("SensorId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long?>("DefaultDurationMs")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("ExistingDurationMs")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("NewDurationMs")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("NextLogRetentionRun")
                        .HasColumnType("TEXT");

                    b.HasKey("SensorId");

                    b.ToTable("EnvironmentLogRetention");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.ErrorOrWarning", b =>
                {
                    b.Property<int?>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<bool>("GoodForDeletion")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsAssigned")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsWarning")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Metadata")
                        .HasColumnType("TEXT");

                    b.Property<string>("TaskID")
                        .HasColumnType("TEXT");

                    b.Property<string>("Title")
                        .HasColumnType("TEXT");

                    b.Property<DateTimeOffset>("TimeStamp")
                        .HasColumnType("TEXT");

                    b.HasKey("ID");

                    b.ToTable("ErrorOrWarning");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.GroupedUnknownTargetResult", b =>
                {
                    b.Property<string>("TaskID")
                        .HasColumnType("TEXT");

                    b.Property<DateTimeOffset>("TimeStamp")
                        .HasColumnType("TEXT");

                    b.Property<string>("AgentIp")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("Tag")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.HasKey("TaskID");

                    b.ToTable("GroupedUnknownTargetQueryResults");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.IAmLicense", b =>
                {
                    b.Property<int?>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("DismissedTill")
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsActive")
                        .HasColumnType("INTEGER");

                    b.Property<string>("LicenseID")
                        .HasColumnType("TEXT");

                    b.Property<string>("Type")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("UpdatedOn")
                        .HasColumnType("TEXT");

                    b.HasKey("ID");

                    b.HasIndex("LicenseID")
                        .IsUnique();

                    b.ToTable("IAmLicenses");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.KnowsCredentials", b =>
                {
                    b.Property<int>("CredentialID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<string>("AgentIp")
                        .HasColumnType("TEXT");

                    b.Property<int>("AgentLocationType")
                        .HasColumnType("TEXT");

                    b.Property<int>("Method")
                        .HasColumnType("TEXT");

                    b.Property<int>("Result")
                        .HasColumnType("TEXT");

                    b.Property<string>("TaskId")
                        .HasColumnType("TEXT");

                    b.HasKey("CredentialID", "AgentIp", "AgentLocationType");

                    b.HasIndex("TaskId");

                    b.ToTable("KnowsCredentials");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.KnowsTargetResult", b =>
                {
                    b.Property<int>("TargetID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<string>("AgentIp")
                        .HasColumnType("TEXT");

                    b.Property<int>("AgentIdType")
                        .HasColumnType("TEXT");

                    b.Property<string>("IpAddress")
                        .HasColumnType("TEXT");

                    b.Property<int>("Method")
                        .HasColumnType("TEXT");

                    b.Property<string>("Reason")
                        .HasColumnType("TEXT");

                    b.Property<int>("Result")
                        .HasColumnType("TEXT");

                    b.Property<string>("TaskId")
                        .HasColumnType("TEXT");

                    b.Property<int>("TimeToComplete")
                        .HasColumnType("TEXT");

                    b.HasKey("TargetID", "AgentIp", "AgentIdType");

                    b.HasIndex("TaskId");

                    b.ToTable("KnowsTargets");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.RetentionConfig", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<TimeSpan>("ResultOrAgentLogRetentionInterval")
                        .HasColumnType("TEXT");

                    b.Property<int>("ResultOrAgentLogRetentionPeriodDays")
                        .HasColumnType("TEXT");

                    b.HasKey("ID");

                    b.ToTable("RetentionConfigs");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.SensorDataPoint", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long?>("CloudErrors")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("ConfigErrors")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("CreationDate")
                        .HasColumnType("TEXT");

                    b.Property<long?>("InternalErrors")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("ProtocolErrors")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SensorID")
                        .HasColumnType("TEXT");

                    b.HasKey("ID");

                    b.HasIndex("SensorID");

                    b.ToTable("DataPoints");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.SensorDataPointSum", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long>("GeneratedOn")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Origin")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<long>("OriginType")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SensorID")
                        .HasColumnType("TEXT");

                    b.HasKey("ID");

                    b.HasIndex("SensorID");

                    b.ToTable("DataPointSums");
                });

            modelBuilder.Entity("Miletra.Discovery.Model.Sensor", b =>
                {
                    b.Property<int?>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<string>("AgentCrededentialRetentionPeriodDays")
                        .HasColumnType("TEXT");

                    b.Property<int?>("AgentID")
                        .HasColumnType("TEXT");

                    b.Property<string>("Command")
                        .HasColumnType("TEXT");

                    b.Property<string>("CreatedBy")
                        .HasColumnType("TEXT");

                    b.Property<string>("Expression")
                        .HasColumnType("TEXT");

                    b.Property<string>("FriendlyTitle")
                        .HasColumnType("TEXT");

                    b.Property<int>("Index")
                        .HasColumnType("TEXT");

                    b.Property<int>("OrderIndex")
                        .HasColumnType("TEXT");

                    b.Property<int>("ParentID")
                        .HasColumnType("TEXT");

                    b.Property<string>("Parser")
                        .HasColumnType("TEXT");

                    b.Property<int?>("RetentionPeriod")
                        .HasColumnType("TEXT");

                    b.Property<string>("RetentionRunTargetsData")
                        .HasColumnType("TEXT");

                    b.Property<int?>("SensorGroupID")
                        .HasColumnType("TEXT");

                    b.Property<string>("SensorGroupName")
                        .HasColumnType("TEXT");

                    b.Property<string>("SensorGroupSource")
                        .HasColumnType("TEXT");

                    b.Property<int?>("SensorID")
                        .HasColumnType("TEXT");

                    b.Property<string>("SourceTable")
                        .HasColumnType("TEXT");

                    b.Property<string>("SourceTableName")
                        .HasColumnType("TEXT");

                    b.Property<string>("Title")
                        .HasColumnType("TEXT");

                    b.Property<string>("Type")
                        .HasColumnType("TEXT");

                    b.Property<string>("UNCPath")
                        .HasColumnType("TEXT");

                    b.Property<string>("WarningConfig")
                        .HasColumnType("TEXT");

                    b.Property<byte?>("SensorType")
                        .HasColumnType("TEXT");

                    b.ComplexProperty<KeyValuePair<string, string>>("LocationTypeWithLocation", "Miletra.Discovery.Model.Sensor.LocationTypeWithLocation#KeyValuePair<string, string>", b1 =>
                        {
                            b1.IsRequired();

                            b1.Property<string>("Key")
                                .IsRequired()
                                .HasColumnType("TEXT");

                            b1.Property<string>("Value")
                                .IsRequired()
                                .HasColumnType("TEXT");
                        });

                    b.HasKey("ID");

                    b.ToTable("Sensors");
                });

            modelBuilder.Entity("Miletra.Discovery.Model.SensorErrors", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("BadgeDismissedTill")
                        .HasColumnType("TEXT");

                    b.Property<int?>("LastCloudErrorID")
                        .HasColumnType("TEXT");

                    b.Property<int?>("LastConfigErrorID")
                        .HasColumnType("TEXT");

                    b.Property<int?>("LastInternalErrorID")
                        .HasColumnType("TEXT");

                    b.Property<int?>("LastProtocolErrorID")
                        .HasColumnType("TEXT");

                    b.Property<int>("SensorID")
                        .HasColumnType("TEXT");

                    b.HasKey("ID");

                    b.HasIndex("SensorID")
                        .IsUnique();

                    b.ToTable("SensorErrors");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.EnvironmentLogRetention", b =>
                {
                    b.HasOne("Miletra.Discovery.Model.Sensor", null)
                        .WithOne("EnvironmentLogRetention")
                        .HasForeignKey("Miletra.Discovery.Hub.Persistence.EnvironmentLogRetention", "SensorId");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.IAmLicense", b =>
                {
                    b.OwnsMany("Miletra.Discovery.Model.IAmLicenseFeatureValues", "FeatureValues", b1 =>
                        {
                            b1.Property<int>("IAmLicenseID")
                                .HasColumnType("TEXT");

                            b1.Property<int>("Id")
                                .ValueGeneratedOnAdd()
                                .HasColumnType("TEXT");

                            b1.HasKey("IAmLicenseID", "Id");

                            b1.ToTable("IAmLicenseFeatureValues");

                            b1.WithOwner()
                                .HasForeignKey("IAmLicenseID");
                        });

                    b.Navigation("FeatureValues");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.KnowsCredentials", b =>
                {
                    b.HasOne("Miletra.Discovery.Model.KnowsTargetsTask", null)
                        .WithMany("KnowsCredentials")
                        .HasForeignKey("TaskId");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.KnowsTargetResult", b =>
                {
                    b.HasOne("Miletra.Discovery.Model.KnowsTargetsTask", null)
                        .WithMany("KnowsTargetResults")
                        .HasForeignKey("TaskId");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.SensorDataPoint", b =>
                {
                    b.HasOne("Miletra.Discovery.Model.Sensor", null)
                        .WithMany()
                        .HasForeignKey("SensorID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.SensorDataPointSum", b =>
                {
                    b.HasOne("Miletra.Discovery.Model.Sensor", null)
                        .WithMany()
                        .HasForeignKey("SensorID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Miletra.Discovery.Model.SensorErrors", b =>
                {
                    b.HasOne("Miletra.Discovery.Model.Sensor", null)
                        .WithOne("ErrorBag")
                        .HasForeignKey("Miletra.Discovery.Model.SensorErrors", "SensorID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Miletra.Discovery.Model.KnowsTargetsTask", b =>
                {
                    b.Navigation("KnowsCredentials");

                    b.Navigation("KnowsTargetResults");
                });

            modelBuilder.Entity("Miletra.Discovery.Model.Sensor", b =>
                {
                    b.Navigation("EnvironmentLogRetention");

                    b.Navigation("ErrorBag")
                        .IsRequired();
                });
#pragma warning restore 612, 618
        }
    }
}
