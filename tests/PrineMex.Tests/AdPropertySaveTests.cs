using System.Reflection;
using System.Runtime.CompilerServices;
using PrineMex.AD;
using PrineMex.DL.Repositories.ActiveDirectory;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.Logging;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>
/// The AD scan's save of a scanned object (ADObject.WriteToDb → SaveAdProperties, SaveBitlockerRecoveryKeys) and the rows the web
/// console's user page tabs and asset BitLocker section read. The objects are read from the directory through DirectoryEntry (the
/// read from slapd: ActiveDirectoryTests; its domain holds no computer the scans reach nor BitLocker keys), so these tests build them
/// behind that read: the values the constructors would have loaded (attributes, extra properties, recovery keys) are set on the object as they leave it.
/// </summary>
[Collection("PrineMex in-process")] // the service's static DB and configuration: one in-process scan test at a time
public class AdPropertySaveTests
{
    private const string Db = "miletra_test_adprops";
    private static readonly object Wiring = SavePipelineTests.WireOwn(Db);

    public AdPropertySaveTests() { Assert.NotNull(Wiring); SavePipelineTests.Use(Db); }

    private static T Scanned<T>(Dictionary<string, object> values, List<AdProperty> properties, params string[] recoveryKeys) where T : ADObject
    {
        var o = (T)RuntimeHelpers.GetUninitializedObject(typeof(T));
        void Set(string field, object value) => typeof(ADObject).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance)!.SetValue(o, value);
        Set("AdValues", new Dictionary<string, object>(values, StringComparer.InvariantCultureIgnoreCase) { ["domain"] = "MILETRA" });
        Set("_domain", "MILETRA");
        foreach (var list in new[] { "Parents", "Children", "Managed" }) Set(list, new List<string>());
        Set("_adPropertyManager", new AdPropertyManager(new AdPropertyRepository(new DbContextFactory()), new DbContextFactory()));
        Set("_bitLockerRecoveryKeyRepository", new BitLockerRecoveryKeyRepository(new DbContextFactory()));
        Set("_bitLockerRecoveryKeys", recoveryKeys.Select(k => new BitLockerRecoveryKey { RecoveryKey = k }).ToList());
        o.adProperties = properties;
        return o;
    }

    private static int Save(ADObject scanned, DateTime scanTime)
    {
        using var conn = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        conn.Open();
        var missing = false;
        return scanned.WriteToDb(conn, scanTime, LogSection.AdplusScanProcess, ref missing);
    }

    [Fact]
    public void A_scanned_users_extra_attributes_and_a_computers_recovery_keys_are_saved_changed_and_removed_where_the_web_reads_them()
    {
        var user = new Dictionary<string, object> { ["sAMAccountName"] = "carol", ["enabled"] = true, ["passwordneverexpires"] = false, ["passwordrequired"] = true, ["usercannotchangepassword"] = false,
            ["distinguishedName"] = "cn=carol,cn=Users,dc=miletra,dc=test" };
        // the user page's query (LS.DAL.ActiveDirectoryRepository.GetProperties): by the user's Username/Userdomain in tblADusers
        const string userPage = "SELECT p.TypeId, p.Value FROM tblADUserProperties p JOIN tblADusers u ON u.Username = p.Username AND u.Userdomain = p.Userdomain " +
                                "WHERE u.Username = 'carol' AND u.Userdomain = 'MILETRA' ORDER BY p.TypeId, p.Value";
        // the properties as AdPropertyManager.GetProperties maps the entry's attributes; the web reads them as LS.Enums.AdPropertyType
        AdProperty P(string attribute, string value) => new() { TypeId = AdPropertyManager.TypeIds[attribute], Value = value };
        var first = new DateTime(2026, 12, 1, 8, 0, 0);
        var id = Save(Scanned<AdUser>(user, [P("telephoneNumber", "+31 10 555 0101"), P("mobile", "+31 6 555 0102"), P("extensionAttribute2", "cost-42")]), first);
        Assert.True(id > 0);
        Assert.Equal("1\t+31 10 555 0101\n3\t+31 6 555 0102\n102\tcost-42", Sql(Db, userPage));

        // next scan: the phone changed (case-only differences are no change), the mobile is gone, the extension attribute stays
        Save(Scanned<AdUser>(user, [P("telephoneNumber", "+31 10 555 0199"), P("extensionAttribute2", "COST-42")]), first.AddDays(1));
        Assert.Equal("1\t+31 10 555 0199\n102\tcost-42", Sql(Db, userPage));
        Assert.Equal($"1\t{first.AddDays(1):yyyy-MM-dd HH:mm:ss}\n102\t{first:yyyy-MM-dd HH:mm:ss}",
            Sql(Db, $"SELECT TypeId, LastChanged FROM tblADUserProperties WHERE AdObjectId = {id} ORDER BY TypeId"));

        // a computer tied to asset 601: its keys are the asset page's; the next scan's keys replace them
        Sql(Db, "INSERT INTO tblAssets (AssetID, AssetUnique, AssetName) VALUES (601, 'MILETRA\\\\WS03\\\\1', 'WS03')");
        var computer = new Dictionary<string, object> { ["sAMAccountName"] = "WS03$", ["enabled"] = true, ["cn"] = "WS03", ["assetId"] = 601, ["distinguishedName"] = "cn=WS03,cn=Computers,dc=miletra,dc=test" };
        const string assetPage = "SELECT RecoveryKey FROM tblBitLockerRecoveryKeys WHERE AssetID = 601 ORDER BY RecoveryKey";
        Save(Scanned<ADComputer>(computer, [], "111111-222222-333333-444444-555555-666666-777777-888888", "123456-123456-123456-123456-123456-123456-123456-123456"), first);
        Assert.Equal("111111-222222-333333-444444-555555-666666-777777-888888\n123456-123456-123456-123456-123456-123456-123456-123456", Sql(Db, assetPage));
        Save(Scanned<ADComputer>(computer, [], "999999-222222-333333-444444-555555-666666-777777-888888"), first.AddDays(1));
        Assert.Equal("999999-222222-333333-444444-555555-666666-777777-888888", Sql(Db, assetPage));
    }

    // a computer as its constructor leaves it (the entry's objectGUID and attributes): saved to its asset's AD computer row with them (the save
    // stopped at the objectGUID lookup, tblADComputers had no such column)
    [Fact]
    public void A_scanned_computer_is_saved_with_its_directory_guid_and_attributes()
    {
        Sql(Db, "INSERT INTO tblAssets (AssetID, AssetUnique, AssetName) VALUES (602, 'MILETRA\\\\WS04\\\\1', 'WS04') ON DUPLICATE KEY UPDATE AssetName = 'WS04'");
        var guid = Guid.Parse("6f1c2b1e-0d2a-4c55-9a6e-0123456789ab");
        var computer = new Dictionary<string, object> { ["sAMAccountName"] = "WS04$", ["enabled"] = true, ["cn"] = "WS04", ["assetId"] = 602, ["objectGUID"] = guid,
            ["location"] = "Room 2", ["distinguishedName"] = "cn=WS04,cn=Computers,dc=miletra,dc=test" };
        Save(Scanned<ADComputer>(computer, []), DateTime.Now);
        Assert.Equal($"{guid}\tRoom 2", Sql(Db, "SELECT ObjectGUID, Location FROM tblADComputers WHERE AssetID = 602"));
    }

    [Fact]
    public void A_computer_account_scanned_under_a_new_name_takes_over_the_row_holding_its_objectGUID()
    {
        Sql(Db, "INSERT INTO tblAssets (AssetID, AssetUnique, AssetName) VALUES (603, 'MILETRA\\\\WS05\\\\1', 'WS05'), (604, 'MILETRA\\\\WS06\\\\1', 'WS06')");
        var guid = Guid.Parse("6f1c2b1e-0d2a-4c55-9a6e-0123456789ad");
        Dictionary<string, object> Computer(string name, int assetId) => new() { ["sAMAccountName"] = name + "$", ["enabled"] = true, ["cn"] = name, ["assetId"] = assetId, ["objectGUID"] = guid };
        var old = Save(Scanned<ADComputer>(Computer("WS05", 603), []), new DateTime(2026, 12, 1));
        var renamed = Save(Scanned<ADComputer>(Computer("WS06", 604), []), new DateTime(2026, 12, 2));
        // the old object's row is merged into the new one (the T-SQL batch of ResolveObjectGuidCollision) and its object deleted
        Assert.Equal($"{renamed}", Sql(Db, $"SELECT ADObjectID FROM tblADComputers WHERE ObjectGUID = '{guid}'"));
        Assert.Equal("0", Sql(Db, $"SELECT COUNT(*) FROM tblADObjects WHERE ADObjectID = {old}"));
    }
}
