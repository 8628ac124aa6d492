/*
 * Adds an EnableArpDiscovery flag to SnmpScanSettings and seeds a linked chain of rows in Up. The
 * chain is a settings row, a credential whose ParentTemplateId points at it, and a range whose
 * CredentialId points at that credential. The inserts run in that order so each referenced Id
 * already exists. Down drops the column again.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Miletra.Discovery.Hub.Persistence.Migrations
{
    public partial class ArpProtocol : Migration
    {
        public ArpProtocol()
        {
        }

        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Being non-nullable with a default of true, every existing settings row gets ARP
            // discovery enabled.
            migrationBuilder.AddColumn<bool>(
                name: "EnableArpDiscovery",
                table: "SnmpScanSettings",
                type: "INTEGER",
                nullable: false,
                defaultValue: true);
            
            // New Guids on each run of Up, shared by the inserts below so the rows reference each
            // other.
            var genericId = Guid.NewGuid();
            var v2CredentialId = Guid.NewGuid();
            // At 100 ns per .NET tick, these are 30 s and 10 s.
            const long requestTimeoutTicks = 300000000;
            const long retryDelayTicks = 100000000;

            // The seeded settings row sets EnableArpDiscovery to false, overriding the column
            // default of true.
            migrationBuilder.InsertData(
                table: "SnmpScanSettings",
                columns: new[] { "Id", "Name", "IsDefault", "MaxRetries", "EnableArpDiscovery" },
                values: new object[] { genericId, "Generic Settings", false, (ushort)0, false }
            );
            
            migrationBuilder.InsertData(
                table: "SnmpCredentials",
                columns: new[] { "Id", "ParentTemplateId", "ChildOverridenProperties", "RequestTimeout", "RetryDelay", "Retries", "ParentTemplateType" },
                values: new object[] { v2CredentialId, genericId, -1, requestTimeoutTicks, retryDelayTicks, 3, -1 }
            );
            
            migrationBuilder.InsertData(
                table: "SnmpCredentialRanges",
                columns: new[] { "Id", "Name", "CredentialId", "ParentTemplateType", "ChildOverridenProperties", "RequestTimeout", "RetryDelay", "Retries" },
                values: new object[] { Guid.NewGuid(), "V2 Generic Range", v2CredentialId, -1, -1, requestTimeoutTicks, retryDelayTicks, 3 }
            );
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "EnableArpDiscovery",
                table: "SnmpScanSettings");
        }
    }
}
