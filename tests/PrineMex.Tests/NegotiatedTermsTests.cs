using System.Data.Common;
using PrineMex.DL.Repositories;
using PrineMex.Recognition;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>The upgrade's negotiated terms (CheckNegotiatedTerms, behind the licence's order data): terms filled in, device recognition off on every
/// scanning server, on the service's own repositories.</summary>
[Collection("PrineMex in-process")]
public class NegotiatedTermsTests
{
    private const string Db = "miletra_test_svc10_terms";

    [Fact]
    public void Applying_the_terms_fills_them_in_once_and_turns_recognition_off_on_every_server()
    {
        Assert.NotNull(SavePipelineTests.Wiring);
        var root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "db", "create.sh"))) root = Path.GetDirectoryName(root)!;
        using (var p = System.Diagnostics.Process.Start("bash", [Path.Combine(root, "db", "create.sh"), Db])) p.WaitForExit();
        Sql(Db, "INSERT INTO tsysASServers (ServerName, Version, EnableAssetRecognition) VALUES ('a', '1.0.0.0', 1), ('b', '1.0.0.0', 1), ('c', '1.0.0.0', 0)");
        using var conn = (DbConnection)PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection($"Data Source=127.0.0.1,3306;Initial Catalog={Db};User ID=miletra;Password=miletra");
        using var context = new PrineMex.DL.DatabaseContext(conn);
        var manager = new NegotiatedTermsManager(ServiceStart.ScanConfig, new SystemConfigRepository(), new SystemUpdateRepository(), new AsServerRepository());

        manager.UpdateNegotiatedTermsIfNotSet(context);
        manager.DisableDeviceRecognitionForAllScanServers(context);

        Assert.Equal(((int)NegotiatedTerms.Yes).ToString(), Sql(Db, "SELECT NegotiatedTerms FROM tsysconfig"));
        Assert.Equal("a\t0\nb\t0\nc\t0", Sql(Db, "SELECT ServerName, EnableAssetRecognition + 0 FROM tsysASServers ORDER BY ServerName"));
        Assert.Equal("1\t1", Sql(Db, "SELECT LecServers IS NOT NULL, LecNarrow IS NOT NULL FROM tsysupdate"));
        // a choice already made (no data processing) is kept
        Sql(Db, $"UPDATE tsysconfig SET NegotiatedTerms = {(int)NegotiatedTerms.NoDataProcessing}");
        manager.UpdateNegotiatedTermsIfNotSet(context);
        Assert.Equal(((int)NegotiatedTerms.NoDataProcessing).ToString(), Sql(Db, "SELECT NegotiatedTerms FROM tsysconfig"));
    }
}
