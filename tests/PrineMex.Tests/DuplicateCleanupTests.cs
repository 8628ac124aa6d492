using System.Configuration;
using PrineMex;
using PrineMex.IBL.DatabaseCleaning;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>
/// DuplicateCleanupJob (hourly) runs only with a licence that gives access to the features (the maker's check stays in force, none is
/// had here): these tests begin behind it, at the cleanup the job calls (IDuplicatesCleanup.CleanUp), on the service's own wiring.
/// </summary>
[Collection("PrineMex in-process")]
public class DuplicateCleanupTests
{
    public DuplicateCleanupTests() { Assert.NotNull(Wiring); SavePipelineTests.Use(Db); }

    private const string Db = "miletra_svc10b_duplicates";
    private static readonly object Wiring = SavePipelineTests.WireOwn(Db);

    /// <summary>The job's cleanup with these appSettings (set in the collection the process read: the file it read first is another
    /// in-process class's, whichever ran first).</summary>
    private static int CleanUp(string? disabled, string? assetsPerRun)
    {
        var settings = ConfigurationManager.AppSettings;
        typeof(System.Collections.Specialized.NameObjectCollectionBase).GetProperty("IsReadOnly", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!.SetValue(settings, false);
        settings.Set("SoftwareAndSoftwareHistoryCleanUpDisabled", disabled);
        settings.Set("AmountOfAssetIdsToTakeForDuplicateCleanup", assetsPerRun);
        return DiContainer.GetInstance<IDuplicatesCleanup>().CleanUp();
    }

    [Fact]
    public void The_cleanup_keeps_one_row_of_each_program_application_and_history_entry_per_asset()
    {
        Sql(Db, "DELETE FROM tblSoftware; DELETE FROM tblMacApplications; DELETE FROM tblSoftwareHist;" +
                // asset 1: program 10 three times for the machine (the one changed last stays) and once for a user, program 11 once
                "INSERT INTO tblSoftware (AssetID, softID, softwareVersion, CurrentUser, LastChanged) VALUES (1, 10, 'old', 0, '2026-01-01'), " +
                "(1, 10, 'newest', NULL, '2026-03-01'), (1, 10, 'mid', 0, '2026-02-01'), (1, 10, 'user', 1, '2026-01-01'), (1, 11, 'one', 0, NULL), (2, 10, 'a', 0, '2026-01-01'), (2, 10, 'b', 0, '2026-02-01');" +
                // a Mac's application by software and path
                "INSERT INTO tblMacApplications (AppID, AssetID, Name, SoftwareUniID, Path) VALUES (1, 3, 'A', 20, '/A'), (2, 3, 'A', 20, '/A'), (3, 3, 'A', 20, '/B'), " +
                "(4, 3, 'C', 21, NULL), (5, 3, 'C', 21, NULL), (6, 4, 'A', 20, '/A');" +
                // the history: an entry saved twice, the same change at another time, the removal
                "INSERT INTO tblSoftwareHist (Trackercode, AssetID, softid, softwareVersion, Action, lastchanged) VALUES (1, 1, 10, '1.0', 1, '2026-01-01'), " +
                "(2, 1, 10, '1.0', 1, '2026-01-01'), (3, 1, 10, '1.0', 1, '2026-01-02'), (4, 1, 10, '1.0', 2, '2026-01-01'), (5, 2, 10, NULL, 1, '2026-01-01'), (6, 2, 10, NULL, 1, '2026-01-01')");

        // off unless the setting is "0"
        Assert.Equal(0, CleanUp(null, null));
        Assert.Equal(0, CleanUp("1", null));
        Assert.Equal("7\t6\t6", Sql(Db, "SELECT (SELECT COUNT(*) FROM tblSoftware), (SELECT COUNT(*) FROM tblMacApplications), (SELECT COUNT(*) FROM tblSoftwareHist)"));

        // 3 program rows, 2 applications, 2 history entries
        Assert.Equal(7, CleanUp("0", null));
        Assert.Equal("1\t10\t0\tnewest\n1\t10\t1\tuser\n1\t11\t0\tone\n2\t10\t0\tb",
            Sql(Db, "SELECT AssetID, softID, COALESCE(CurrentUser, 0), softwareVersion FROM tblSoftware ORDER BY AssetID, softID, COALESCE(CurrentUser, 0)"));
        Assert.Equal("2\n3\n5\n6", Sql(Db, "SELECT AppID FROM tblMacApplications ORDER BY AppID"));
        Assert.Equal("1\n3\n4\n5", Sql(Db, "SELECT Trackercode FROM tblSoftwareHist ORDER BY Trackercode"));

        // nothing left: the job waits a day
        Assert.Equal(0, CleanUp("0", null));
    }

    [Fact]
    public void Each_run_takes_at_most_the_set_number_of_assets()
    {
        Sql(Db, "DELETE FROM tblSoftware; DELETE FROM tblMacApplications; DELETE FROM tblSoftwareHist;" +
                "INSERT INTO tblSoftware (AssetID, softID, CurrentUser, LastChanged) VALUES (5, 10, 0, NOW()), (5, 10, 0, NOW()), (6, 10, 0, NOW()), (6, 10, 0, NOW()), (6, 11, 1, NOW()), (6, 11, 1, NOW())");
        Assert.Equal(1, CleanUp("0", "1"));
        Assert.Equal("5\t1\n6\t4", Sql(Db, "SELECT AssetID, COUNT(*) FROM tblSoftware GROUP BY AssetID ORDER BY AssetID"));
        Assert.Equal(2, CleanUp("0", "1"));
        Assert.Equal("5\t1\n6\t2", Sql(Db, "SELECT AssetID, COUNT(*) FROM tblSoftware GROUP BY AssetID ORDER BY AssetID"));
    }
}
