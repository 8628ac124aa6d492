/*
 * Adds a TimeZone column to the two cron-info tables, fills existing rows with the local time zone
 * of the machine running the migration, and then drops the CurrentCrons and CurrentOffset columns.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Miletra.Discovery.Hub.Persistence.Migrations
{
    [ExcludeFromCodeCoverage]
    [DbContext(typeof(HubContext))]
    [Migration("20240710091541_CronInfo")]
    public class CronInfo : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable with an empty default, so rows that already exist can
            // take it before the update below sets their real value.
            migrationBuilder.AddColumn<string>(
                name: "TimeZone",
                table: "device_discovery_cron_info",
                type: "TEXT",
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<string>(
                name: "TimeZone",
                table: "scan_cron_info",
                type: "TEXT",
                nullable: false,
                defaultValue: "");

            // Each single quote is doubled so the id stays one SQL string literal.
            var tz = TimeZoneInfo.Local.Id.Replace("'", "''");
            // Passing false keeps this statement inside the migration's transaction.
            migrationBuilder.Sql($"UPDATE device_discovery_cron_info SET TimeZone = '{tz}'", false);
            migrationBuilder.Sql($"UPDATE scan_cron_info SET TimeZone = '{tz}'", false);

            migrationBuilder.DropColumn(
                name: "CurrentCrons",
                table: "device_discovery_cron_info");

            migrationBuilder.DropColumn(
                name: "CurrentCrons",
                table: "scan_cron_info");

            migrationBuilder.DropColumn(
                name: "CurrentOffset",
                table: "scan_cron_info");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
