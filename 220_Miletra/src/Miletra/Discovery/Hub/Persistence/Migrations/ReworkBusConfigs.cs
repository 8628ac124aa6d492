/*
 * Migration that gives each external data source with a trust group and protocol 1 its own bus
 * configuration through raw SQL, then links the source back to it; the three statements must run
 * in order, since the final link joins on rows inserted first.
 */
#nullable disable

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Miletra.Discovery.Hub.Persistence.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(HubContext))]
    [Migration("20230712141655_ReworkBusConfigs")]
    public class ReworkBusConfigs : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // New ids are GUIDs with dashes stripped; TrustGroup is copied into ShortSha, and both
            // dates are set to 1970-01-01. The BrokerClusterId update also affects older rows
            // whose cluster is null.
            var sql = @"insert into BusConfigs (
    BusConfigId
    , TransportType
    , Deleted
	, ShortSha
	, RunId
	, Status
	, StartDate
	, FinishDate
    , ExternalDataSourceId
    )
select 
	replace(newid(),'-','')
	, 1
	, 0
	, TrustGroup
	, null
	, 0
	, '19700101'
	, '19700101'
	, ExternalDataSourceId
from ExternalDataSources
where TrustGroup is not null
and Protocol = 1

update BusConfigs
set BrokerClusterId = 1
where BrokerClusterId is null

update ExternalDataSources
set BusConfigId = b.BusConfigId
from ExternalDataSources eds
join BusConfigs b on b.ExternalDataSourceId = eds.ExternalDataSourceId";
			// Passing false keeps the batch inside the migration's transaction.
			migrationBuilder.Sql(sql, false);
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Records the EF Core version the model snapshot was built with.
            modelBuilder.HasAnnotation("ProductVersion", "7.0.8");
		#pragma warning restore 612, 618
        }
    }
}
