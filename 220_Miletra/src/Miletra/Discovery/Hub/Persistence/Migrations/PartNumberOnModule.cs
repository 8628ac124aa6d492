/*
 * Migrates the Modules table: Up makes ProductId required with an empty-string default, adds an
 * optional PartNumber column, then deletes some module rows with raw SQL. Down drops PartNumber
 * and makes ProductId nullable again, but it does not restore the deleted rows.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Miletra.Discovery.Hub.Persistence.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(HubContext))]
    [Migration("20230907065122_PartNumberOnModule")]
    public class PartNumberOnModule : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // ProductId becomes NOT NULL, with "" as the column default.
            migrationBuilder.AlterColumn<string>(
                name: "ProductId",
                table: "Modules",
                type: "TEXT",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "TEXT",
                oldNullable: true);

            migrationBuilder.AddColumn<string>(
                name: "PartNumber",
                table: "Modules",
                type: "TEXT",
                nullable: true);

            // Deletes every module that has an AssetId matching an existing asset and a
            // ParentIdentifier matching an existing module. A module with an asset but no existing
            // parent is kept.
            migrationBuilder.Sql(@"delete from ""Modules"" where ""Modules"".""Identifier"" in (
	select mm.""Identifier"" from (
		select * from ""Modules"" fm
		join ""Assets"" fa on fa.""Identifier"" = fm.""AssetId""
	) mm
	join ""Modules"" m on m.""Identifier"" = mm.""ParentIdentifier""
);");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "PartNumber",
                table: "Modules");

            // Reverses the ProductId change from Up, removing both the NOT NULL rule and the
            // empty-string default.
            migrationBuilder.AlterColumn<string>(
                name: "ProductId",
                table: "Modules",
                type: "TEXT",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "TEXT",
                oldNullable: false,
                oldDefaultValue: "");
        }
    }
}
