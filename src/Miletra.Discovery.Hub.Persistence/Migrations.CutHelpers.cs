// Stand-ins for the helper members the obfuscator cut out of 13 migration classes of 220 (their BuildTargetModel
// snapshots name entity names and configurator methods that are not in the first commit). The migrations are
// compiled only: the hub creates its database from the model (EnsureCreated) and never runs them, so these
// configure nothing, and each entity name is a neutral name made from the member's own name.
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Miletra.Discovery.Hub.Persistence.Migrations;

public partial class AddSensorDomain
{
    private static void ConfigureEntityType03(EntityTypeBuilder b) { }
    private static void ConfigureEntityType04(EntityTypeBuilder b) { }
    private static void ConfigureEntityType05(EntityTypeBuilder b) { }
    private static void ConfigureEntityType06(EntityTypeBuilder b) { }
    private static void ConfigureEntityType07(EntityTypeBuilder b) { }
    private static void ConfigureEntityType08(EntityTypeBuilder b) { }
    private static void ConfigureEntityType09(EntityTypeBuilder b) { }
    private static void ConfigureEntityType10(EntityTypeBuilder b) { }
    private static void ConfigureEntityType11(EntityTypeBuilder b) { }
    private static void ConfigureEntityType12(EntityTypeBuilder b) { }
    private static void ConfigureEntityType12Navigations(EntityTypeBuilder b) { }
    private static void ConfigureEntityType12Relationships(EntityTypeBuilder b) { }
    private static void ConfigureEntityType13(EntityTypeBuilder b) { }
    private static void ConfigureEntityType13Relationships(EntityTypeBuilder b) { }
    private static void ConfigureEntityType14(EntityTypeBuilder b) { }
    private static void ConfigureEntityType15(EntityTypeBuilder b) { }
    private static void ConfigureEntityType16(EntityTypeBuilder b) { }
    private static void ConfigureEntityType16Relationships(EntityTypeBuilder b) { }
    private static void ConfigureEntityType17(EntityTypeBuilder b) { }
    private static void ConfigureEntityType17Navigations(EntityTypeBuilder b) { }
    private static void ConfigureEntityType17Relationships(EntityTypeBuilder b) { }
    private static void ConfigureEntityType18(EntityTypeBuilder b) { }
    private static void ConfigureEntityType18Relationships(EntityTypeBuilder b) { }
    private static void ConfigureEntityType19(EntityTypeBuilder b) { }
    private static void ConfigureEntityType19Relationships(EntityTypeBuilder b) { }
    private static void ConfigureEntityType20(EntityTypeBuilder b) { }
    private static void ConfigureEntityType20Navigations(EntityTypeBuilder b) { }
    private static void ConfigureEntityType21(EntityTypeBuilder b) { }
    private static void ConfigureEntityType21Relationships(EntityTypeBuilder b) { }
    private static void ConfigureEntityType22(EntityTypeBuilder b) { }
    private static void ConfigureEntityType22Relationships(EntityTypeBuilder b) { }
    private static void ConfigureEntityType23(EntityTypeBuilder b) { }
    private static void ConfigureEntityType23Relationships(EntityTypeBuilder b) { }
    private static void ConfigureEntityType24(EntityTypeBuilder b) { }
    private static void ConfigureEntityType25(EntityTypeBuilder b) { }
    private static void ConfigureEntityType25Relationships(EntityTypeBuilder b) { }
    private static void ConfigureEntityType26(EntityTypeBuilder b) { }
    private static void ConfigureEntityType26Relationships(EntityTypeBuilder b) { }
    private static void ConfigurePingable(EntityTypeBuilder b) { }
    private static void ConfigurePingableLink(EntityTypeBuilder b) { }
    private static void ConfigurePingableLinkRelationships(EntityTypeBuilder b) { }
    private static void ConfigurePingableRelationships(EntityTypeBuilder b) { }
    private static string EntityType03 => nameof(EntityType03);
    private static string EntityType04 => nameof(EntityType04);
    private static string EntityType05 => nameof(EntityType05);
    private static string EntityType06 => nameof(EntityType06);
    private static string EntityType07 => nameof(EntityType07);
    private static string EntityType08 => nameof(EntityType08);
    private static string EntityType09 => nameof(EntityType09);
    private static string EntityType10 => nameof(EntityType10);
    private static string EntityType11 => nameof(EntityType11);
    private static string EntityType12 => nameof(EntityType12);
    private static string EntityType13 => nameof(EntityType13);
    private static string EntityType14 => nameof(EntityType14);
    private static string EntityType15 => nameof(EntityType15);
    private static string EntityType16 => nameof(EntityType16);
    private static string EntityType17 => nameof(EntityType17);
    private static string EntityType18 => nameof(EntityType18);
    private static string EntityType19 => nameof(EntityType19);
    private static string EntityType20 => nameof(EntityType20);
    private static string EntityType21 => nameof(EntityType21);
    private static string EntityType22 => nameof(EntityType22);
    private static string EntityType23 => nameof(EntityType23);
    private static string EntityType24 => nameof(EntityType24);
    private static string EntityType25 => nameof(EntityType25);
    private static string EntityType26 => nameof(EntityType26);
}

public partial class ComputerId
{
    private static void ConfigureEntity01(EntityTypeBuilder b) { }
    private static void ConfigureEntity02(EntityTypeBuilder b) { }
    private static void ConfigureEntity03(EntityTypeBuilder b) { }
    private static void ConfigureEntity04(EntityTypeBuilder b) { }
    private static void ConfigureEntity05(EntityTypeBuilder b) { }
    private static void ConfigureEntity06(EntityTypeBuilder b) { }
    private static void ConfigureEntity07(EntityTypeBuilder b) { }
    private static void ConfigureEntity08(EntityTypeBuilder b) { }
    private static void ConfigureEntity09(EntityTypeBuilder b) { }
    private static void ConfigureEntity10(EntityTypeBuilder b) { }
    private static void ConfigureEntity11(EntityTypeBuilder b) { }
    private static void ConfigureEntity12(EntityTypeBuilder b) { }
    private static void ConfigureEntity13(EntityTypeBuilder b) { }
    private static void ConfigureEntity14(EntityTypeBuilder b) { }
    private static void ConfigureEntity15(EntityTypeBuilder b) { }
    private static void ConfigureEntity16(EntityTypeBuilder b) { }
    private static void ConfigureEntity17(EntityTypeBuilder b) { }
    private static void ConfigureEntity18(EntityTypeBuilder b) { }
    private static void ConfigureEntity19(EntityTypeBuilder b) { }
    private static void ConfigureEntity20(EntityTypeBuilder b) { }
    private static void ConfigureEntity21(EntityTypeBuilder b) { }
    private static void ConfigureEntity22(EntityTypeBuilder b) { }
    private static void ConfigureEntity23(EntityTypeBuilder b) { }
    private static void ConfigureEntity24(EntityTypeBuilder b) { }
    private static void ConfigureEntity25(EntityTypeBuilder b) { }
    private static void ConfigureEntity26(EntityTypeBuilder b) { }
    private static void ConfigureEntity27(EntityTypeBuilder b) { }
    private static void ConfigureEntity28(EntityTypeBuilder b) { }
    private static void ConfigureEntity29(EntityTypeBuilder b) { }
    private static void ConfigureEntity30(EntityTypeBuilder b) { }
    private static void ConfigureEntity31(EntityTypeBuilder b) { }
    private static void ConfigureEntity32(EntityTypeBuilder b) { }
    private static void ConfigureEntity33(EntityTypeBuilder b) { }
    private static void ConfigureEntity34(EntityTypeBuilder b) { }
    private static void ConfigureEntity35(EntityTypeBuilder b) { }
    private static void ConfigureEntity36(EntityTypeBuilder b) { }
    private static void ConfigureEntity37(EntityTypeBuilder b) { }
    private static void ConfigureEntity38(EntityTypeBuilder b) { }
    private static void ConfigureEntity39(EntityTypeBuilder b) { }
    private static void ConfigureEntity40(EntityTypeBuilder b) { }
    private static void ConfigureEntity41(EntityTypeBuilder b) { }
    private static void ConfigureEntity42(EntityTypeBuilder b) { }
    private static void ConfigureEntity43(EntityTypeBuilder b) { }
    private static void ConfigureEntity44(EntityTypeBuilder b) { }
    private static void ConfigureEntity45(EntityTypeBuilder b) { }
    private static void ConfigureEntity46(EntityTypeBuilder b) { }
    private static void ConfigureEntity47(EntityTypeBuilder b) { }
    private static void ConfigureEntity48(EntityTypeBuilder b) { }
    private static void ConfigureEntity49(EntityTypeBuilder b) { }
    private static void ConfigureEntity50(EntityTypeBuilder b) { }
    private static void ConfigureEntity51(EntityTypeBuilder b) { }
    private static void ConfigureEntity52(EntityTypeBuilder b) { }
    private static void ConfigureEntity53(EntityTypeBuilder b) { }
    private static void ConfigureEntity54(EntityTypeBuilder b) { }
    private static void ConfigureEntity55(EntityTypeBuilder b) { }
}

public partial class FileImportConfiguration
{
    private static void ConfigureEntity01(EntityTypeBuilder b) { }
    private static void ConfigureEntity02(EntityTypeBuilder b) { }
    private static void ConfigureEntity03(EntityTypeBuilder b) { }
    private static void ConfigureEntity04(EntityTypeBuilder b) { }
    private static void ConfigureEntity05(EntityTypeBuilder b) { }
    private static void ConfigureEntity06(EntityTypeBuilder b) { }
    private static void ConfigureEntity07(EntityTypeBuilder b) { }
    private static void ConfigureEntity08(EntityTypeBuilder b) { }
    private static void ConfigureEntity09(EntityTypeBuilder b) { }
    private static void ConfigureEntity10(EntityTypeBuilder b) { }
    private static void ConfigureEntity11(EntityTypeBuilder b) { }
    private static void ConfigureEntity12(EntityTypeBuilder b) { }
    private static void ConfigureEntity13(EntityTypeBuilder b) { }
    private static void ConfigureEntity14(EntityTypeBuilder b) { }
    private static void ConfigureEntity15(EntityTypeBuilder b) { }
    private static void ConfigureEntity16(EntityTypeBuilder b) { }
    private static void ConfigureEntity17(EntityTypeBuilder b) { }
    private static void ConfigureEntity18(EntityTypeBuilder b) { }
    private static void ConfigureEntity19(EntityTypeBuilder b) { }
    private static void ConfigureEntity20(EntityTypeBuilder b) { }
    private static void ConfigureEntity21(EntityTypeBuilder b) { }
    private static void ConfigureEntity22(EntityTypeBuilder b) { }
    private static void ConfigureEntity23(EntityTypeBuilder b) { }
    private static void ConfigureEntity24(EntityTypeBuilder b) { }
    private static void ConfigureEntity25(EntityTypeBuilder b) { }
    private static void ConfigureEntity26(EntityTypeBuilder b) { }
    private static void ConfigureEntity27(EntityTypeBuilder b) { }
    private static void ConfigureEntity28(EntityTypeBuilder b) { }
    private static void ConfigureEntity29(EntityTypeBuilder b) { }
    private static void ConfigureEntity30(EntityTypeBuilder b) { }
    private static void ConfigureEntity31(EntityTypeBuilder b) { }
    private static void ConfigureEntity32(EntityTypeBuilder b) { }
    private static void ConfigureEntity33(EntityTypeBuilder b) { }
    private static void ConfigureEntity34(EntityTypeBuilder b) { }
    private static void ConfigureEntity35(EntityTypeBuilder b) { }
    private static void ConfigureEntity36(EntityTypeBuilder b) { }
    private static void ConfigureEntity37(EntityTypeBuilder b) { }
    private static void ConfigureEntity38(EntityTypeBuilder b) { }
    private static void ConfigureEntity39(EntityTypeBuilder b) { }
    private static void ConfigureEntity40(EntityTypeBuilder b) { }
    private static void ConfigureEntity41(EntityTypeBuilder b) { }
    private static void ConfigureEntity42(EntityTypeBuilder b) { }
    private static void ConfigureEntity43(EntityTypeBuilder b) { }
    private static void ConfigureEntity44(EntityTypeBuilder b) { }
    private static void ConfigureEntity45(EntityTypeBuilder b) { }
    private static void ConfigureEntity46(EntityTypeBuilder b) { }
    private static void ConfigureEntity47(EntityTypeBuilder b) { }
    private static void ConfigureEntity48(EntityTypeBuilder b) { }
}

public partial class FixRackslotStartingIndex
{
    private static void ConfigureEntity01(EntityTypeBuilder b) { }
    private static void ConfigureEntity02(EntityTypeBuilder b) { }
    private static void ConfigureEntity03(EntityTypeBuilder b) { }
    private static void ConfigureEntity04(EntityTypeBuilder b) { }
    private static void ConfigureEntity05(EntityTypeBuilder b) { }
    private static void ConfigureEntity06(EntityTypeBuilder b) { }
    private static void ConfigureEntity07(EntityTypeBuilder b) { }
    private static void ConfigureEntity08(EntityTypeBuilder b) { }
    private static void ConfigureEntity09(EntityTypeBuilder b) { }
    private static void ConfigureEntity10(EntityTypeBuilder b) { }
    private static void ConfigureEntity11(EntityTypeBuilder b) { }
    private static void ConfigureEntity12(EntityTypeBuilder b) { }
    private static void ConfigureEntity13(EntityTypeBuilder b) { }
    private static void ConfigureEntity14(EntityTypeBuilder b) { }
    private static void ConfigureEntity15(EntityTypeBuilder b) { }
    private static void ConfigureEntity16(EntityTypeBuilder b) { }
    private static void ConfigureEntity17(EntityTypeBuilder b) { }
    private static void ConfigureEntity18(EntityTypeBuilder b) { }
    private static void ConfigureEntity19(EntityTypeBuilder b) { }
    private static void ConfigureEntity20(EntityTypeBuilder b) { }
    private static void ConfigureEntity21(EntityTypeBuilder b) { }
    private static void ConfigureEntity22(EntityTypeBuilder b) { }
    private static void ConfigureEntity23(EntityTypeBuilder b) { }
    private static void ConfigureEntity24(EntityTypeBuilder b) { }
    private static void ConfigureEntity25(EntityTypeBuilder b) { }
    private static void ConfigureEntity26(EntityTypeBuilder b) { }
    private static void ConfigureEntity27(EntityTypeBuilder b) { }
    private static void ConfigureEntity28(EntityTypeBuilder b) { }
    private static void ConfigureEntity29(EntityTypeBuilder b) { }
    private static void ConfigureEntity30(EntityTypeBuilder b) { }
    private static void ConfigureEntity31(EntityTypeBuilder b) { }
    private static void ConfigureEntity32(EntityTypeBuilder b) { }
    private static void ConfigureEntity33(EntityTypeBuilder b) { }
    private static void ConfigureEntity34(EntityTypeBuilder b) { }
    private static void ConfigureEntity35(EntityTypeBuilder b) { }
    private static void ConfigureEntity36(EntityTypeBuilder b) { }
    private static void ConfigureEntity37(EntityTypeBuilder b) { }
    private static void ConfigureEntity38(EntityTypeBuilder b) { }
    private static void ConfigureEntity39(EntityTypeBuilder b) { }
}

public partial class HubConfigInitialComputerId
{
    private static void ConfigureEntity01(EntityTypeBuilder b) { }
    private static void ConfigureEntity02(EntityTypeBuilder b) { }
    private static void ConfigureEntity03(EntityTypeBuilder b) { }
    private static void ConfigureEntity04(EntityTypeBuilder b) { }
    private static void ConfigureEntity05(EntityTypeBuilder b) { }
    private static void ConfigureEntity06(EntityTypeBuilder b) { }
    private static void ConfigureEntity07(EntityTypeBuilder b) { }
    private static void ConfigureEntity08(EntityTypeBuilder b) { }
    private static void ConfigureEntity09(EntityTypeBuilder b) { }
    private static void ConfigureEntity10(EntityTypeBuilder b) { }
    private static void ConfigureEntity11(EntityTypeBuilder b) { }
    private static void ConfigureEntity12(EntityTypeBuilder b) { }
    private static void ConfigureEntity13(EntityTypeBuilder b) { }
    private static void ConfigureEntity14(EntityTypeBuilder b) { }
    private static void ConfigureEntity15(EntityTypeBuilder b) { }
    private static void ConfigureEntity16(EntityTypeBuilder b) { }
    private static void ConfigureEntity17(EntityTypeBuilder b) { }
    private static void ConfigureEntity18(EntityTypeBuilder b) { }
    private static void ConfigureEntity19(EntityTypeBuilder b) { }
    private static void ConfigureEntity20(EntityTypeBuilder b) { }
    private static void ConfigureEntity21(EntityTypeBuilder b) { }
    private static void ConfigureEntity22(EntityTypeBuilder b) { }
    private static void ConfigureEntity23(EntityTypeBuilder b) { }
    private static void ConfigureEntity24(EntityTypeBuilder b) { }
    private static void ConfigureEntity25(EntityTypeBuilder b) { }
    private static void ConfigureEntity26(EntityTypeBuilder b) { }
    private static void ConfigureEntity27(EntityTypeBuilder b) { }
    private static void ConfigureEntity28(EntityTypeBuilder b) { }
    private static void ConfigureEntity29(EntityTypeBuilder b) { }
    private static void ConfigureEntity30(EntityTypeBuilder b) { }
    private static void ConfigureEntity31(EntityTypeBuilder b) { }
    private static void ConfigureEntity32(EntityTypeBuilder b) { }
    private static void ConfigureEntity33(EntityTypeBuilder b) { }
    private static void ConfigureEntity34(EntityTypeBuilder b) { }
    private static void ConfigureEntity35(EntityTypeBuilder b) { }
    private static void ConfigureEntity36(EntityTypeBuilder b) { }
    private static void ConfigureEntity37(EntityTypeBuilder b) { }
    private static void ConfigureEntity38(EntityTypeBuilder b) { }
    private static void ConfigureEntity39(EntityTypeBuilder b) { }
    private static void ConfigureEntity40(EntityTypeBuilder b) { }
    private static void ConfigureEntity41(EntityTypeBuilder b) { }
    private static void ConfigureEntity42(EntityTypeBuilder b) { }
    private static void ConfigureEntity43(EntityTypeBuilder b) { }
    private static void ConfigureEntity44(EntityTypeBuilder b) { }
    private static void ConfigureEntity45(EntityTypeBuilder b) { }
    private static void ConfigureEntity46(EntityTypeBuilder b) { }
    private static void ConfigureEntity47(EntityTypeBuilder b) { }
    private static void ConfigureEntity48(EntityTypeBuilder b) { }
    private static void ConfigureEntity49(EntityTypeBuilder b) { }
    private static void ConfigureEntity50(EntityTypeBuilder b) { }
    private static void ConfigureEntity51(EntityTypeBuilder b) { }
    private static void ConfigureEntity52(EntityTypeBuilder b) { }
    private static void ConfigureEntity53(EntityTypeBuilder b) { }
    private static void ConfigureEntity54(EntityTypeBuilder b) { }
    private static void ConfigureEntity55(EntityTypeBuilder b) { }
    private static void ConfigureEntity56(EntityTypeBuilder b) { }
    private static void ConfigureEntity57(EntityTypeBuilder b) { }
    private static void ConfigureEntity58(EntityTypeBuilder b) { }
}

public partial class MelsecTcpDefaultTarget
{
    private static void ConfigureEntity01(EntityTypeBuilder b) { }
    private static void ConfigureEntity02(EntityTypeBuilder b) { }
    private static void ConfigureEntity03(EntityTypeBuilder b) { }
    private static void ConfigureEntity04(EntityTypeBuilder b) { }
    private static void ConfigureEntity05(EntityTypeBuilder b) { }
    private static void ConfigureEntity06(EntityTypeBuilder b) { }
    private static void ConfigureEntity07(EntityTypeBuilder b) { }
    private static void ConfigureEntity08(EntityTypeBuilder b) { }
    private static void ConfigureEntity09(EntityTypeBuilder b) { }
    private static void ConfigureEntity10(EntityTypeBuilder b) { }
    private static void ConfigureEntity11(EntityTypeBuilder b) { }
    private static void ConfigureEntity12(EntityTypeBuilder b) { }
    private static void ConfigureEntity13(EntityTypeBuilder b) { }
    private static void ConfigureEntity14(EntityTypeBuilder b) { }
    private static void ConfigureEntity15(EntityTypeBuilder b) { }
    private static void ConfigureEntity16(EntityTypeBuilder b) { }
    private static void ConfigureEntity17(EntityTypeBuilder b) { }
    private static void ConfigureEntity18(EntityTypeBuilder b) { }
    private static void ConfigureEntity19(EntityTypeBuilder b) { }
    private static void ConfigureEntity20(EntityTypeBuilder b) { }
    private static void ConfigureEntity21(EntityTypeBuilder b) { }
    private static void ConfigureEntity22(EntityTypeBuilder b) { }
    private static void ConfigureEntity23(EntityTypeBuilder b) { }
    private static void ConfigureEntity24(EntityTypeBuilder b) { }
    private static void ConfigureEntity25(EntityTypeBuilder b) { }
    private static void ConfigureEntity26(EntityTypeBuilder b) { }
    private static void ConfigureEntity27(EntityTypeBuilder b) { }
    private static void ConfigureEntity28(EntityTypeBuilder b) { }
    private static void ConfigureEntity29(EntityTypeBuilder b) { }
    private static void ConfigureEntity30(EntityTypeBuilder b) { }
    private static void ConfigureEntity31(EntityTypeBuilder b) { }
    private static void ConfigureEntity32(EntityTypeBuilder b) { }
    private static void ConfigureEntity33(EntityTypeBuilder b) { }
    private static void ConfigureEntity34(EntityTypeBuilder b) { }
    private static void ConfigureEntity35(EntityTypeBuilder b) { }
    private static void ConfigureEntity36(EntityTypeBuilder b) { }
    private static void ConfigureEntity37(EntityTypeBuilder b) { }
    private static void ConfigureEntity38(EntityTypeBuilder b) { }
    private static void ConfigureEntity39(EntityTypeBuilder b) { }
    private static void ConfigureEntity40(EntityTypeBuilder b) { }
}

public partial class SRTPProtocol
{
    private static void ConfigureEntity06(EntityTypeBuilder b) { }
    private static void ConfigureEntity07(EntityTypeBuilder b) { }
    private static void ConfigureEntity08(EntityTypeBuilder b) { }
    private static void ConfigureEntity09(EntityTypeBuilder b) { }
    private static void ConfigureEntity10(EntityTypeBuilder b) { }
    private static void ConfigureEntity11(EntityTypeBuilder b) { }
    private static void ConfigureEntity12(EntityTypeBuilder b) { }
    private static void ConfigureEntity13(EntityTypeBuilder b) { }
    private static void ConfigureEntity14(EntityTypeBuilder b) { }
    private static void ConfigureEntity15(EntityTypeBuilder b) { }
    private static void ConfigureEntity16(EntityTypeBuilder b) { }
    private static void ConfigureEntity17(EntityTypeBuilder b) { }
    private static void ConfigureEntity18(EntityTypeBuilder b) { }
    private static void ConfigureEntity19(EntityTypeBuilder b) { }
    private static void ConfigureEntity20(EntityTypeBuilder b) { }
    private static void ConfigureEntity21(EntityTypeBuilder b) { }
    private static void ConfigureEntity22(EntityTypeBuilder b) { }
    private static void ConfigureEntity23(EntityTypeBuilder b) { }
    private static void ConfigureEntity24(EntityTypeBuilder b) { }
    private static void ConfigureEntity25(EntityTypeBuilder b) { }
    private static void ConfigureEntity26(EntityTypeBuilder b) { }
    private static void ConfigureEntity27(EntityTypeBuilder b) { }
    private static void ConfigureEntity28(EntityTypeBuilder b) { }
    private static void ConfigureEntity29(EntityTypeBuilder b) { }
    private static void ConfigureEntity30(EntityTypeBuilder b) { }
    private static void ConfigureEntity31(EntityTypeBuilder b) { }
    private static void ConfigureEntity32(EntityTypeBuilder b) { }
    private static void ConfigureEntity33(EntityTypeBuilder b) { }
    private static void ConfigureEntity34(EntityTypeBuilder b) { }
    private static void ConfigureEntity35(EntityTypeBuilder b) { }
    private static void ConfigureEntity36(EntityTypeBuilder b) { }
    private static void ConfigureEntity37(EntityTypeBuilder b) { }
    private static void ConfigureEntity38(EntityTypeBuilder b) { }
    private static void ConfigureEntity39(EntityTypeBuilder b) { }
    private static void ConfigureEntity40(EntityTypeBuilder b) { }
    private static void ConfigureEntity41(EntityTypeBuilder b) { }
    private static void ConfigureEntity42(EntityTypeBuilder b) { }
    private static void ConfigureEntity43(EntityTypeBuilder b) { }
    private static void ConfigureEntity44(EntityTypeBuilder b) { }
    private static void ConfigureEntity45(EntityTypeBuilder b) { }
    private static void ConfigureEntity46(EntityTypeBuilder b) { }
    private static void ConfigureEntity47(EntityTypeBuilder b) { }
    private static void ConfigureEntity48(EntityTypeBuilder b) { }
    private static void ConfigureEntity49(EntityTypeBuilder b) { }
    private static void ConfigureEntity50(EntityTypeBuilder b) { }
    private static void ConfigureEntity51(EntityTypeBuilder b) { }
    private static void ConfigureEntity52(EntityTypeBuilder b) { }
    private static void ConfigureEntity53(EntityTypeBuilder b) { }
    private static void ConfigureEntity54(EntityTypeBuilder b) { }
    private static void ConfigureEntity55(EntityTypeBuilder b) { }
}

public partial class ScanCredentialChange
{
    private static void ConfigureEntity01(EntityTypeBuilder b) { }
    private static void ConfigureEntity02(EntityTypeBuilder b) { }
    private static void ConfigureEntity03(EntityTypeBuilder b) { }
    private static void ConfigureEntity04(EntityTypeBuilder b) { }
    private static void ConfigureEntity05(EntityTypeBuilder b) { }
    private static void ConfigureEntity06(EntityTypeBuilder b) { }
    private static void ConfigureEntity07(EntityTypeBuilder b) { }
    private static void ConfigureEntity08(EntityTypeBuilder b) { }
    private static void ConfigureEntity09(EntityTypeBuilder b) { }
    private static void ConfigureEntity10(EntityTypeBuilder b) { }
    private static void ConfigureEntity11(EntityTypeBuilder b) { }
    private static void ConfigureEntity12(EntityTypeBuilder b) { }
    private static void ConfigureEntity13(EntityTypeBuilder b) { }
    private static void ConfigureEntity14(EntityTypeBuilder b) { }
    private static void ConfigureEntity15(EntityTypeBuilder b) { }
    private static void ConfigureEntity16(EntityTypeBuilder b) { }
    private static void ConfigureEntity17(EntityTypeBuilder b) { }
    private static void ConfigureEntity18(EntityTypeBuilder b) { }
    private static void ConfigureEntity19(EntityTypeBuilder b) { }
    private static void ConfigureEntity20(EntityTypeBuilder b) { }
    private static void ConfigureEntity21(EntityTypeBuilder b) { }
    private static void ConfigureEntity22(EntityTypeBuilder b) { }
    private static void ConfigureEntity23(EntityTypeBuilder b) { }
    private static void ConfigureEntity24(EntityTypeBuilder b) { }
    private static void ConfigureEntity25(EntityTypeBuilder b) { }
    private static void ConfigureEntity26(EntityTypeBuilder b) { }
    private static void ConfigureEntity27(EntityTypeBuilder b) { }
    private static void ConfigureEntity28(EntityTypeBuilder b) { }
    private static void ConfigureEntity29(EntityTypeBuilder b) { }
    private static void ConfigureEntity30(EntityTypeBuilder b) { }
    private static void ConfigureEntity31(EntityTypeBuilder b) { }
    private static void ConfigureEntity32(EntityTypeBuilder b) { }
    private static void ConfigureEntity33(EntityTypeBuilder b) { }
    private static void ConfigureEntity34(EntityTypeBuilder b) { }
    private static void ConfigureEntity35(EntityTypeBuilder b) { }
    private static void ConfigureEntity36(EntityTypeBuilder b) { }
    private static void ConfigureEntity37(EntityTypeBuilder b) { }
    private static void ConfigureEntity38(EntityTypeBuilder b) { }
    private static void ConfigureEntity39(EntityTypeBuilder b) { }
    private static void ConfigureEntity40(EntityTypeBuilder b) { }
    private static void ConfigureEntity41(EntityTypeBuilder b) { }
    private static void ConfigureEntity42(EntityTypeBuilder b) { }
    private static void ConfigureEntity43(EntityTypeBuilder b) { }
    private static void ConfigureEntity44(EntityTypeBuilder b) { }
    private static void ConfigureEntity45(EntityTypeBuilder b) { }
    private static void ConfigureEntity46(EntityTypeBuilder b) { }
    private static void ConfigureEntity47(EntityTypeBuilder b) { }
    private static void ConfigureEntity48(EntityTypeBuilder b) { }
    private static void ConfigureEntity49(EntityTypeBuilder b) { }
    private static void ConfigureEntity50(EntityTypeBuilder b) { }
    private static void ConfigureEntity51(EntityTypeBuilder b) { }
    private static void ConfigureEntity52(EntityTypeBuilder b) { }
    private static void ConfigureEntity53(EntityTypeBuilder b) { }
    private static void ConfigureEntity54(EntityTypeBuilder b) { }
    private static void ConfigureEntity55(EntityTypeBuilder b) { }
}

public partial class ScanSummary
{
    private static void ConfigureEntity01(EntityTypeBuilder b) { }
    private static void ConfigureEntity02(EntityTypeBuilder b) { }
    private static void ConfigureEntity03(EntityTypeBuilder b) { }
    private static void ConfigureEntity04(EntityTypeBuilder b) { }
    private static void ConfigureEntity05(EntityTypeBuilder b) { }
    private static void ConfigureEntity06(EntityTypeBuilder b) { }
    private static void ConfigureEntity07(EntityTypeBuilder b) { }
    private static void ConfigureEntity08(EntityTypeBuilder b) { }
    private static void ConfigureEntity09(EntityTypeBuilder b) { }
    private static void ConfigureEntity10(EntityTypeBuilder b) { }
    private static void ConfigureEntity11(EntityTypeBuilder b) { }
    private static void ConfigureEntity12(EntityTypeBuilder b) { }
    private static void ConfigureEntity13(EntityTypeBuilder b) { }
    private static void ConfigureEntity14(EntityTypeBuilder b) { }
    private static void ConfigureEntity15(EntityTypeBuilder b) { }
    private static void ConfigureEntity16(EntityTypeBuilder b) { }
    private static void ConfigureEntity17(EntityTypeBuilder b) { }
    private static void ConfigureEntity18(EntityTypeBuilder b) { }
    private static void ConfigureEntity19(EntityTypeBuilder b) { }
    private static void ConfigureEntity20(EntityTypeBuilder b) { }
    private static void ConfigureEntity21(EntityTypeBuilder b) { }
    private static void ConfigureEntity22(EntityTypeBuilder b) { }
    private static void ConfigureEntity23(EntityTypeBuilder b) { }
    private static void ConfigureEntity24(EntityTypeBuilder b) { }
    private static void ConfigureEntity25(EntityTypeBuilder b) { }
    private static void ConfigureEntity26(EntityTypeBuilder b) { }
    private static void ConfigureEntity27(EntityTypeBuilder b) { }
    private static void ConfigureEntity28(EntityTypeBuilder b) { }
    private static void ConfigureEntity29(EntityTypeBuilder b) { }
    private static void ConfigureEntity30(EntityTypeBuilder b) { }
    private static void ConfigureEntity31(EntityTypeBuilder b) { }
    private static void ConfigureEntity32(EntityTypeBuilder b) { }
    private static void ConfigureEntity33(EntityTypeBuilder b) { }
    private static void ConfigureEntity34(EntityTypeBuilder b) { }
    private static void ConfigureEntity35(EntityTypeBuilder b) { }
    private static void ConfigureEntity36(EntityTypeBuilder b) { }
    private static void ConfigureEntity37(EntityTypeBuilder b) { }
    private static void ConfigureEntity38(EntityTypeBuilder b) { }
    private static void ConfigureEntity39(EntityTypeBuilder b) { }
}

public partial class SensorRestrictions
{
    private static void ConfigureEntity01(EntityTypeBuilder b) { }
    private static void ConfigureEntity02(EntityTypeBuilder b) { }
    private static void ConfigureEntity03(EntityTypeBuilder b) { }
    private static void ConfigureEntity04(EntityTypeBuilder b) { }
    private static void ConfigureEntity05(EntityTypeBuilder b) { }
    private static void ConfigureEntity06(EntityTypeBuilder b) { }
    private static void ConfigureEntity07(EntityTypeBuilder b) { }
    private static void ConfigureEntity08(EntityTypeBuilder b) { }
    private static void ConfigureEntity09(EntityTypeBuilder b) { }
    private static void ConfigureEntity10(EntityTypeBuilder b) { }
    private static void ConfigureEntity11(EntityTypeBuilder b) { }
    private static void ConfigureEntity12(EntityTypeBuilder b) { }
    private static void ConfigureEntity13(EntityTypeBuilder b) { }
    private static void ConfigureEntity14(EntityTypeBuilder b) { }
    private static void ConfigureEntity15(EntityTypeBuilder b) { }
    private static void ConfigureEntity16(EntityTypeBuilder b) { }
    private static void ConfigureEntity17(EntityTypeBuilder b) { }
    private static void ConfigureEntity18(EntityTypeBuilder b) { }
    private static void ConfigureEntity19(EntityTypeBuilder b) { }
    private static void ConfigureEntity20(EntityTypeBuilder b) { }
    private static void ConfigureEntity21(EntityTypeBuilder b) { }
    private static void ConfigureEntity22(EntityTypeBuilder b) { }
    private static void ConfigureEntity23(EntityTypeBuilder b) { }
    private static void ConfigureEntity24(EntityTypeBuilder b) { }
    private static void ConfigureEntity25(EntityTypeBuilder b) { }
    private static void ConfigureEntity26(EntityTypeBuilder b) { }
    private static void ConfigureEntity27(EntityTypeBuilder b) { }
    private static void ConfigureEntity28(EntityTypeBuilder b) { }
    private static void ConfigureEntity29(EntityTypeBuilder b) { }
    private static void ConfigureEntity30(EntityTypeBuilder b) { }
    private static void ConfigureEntity31(EntityTypeBuilder b) { }
    private static void ConfigureEntity32(EntityTypeBuilder b) { }
    private static void ConfigureEntity33(EntityTypeBuilder b) { }
    private static void ConfigureEntity34(EntityTypeBuilder b) { }
    private static void ConfigureEntity35(EntityTypeBuilder b) { }
    private static void ConfigureEntity36(EntityTypeBuilder b) { }
    private static void ConfigureEntity37(EntityTypeBuilder b) { }
    private static void ConfigureEntity38(EntityTypeBuilder b) { }
    private static void ConfigureEntity39(EntityTypeBuilder b) { }
    private static void ConfigureEntity40(EntityTypeBuilder b) { }
    private static void ConfigureEntity41(EntityTypeBuilder b) { }
    private static void ConfigureEntity42(EntityTypeBuilder b) { }
    private static void ConfigureEntity43(EntityTypeBuilder b) { }
    private static void ConfigureEntity44(EntityTypeBuilder b) { }
    private static void ConfigureEntity45(EntityTypeBuilder b) { }
    private static void ConfigureEntity46(EntityTypeBuilder b) { }
    private static void ConfigureEntity47(EntityTypeBuilder b) { }
    private static void ConfigureEntity48(EntityTypeBuilder b) { }
    private static void ConfigureEntity49(EntityTypeBuilder b) { }
    private static void ConfigureEntity50(EntityTypeBuilder b) { }
    private static void ConfigureEntity51(EntityTypeBuilder b) { }
    private static void ConfigureEntity52(EntityTypeBuilder b) { }
    private static void ConfigureEntity53(EntityTypeBuilder b) { }
    private static void ConfigureEntity54(EntityTypeBuilder b) { }
    private static void ConfigureEntity55(EntityTypeBuilder b) { }
}

public partial class SopasProtocol
{
    private static void ConfigureEntity01(EntityTypeBuilder b) { }
    private static void ConfigureEntity02(EntityTypeBuilder b) { }
    private static void ConfigureEntity03(EntityTypeBuilder b) { }
    private static void ConfigureEntity04(EntityTypeBuilder b) { }
    private static void ConfigureEntity05(EntityTypeBuilder b) { }
    private static void ConfigureEntity06(EntityTypeBuilder b) { }
    private static void ConfigureEntity07(EntityTypeBuilder b) { }
    private static void ConfigureEntity08(EntityTypeBuilder b) { }
    private static void ConfigureEntity09(EntityTypeBuilder b) { }
    private static void ConfigureEntity10(EntityTypeBuilder b) { }
    private static void ConfigureEntity11(EntityTypeBuilder b) { }
    private static void ConfigureEntity12(EntityTypeBuilder b) { }
    private static void ConfigureEntity13(EntityTypeBuilder b) { }
    private static void ConfigureEntity14(EntityTypeBuilder b) { }
    private static void ConfigureEntity15(EntityTypeBuilder b) { }
    private static void ConfigureEntity16(EntityTypeBuilder b) { }
    private static void ConfigureEntity17(EntityTypeBuilder b) { }
    private static void ConfigureEntity18(EntityTypeBuilder b) { }
    private static void ConfigureEntity19(EntityTypeBuilder b) { }
    private static void ConfigureEntity20(EntityTypeBuilder b) { }
    private static void ConfigureEntity21(EntityTypeBuilder b) { }
    private static void ConfigureEntity22(EntityTypeBuilder b) { }
    private static void ConfigureEntity23(EntityTypeBuilder b) { }
    private static void ConfigureEntity24(EntityTypeBuilder b) { }
    private static void ConfigureEntity25(EntityTypeBuilder b) { }
    private static void ConfigureEntity26(EntityTypeBuilder b) { }
    private static void ConfigureEntity27(EntityTypeBuilder b) { }
    private static void ConfigureEntity28(EntityTypeBuilder b) { }
    private static void ConfigureEntity29(EntityTypeBuilder b) { }
    private static void ConfigureEntity30(EntityTypeBuilder b) { }
    private static void ConfigureEntity31(EntityTypeBuilder b) { }
    private static void ConfigureEntity32(EntityTypeBuilder b) { }
    private static void ConfigureEntity33(EntityTypeBuilder b) { }
    private static void ConfigureEntity34(EntityTypeBuilder b) { }
    private static void ConfigureEntity35(EntityTypeBuilder b) { }
    private static void ConfigureEntity36(EntityTypeBuilder b) { }
    private static void ConfigureEntity37(EntityTypeBuilder b) { }
    private static void ConfigureEntity38(EntityTypeBuilder b) { }
    private static void ConfigureEntity39(EntityTypeBuilder b) { }
    private static void ConfigureEntity40(EntityTypeBuilder b) { }
    private static void ConfigureEntity41(EntityTypeBuilder b) { }
    private static void ConfigureEntity42(EntityTypeBuilder b) { }
    private static void ConfigureEntity43(EntityTypeBuilder b) { }
    private static void ConfigureEntity44(EntityTypeBuilder b) { }
    private static void ConfigureEntity45(EntityTypeBuilder b) { }
    private static void ConfigureEntity46(EntityTypeBuilder b) { }
    private static void ConfigureEntity47(EntityTypeBuilder b) { }
    private static void ConfigureEntity48(EntityTypeBuilder b) { }
    private static void ConfigureEntity49(EntityTypeBuilder b) { }
    private static void ConfigureEntity50(EntityTypeBuilder b) { }
    private static void ConfigureEntity51(EntityTypeBuilder b) { }
    private static void ConfigureEntity52(EntityTypeBuilder b) { }
    private static void ConfigureEntity53(EntityTypeBuilder b) { }
    private static void ConfigureEntity54(EntityTypeBuilder b) { }
    private static void ConfigureEntity55(EntityTypeBuilder b) { }
    private static void ConfigureEntity56(EntityTypeBuilder b) { }
}

public partial class StripMaintenanceConfigMigration
{
    private sealed partial class ModelConfigCache
    {
        public void ndf(EntityTypeBuilder b) { }
        public void ndg(EntityTypeBuilder b) { }
        public void ndh(EntityTypeBuilder b) { }
        public void ndi(EntityTypeBuilder b) { }
        public void ndj(EntityTypeBuilder b) { }
        public void ndk(EntityTypeBuilder b) { }
        public void ndl(EntityTypeBuilder b) { }
        public void ndm(EntityTypeBuilder b) { }
        public void ndn(EntityTypeBuilder b) { }
        public void ndo(EntityTypeBuilder b) { }
        public void ndp(EntityTypeBuilder b) { }
        public void ndq(EntityTypeBuilder b) { }
        public void ndr(EntityTypeBuilder b) { }
        public void nds(EntityTypeBuilder b) { }
        public void ndt(EntityTypeBuilder b) { }
        public void ndu(EntityTypeBuilder b) { }
        public void ndv(EntityTypeBuilder b) { }
        public void ndw(EntityTypeBuilder b) { }
        public void ndx(EntityTypeBuilder b) { }
        public void ndy(EntityTypeBuilder b) { }
        public void ndz(EntityTypeBuilder b) { }
        public void nea(EntityTypeBuilder b) { }
        public void neb(EntityTypeBuilder b) { }
        public void nec(EntityTypeBuilder b) { }
        public void ned(EntityTypeBuilder b) { }
        public void nee(EntityTypeBuilder b) { }
        public void nef(EntityTypeBuilder b) { }
        public void neg(EntityTypeBuilder b) { }
        public void neh(EntityTypeBuilder b) { }
        public void nei(EntityTypeBuilder b) { }
        public void nej(EntityTypeBuilder b) { }
        public void nek(EntityTypeBuilder b) { }
        public void nel(EntityTypeBuilder b) { }
        public void nem(EntityTypeBuilder b) { }
        public void nen(EntityTypeBuilder b) { }
        public void neo(EntityTypeBuilder b) { }
        public void nep(EntityTypeBuilder b) { }
        public void neq(EntityTypeBuilder b) { }
        public void ner(EntityTypeBuilder b) { }
        public void nes(EntityTypeBuilder b) { }
        public void net(EntityTypeBuilder b) { }
        public void neu(EntityTypeBuilder b) { }
        public void nev(EntityTypeBuilder b) { }
        public void nex(EntityTypeBuilder b) { }
        public void ney(EntityTypeBuilder b) { }
        public void nez(EntityTypeBuilder b) { }
        public void nfa(EntityTypeBuilder b) { }
        public void nfb(EntityTypeBuilder b) { }
        public void nfc(EntityTypeBuilder b) { }
        public void nfd(EntityTypeBuilder b) { }
        public void nfe(EntityTypeBuilder b) { }
        public void nff(EntityTypeBuilder b) { }
        public void nfg(EntityTypeBuilder b) { }
    }
}

public partial class SyncStatusOnAsset
{
    private sealed partial class EntityConfigurationCache
    {
        public void ConfigureEntity01(EntityTypeBuilder b) { }
        public void ConfigureEntity02(EntityTypeBuilder b) { }
        public void ConfigureEntity03(EntityTypeBuilder b) { }
        public void ConfigureEntity04(EntityTypeBuilder b) { }
        public void ConfigureEntity05(EntityTypeBuilder b) { }
        public void ConfigureEntity06(EntityTypeBuilder b) { }
        public void ConfigureEntity07(EntityTypeBuilder b) { }
        public void ConfigureEntity08(EntityTypeBuilder b) { }
        public void ConfigureEntity09(EntityTypeBuilder b) { }
        public void ConfigureEntity10(EntityTypeBuilder b) { }
        public void ConfigureEntity11(EntityTypeBuilder b) { }
        public void ConfigureEntity12(EntityTypeBuilder b) { }
        public void ConfigureEntity13(EntityTypeBuilder b) { }
        public void ConfigureEntity14(EntityTypeBuilder b) { }
        public void ConfigureEntity15(EntityTypeBuilder b) { }
        public void ConfigureEntity16(EntityTypeBuilder b) { }
        public void ConfigureEntity17(EntityTypeBuilder b) { }
        public void ConfigureEntity18(EntityTypeBuilder b) { }
        public void ConfigureEntity19(EntityTypeBuilder b) { }
        public void ConfigureEntity20(EntityTypeBuilder b) { }
        public void ConfigureEntity21(EntityTypeBuilder b) { }
        public void ConfigureEntity22(EntityTypeBuilder b) { }
        public void ConfigureEntity23(EntityTypeBuilder b) { }
        public void ConfigureEntity24(EntityTypeBuilder b) { }
        public void ConfigureEntity25(EntityTypeBuilder b) { }
        public void ConfigureEntity26(EntityTypeBuilder b) { }
        public void ConfigureEntity27(EntityTypeBuilder b) { }
        public void ConfigureEntity28(EntityTypeBuilder b) { }
        public void ConfigureEntity29(EntityTypeBuilder b) { }
        public void ConfigureEntity30(EntityTypeBuilder b) { }
        public void ConfigureEntity31(EntityTypeBuilder b) { }
        public void ConfigureEntity32(EntityTypeBuilder b) { }
        public void ConfigureEntity33(EntityTypeBuilder b) { }
        public void ConfigureEntity34(EntityTypeBuilder b) { }
        public void ConfigureEntity35(EntityTypeBuilder b) { }
        public void ConfigureEntity36(EntityTypeBuilder b) { }
    }
}
