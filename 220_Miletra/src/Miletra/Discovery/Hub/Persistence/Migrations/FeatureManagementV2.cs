/*
 * Adds a nullable AllowedDomains string column to the Organizations table when applied, and
 * removes it on rollback.
 */
#pragma warning disable

using Microsoft.EntityFrameworkCore.Migrations;

namespace Miletra.Discovery.Hub.Persistence.Migrations
{
    /// <inheritdoc />
    public partial class FeatureManagementV2 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing Organizations rows stay valid without a default value.
            migrationBuilder.AddColumn<string>(
                name: "AllowedDomains",
                table: "Organizations",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rollback discards any AllowedDomains values stored since Up ran.
            migrationBuilder.DropColumn(
                name: "AllowedDomains",
                table: "Organizations");
        }
    }
}
