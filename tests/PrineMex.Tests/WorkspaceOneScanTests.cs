using System.Reflection;
using PrineMex;
using PrineMex.Jobs;
using WorkspaceOne;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>
/// The VMware Workspace ONE UEM (AirWatch) scan on the service's wiring against the Workspace ONE API stand-in (stubs/WorkspaceOne on
/// http://127.0.0.1:19901, the server URL of the credential), with targets and credentials stored as the web console stores them.
/// The job stops first at its licence check and then at the asset-creation check, so these tests begin behind both: HandleCredentials on
/// the flagged targets, as HandleTargets calls it.
/// </summary>
[Collection("PrineMex in-process")] // the service's static DB and configuration: one in-process scan test at a time
public class WorkspaceOneScanTests
{
    private const string Db = "miletra_ws1_test";
    private const int Port = 19901;
    private static readonly object Wiring = SavePipelineTests.WireOwn(Db);

    public WorkspaceOneScanTests() { Assert.NotNull(Wiring); ServiceStart.ScanConfig.ThisServer = ThisServer; SavePipelineTests.Use(Db); }

    /// <summary>Flags the targets for a scan and runs the job's handling of the flagged ones; returns the targets' rows after it.</summary>
    private static string Scan(string setupSql)
    {
        Sql(Db, "DELETE FROM tsysAirWatchScanningTargets; DELETE FROM tsysAirWatchScanningTargetCredentials; DELETE FROM tsysCredentials WHERE Credtype = 15;" + setupSql);
        SavePipelineTests.Use(Db); // the configuration refresh reads this server's targets and their credentials
        var flagged = ServiceStart.ScanConfig.VMwareWorkspaceOneUemScanningTargetCache.CachedItems.Where(t => t.IsScanNow()).ToList();
        typeof(VMwareWorkspaceOneUemScanningJob).GetMethod("HandleCredentials", BindingFlags.NonPublic | BindingFlags.Instance)!
            .Invoke(DiContainer.GetInstance<VMwareWorkspaceOneUemScanningJob>(), [flagged]);
        return Sql(Db, "SELECT ScanningTargetId, ScanNow + 0, LastScanned IS NOT NULL, ErrorText FROM tsysAirWatchScanningTargets ORDER BY ScanningTargetId");
    }

    private static string EnvironmentFile()
    {
        var root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "db", "create.sh"))) root = Path.GetDirectoryName(root)!;
        var file = Path.Combine(Path.GetTempPath(), $"workspaceone-{Guid.NewGuid():N}.json");
        File.Copy(Path.Combine(root, "stubs", "WorkspaceOne", "samples", "environment.json"), file);
        return file;
    }

    private static string Target(params (int CredId, string Name, string Password, string ApiKey, string Url)[] credentials) =>
        "INSERT INTO tsysCredentials (CredID, Credname, Credtype, Username, Password, ApiKey, ApiURL) VALUES " +
        string.Join(", ", credentials.Select(c => $"({c.CredId}, '{c.Name}', 15, 'uem-admin', '{c.Password}', '{c.ApiKey}', '{c.Url}')")) + ";" +
        $"INSERT INTO tsysAirWatchScanningTargets (ScanningTargetId, Servername, ScanNow, ErrorText) VALUES (1, '{ThisServer}', 1, 'old');" +
        "INSERT INTO tsysAirWatchScanningTargetCredentials (ScanningTargetId, CredID, Priority) VALUES " +
        string.Join(", ", credentials.Select((c, i) => $"(1, {c.CredId}, {i + 1})")) + ";";

    [Fact]
    public async Task The_scan_saves_the_organization_groups_of_the_first_working_credential_and_updates_them_on_the_next_scan()
    {
        var environment = EnvironmentFile();
        await using var api = new WorkspaceOneStub(environment, Port);
        Sql(Db, "DELETE FROM tblAirWatchOrganizationGroup");
        var target = Target((161, "uem-admin", "Uem-Passw0rd", "1FEDJ3AAAAG6A4QEAAAA", api.BaseAddress + "/"));

        Assert.Equal("1\t0\t1", Scan(target)); // the old error text cleared (empty)
        var saved = Sql(Db, "SELECT AirWatchOrganizationGroupId, OrganizationGroupId, Name, GroupId, LocationGroupType FROM tblAirWatchOrganizationGroup ORDER BY OrganizationGroupId");
        Assert.Matches(@"^\d+\t570\tExample Corp\texamplecorp\tCustomer\n\d+\t571\tExample Corp Sales\texamplesales\tContainer$", saved);

        // the next scan finds one group renamed: the same rows, the new name
        File.WriteAllText(environment, File.ReadAllText(environment).Replace("Example Corp Sales", "Example Corp Sales EMEA"));
        Assert.Equal("1\t0\t1", Scan(target));
        Assert.Equal(saved.Replace("Example Corp Sales", "Example Corp Sales EMEA"),
            Sql(Db, "SELECT AirWatchOrganizationGroupId, OrganizationGroupId, Name, GroupId, LocationGroupType FROM tblAirWatchOrganizationGroup ORDER BY OrganizationGroupId"));
        Assert.Contains("GET /api/system/groups/search?page=0&pagesize=500", api.Requests);
    }

    [Fact]
    public async Task Refused_credentials_are_named_in_the_targets_error_text_and_an_unreachable_server_ends_the_target()
    {
        await using var api = new WorkspaceOneStub(EnvironmentFile(), Port);
        Sql(Db, "DELETE FROM tblAirWatchOrganizationGroup");

        // a wrong password (401) and a wrong API key (403): each credential is tried, none saves anything
        Assert.Equal("1\t0\t1\tNo valid credentials: uem-password: the API refused the credentials; uem-key: the API refused the credentials",
            Scan(Target((162, "uem-password", "wrong", "1FEDJ3AAAAG6A4QEAAAA", api.BaseAddress), (163, "uem-key", "Uem-Passw0rd", "WRONGKEY", api.BaseAddress))));
        Assert.Equal("0", Sql(Db, "SELECT COUNT(*) FROM tblAirWatchOrganizationGroup"));

        // nothing listens at the first credential's server URL: the target's other credentials are not tried
        var requests = api.Requests.Count;
        Assert.Equal("1\t0\t1\tCould not connect to the VMware Workspace One UEM (AirWatch) API.",
            Scan(Target((164, "uem-nowhere", "Uem-Passw0rd", "1FEDJ3AAAAG6A4QEAAAA", "http://127.0.0.1:19903"), (165, "uem-admin", "Uem-Passw0rd", "1FEDJ3AAAAG6A4QEAAAA", api.BaseAddress))));
        Assert.Equal(requests, api.Requests.Count);
    }
}
