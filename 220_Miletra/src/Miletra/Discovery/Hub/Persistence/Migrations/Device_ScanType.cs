/*
 * Moves the hub database schema forward by one step, adding a nullable text column named ScanType
 * to the Devices table, and back again by dropping that column. Entity Framework Core calls Up
 * when the migration is applied and Down when it is reverted, so the two must stay exact inverses.
 * BuildTargetModel does not touch the database; it describes the model as it stands once this
 * migration has run, as a list of entity names each mapped to a table name. Many names are
 * configured several times with the same table name, which leaves each mapping as first set.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Miletra.Discovery.Hub.Persistence;

#nullable disable

namespace Miletra.Discovery.Hub.Persistence.Migrations
{
    /// <summary>
    /// The DbContext attribute binds this migration to HubContext, so only that context's
    /// migrations include it; the Migration attribute gives the ID that migrations are sorted and
    /// recorded by, so changing it makes an already updated database treat this as a new, unapplied
    /// step.
    /// </summary>
    [DbContext(typeof(HubContext))]
    [Migration(@"20240325172301_Device_ScanType")]
    public class Device_ScanType : Migration
    {
        /// <summary>
        /// Entity Framework Core creates the migration by reflection through this parameterless
        /// constructor, which adds nothing to the base setup.
        /// </summary>
        public Device_ScanType()
            : base()
        {
        }

        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is nullable with no default, so rows already in Devices get NULL instead
            // of making the ALTER fail. The type nvarchar(max) with maxLength null puts no length
            // limit on the stored text. Every other argument is left null or false, so no
            // collation, comment, computed SQL, precision or fixed length applies. Example: a
            // Devices table holding 100 rows ends with 100 rows whose ScanType is NULL until code
            // writes a value.
            migrationBuilder.AddColumn<string>(name: @"ScanType", table: @"Devices", type: @"nvarchar(max)", unicode: null, maxLength: null, rowVersion: false, schema: null, nullable: true, defaultValue: null, defaultValueSql: null, computedColumnSql: null, fixedLength: null, comment: null, collation: null, precision: null, scale: null, stored: null);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards every ScanType value written since Up ran; applying Up
            // again brings the column back empty, with NULL in each row.
            migrationBuilder.DropColumn(name: @"ScanType", table: @"Devices");
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Records the Entity Framework Core version the target model was produced with, stored
            // as the string shown.
            modelBuilder.HasAnnotation(@"ProductVersion", @"8.0.3");
            // Entities here are named by string instead of by CLR type, so this model needs no
            // model classes to be built; each block only sets a table name and holds no keys,
            // columns or relations.
            modelBuilder.Entity(@"Miletra.IT.Model.BitLockerLog", entity =>
            {
                entity.ToTable(@"BitLockerLogs");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.Hardware.Disk", entity =>
            {
                entity.ToTable(@"Disks");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.Network.Ipv4Address", entity =>
            {
                entity.ToTable(@"Ipv4Address");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.Installation.Program", entity =>
            {
                entity.ToTable(@"InstallationPrograms");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.Microsoft.Intune.Application", entity =>
            {
                entity.ToTable(@"IntuneApplications");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.Security.SecurityAntispyware", entity =>
            {
                entity.ToTable(@"SecurityAntispywares");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.BitLockerKey", entity =>
            {
                entity.ToTable(@"BitLockerKeys");
            });
            // Here the entity name and the table name are the same string, unlike the namespaced
            // entity names around it.
            modelBuilder.Entity(@"temporary_log_table", entity =>
            {
                entity.ToTable(@"temporary_log_table");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.Hardware.ProcessorCore", entity =>
            {
                entity.ToTable(@"ProcessorCores");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.Hardware.VideoController", entity =>
            {
                entity.ToTable(@"VideoControllers");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.Installation.Handler", entity =>
            {
                entity.ToTable(@"InstallationHandlers");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.Installation.Patch", entity =>
            {
                entity.ToTable(@"InstallationPatches");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.Hardware.PhysicalMemory", entity =>
            {
                entity.ToTable(@"PhysicalMemories");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.Security.SecurityFirewall", entity =>
            {
                entity.ToTable(@"SecurityFirewalls");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.Security.SecurityUpdateSetting", entity =>
            {
                entity.ToTable(@"SecurityUpdateSettings");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.Microsoft.Intune.DetectedApplication", entity =>
            {
                entity.ToTable(@"IntuneDetectedApplications");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.BitLocker", entity =>
            {
                entity.ToTable(@"BitLockers");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.Installation.Product", entity =>
            {
                entity.ToTable(@"InstallationProducts");
            });
            // This name maps to the PhysicalMemories table, the same table named for
            // Miletra.IT.Model.Hardware.PhysicalMemory. Changing either table name affects both
            // mappings.
            modelBuilder.Entity(@"Miletra.IT.Model.PhysicalMemory", entity =>
            {
                entity.ToTable(@"PhysicalMemories");
            });
            // This is the one name from the Discovery.Hub.Model namespace, mapped to the Scans
            // table; the other names come from Miletra.IT.Model.
            modelBuilder.Entity(@"Miletra.Discovery.Hub.Model.JsonScanRecord", entity =>
            {
                entity.ToTable(@"Scans");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.NetworkPrinter", entity =>
            {
                entity.ToTable(@"NetworkPrinters");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.Security.SecurityAntivirus", entity =>
            {
                entity.ToTable(@"SecurityAntiviruses");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.Hardware.LogicalDisk", entity =>
            {
                entity.ToTable(@"LogicalDisks");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.UninstallKey", entity =>
            {
                entity.ToTable(@"UninstallKeys");
            });
            // From here on, names already configured above appear again. Entity with an existing
            // name returns that same entity instead of adding a second one, and since each repeat
            // gives the same table name, the mapping does not change.
            modelBuilder.Entity(@"Miletra.IT.Model.BitLockerLog", entity =>
            {
                entity.ToTable(@"BitLockerLogs");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.Hardware.Disk", entity =>
            {
                entity.ToTable(@"Disks");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.Network.Ipv4Address", entity =>
            {
                entity.ToTable(@"Ipv4Address");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.Installation.Program", entity =>
            {
                entity.ToTable(@"InstallationPrograms");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.Microsoft.Intune.Application", entity =>
            {
                entity.ToTable(@"IntuneApplications");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.Security.SecurityAntispyware", entity =>
            {
                entity.ToTable(@"SecurityAntispywares");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.BitLockerKey", entity =>
            {
                entity.ToTable(@"BitLockerKeys");
            });
            modelBuilder.Entity(@"temporary_log_table", entity =>
            {
                entity.ToTable(@"temporary_log_table");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.Hardware.ProcessorCore", entity =>
            {
                entity.ToTable(@"ProcessorCores");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.Hardware.VideoController", entity =>
            {
                entity.ToTable(@"VideoControllers");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.Installation.Handler", entity =>
            {
                entity.ToTable(@"InstallationHandlers");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.Installation.Patch", entity =>
            {
                entity.ToTable(@"InstallationPatches");
            });
            // Another pass over names already configured twice above; each still ends up as one
            // entity with the table named earlier.
            modelBuilder.Entity(@"Miletra.IT.Model.BitLockerLog", entity =>
            {
                entity.ToTable(@"BitLockerLogs");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.Hardware.Disk", entity =>
            {
                entity.ToTable(@"Disks");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.Network.Ipv4Address", entity =>
            {
                entity.ToTable(@"Ipv4Address");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.Installation.Program", entity =>
            {
                entity.ToTable(@"InstallationPrograms");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.Microsoft.Intune.DetectedApplication", entity =>
            {
                entity.ToTable(@"IntuneDetectedApplications");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.BitLocker", entity =>
            {
                entity.ToTable(@"BitLockers");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.Installation.Product", entity =>
            {
                entity.ToTable(@"InstallationProducts");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.PhysicalMemory", entity =>
            {
                entity.ToTable(@"PhysicalMemories");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.NetworkPrinter", entity =>
            {
                entity.ToTable(@"NetworkPrinters");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.Security.SecurityAntivirus", entity =>
            {
                entity.ToTable(@"SecurityAntiviruses");
            });
            // Disks is configured a fourth time here with the same table; removing any one of
            // these repeated blocks leaves the model the same, as long as one block per name
            // remains.
            modelBuilder.Entity(@"Miletra.IT.Model.Hardware.Disk", entity =>
            {
                entity.ToTable(@"Disks");
            });
            modelBuilder.Entity(@"temporary_log_table", entity =>
            {
                entity.ToTable(@"temporary_log_table");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.Hardware.ProcessorCore", entity =>
            {
                entity.ToTable(@"ProcessorCores");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.Hardware.VideoController", entity =>
            {
                entity.ToTable(@"VideoControllers");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.Installation.Patch", entity =>
            {
                entity.ToTable(@"InstallationPatches");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.Microsoft.Intune.DetectedApplication", entity =>
            {
                entity.ToTable(@"IntuneDetectedApplications");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.Installation.Product", entity =>
            {
                entity.ToTable(@"InstallationProducts");
            });
            // JsonScanRecord is configured a second time, again mapped to Scans, so the result is
            // the same single entity.
            modelBuilder.Entity(@"Miletra.Discovery.Hub.Model.JsonScanRecord", entity =>
            {
                entity.ToTable(@"Scans");
            });
            modelBuilder.Entity(@"Miletra.IT.Model.BitLockerKey", entity =>
            {
                entity.ToTable(@"BitLockerKeys");
            });
            // InstallationPatches is named a fourth time for the same entity; being last gives
            // this block no special effect, because every block for a name sets the same table.
            modelBuilder.Entity(@"Miletra.IT.Model.Installation.Patch", entity =>
            {
                entity.ToTable(@"InstallationPatches");
            });
        }
    }
}
