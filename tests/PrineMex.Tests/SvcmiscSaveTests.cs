using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml;
using PrineMex.AD;
using PrineMex.Logging;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>
/// Saves the agent queue and the AD scan reach behind the points they stop at here, on the service's own wiring: a Windows agent
/// scan's Hyper-V log section (PushScanningService reads the section's events and saves them as CompareData does; without a licence
/// the queue's Windows scan stops before its XML is read, so the test begins behind that check), and an AD object's memberships and
/// manager (ADObject.WriteRelationsToDb after WriteToDb; the objects are built as their constructors leave them, as AdPropertySaveTests
/// does: the next scan of an object that left its group and lost its manager, a change the slapd domain of ActiveDirectoryTests does not make).
/// </summary>
[Collection("PrineMex in-process")]
public class SvcmiscSaveTests
{
    private const string Db = "svcmisc_test_save";
    private static readonly object Wiring = SavePipelineTests.WireOwn(Db);

    public SvcmiscSaveTests() { Assert.NotNull(Wiring); SavePipelineTests.Use(Db); }

    [Fact]
    public void A_windows_agent_scans_hyper_v_log_events_are_saved_under_the_host_with_their_texts_once()
    {
        Sql(Db, "INSERT INTO tblAssets (AssetID, AssetUnique, AssetName) VALUES (701, 'HV01', 'HV01'), (702, 'PC02', 'PC02'); INSERT INTO tblHyperVGuest (AssetID, Name) VALUES (701, 'vm1')");
        var push = (PushScanningService)DiContainer.GetInstance<PrineMex.BL.Echo.IPushScanning>();
        var section = new XmlDocument();
        section.LoadXml("<HYPERVLOG><LOG><MessageContent>The virtual machine 'vm1' started.</MessageContent></LOG>" +
                        "<LOG><MessageContent>The virtual machine 'vm1' was turned off.</MessageContent></LOG><LOG><MessageContent>THE virtual machine 'vm1' started.</MessageContent></LOG></HYPERVLOG>");
        var logs = new PrineMex.Domain.HyperV.HyperVLogScanResult();
        foreach (XmlNode node in section.DocumentElement!.ChildNodes) logs.Logs.Add(push.GetHyperVLogFromNode(node));
        var scanned = new DateTime(2026, 12, 19, 10, 0, 0);
        var manager = DiContainer.GetInstance<PrineMex.IBL.HyperV.IHyperVLogManager>();
        using (var ctx = new PrineMex.DL.Toolkit.DbContextFactory().Create(PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection()))
            manager.SaveHyperVLogsOfAsset(logs, 701, scanned, ctx);
        // one text row per text (case aside), the events under the host at the scan's date
        Assert.Equal("The virtual machine 'vm1' started.\nThe virtual machine 'vm1' was turned off.", Sql(Db, "SELECT Message FROM tblNtlogMessage ORDER BY MessageID"));
        Assert.Equal("701\tThe virtual machine 'vm1' started.\t2026-12-19 10:00:00\n701\tThe virtual machine 'vm1' was turned off.\t2026-12-19 10:00:00\n701\tThe virtual machine 'vm1' started.\t2026-12-19 10:00:00",
            Sql(Db, "SELECT l.HyperVHostScannedId, m.Message, l.TimeGenerated FROM tblHyperVLog l JOIN tblNtlogMessage m ON m.MessageID = l.EventMessageId ORDER BY l.Id"));
        // the Windows scan reads the Hyper-V log of hosts only (behind its own licence check)
        using var conn = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        using var db = new PrineMex.DL.DatabaseContext(conn);
        Assert.True(manager.AssetIsHyperVLogScannable(new PrineMex.Domain.Asset { Id = 701 }, db));
        Assert.False(manager.AssetIsHyperVLogScannable(new PrineMex.Domain.Asset { Id = 702 }, db));
    }

    private static T Scanned<T>(string sam, string dn, string manager = null, params string[] parents) where T : ADObject
    {
        var o = (T)RuntimeHelpers.GetUninitializedObject(typeof(T));
        void Set(string field, object value) => typeof(ADObject).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance)!.SetValue(o, value);
        Set("AdValues", new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase)
            { ["sAMAccountName"] = sam, ["distinguishedName"] = dn, ["domain"] = "MILETRA", ["enabled"] = true, ["passwordneverexpires"] = false, ["passwordrequired"] = true, ["usercannotchangepassword"] = false });
        Set("_domain", "MILETRA");
        Set("Parents", parents.ToList());
        Set("Children", new List<string>());
        Set("Managed", new List<string>());
        Set("_manager", manager);
        Set("_adPropertyManager", new PrineMex.DL.Repositories.ActiveDirectory.AdPropertyManager(
            new PrineMex.DL.Repositories.ActiveDirectory.AdPropertyRepository(new PrineMex.DL.Toolkit.DbContextFactory()), new PrineMex.DL.Toolkit.DbContextFactory()));
        o.adProperties = [];
        return o;
    }

    private static int Save(ADObject scanned, bool relations = false)
    {
        using var conn = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        conn.Open();
        var missing = false;
        var id = scanned.WriteToDb(conn, new DateTime(2026, 12, 19, 9, 0, 0), LogSection.AdplusScanProcess, ref missing);
        if (relations) scanned.WriteRelationsToDb(null, "", "", null, conn, LogSection.AdplusScanProcess, ServiceStart.ScanConfig);
        return id;
    }

    [Fact]
    public void An_ad_users_groups_and_manager_are_linked_and_unlinked_as_the_directory_changes()
    {
        const string staff = "cn=staff,cn=Users,dc=miletra,dc=test", boss = "cn=boss,cn=Users,dc=miletra,dc=test";
        var group = Save(Scanned<AdGroup>("staff", staff));
        var manager = Save(Scanned<AdUser>("boss", boss));
        var user = Save(Scanned<AdUser>("dave", "cn=dave,cn=Users,dc=miletra,dc=test", boss, staff), relations: true);
        Assert.Equal($"{group}\t{user}", Sql(Db, $"SELECT ParentAdObjectID, ChildAdObjectID FROM tblADMembership WHERE ChildAdObjectID = {user}"));
        Assert.Equal($"{manager}", Sql(Db, $"SELECT ManagerADObjectId FROM tblADusers WHERE ADObjectId = {user}"));

        // next scan: out of the group, no manager
        Save(Scanned<AdUser>("dave", "cn=dave,cn=Users,dc=miletra,dc=test"), relations: true);
        Assert.Equal("", Sql(Db, $"SELECT ParentAdObjectID FROM tblADMembership WHERE ChildAdObjectID = {user}"));
        Assert.Equal("NULL", Sql(Db, $"SELECT IFNULL(ManagerADObjectId, 'NULL') FROM tblADusers WHERE ADObjectId = {user}"));
    }

    // the AD binds keep the stored credential that worked for a domain as the domain's own, first (once)
    [Fact]
    public void A_credential_that_worked_for_a_domain_is_offered_first_for_it_next_time()
    {
        Sql(Db, "DELETE FROM tsysDomainCredentials WHERE Domain = 'LAB'; INSERT INTO tsysDomainCredentials (Domain, CredID, Priority) VALUES ('LAB', 3, 1)");
        var credentials = ServiceStart.ScanConfig.CredentialManager;
        credentials.SetCorrectCredentialForDomain("LAB", PrineMex.Utilities.Credentials.CredentialFamily.ActiveDirectory, 5);
        credentials.SetCorrectCredentialForDomain("LAB", PrineMex.Utilities.Credentials.CredentialFamily.ActiveDirectory, 5);
        credentials.SetCorrectCredentialForDomain("LAB", PrineMex.Utilities.Credentials.CredentialFamily.ActiveDirectory, 3);
        Assert.Equal("5\t0\n3\t1", Sql(Db, "SELECT CredID, Priority FROM tsysDomainCredentials WHERE Domain = 'LAB' ORDER BY Priority"));
    }

    // the ADSI schedule's non-Windows computer (AdsiScheduleScanner.DoActionsForNonWindows): the asset its AD object is linked to
    [Fact]
    public void A_non_windows_computer_in_ad_is_linked_to_its_asset_and_new_ones_wait_for_a_licence()
    {
        Sql(Db, "INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, IPAddress, Mac) VALUES (711, 'nas1', 'nas1', '192.0.2.71', '02:00:00:00:07:11'), (712, 'prn1', 'PRN1', '192.0.2.72', NULL)");
        var computers = DiContainer.GetInstance<PrineMex.IBL.ActiveDirectory.IAdComputerManager>();
        using var conn = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        using var ctx = new PrineMex.DL.Toolkit.DbContextFactory().Create(conn);
        Assert.Equal(711, computers.AddNonWindowsComputer("192.0.2.99", "02:00:00:00:07:11", "nas1", "MILETRA", ctx));
        Assert.Equal(712, computers.AddNonWindowsComputer("192.0.2.72", "", "PRN1", "MILETRA", ctx));
        // a computer no asset holds: without a licence no asset is added
        Assert.Equal(0, computers.AddNonWindowsComputer("192.0.2.73", "", "cam1", "MILETRA", ctx));
        Assert.Equal("0", Sql(Db, "SELECT COUNT(*) FROM tblAssets WHERE IPAddress = '192.0.2.73'"));
        // behind that check: the asset under the IP scan's key for a named device, found again by its name and address
        var id = PrineMex.BL.Aix.AdComputerManager.Add(PrineMex.DL.Infrastructure.DB.Instance, conn, "192.0.2.73", null, "cam1", "MILETRA");
        Assert.Equal($"MILETRA/cam1/{ServiceStart.ScanConfig.SiteId}\tMILETRA\t8\t1", Sql(Db, $"SELECT REPLACE(a.AssetUnique, '\\\\', '/'), a.Domain, a.ScannedBy, c.State FROM tblAssets a JOIN tblAssetCustom c ON c.AssetID = a.AssetID WHERE a.AssetID = {id}"));
        Assert.Equal(id, computers.AddNonWindowsComputer("192.0.2.73", "", "cam1", "MILETRA", ctx));
    }
}
