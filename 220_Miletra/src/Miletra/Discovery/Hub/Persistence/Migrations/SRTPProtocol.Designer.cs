#nullable disable
using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using NodaTime;

namespace Miletra.Discovery.Hub.Persistence.Migrations
{
    [ExcludeFromCodeCoverage]
    [DbContext(typeof(HubContext))]
    [Migration("20231110104048_SRTPProtocol")]
    public partial class SRTPProtocol
        : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            var job1Id = Guid.NewGuid();
            var job2Id = Guid.NewGuid();

            migrationBuilder.InsertData(
                table: "Factsets",
                columns:
                [
                    "Id",
                    "InventoryId",
                    "IsDeleted",
                    "Sequence",
                    "IsVerified"
                ],
                values: new object[]
                {
                    job1Id,
                    "8AAB16B0-EC40-4ADF-A4E7-737E373392FA",
                    false,
                    (ushort)0,
                    true
                });

            migrationBuilder.InsertData(
                table: "InventoryItems",
                columns:
                [
                    "Id",
                    "FactsetId",
                    "ScannerKey",
                    "SlotTimeout",
                    "MutualExclusionTimeout",
                    "MaxConcurrentScans",
                    "SlotId"
                ],
                values: new object[]
                {
                    job2Id,
                    job1Id,
                    18245,
                    TimeSpan.FromSeconds(30).Ticks,
                    TimeSpan.FromSeconds(10).Ticks,
                    3,
                    0
                });

            migrationBuilder.InsertData(
                table: "ScanTasks",
                columns:
                [
                    "Id",
                    "InventoryId",
                    "QueryId",
                    "SlotId",
                    "ScannerKey",
                    "SlotTimeout",
                    "MutualExclusionTimeout",
                    "MaxConcurrentScans"
                ],
                values: new object[]
                {
                    Guid.NewGuid(),
                    "00000000-0000-0000-0000-000000000000",
                    job2Id,
                    0,
                    18245,
                    TimeSpan.FromSeconds(30).Ticks,
                    TimeSpan.FromSeconds(10).Ticks,
                    3
                });
        }



        protected override void Down(MigrationBuilder migrationBuilder)
        {

        }


    }
}
