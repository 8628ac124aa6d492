/*
 * Adds an ActionId column to the Tasks table and records the entity model expected afterwards. EF
 * Core runs Up when the database moves forward past this migration and Down when it moves back
 * before it. BuildTargetModel supplies the model snapshot tied to this migration. The snapshot is
 * built in three passes over the same entity names: properties, keys and indexes first, then
 * relationships, then navigation requirements, because each later pass refers to members the
 * earlier ones declared.
 */
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional
#pragma warning disable IDE0633
#pragma warning disable HAA0101
using System;
using Miletra.Discovery.Hub.Persistence;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Migrations;
namespace Miletra.Discovery.Hub.Persistence.Migrations
{
    /// <summary>
    /// DbContext ties this migration to HubContext, and the Migration id string sets its place in
    /// the ordered migration history.
    /// </summary>
    [DbContext(typeof(HubContext))]
    [Migration("20240920122402_AddActionId")]
    public class AddActionId : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The arguments follow AddColumn's parameter order: name and table, then no explicit
            // type, unicode or max length, rowVersion false, default schema, and nullable true.
            // Because the column is nullable, rows already in Tasks get NULL rather than a default
            // Guid.
            migrationBuilder.AddColumn<Guid>("ActionId", "Tasks", null, null, null, false, null, true, null, null, null, null, null, null, null, null, null);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down reverses Up, and any ActionId values already stored in Tasks are lost when the
            // column is dropped.
            migrationBuilder.DropColumn("ActionId", "Tasks", null);
        }

        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            modelBuilder.HasAnnotation("ProductVersion", "8.0.8");
            // Entity types are named by string, so the snapshot doesn't depend on the current
            // shape of the CLR entity classes.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.ActionSettingsEntity", delegate (EntityTypeBuilder b)
            {
                // ActionId is both the key here and the foreign key to Action declared in the
                // relationship pass, which makes each settings row one-to-one with its action.
                b.Property<Guid>("ActionId").HasColumnType("TEXT");
                b.Property<string>("Description").HasMaxLength(4000).HasColumnType("TEXT");
                b.Property<string>("Details").HasMaxLength(4000).HasColumnType("TEXT");
                b.Property<short>("ExclusivenessType").HasColumnType("INTEGER");
                b.Property<short>("InscopeParameters").HasColumnType("INTEGER");
                b.Property<short>("LogsHandlingType").HasColumnType("INTEGER");
                b.Property<string>("Manifest").HasColumnType("TEXT");
                // Name is the only property in this entity marked required, and it is capped at
                // 256 characters while Description and Details allow 4000.
                b.Property<string>("Name").IsRequired().HasMaxLength(256).HasColumnType("TEXT");
                b.Property<bool>("ScheduleTask").HasColumnType("INTEGER");
                b.Property<bool>("Visible").HasColumnType("INTEGER");
                b.HasKey("ActionId");
                b.ToTable("Actions");
            });
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.DiscoverySourceCredentialEntity", delegate (EntityTypeBuilder b)
            {
                b.Property<Guid>("Id").HasColumnType("TEXT");
                b.Property<short>("AuthType").HasColumnType("INTEGER");
                b.Property<int>("CredentialDetailsId").HasColumnType("INTEGER");
                b.Property<Guid>("DiscoveryEngineId").HasColumnType("TEXT");
                b.Property<Guid>("DiscoverySourceId").HasColumnType("TEXT");
                b.Property<string>("Username").HasColumnType("TEXT");
                b.HasKey("Id");
                b.HasIndex("DiscoveryEngineId");
                // With CredentialDetailsId first, this composite index serves lookups by
                // credential details alone or together with the engine. The separate
                // DiscoveryEngineId index covers lookups by engine alone.
                b.HasIndex("CredentialDetailsId", "DiscoveryEngineId");
                b.ToTable("DiscoverySourceCredentials");
            });
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.TaskEntity", delegate (EntityTypeBuilder b)
            {
                b.Property<Guid>("Id").HasColumnType("TEXT");
                b.Property<Guid>("ActionId").HasColumnType("TEXT");
                b.Property<Guid?>("AgentId").HasColumnType("TEXT");
                b.Property<Guid?>("CategoryId").HasColumnType("TEXT");
                b.Property<int>("CredentialDetailsId").HasColumnType("INTEGER");
                b.Property<short>("Current").HasColumnType("INTEGER");
                b.Property<string>("CurrentTime").HasColumnType("TEXT");
                b.Property<int>("Delay").HasColumnType("INTEGER");
                b.Property<string>("Details").HasColumnType("TEXT");
                b.Property<short>("Discardable").HasColumnType("INTEGER");
                b.Property<Guid?>("DiscoveryEngineId").HasColumnType("TEXT");
                b.Property<Guid?>("DiscoverySourceId").HasColumnType("TEXT");
                b.Property<string>("Logs").HasColumnType("TEXT");
                b.Property<short>("Logstype").HasColumnType("INTEGER");
                b.Property<string>("Name").HasColumnType("TEXT");
                b.Property<DateTime?>("Nextrun").HasColumnType("TEXT");
                b.Property<short>("Number").HasColumnType("INTEGER");
                b.Property<string>("Resources").HasColumnType("TEXT");
                b.Property<DateTime?>("Schedule").HasColumnType("TEXT");
                b.Property<string>("Scheduleparameters").HasColumnType("TEXT");
                b.Property<short>("Status").HasColumnType("INTEGER");
                b.Property<string>("Timezone").HasColumnType("TEXT");
                b.HasKey("Id");
                // These three indexes back the ActionId, CredentialDetailsId and DiscoverySourceId
                // foreign keys declared in the relationship pass.
                b.HasIndex("ActionId");
                b.HasIndex("CredentialDetailsId");
                b.HasIndex("DiscoverySourceId");
                b.ToTable("Tasks");
            });
            // Second pass: relationships. Calling Entity again with the same name configures the
            // existing entity type instead of adding a new one.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.ActionSettingsEntity", delegate (EntityTypeBuilder b)
            {
                // With cascade, deleting an action also deletes its settings row.
                b.HasOne("Action").WithOne("Settings").HasForeignKey("Miletra.Discovery.Hub.Persistence.Entities.ActionSettingsEntity", "ActionId")
                    .OnDelete(DeleteBehavior.Cascade).IsRequired();
            });
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.DiscoverySourceCredentialEntity", delegate (EntityTypeBuilder b)
            {
                b.HasOne("CredentialDetails").WithMany().HasForeignKey("CredentialDetailsId")
                    .OnDelete(DeleteBehavior.Cascade).IsRequired();

                b.HasOne("DiscoveryEngine").WithMany("Credentials").HasForeignKey("DiscoveryEngineId")
                    .OnDelete(DeleteBehavior.Cascade).IsRequired();
            });
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.TaskEntity", delegate (EntityTypeBuilder b)
            {
                // Deleting an action deletes its tasks. Deleting the referenced credential details
                // deletes both the tasks and the source credentials that point at them.
                b.HasOne("Action").WithMany("Tasks").HasForeignKey("ActionId")
                    .OnDelete(DeleteBehavior.Cascade).IsRequired();

                b.HasOne("CredentialDetails").WithMany().HasForeignKey("CredentialDetailsId")
                    .OnDelete(DeleteBehavior.Cascade).IsRequired();

                // This relationship has no OnDelete and a nullable DiscoverySourceId, so it is
                // optional and gets EF Core's default delete behavior for optional relationships
                // rather than cascade.
                b.HasOne("DiscoverySource").WithMany("Tasks").HasForeignKey("DiscoverySourceId");
            });

            // Third pass: it marks which navigations must be present, and it only works after the
            // relationships above exist.
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.ActionSettingsEntity", delegate (EntityTypeBuilder b)
            {
                b.Navigation("Action").IsRequired();
            });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.DiscoverySourceCredentialEntity", delegate (EntityTypeBuilder b)
            {
                b.Navigation("CredentialDetails").IsRequired();

                b.Navigation("DiscoveryEngine").IsRequired();
            });

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.TaskEntity", delegate (EntityTypeBuilder b)
            {
                b.Navigation("Action").IsRequired();

                b.Navigation("CredentialDetails").IsRequired();

                // DiscoverySource stays optional, which matches its nullable foreign key.
                b.Navigation("DiscoverySource");
            });
        }
    }
}
