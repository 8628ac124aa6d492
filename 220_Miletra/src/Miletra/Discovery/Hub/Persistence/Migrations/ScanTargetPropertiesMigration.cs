/*
 * Copies two per-target values from ScanTargets columns into the Properties key/value table, one
 * row per non-null value, keyed by instance, target and a fixed key string. Down is empty, so
 * reverting this migration changes no data.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Miletra.Discovery.Hub.Persistence.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(HubContext))]
    [Migration("20250207070517_ScanTargetPropertiesMigration")]
    public partial class ScanTargetPropertiesMigration : Migration
    {
        public ScanTargetPropertiesMigration()
        {
        }
        
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The selected columns map to the insert list by position, not by the Key and Value
            // aliases. Properties is keyed on (Instance, Target, Key), so an existing row with the
            // same key fails the whole insert.
            migrationBuilder.Sql(@"
            INSERT INTO Properties ([Instance], [Target], [Key], [Value])
            SELECT [Instance], [Target], 'authentication.method' AS Key, [authenticationMethod] AS Value
            FROM dbo.ScanTargets
            WHERE [authenticationMethod] IS NOT NULL;

            INSERT INTO Properties ([Instance], [Target], [Key], [Value])
            SELECT [Instance], [Target], 'host.address' AS Key, [hostAddress] AS Value
            FROM dbo.ScanTargets
            WHERE [hostAddress] IS NOT NULL
        ");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
