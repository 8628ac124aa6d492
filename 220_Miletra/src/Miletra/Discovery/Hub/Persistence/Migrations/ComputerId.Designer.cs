using System;
using Miletra.Discovery.Hub.Persistence;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Miletra.Discovery.Hub.Persistence.Migrations
{
    [DbContext(typeof(HubContext))]
    [Migration("20230904113836_ComputerId")]
    public partial class ComputerId : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<Guid>(StringTable.awd(-1524002055), StringTable.awd(-1524000954), StringTable.awd(-1524001372), nullable: false, defaultValue: new Guid(StringTable.awd(-1523974746)));
            migrationBuilder.AddColumn<Guid>(StringTable.awd(-1524002055), StringTable.awd(-1524001647), StringTable.awd(-1524001372), nullable: false, defaultValue: new Guid(StringTable.awd(-1523974746)));
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(StringTable.awd(-1524002055), StringTable.awd(-1524000954));
            migrationBuilder.DropColumn(StringTable.awd(-1524002055), StringTable.awd(-1524001647));
        }

        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            modelBuilder.HasAnnotation(StringTable.awd(-1524006526), StringTable.awd(-1523976895));
            modelBuilder.Entity(StringTable.awd(-1524006900), b => ConfigureEntity01(b));
            modelBuilder.Entity(StringTable.awd(-1524006788), b => ConfigureEntity02(b));
            modelBuilder.Entity(StringTable.awd(-1524005968), b => ConfigureEntity03(b));
            modelBuilder.Entity(StringTable.awd(-1524005908), b => ConfigureEntity04(b));
            modelBuilder.Entity(StringTable.awd(-1523976748), b => ConfigureEntity05(b));
            modelBuilder.Entity(StringTable.awd(-1524006094), b => ConfigureEntity06(b));
            modelBuilder.Entity(StringTable.awd(-1524006027), b => ConfigureEntity07(b));
            modelBuilder.Entity(StringTable.awd(-1524006274), b => ConfigureEntity08(b));
            modelBuilder.Entity(StringTable.awd(-1524003415), b => ConfigureEntity09(b));
            modelBuilder.Entity(StringTable.awd(-1524003430), b => ConfigureEntity10(b));
            modelBuilder.Entity(StringTable.awd(-1524005256), b => ConfigureEntity11(b));
            modelBuilder.Entity(StringTable.awd(-1524005097), b => ConfigureEntity12(b));
            modelBuilder.Entity(StringTable.awd(-1524005215), b => ConfigureEntity13(b));
            modelBuilder.Entity(StringTable.awd(-1524005472), b => ConfigureEntity14(b));
            modelBuilder.Entity(StringTable.awd(-1524003378), b => ConfigureEntity15(b));
            modelBuilder.Entity(StringTable.awd(-1524004920), b => ConfigureEntity16(b));
            modelBuilder.Entity(StringTable.awd(-1524005538), b => ConfigureEntity17(b));
            modelBuilder.Entity(StringTable.awd(-1524003584), b => ConfigureEntity18(b));
            modelBuilder.Entity(StringTable.awd(-1524003459), b => ConfigureEntity19(b));
            modelBuilder.Entity(StringTable.awd(-1523976807), b => ConfigureEntity20(b));
            modelBuilder.Entity(StringTable.awd(-1523977617), b => ConfigureEntity21(b));
            modelBuilder.Entity(StringTable.awd(-1524005687), b => ConfigureEntity22(b));
            modelBuilder.Entity(StringTable.awd(-1524005162), b => ConfigureEntity23(b));
            modelBuilder.Entity(StringTable.awd(-1524003811), b => ConfigureEntity24(b));
            modelBuilder.Entity(StringTable.awd(-1524003717), b => ConfigureEntity25(b));
            modelBuilder.Entity(StringTable.awd(-1524003027), b => ConfigureEntity26(b));
            modelBuilder.Entity(StringTable.awd(-1524003060), b => ConfigureEntity27(b));
            modelBuilder.Entity(StringTable.awd(-1524002960), b => ConfigureEntity28(b));
            modelBuilder.Entity(StringTable.awd(-1524003225), b => ConfigureEntity29(b));
            modelBuilder.Entity(StringTable.awd(-1524002899), b => ConfigureEntity30(b));
            modelBuilder.Entity(StringTable.awd(-1523976781), b => ConfigureEntity31(b));
            modelBuilder.Entity(StringTable.awd(-1524000868), b => ConfigureEntity32(b));
            modelBuilder.Entity(StringTable.awd(-1524001179), b => ConfigureEntity33(b));
            modelBuilder.Entity(StringTable.awd(-1524001195), b => ConfigureEntity34(b));
            modelBuilder.Entity(StringTable.awd(-1524005220), b => ConfigureEntity35(b));
            modelBuilder.Entity(StringTable.awd(-1524005097), b => ConfigureEntity36(b));
            modelBuilder.Entity(StringTable.awd(-1524005215), b => ConfigureEntity37(b));
            modelBuilder.Entity(StringTable.awd(-1524005472), b => ConfigureEntity38(b));
            modelBuilder.Entity(StringTable.awd(-1524003378), b => ConfigureEntity39(b));
            modelBuilder.Entity(StringTable.awd(-1524005538), b => ConfigureEntity40(b));
            modelBuilder.Entity(StringTable.awd(-1524003584), b => ConfigureEntity41(b));
            modelBuilder.Entity(StringTable.awd(-1523977617), b => ConfigureEntity42(b));
            modelBuilder.Entity(StringTable.awd(-1524003060), b => ConfigureEntity43(b));
            modelBuilder.Entity(StringTable.awd(-1524002960), b => ConfigureEntity44(b));
            modelBuilder.Entity(StringTable.awd(-1524003225), b => ConfigureEntity45(b));
            modelBuilder.Entity(StringTable.awd(-1523976781), b => ConfigureEntity46(b));
            modelBuilder.Entity(StringTable.awd(-1524000868), b => ConfigureEntity47(b));
            modelBuilder.Entity(StringTable.awd(-1524001179), b => ConfigureEntity48(b));
            modelBuilder.Entity(StringTable.awd(-1524001195), b => ConfigureEntity49(b));
            modelBuilder.Entity(StringTable.awd(-1524005220), b => ConfigureEntity50(b));
            modelBuilder.Entity(StringTable.awd(-1524005097), b => ConfigureEntity51(b));
            modelBuilder.Entity(StringTable.awd(-1524005472), b => ConfigureEntity52(b));
            modelBuilder.Entity(StringTable.awd(-1524004920), b => ConfigureEntity53(b));
            modelBuilder.Entity(StringTable.awd(-1524003027), b => ConfigureEntity54(b));
            modelBuilder.Entity(StringTable.awd(-1524005220), b => ConfigureEntity55(b));
        }
    }
}
