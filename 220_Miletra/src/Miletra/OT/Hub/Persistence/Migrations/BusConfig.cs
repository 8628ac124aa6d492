/*
 * An Entity Framework Core migration for the HubContext SQLite schema. Up removes the AccountId
 * link from ProbeAccount and creates two new tables with an index, and Down undoes each step in
 * reverse order. Order matters in both directions because the index and foreign key depend on the
 * AccountId column.
 */
using System;
using Miletra.Discovery.Hub.Persistence;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Miletra.OT.Hub.Persistence.Migrations
{
    [DbContext(typeof(HubContext))]
    [Migration("20230426141100_BusConfig")]
    public class BusConfig : Migration
    {
        public BusConfig()
        {
        }

        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The foreign key and its index refer to AccountId, so both are dropped before the
            // column itself is removed.
            migrationBuilder.DropForeignKey(
                name: "FK_ProbeAccount_Account_AccountId",
                table: "ProbeAccount");

            migrationBuilder.DropIndex(
                name: "IX_ProbeAccount_AccountId",
                table: "ProbeAccount");

            migrationBuilder.DropColumn(
                name: "AccountId",
                table: "ProbeAccount");

            // Guid values are stored as TEXT and are nullable, so a row may carry no correlation,
            // conversation, initiator or request id; id is an autoincrementing integer key.
            migrationBuilder.CreateTable(
                name: "ReceiveEndpoint_cd9323ac51be49ef990bde85350b4ed6",
                columns: table => new
                {
                    id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    correlation_id = table.Column<Guid>(type: "TEXT", nullable: true),
                    conversation_id = table.Column<Guid>(type: "TEXT", nullable: true),
                    initiator_id = table.Column<Guid>(type: "TEXT", nullable: true),
                    request_id = table.Column<Guid>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ReceiveEndpoint_cd9323ac51be49ef990bde85350b4ed6", x => x.id);
                });

            // Keyed by a Guid stored as TEXT, with a required last_sequence_number per row.
            migrationBuilder.CreateTable(
                name: "dext_cd9323ac51be49ef990bde85350b4ed6",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    last_sequence_number = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_dext_cd9323ac51be49ef990bde85350b4ed6", x => x.id);
                });

            // Non-unique index, so several rows may share the same last_sequence_number.
            migrationBuilder.CreateIndex(
                name: "IX_dext_cd9323ac51be49ef990bde85350b4ed6_last_sequence_number",
                table: "dext_cd9323ac51be49ef990bde85350b4ed6",
                column: "last_sequence_number");
        }

        /// <summary>
        /// Drops the created tables first, then rebuilds AccountId, its index and its foreign key,
        /// which is the reverse of Up.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "dext_cd9323ac51be49ef990bde85350b4ed6");

            migrationBuilder.DropTable(
                name: "ReceiveEndpoint_cd9323ac51be49ef990bde85350b4ed6");

            // Restored as nullable with no default, so existing ProbeAccount rows get NULL and the
            // values dropped by Up do not return.
            migrationBuilder.AddColumn<Guid>(
                name: "AccountId",
                table: "ProbeAccount",
                type: "TEXT",
                nullable: true);

            migrationBuilder.CreateIndex(
                name: "IX_ProbeAccount_AccountId",
                table: "ProbeAccount",
                column: "AccountId");

            // Added last because it needs the column to exist.
            migrationBuilder.AddForeignKey(
                name: "FK_ProbeAccount_Account_AccountId",
                table: "ProbeAccount",
                column: "AccountId",
                principalTable: "ProbeAccount",
                principalColumn: "Id");
        }
    }
}
