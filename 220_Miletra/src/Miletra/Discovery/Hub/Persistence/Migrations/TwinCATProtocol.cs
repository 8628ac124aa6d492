/*
 * Seeds the hub database when the migration is applied: one default risk profile, then two pairs
 * of rows, each a protocol configuration followed by a protocol settings row that points back at
 * it. Both pairs share the same retry count and delay values and differ only in port and protocol
 * version. Every key is a new GUID made in Up and held in a local variable, so later inserts can
 * refer to earlier rows.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Miletra.Discovery.Hub.Persistence.Migrations
{
    /// <inheritdoc />
    [ExcludeFromCodeCoverage]
    [DbContext(typeof(HubContext))]
    [Migration("20230301150430_TwinCATProtocol")]
    public class TwinCATProtocol : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The GUID is created each time the migration runs, so this profile's id differs from
            // one database to the next and is known only through this variable.
            var riskProfile0Id = Guid.NewGuid();
            var delayFromRetryMilliseconds = TimeSpan.FromSeconds(30).Ticks;
            var delayToRetryMilliseconds = TimeSpan.FromSeconds(10).Ticks;

            // Inserted first because both configuration rows below put its id in their protocol_id
            // column.
            migrationBuilder.InsertData(
                table: "risk_profiles",
                columns: new[] { "id", "name", "active", "severity", "protected" },
                values: new object[] { riskProfile0Id, "Default Risk Profile", true, (ushort)0, true });

            var twinCatUdpId = Guid.NewGuid();
            var twinCatTcpId = Guid.NewGuid();

            // Configuration on port 48899 with protocol_version 1 and 3 retries.
            migrationBuilder.InsertData(
                table: "protocol_configurations",
                columns: new[] { "id", "protocol_id", "port", "delay_from_retry_ms", "delay_to_retry_ms", "retries", "protocol_version" },
                values: new object[] { twinCatUdpId, riskProfile0Id, 48899, delayFromRetryMilliseconds, delayToRetryMilliseconds, 3, 1 });
            // This settings row repeats the configuration's port, version, delays and retries, and
            // links to it through protocol_configuration_settings_id, so it must follow that
            // insert.
            migrationBuilder.InsertData(
                table: "protocol_settings",
                columns: new[] { "id", "name", "protocol_configuration_settings_id", "protocol_version", "port", "delay_from_retry_ms", "delay_to_retry_ms", "retries" },
                values: new object[] { twinCatTcpId, "twincat_tcp", twinCatUdpId, 1, 48899, delayFromRetryMilliseconds, delayToRetryMilliseconds, 3 });

            var twinCat2udpId = Guid.NewGuid();
            var twinCat2tcpId = Guid.NewGuid();
            
            // Second configuration, the same as the first except for port 48898 and
            // protocol_version 0.
            migrationBuilder.InsertData(
                table: "protocol_configurations",
                columns: new[] { "id", "protocol_id", "port", "delay_from_retry_ms", "delay_to_retry_ms", "retries", "protocol_version" },
                values: new object[] { twinCat2udpId, riskProfile0Id, 48898, delayFromRetryMilliseconds, delayToRetryMilliseconds, 3, 0 });
            // Paired with the configuration just above in the same way as the first settings row.
            migrationBuilder.InsertData(
                table: "protocol_settings",
                columns: new[] { "id", "name", "protocol_configuration_settings_id", "protocol_version", "port", "delay_from_retry_ms", "delay_to_retry_ms", "retries" },
                values: new object[] { twinCat2tcpId, "twincat2_tcp", twinCat2udpId, 0, 48898, delayFromRetryMilliseconds, delayToRetryMilliseconds, 3 });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
