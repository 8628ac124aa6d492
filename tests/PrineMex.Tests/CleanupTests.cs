using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>The cleanup the start runs (CleanUpJob), on this server's retention settings in tsysASServers.</summary>
public class CleanupTests
{
    private const string Db = "miletra_test_cleanup";

    [Fact]
    public Task Asset_radar_cleanup_deletes_this_servers_radar_assets_not_seen_for_its_days() => RunService(Db, 9592,
        $"INSERT INTO tsysASServers (ServerName, Version, DelAssetRadarComp, DelAssetRadarDays) VALUES ('{ThisServer}', '1.0.0.0', 1, 30);" +
        "INSERT INTO tblAssets (AssetName, Scanserver, Lastseen, LastAssetRadarScan) VALUES " +
        $"('radar-old', '{ThisServer}', NOW() - INTERVAL 60 DAY, NOW() - INTERVAL 60 DAY), ('radar-only-old', '{ThisServer}', NULL, NOW() - INTERVAL 45 DAY), " +
        $"('radar-seen-lately', '{ThisServer}', NOW() - INTERVAL 1 DAY, NOW() - INTERVAL 60 DAY), ('radar-other-server', 'other', NOW() - INTERVAL 60 DAY, NOW() - INTERVAL 60 DAY), " +
        $"('scanned-old', '{ThisServer}', NOW() - INTERVAL 60 DAY, NULL)", async (_, _) =>
        {
            // only radar assets of this server last seen (by any scan, else by the radar) before the 30 days go
            Assert.Equal("Success", await ServiceJobsTests.Eventually(() => Sql(Db, "SELECT AssetRadar FROM tsysCleanupConfiguration"), "Success"));
            Assert.Equal("radar-other-server\nradar-seen-lately\nscanned-old", Sql(Db, "SELECT AssetName FROM tblAssets ORDER BY AssetName"));
        });

    [Fact]
    public Task Asset_radar_cleanup_sets_this_servers_radar_assets_not_seen_for_its_days_non_active() => RunService(Db + "_inactive", 9644,
        $"INSERT INTO tsysASServers (ServerName, Version, NonActiveAssetRadarComp, NonActiveAssetRadarCompDays) VALUES ('{ThisServer}', '1.0.0.0', 1, 10);" +
        "INSERT INTO tblAssets (AssetID, AssetName, Scanserver, Lastseen, LastAssetRadarScan) VALUES " +
        $"(1, 'radar-old', '{ThisServer}', NOW() - INTERVAL 30 DAY, NOW() - INTERVAL 30 DAY), (2, 'radar-recent', '{ThisServer}', NOW() - INTERVAL 2 DAY, NOW() - INTERVAL 2 DAY), " +
        "(3, 'radar-other-server', 'other', NOW() - INTERVAL 30 DAY, NOW() - INTERVAL 30 DAY);" +
        "INSERT INTO tblAssetCustom (AssetID, State) VALUES (1, 1), (2, 1), (3, 1)", async (_, _) =>
        {
            // tblState: 1 active, 2 non-active
            Assert.Equal("Success", await ServiceJobsTests.Eventually(() => Sql(Db + "_inactive", "SELECT AssetRadar FROM tsysCleanupConfiguration"), "Success"));
            Assert.Equal("1\t2\n2\t1\n3\t1", Sql(Db + "_inactive", "SELECT AssetID, State FROM tblAssetCustom ORDER BY AssetID"));
        });
}
