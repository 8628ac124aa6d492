/*
 * Entity Framework Core migration that removes the SimulationEnabled column from the AssetProtocol
 * table on upgrade and adds it back on rollback.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Miletra.Discovery.Hub.Persistence.Migrations
{
    /// <inheritdoc />
    public partial class UpdateProtocol : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards every stored value in it, so rolling back cannot bring
            // them back.
            migrationBuilder.DropColumn(
                name: "SimulationEnabled",
                table: "AssetProtocol");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Because the restored column is non-null, every existing row is filled with 0 rather
            // than with its earlier value.
            migrationBuilder.AddColumn<int>(
                name: "SimulationEnabled",
                table: "AssetProtocol",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);
        }
    }
}
