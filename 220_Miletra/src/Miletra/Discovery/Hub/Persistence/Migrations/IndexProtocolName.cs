/*
 * An EF Core migration for HubContext that adds an index on the Protocols table's Name column in
 * Up, and removes that same index in Down so the schema can be rolled back.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Miletra.Discovery.Hub.Persistence.Migrations
{
    /// <inheritdoc />
    [ExcludeFromCodeCoverage]
    [DbContext(typeof(HubContext))]
    [Migration("20220906144942_IndexProtocolName")]
    public class IndexProtocolName : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // No unique flag is passed, so duplicate Name values stay allowed.
            migrationBuilder.CreateIndex(
                name: "IX_Protocols_JobId_Name",
                table: "Protocols",
                column: "Name");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The name must match the one used in Up, or the rollback will not find the index.
            migrationBuilder.DropIndex(
                name: "IX_Protocols_JobId_Name",
                table: "Protocols");
        }
    }
}
