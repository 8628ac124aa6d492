using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using PrineMex;
using PrineMex.Config;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>
/// Two steps of the SQL Server upgrade (which stops before them on MariaDB, UpgradeTests), each stopping at the maker's check here:
/// its licence check (no licence is found) and the cloud company name backfill (the multiregion configuration is licence code).
/// The tests begin behind those checks, on the service's own wiring and their own database.
/// </summary>
[Collection("PrineMex in-process")]
public class UpgradeLicenceCloudTests
{
    private const string Db = "miletra_test_upgradelicence";
    private static readonly object Wiring = Wire();

    public UpgradeLicenceCloudTests()
    {
        Assert.NotNull(Wiring);
        PrineMex.DL.Infrastructure.DB.Instance.ConnectionString =
            PrineMex.DL.Infrastructure.DB.EnrichConnectionString($"Data Source=127.0.0.1,3306;Initial Catalog={Db};User ID=miletra;Password=miletra");
    }

    private static object Wire()
    {
        var root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "db", "create.sh"))) root = Path.GetDirectoryName(root)!;
        Sql("mysql", $"DROP DATABASE IF EXISTS {Db}");
        using (var p = System.Diagnostics.Process.Start("bash", [Path.Combine(root, "db", "create.sh"), Db])) p.WaitForExit();
        Sql(Db, $"INSERT INTO tsysASServers (ServerName) VALUES ('{ThisServer}')");
        var config = Path.Combine(Path.GetTempPath(), $"prinemex-upglic-{Guid.NewGuid():N}.config");
        File.WriteAllText(config, "<?xml version=\"1.0\"?><configuration><connectionStrings><add name=\"miletra\" connectionString=\"" +
            $"Data Source=127.0.0.1,3306;Initial Catalog={Db};User ID=miletra;Password=miletra\" /></connectionStrings></configuration>");
        AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", config);
        var services = new ServiceCollection();
        DiContainer.Initialize(services);
        DiContainer.SetServiceProvider(services.BuildServiceProvider());
        ServiceStart.ScanConfig = DiContainer.GetInstance<ScanConfiguration>();
        ServiceStart.ScanConfig.ThisServer = ThisServer;
        return ServiceStart.ScanConfig;
    }

    private static PrineMex.DL.DatabaseContext Context(System.Data.IDbConnection conn) => new(conn);

    [Fact]
    public void Past_the_licence_check_the_upgrade_has_the_licence_read_again_when_its_warning_shows_in_seven_days()
    {
        using var conn = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        conn.Open();
        Sql(Db, "UPDATE tsysupdate SET License = NULL");
        // through the upgrade: no licence is found, the check ends in its own catch and nothing is stamped
        typeof(global::UpgradeManager).GetMethod("CheckLicense", BindingFlags.NonPublic | BindingFlags.Instance)!
            .Invoke(DiContainer.GetInstance<global::UpgradeManager>(), [conn, false]);
        Assert.Equal("", Sql(Db, "SELECT IFNULL(License, '') FROM tsysupdate"));

        // behind it, as CheckLicense goes on for a licence that could not be validated
        using var context = Context(conn);
        DiContainer.GetInstance<PrineMex.IDL.ISystemUpdateRepository>().UpdateCacheItemsWithOffset(context, 7, PrineMex.Domain.Enums.SystemUpdate.LicenseChange);
        Assert.Equal("7", Sql(Db, "SELECT DATEDIFF(License, NOW()) FROM tsysupdate"));
    }

    [Fact]
    public void Past_the_multiregion_check_the_company_name_backfill_writes_the_cloud_sites_name_into_the_stored_link()
    {
        Sql(Db, "DELETE FROM tsysCloudConfiguration; INSERT INTO tsysCloudConfiguration (CloudConfigurationId, Status, CompanyName) VALUES (3, 1, NULL), (4, 1, 'other')");
        using var conn = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        conn.Open();
        // through the upgrade's step: it stops at the multiregion configuration (licence code) before anything is read or written
        var backfill = typeof(global::UpgradeManager).GetMethod("ApplyCompanyNameBackfill", BindingFlags.NonPublic | BindingFlags.Static)!;
        Assert.IsType<NotImplementedException>(Assert.Throws<TargetInvocationException>(() =>
            backfill.Invoke(null, [new PrineMex.Utilities.Strings.CloudConfiguration(), conn, ServiceStart.ScanConfig])).InnerException);

        // behind it, as the step goes on with the installation's company name: the stored link (the first row) gets it
        using var context = Context(conn);
        var repository = DiContainer.GetInstance<PrineMex.IDL.Lec.ICloudConfigurationRepository>();
        var stored = repository.GetCloudConfiguration(context, ThisServer);
        repository.UpdateMultipleConfigProperties(stored, new Dictionary<string, object> { { "CompanyName", "Contoso Ltd" } }, context);
        Assert.Equal("3\tContoso Ltd\n4\tother", Sql(Db, "SELECT CloudConfigurationId, CompanyName FROM tsysCloudConfiguration ORDER BY CloudConfigurationId"));
        Assert.Equal("Contoso Ltd", repository.GetCloudConfiguration(context, ThisServer).CompanyName);
    }
}
