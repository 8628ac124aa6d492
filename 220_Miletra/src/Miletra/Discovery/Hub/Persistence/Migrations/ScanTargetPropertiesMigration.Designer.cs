using System;
using Miletra.Discovery.Hub.Persistence;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using NodaTime;

#nullable disable

namespace Miletra.Discovery.Hub.Persistence.Migrations
{
    partial class ScanTargetPropertiesMigration
    {
        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder.HasAnnotation("ProductVersion", "8.0.7");

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.Agent", b =>
                {
                    b.Property<string>("Instance")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("Id")
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("AgentType")
                        .IsRequired()
                        .HasColumnType("nvarchar(64)");

                    b.Property<int>("Capacity")
                        .HasColumnType("int");

                    b.Property<DateTimeOffset>("ConnectedAt")
                        .HasColumnType("datetimeoffset");

                    b.Property<DateTimeOffset?>("DowngradedAt")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("InstallPath")
                        .HasColumnType("nvarchar(512)");

                    b.Property<bool>("IsOnline")
                        .HasColumnType("bit");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("nvarchar(450)");

                    b.Property<DateTimeOffset?>("PluginCleanupOn")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("Version")
                        .IsRequired()
                        .HasColumnType("nvarchar(64)");

                    b.HasKey("Instance", "Id");

                    b.HasIndex("Instance", "Name");

                    b.ToTable("Agents");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.AgentDownloadWindow", b =>
                {
                    b.Property<string>("Instance")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("Agent")
                        .HasColumnType("nvarchar(450)");

                    b.Property<DayOfWeek>("DayOfWeek")
                        .HasColumnType("int");

                    b.Property<DateTime>("End")
                        .HasColumnType("datetime2");

                    b.Property<DateTime>("Start")
                        .HasColumnType("datetime2");

                    b.HasKey("Instance", "Agent", "DayOfWeek");

                    b.ToTable("AgentDownloadWindows");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.AgentUpgradeWindow", b =>
                {
                    b.Property<string>("Instance")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("Agent")
                        .HasColumnType("nvarchar(450)");

                    b.Property<DayOfWeek>("DayOfWeek")
                        .HasColumnType("int");

                    b.Property<DateTime>("End")
                        .HasColumnType("datetime2");

                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bigint");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<long>("Id"));

                    b.Property<DateTime>("Start")
                        .HasColumnType("datetime2");

                    b.HasKey("Instance", "Agent", "DayOfWeek");

                    b.ToTable("AgentUpgradeWindows");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.CredentialSet", b =>
                {
                    b.Property<string>("Instance")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("Name")
                        .HasColumnType("nvarchar(450)");

                    b.Property<DateTimeOffset>("ExpirationDate")
                        .HasColumnType("datetimeoffset(0)");

                    b.Property<string>("Password")
                        .HasColumnType("nvarchar(256)");

                    b.Property<string>("Secret")
                        .HasColumnType("nvarchar(256)");

                    b.Property<string>("Username")
                        .HasColumnType("nvarchar(256)");

                    b.HasKey("Instance", "Name");

                    b.ToTable("Credentials");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.Job", b =>
                {
                    b.Property<string>("Instance")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("Id")
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("Agent")
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("Email")
                        .HasColumnType("nvarchar(256)");

                    b.Property<byte[]>("RowVer")
                        .IsConcurrencyToken()
                        .ValueGeneratedOnAddOrUpdate()
                        .HasColumnType("rowversion");

                    b.Property<DateTimeOffset>("ScheduledAt")
                        .HasColumnType("datetimeoffset");

                    b.Property<DateTimeOffset?>("StartedAt")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("Target")
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("Version")
                        .IsRequired()
                        .HasColumnType("nvarchar(64)");

                    b.HasKey("Instance", "Id");

                    b.HasIndex("Instance", "Target");

                    b.ToTable("Jobs");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.JobResult", b =>
                {
                    b.Property<string>("Instance")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("Job")
                        .HasColumnType("nvarchar(450)");

                    b.Property<DateTimeOffset>("FinishedAt")
                        .HasColumnType("datetimeoffset");

                    b.Property<bool>("HasError")
                        .HasColumnType("bit");

                    b.Property<string>("ShortErrorMessage")
                        .HasColumnType("nvarchar(max)");

                    b.Property<DateTimeOffset>("StartedAt")
                        .HasColumnType("datetimeoffset");

                    b.Property<int>("Status")
                        .HasColumnType("int");

                    b.HasKey("Instance", "Job");

                    b.ToTable("JobResults");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.Monitor", b =>
                {
                    b.Property<string>("Instance")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("nvarchar(450)");

                    b.Property<int>("Concurrent")
                        .HasColumnType("int");

                    b.Property<string>("InstanceId")
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("nvarchar(256)");

                    b.Property<bool>("Paused")
                        .HasColumnType("bit");

                    b.Property<DateTimeOffset?>("PausedUntil")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("ScheduleCron")
                        .HasColumnType("nvarchar(64)");

                    b.Property<TimeSpan>("ScheduleDelay")
                        .HasColumnType("time");

                    b.Property<int>("ScheduleTimes")
                        .HasColumnType("int");

                    b.Property<string>("Target")
                        .HasColumnType("nvarchar(450)");

                    b.Property<int>("TriggerMode")
                        .HasColumnType("int");

                    b.HasKey("Instance", "InstanceId");

                    b.ToTable("Monitors");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.MonitorJob", b =>
                {
                    b.Property<string>("Instance")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("AgentGroup")
                        .HasColumnType("nvarchar(450)");

                    b.Property<TimeSpan?>("Backoff")
                        .HasColumnType("time");

                    b.Property<string>("Credential")
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("Email")
                        .IsRequired()
                        .HasColumnType("nvarchar(256)");

                    b.Property<string>("Monitor")
                        .HasColumnType("nvarchar(450)");

                    b.Property<int>("NoJobAttempts")
                        .HasColumnType("int");

                    b.Property<string>("Pattern")
                        .HasColumnType("nvarchar(max)");

                    b.Property<int>("Seq")
                        .HasColumnType("int");

                    b.Property<int>("TargetLimit")
                        .HasColumnType("int");

                    b.Property<bool>("UpgradeAgent")
                        .HasColumnType("bit");

                    b.HasKey("Instance", "Monitor", "Seq");

                    b.ToTable("MonitorJobs");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.MonitorJobPackage", b =>
                {
                    b.Property<string>("Instance")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("nvarchar(450)");

                    b.Property<int>("Index")
                        .HasColumnType("int");

                    b.Property<string>("Monitor")
                        .HasColumnType("nvarchar(450)");

                    b.Property<int>("MonitorJobSeq")
                        .HasColumnType("int");

                    b.Property<string>("Package")
                        .HasColumnType("nvarchar(256)");

                    b.HasKey("Instance", "Monitor", "MonitorJobSeq", "Index");

                    b.ToTable("MonitorJobPackages");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.MonitorPackage", b =>
                {
                    b.Property<string>("Instance")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("Monitor")
                        .HasColumnType("nvarchar(450)");

                    b.Property<int>("Index")
                        .HasColumnType("int");

                    b.Property<string>("Package")
                        .HasColumnType("nvarchar(256)");

                    b.HasKey("Instance", "Monitor", "Index");

                    b.ToTable("MonitorPackages");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.Package", b =>
                {
                    b.Property<string>("Instance")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("Name")
                        .HasColumnType("nvarchar(256)");

                    b.Property<bool>("Active")
                        .HasColumnType("bit");

                    b.Property<string>("AgentType")
                        .IsRequired()
                        .HasColumnType("nvarchar(64)");

                    b.Property<DateTimeOffset>("CreatedAt")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("datetimeoffset")
                        .HasDefaultValueSql("SYSDATETIMEOFFSET()");

                    b.Property<string>("CreatedBy")
                        .IsRequired()
                        .HasColumnType("nvarchar(128)");

                    b.Property<string>("Description")
                        .HasColumnType("nvarchar(256)");

                    b.Property<string>("ImageKey")
                        .IsRequired()
                        .HasColumnType("nvarchar(64)");

                    b.HasKey("Instance", "Name");

                    b.ToTable("Packages");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.PackageConfig", b =>
                {
                    b.Property<string>("Instance")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("Name")
                        .HasColumnType("nvarchar(256)");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(2048)");

                    b.HasKey("Instance", "Name");

                    b.ToTable("PackageConfigs");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.PackageScanner", b =>
                {
                    b.Property<string>("Instance")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("Package")
                        .HasColumnType("nvarchar(256)");

                    b.Property<string>("Scanner")
                        .HasColumnType("nvarchar(256)");

                    b.Property<int>("Index")
                        .HasColumnType("int");

                    b.HasKey("Instance", "Package", "Scanner");

                    b.ToTable("PackageScanners");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.PackageScannerConfig", b =>
                {
                    b.Property<string>("Instance")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("Package")
                        .HasColumnType("nvarchar(256)");

                    b.Property<string>("Scanner")
                        .HasColumnType("nvarchar(256)");

                    b.Property<string>("Name")
                        .HasColumnType("nvarchar(256)");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(2048)");

                    b.HasKey("Instance", "Package", "Scanner", "Name");

                    b.ToTable("PackageScannerConfigs");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.Plugin", b =>
                {
                    b.Property<string>("Instance")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("Package")
                        .HasColumnType("nvarchar(256)");

                    b.Property<string>("Id")
                        .HasColumnType("nvarchar(256)");

                    b.Property<string>("AddOnPath")
                        .HasColumnType("nvarchar(1024)");

                    b.Property<bool>("Emptied")
                        .HasColumnType("bit");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("nvarchar(256)");

                    b.Property<string>("Path")
                        .IsRequired()
                        .HasColumnType("nvarchar(1024)");

                    b.Property<string>("Version")
                        .IsRequired()
                        .HasColumnType("nvarchar(32)");

                    b.HasKey("Instance", "Package", "Id");

                    b.ToTable("Plugins");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.PluginConfig", b =>
                {
                    b.Property<string>("Instance")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("Package")
                        .HasColumnType("nvarchar(256)");

                    b.Property<string>("Name")
                        .HasColumnType("nvarchar(256)");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(2048)");

                    b.HasKey("Instance", "Package", "Name");

                    b.ToTable("PluginConfigs");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.PluginRun", b =>
                {
                    b.Property<string>("Instance")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("nvarchar(450)");

                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bigint");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<long>("Id"));

                    b.Property<string>("Package")
                        .HasColumnType("nvarchar(256)");

                    b.Property<string>("Plugin")
                        .HasColumnType("nvarchar(256)");

                    b.Property<int>("Seq")
                        .HasColumnType("int");
                        
                    b.Property<DateTimeOffset?>("StartedAt")
                        .HasColumnType("datetimeoffset");

                    b.HasKey("Instance", "Id");

                    b.HasIndex("Instance", "Seq");

                    b.ToTable("PluginRuns");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.Property", b =>
                {
                    b.Property<string>("Instance")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("Target")
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(128)");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("Instance", "Target", "Key");

                    b.ToTable("Properties");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.ScanTarget", b =>
                {
                    b.Property<string>("Instance")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("Target")
                        .HasColumnType("nvarchar(450)");

                    b.Property<bool>("Active")
                        .HasColumnType("bit");

                    b.Property<string>("AgentGroup")
                        .IsRequired()
                        .HasColumnType("nvarchar(450)");

                    b.Property<DateTimeOffset>("CreatedAt")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("CreatedBy")
                        .IsRequired()
                        .HasColumnType("nvarchar(128)");

                    b.Property<string>("Description")
                        .HasColumnType("nvarchar(128)");

                    b.Property<DateTimeOffset?>("LastScanEndedAt")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("ScanType")
                        .IsRequired()
                        .HasColumnType("nvarchar(64)");

                    b.HasKey("Instance", "Target");

                    b.ToTable("ScanTargets");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.Agent", b =>
                {
                    b.HasOne("Miletra.Discovery.Hub.Persistence.Models.Instance", "Instance")
                        .WithMany()
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Instance");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.AgentDownloadWindow", b =>
                {
                    b.HasOne("Miletra.Discovery.Hub.Persistence.Models.Agent", "Agent")
                        .WithMany("DownloadWindows")
                        .HasForeignKey("Instance", "Agent")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Agent");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.AgentUpgradeWindow", b =>
                {
                    b.HasOne("Miletra.Discovery.Hub.Persistence.Models.Agent", "Agent")
                        .WithMany("UpgradeWindows")
                        .HasForeignKey("Instance", "Agent")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Agent");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.CredentialSet", b =>
                {
                    b.HasOne("Miletra.Discovery.Hub.Persistence.Models.Instance", "Instance")
                        .WithMany()
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Instance");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.Job", b =>
                {
                    b.HasOne("Miletra.Discovery.Hub.Persistence.Models.Agent", "AgentReference")
                        .WithMany("Jobs")
                        .HasForeignKey("Instance", "Agent")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Miletra.Discovery.Hub.Persistence.Models.Instance", "Instance")
                        .WithMany()
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Miletra.Discovery.Hub.Persistence.Models.ScanTarget", "TargetReference")
                        .WithMany("Jobs")
                        .HasForeignKey("Instance", "Target")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.Navigation("AgentReference");

                    b.Navigation("Instance");

                    b.Navigation("TargetReference");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.JobResult", b =>
                {
                    b.HasOne("Miletra.Discovery.Hub.Persistence.Models.Instance", "Instance")
                        .WithMany()
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Instance");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.Monitor", b =>
                {
                    b.HasOne("Miletra.Discovery.Hub.Persistence.Models.Instance", "Instance")
                        .WithMany()
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Miletra.Discovery.Hub.Persistence.Models.ScanTarget", "TargetReference")
                        .WithMany("Monitors")
                        .HasForeignKey("Instance", "Target")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.Navigation("Instance");

                    b.Navigation("TargetReference");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.MonitorJob", b =>
                {
                    b.HasOne("Miletra.Discovery.Hub.Persistence.Models.CredentialSet", "CredentialReference")
                        .WithMany("MonitorJobs")
                        .HasForeignKey("Instance", "Credential")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Miletra.Discovery.Hub.Persistence.Models.Monitor", "MonitorReference")
                        .WithMany("Jobs")
                        .HasForeignKey("Instance", "Monitor")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.Navigation("CredentialReference");

                    b.Navigation("MonitorReference");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.MonitorJobPackage", b =>
                {
                    b.HasOne("Miletra.Discovery.Hub.Persistence.Models.Monitor", "MonitorReference")
                        .WithMany()
                        .HasForeignKey("Instance", "Monitor")
                        .OnDelete(DeleteBehavior.ClientSetNull)
                        .IsRequired();

                    b.HasOne("Miletra.Discovery.Hub.Persistence.Models.MonitorJob", "MonitorJobReference")
                        .WithMany("Packages")
                        .HasForeignKey("Instance", "Monitor", "MonitorJobSeq")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Miletra.Discovery.Hub.Persistence.Models.Package", "PackageReference")
                        .WithMany()
                        .HasForeignKey("Instance", "Package")
                        .OnDelete(DeleteBehavior.ClientSetNull)
                        .IsRequired();

                    b.Navigation("MonitorJobReference");

                    b.Navigation("MonitorReference");

                    b.Navigation("PackageReference");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.MonitorPackage", b =>
                {
                    b.HasOne("Miletra.Discovery.Hub.Persistence.Models.Monitor", "MonitorReference")
                        .WithMany("Packages")
                        .HasForeignKey("Instance", "Monitor")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Miletra.Discovery.Hub.Persistence.Models.Package", "PackageReference")
                        .WithMany("Monitors")
                        .HasForeignKey("Instance", "Package")
                        .OnDelete(DeleteBehavior.ClientSetNull)
                        .IsRequired();

                    b.Navigation("MonitorReference");

                    b.Navigation("PackageReference");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.Package", b =>
                {
                    b.HasOne("Miletra.Discovery.Hub.Persistence.Models.Instance", "Instance")
                        .WithMany()
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Instance");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.PackageConfig", b =>
                {
                    b.HasOne("Miletra.Discovery.Hub.Persistence.Models.Package", "PackageReference")
                        .WithMany("Configs")
                        .HasForeignKey("Instance", "Name")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("PackageReference");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.PackageScanner", b =>
                {
                    b.HasOne("Miletra.Discovery.Hub.Persistence.Models.Package", "PackageReference")
                        .WithMany("Scanners")
                        .HasForeignKey("Instance", "Package")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("PackageReference");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.PackageScannerConfig", b =>
                {
                    b.HasOne("Miletra.Discovery.Hub.Persistence.Models.PackageScanner", "PackageScannerReference")
                        .WithMany("Configs")
                        .HasForeignKey("Instance", "Package", "Scanner")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("PackageScannerReference");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.Plugin", b =>
                {
                    b.HasOne("Miletra.Discovery.Hub.Persistence.Models.Instance", "Instance")
                        .WithMany()
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Miletra.Discovery.Hub.Persistence.Models.Package", "PluginPackage")
                        .WithMany()
                        .HasForeignKey("Instance", "Package")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Instance");

                    b.Navigation("PluginPackage");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.PluginConfig", b =>
                {
                    b.HasOne("Miletra.Discovery.Hub.Persistence.Models.Plugin", "PluginReference")
                        .WithMany("Configs")
                        .HasForeignKey("Instance", "Package", "Name")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("PluginReference");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.PluginRun", b =>
                {
                    b.HasOne("Miletra.Discovery.Hub.Persistence.Models.Instance", "Instance")
                        .WithMany()
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Instance");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.Property", b =>
                {
                    b.HasOne("Miletra.Discovery.Hub.Persistence.Models.Instance", "Instance")
                        .WithMany()
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Instance");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.ScanTarget", b =>
                {
                    b.HasOne("Miletra.Discovery.Hub.Persistence.Models.Instance", "Instance")
                        .WithMany()
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Instance");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.Agent", b =>
                {
                    b.Navigation("DownloadWindows");

                    b.Navigation("Jobs");

                    b.Navigation("UpgradeWindows");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.CredentialSet", b =>
                {
                    b.Navigation("MonitorJobs");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.Monitor", b =>
                {
                    b.Navigation("Jobs");

                    b.Navigation("Packages");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.MonitorJob", b =>
                {
                    b.Navigation("Packages");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.Package", b =>
                {
                    b.Navigation("Configs");

                    b.Navigation("Monitors");

                    b.Navigation("Scanners");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.PackageScanner", b =>
                {
                    b.Navigation("Configs");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.Plugin", b =>
                {
                    b.Navigation("Configs");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Models.ScanTarget", b =>
                {
                    b.Navigation("Jobs");

                    b.Navigation("Monitors");
                });
#pragma warning restore 612, 618
        }
    }
}
