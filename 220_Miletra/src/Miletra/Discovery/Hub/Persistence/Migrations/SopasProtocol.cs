/*
 * Seeds the database with a discovery protocol named "SOPAS", one discovery method type linked to
 * it and one discovery run linked to that method, all inside an Entity Framework Core migration
 * for HubContext. Up creates the three keys first and then inserts the rows in dependency order,
 * so each row can refer to the one before it. BuildTargetModel rebuilds the model as it stood at
 * this migration by registering entities under names returned by StringTable.Get, with one
 * ConfigureEntityNN delegate per call.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using NodaTime;
using System.Diagnostics.CodeAnalysis;

#nullable disable

namespace Miletra.Discovery.Hub.Persistence.Migrations
{

	[DbContext(typeof(HubContext))]
	[Migration("20240201093120_SopasProtocol")]
	[ExcludeFromCodeCoverage]
	public partial class SopasProtocol : Migration
	{
		public SopasProtocol()
			: base()
		{
		}

        /// <summary>
        /// Inserts three rows, parent before child: the protocol type, then the method type that
        /// stores its Id, then the run that stores the method type's Id.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The keys are random on each run of the migration, so they differ from one database
            // to the next, and later code cannot find these rows by a fixed Id.
            var discoveryProtocolTypeId = Guid.NewGuid();
            var discoveryMethodTypeId = Guid.NewGuid();
            // These values are stored as TimeSpan ticks at 10,000,000 per second, so 30 s gives
            // 300,000,000 and the 10 s timeout below gives 100,000,000.
            var interval = Duration.FromSeconds(30).ToTimeSpan().Ticks;
            var timeout = Duration.FromSeconds(10).ToTimeSpan().Ticks;

            // This becomes the Id of the discovery run row; nothing else in Up refers to it.
            var maxRunInstanceId = Guid.NewGuid();
            // Values bind to columns by position, so both arrays must keep the same order.
            // Priority is passed as an unsigned 16-bit zero rather than an int literal.
            migrationBuilder.InsertData(
                table: "DiscoveryProtocolType_DiscoveryProtocolType",
                columns: ["Id", "Name", "IsFixed", "Priority", "IsSubnetProtocol"],
                values: [discoveryProtocolTypeId, "SOPAS", true, Convert.ToUInt16(0), false]);

            // DiscoveryProtocolTypeId takes the key inserted just above. This is why the protocol
            // row has to be inserted first.
            migrationBuilder.InsertData(
                table: "DiscoveryMethodType_DiscoveryMethodType",
                columns: ["Id", "DiscoveryProtocolTypeId", "Port", "Interval", "Timeout", "MaxThread", "Mode"],
                values: [discoveryMethodTypeId, discoveryProtocolTypeId, -1, interval, timeout, 3, -1]);

            // DiscoveryRunTargetId takes the method type's key. The run repeats that row's
            // interval, timeout and MaxThread of 3. Mode and Port swap places compared with the
            // previous insert, but both values are -1, so the swap does not change the stored
            // data.
            migrationBuilder.InsertData(
                table: "DiscoveryRuns_DiscoveryRun",
                columns: ["Id", "Name", "DiscoveryRunTargetId", "Mode", "Port", "Interval", "Timeout", "MaxThread"],
                values: [maxRunInstanceId, "SOPAS general UDP request", discoveryMethodTypeId, -1, -1, interval, timeout, 3]);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }

		/// <summary>
		/// Called by Entity Framework Core to recreate the model snapshot for this migration; it
		/// does not touch the database.
		/// </summary>
		protected override void BuildTargetModel(ModelBuilder modelBuilder)
		{
#pragma warning disable 612, 618
			modelBuilder
				.HasAnnotation("ProductVersion", "8.0.0");

			// Each call finds or adds the entity type with the looked-up name and runs its
			// delegate on that entity's builder.
			modelBuilder.Entity(StringTable.Get(-1523974838), ConfigureEntity01);
			modelBuilder.Entity(StringTable.Get(-1524006900), ConfigureEntity02);
			modelBuilder.Entity(StringTable.Get(-1524006788), ConfigureEntity03);
			modelBuilder.Entity(StringTable.Get(-1524005968), ConfigureEntity04);
			modelBuilder.Entity(StringTable.Get(-1524005908), ConfigureEntity05);
			modelBuilder.Entity(StringTable.Get(-1523976748), ConfigureEntity06);
			modelBuilder.Entity(StringTable.Get(-1524006094), ConfigureEntity07);
			modelBuilder.Entity(StringTable.Get(-1524006027), ConfigureEntity08);
			modelBuilder.Entity(StringTable.Get(-1524006274), ConfigureEntity09);
			modelBuilder.Entity(StringTable.Get(-1524003415), ConfigureEntity10);
			modelBuilder.Entity(StringTable.Get(-1524003430), ConfigureEntity11);
			modelBuilder.Entity(StringTable.Get(-1524005256), ConfigureEntity12);
			modelBuilder.Entity(StringTable.Get(-1524005097), ConfigureEntity13);
			modelBuilder.Entity(StringTable.Get(-1524005215), ConfigureEntity14);
			modelBuilder.Entity(StringTable.Get(-1524005472), ConfigureEntity15);
			modelBuilder.Entity(StringTable.Get(-1524003378), ConfigureEntity16);
			modelBuilder.Entity(StringTable.Get(-1524004920), ConfigureEntity17);
			modelBuilder.Entity(StringTable.Get(-1524005538), ConfigureEntity18);
			modelBuilder.Entity(StringTable.Get(-1524003584), ConfigureEntity19);
			modelBuilder.Entity(StringTable.Get(-1524003459), ConfigureEntity20);
			modelBuilder.Entity(StringTable.Get(-1524005598), ConfigureEntity21);
			modelBuilder.Entity(StringTable.Get(-1524003672), ConfigureEntity22);
			modelBuilder.Entity(StringTable.Get(-1524005749), ConfigureEntity23);
			modelBuilder.Entity(StringTable.Get(-1524005687), ConfigureEntity24);
			modelBuilder.Entity(StringTable.Get(-1524005162), ConfigureEntity25);
			modelBuilder.Entity(StringTable.Get(-1524003811), ConfigureEntity26);
			modelBuilder.Entity(StringTable.Get(-1524003717), ConfigureEntity27);
			modelBuilder.Entity(StringTable.Get(-1524003027), ConfigureEntity28);
			modelBuilder.Entity(StringTable.Get(-1524003060), ConfigureEntity29);
			modelBuilder.Entity(StringTable.Get(-1524002960), ConfigureEntity30);
			modelBuilder.Entity(StringTable.Get(-1524003225), ConfigureEntity31);
			modelBuilder.Entity(StringTable.Get(-1524002899), ConfigureEntity32);
			modelBuilder.Entity(StringTable.Get(-1524000868), ConfigureEntity33);
			modelBuilder.Entity(StringTable.Get(-1524001179), ConfigureEntity34);
			modelBuilder.Entity(StringTable.Get(-1524001195), ConfigureEntity35);
			modelBuilder.Entity(StringTable.Get(-1524005220), ConfigureEntity36);

			// Every key in this group also appears earlier, so each delegate adds configuration to
			// an entity that has already been registered. This group therefore has to run after
			// the first one.
			modelBuilder.Entity(StringTable.Get(-1523974838), ConfigureEntity37);
			modelBuilder.Entity(StringTable.Get(-1524005097), ConfigureEntity38);
			modelBuilder.Entity(StringTable.Get(-1524005215), ConfigureEntity39);
			modelBuilder.Entity(StringTable.Get(-1524005472), ConfigureEntity40);
			modelBuilder.Entity(StringTable.Get(-1524003378), ConfigureEntity41);
			modelBuilder.Entity(StringTable.Get(-1524005538), ConfigureEntity42);
			modelBuilder.Entity(StringTable.Get(-1524003584), ConfigureEntity43);
			modelBuilder.Entity(StringTable.Get(-1524005749), ConfigureEntity44);
			modelBuilder.Entity(StringTable.Get(-1524003060), ConfigureEntity45);
			modelBuilder.Entity(StringTable.Get(-1524002960), ConfigureEntity46);
			modelBuilder.Entity(StringTable.Get(-1524003225), ConfigureEntity47);
			modelBuilder.Entity(StringTable.Get(-1524000868), ConfigureEntity48);
			modelBuilder.Entity(StringTable.Get(-1524001179), ConfigureEntity49);
			modelBuilder.Entity(StringTable.Get(-1524001195), ConfigureEntity50);
			modelBuilder.Entity(StringTable.Get(-1524005220), ConfigureEntity51);

			// The keys here repeat earlier ones again, so this third pass also builds on entities
			// that are already registered, and it must come last.
			modelBuilder.Entity(StringTable.Get(-1524005097), ConfigureEntity52);
			modelBuilder.Entity(StringTable.Get(-1524005472), ConfigureEntity53);
			modelBuilder.Entity(StringTable.Get(-1524004920), ConfigureEntity54);
			modelBuilder.Entity(StringTable.Get(-1524003027), ConfigureEntity55);
			modelBuilder.Entity(StringTable.Get(-1524005220), ConfigureEntity56);
#pragma warning restore 612, 618
		}
	}
}
