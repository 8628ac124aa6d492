/*
 * Rebuilds the Properties table without its ScanTargetId column, keeping every other column and
 * all existing rows. The Up step runs a single raw SQL batch, and Down is empty, so rolling back
 * does not restore the column.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Miletra.Discovery.Hub.Persistence.Migrations
{
    /// <inheritdoc />
    public partial class ScanTargetPropertiesMigrationCIDRUpdate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The order matters: the new table is built and filled before the old one is dropped,
            // and the rename can only follow the drop once the name is free. The primary key and
            // foreign key keep their "_new" constraint names after the rename. The AsmId index is
            // recreated because it went away with the dropped table.
            migrationBuilder.Sql(
                @"-- Remove ScanTargetId column from Properties table

                CREATE TABLE ""Properties_new"" ( -- Create a new table without the ScanTargetId column
                    ""Id"" varchar(36) NOT NULL CONSTRAINT ""PK_Properties_new"" PRIMARY KEY,
                    ""AsmId"" varchar(36) NULL,
                    ""Category"" TEXT NULL,
                    ""Field"" TEXT NULL,
                    ""Sequence"" INTEGER NOT NULL,
                    ""Text"" TEXT NULL,
                    ""Value"" TEXT NULL,
                    CONSTRAINT ""FK_Properties_new_AssetMetaDatas_AsmId"" FOREIGN KEY (""AsmId"") REFERENCES ""AssetMetaDatas"" (""Id"")
                );

                INSERT INTO ""Properties_new"" -- Copy data from the old table to the new one
                (""Id"", ""AsmId"", ""Category"", ""Field"", ""Sequence"", ""Text"", ""Value"")
                SELECT ""Id"", ""AsmId"", ""Category"", ""Field"", ""Sequence"", ""Text"", ""Value""
                FROM ""Properties"";

                DROP TABLE ""Properties""; -- Drop the old table

                ALTER TABLE ""Properties_new"" RENAME TO ""Properties""; -- Rename the new table to the original name

                CREATE INDEX ""IX_Properties_AsmId"" -- Recreate indexes and foreign key constraints
                    ON ""Properties"" (""AsmId"");
                ");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
