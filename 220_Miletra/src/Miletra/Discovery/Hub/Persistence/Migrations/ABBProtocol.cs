/*
 * Seeds one connection by inserting three linked rows in order: a DataObject, a TableConfiguration
 * pointing to it, and a DataTable pointing to that configuration. The GUIDs are generated when the
 * migration runs, so each database gets different keys.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using System;

#nullable disable

namespace Miletra.Discovery.Hub.Persistence.Migrations
{
    /// <inheritdoc />
    public partial class ABBProtocol : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Both keys are reused as foreign keys below, so parents are inserted before the rows
            // that reference them.
            var ABBProtocolGuid = Guid.NewGuid();
            var ABBRegularImunix = Guid.NewGuid();

            // Both values are ten seconds, which is 100,000,000 ticks each.
            var dayInTicks = TimeSpan.FromSeconds(10).Ticks;
            var dayIn30sTicksStr = TimeSpan.FromSeconds(10).Ticks;

            //DATAOBJECT
            migrationBuilder.InsertData(
                table: "DataObject",
                columns: ["ConnectionId", "Name", "SetupImport", "HasApi"],
                values: [ABBProtocolGuid, "ABBProtocol", false, true]);

            migrationBuilder.InsertData(
                table: "TableConfiguration",
                ["ConnectionId", "DataObjectId", "ImportType", "CommandTimeout", "CycleDiagnostic", "IsSerial", "RetentionPolicy"],
                [ABBRegularImunix, ABBProtocolGuid, -1, dayInTicks, dayIn30sTicksStr, 1, -1]);


            // Repeats the configuration's timeout, diagnostic and serial values on the table row.
            migrationBuilder.InsertData(
                table: "DataTable",
                columns: ["ConnectionId", "Name", "TableConfigurationId", "RetentionPolicy", "ImportType", "CommandTimeout", "CycleDiagnostic", "IsSerial"],
                values: [Guid.NewGuid(), "REGULAR_INUNIX", ABBRegularImunix, -1, -1, dayInTicks, dayIn30sTicksStr, 1 ]);            
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {

        }
    }
}
