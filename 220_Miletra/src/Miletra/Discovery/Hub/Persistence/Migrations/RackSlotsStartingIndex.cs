/*
 * Entity Framework Core migration that gives the RackSlots table a required integer StartingIndex
 * column. Up adds the column and then sets every existing row to 1; Down drops it.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using NodaTime;

namespace Miletra.Discovery.Hub.Persistence.Migrations
{
    [ExcludeFromCodeCoverage]
    [DbContext(typeof(HubContext))]
    [Migration("20220803082304_LAN-12891_RackSlotsStartingIndex")]
    public class RackSlotsStartingIndex : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so existing rows first receive the default 0.
            migrationBuilder.AddColumn<int>(
                name: "StartingIndex",
                table: "RackSlots",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            // This runs after the column exists and moves every pre-existing row from 0 to 1.
            migrationBuilder.Sql("UPDATE RackSlots SET StartingIndex = 1");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Any StartingIndex values stored since Up ran are discarded.
            migrationBuilder.DropColumn(
                name: "StartingIndex",
                table: "RackSlots");
        }
    }
}
