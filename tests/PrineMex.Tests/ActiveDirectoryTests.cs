using System.Diagnostics;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;
using static PrineMex.Tests.ServiceJobsTests;

namespace PrineMex.Tests;

/// <summary>
/// The scanning service's Active Directory schedules against the slapd domain of .ci/services/70-sensor.sh (MILETRA, dc=miletra,dc=test).
/// The service binds as its own account: Negotiate with the Kerberos ticket of the domain user aduser, in a cache of the test's own.
/// </summary>
public class ActiveDirectoryTests
{
    private const string Db = "miletra_test_ad";
    private const int Port = 9587;

    internal static void KinitServiceAccount()
    {
        var cache = Path.Combine(Path.GetTempPath(), "miletra-test-ad-krb5cc");
        using var kinit = Process.Start(new ProcessStartInfo("kinit", ["-c", cache, "aduser"]) { RedirectStandardInput = true, RedirectStandardOutput = true })!;
        kinit.StandardInput.WriteLine("adpass");
        kinit.StandardInput.Close();
        kinit.WaitForExit();
        Assert.Equal(0, kinit.ExitCode);
        Environment.SetEnvironmentVariable("KRB5CCNAME", cache);
    }

    [Fact]
    public Task User_adsi_and_event_log_schedules_read_the_domain_and_refuse_a_wrong_netbios_name()
    {
        KinitServiceAccount();
        const string path = "dc=miletra,dc=test", computers = "cn=Computers,dc=miletra,dc=test";
        return RunService(Db, Port,
            $"INSERT INTO tsysDomainControllers (ServerName, DomainNetbios, DomainControllerDns) VALUES ('{ThisServer}', 'MILETRA', '127.0.0.1'), ('{ThisServer}', 'WRONGNB', '127.0.0.1');" +
            $"INSERT INTO tsysUserSchedule (ServerName, NetbiosDomain, ScanTarget, ScanNow) VALUES ('{ThisServer}', 'WRONGNB', '{path}', 1);" +
            $"INSERT INTO tsysAdsiSchedule (ServerName, NetbiosDomain, ScanTarget, ScanType, ScanNow) VALUES ('{ThisServer}', 'MILETRA', '{computers}', 0, 1);" +
            $"INSERT INTO tsysLogSchedule (ServerName, NetbiosDomain, ScanTarget, ScanType, ScanNow) VALUES ('{ThisServer}', 'WRONGNB', '{path}', 2, 1)", async (_, log) =>
            {
                Assert.Contains("does not match NetBIOS domain MILETRA",
                    await Eventually(() => Sql(Db, "SELECT ErrorText FROM tsysUserSchedule WHERE NetbiosDomain = 'WRONGNB' AND ScanNow = 0"), "MILETRA"));
                // the ADSI path schedule queues the Windows computer; the Debian one has no address here and is left
                Assert.Contains(@"Adding Windows MILETRA\WS02\1 to queue", await Eventually(log, "WS02"));
                Assert.DoesNotContain("WS01", log());
                // the event log schedule (first run a minute after the start) connects and refuses the domain whose NetBIOS name differs
                Assert.Contains("does not match NetBIOS domain MILETRA",
                    await Eventually(() => Sql(Db, "SELECT ErrorText FROM tsysLogSchedule WHERE LastScanned IS NOT NULL"), "MILETRA", 90));
                Assert.DoesNotContain("NotImplementedException", log().Split('\n').Where(l => l.Contains("[AD]") || l.Contains("ADSI") || l.Contains("adsi")));
            });
    }

    // each object is read as the service reads it on Windows (DirectoryEntry: the stand-in over LDAP, stubs/System.DirectoryServices)
    // the event log path's search wrote the disabled-bit negation without the parentheses RFC 4515 asks: OpenLDAP's client refused the
    // filter ("The search filter is invalid" in tsyserrors) and no computer of the path was queued
    [Fact]
    public Task Event_log_path_schedule_queues_the_computers_of_its_container()
    {
        KinitServiceAccount();
        return RunService("miletra_test_sj_evlog", 23410,
            $"INSERT INTO tsysDomainControllers (ServerName, DomainNetbios, DomainControllerDns) VALUES ('{ThisServer}', 'MILETRA', '127.0.0.1');" +
            $"INSERT INTO tsysLogSchedule (ServerName, NetbiosDomain, ScanTarget, ScanType, ScanNow) VALUES ('{ThisServer}', 'MILETRA', 'cn=Computers,dc=miletra,dc=test', 2, 1)",
            async (_, log) => Assert.Contains(@"Add computer scanning thread for 'MILETRA\WS01\1'", await Eventually(log, @"MILETRA\WS01\1", 90)));
    }

    [Fact]
    public Task User_schedule_writes_the_domains_users_groups_memberships_and_managers()
    {
        KinitServiceAccount();
        const string db = "miletra_test_adstub";
        return RunService(db, Port + 2,
            $"INSERT INTO tsysDomainControllers (ServerName, DomainNetbios, DomainControllerDns) VALUES ('{ThisServer}', 'MILETRA', '127.0.0.1');" +
            $"INSERT INTO tsysUserSchedule (ServerName, NetbiosDomain, ScanTarget, ScanNow) VALUES ('{ThisServer}', 'MILETRA', 'dc=miletra,dc=test', 1), ('{ThisServer}', 'MILETRA', 'cn=Nowhere,dc=miletra,dc=test', 1)",
            async (_, log) =>
            {
                Assert.Contains("User schedule dc=miletra,dc=test: 3 users, 2 groups found, 4 saved", await Eventually(log, "groups found"));
                Assert.Equal("2", await Eventually(() => Sql(db, "SELECT COUNT(*) FROM tsysUserSchedule WHERE LastScanned IS NOT NULL AND ErrorText = ''"), "2"));
                // bob is disabled (not kept without the "scan disabled users" option); carol and aduser are in Admins and, by primaryGroupID 513,
                // in Domain Users; Admins' third member is no longer in the directory and is left out; aduser manages carol and Admins
                Assert.Equal("aduser\t1\tAda User\t+31 20 555 0100\t-\ncarol\t1\tCarol Carter\t-\taduser",
                    Sql(db, "SELECT o.sAMAccountName, u.Enabled, CONCAT(u.Firstname, ' ', u.Lastname), COALESCE(p.Value, '-'), COALESCE(m.sAMAccountName, '-') " +
                            "FROM tblADusers u JOIN tblADObjects o ON o.ADObjectID = u.ADObjectId LEFT JOIN tblADUserProperties p ON p.AdObjectId = o.ADObjectID " +
                            "LEFT JOIN tblADObjects m ON m.ADObjectID = u.ManagerADObjectId ORDER BY 1"));
                Assert.Equal("Admins\taduser\tcarol,aduser\nDomain Users\t-\tcarol,aduser",
                    Sql(db, "SELECT o.sAMAccountName, COALESCE(m.sAMAccountName, '-'), (SELECT GROUP_CONCAT(c.sAMAccountName ORDER BY c.sAMAccountName DESC) " +
                            "FROM tblADMembership r JOIN tblADObjects c ON c.ADObjectID = r.ChildAdObjectID WHERE r.ParentAdObjectID = o.ADObjectID) " +
                            "FROM tblADGroups g JOIN tblADObjects o ON o.ADObjectID = g.ADObjectID LEFT JOIN tblADObjects m ON m.ADObjectID = g.ManagerADObjectId ORDER BY 1"));
                // a path that is not in the directory: logged as the paged search's failure, the schedule row marked
                Assert.Contains("Path: cn=Nowhere,dc=miletra,dc=test Domain: dc=miletra,dc=test The object does not exist.", Sql(db, "SELECT ErrorText FROM tsyserrors"));
            });
    }

    // the start's cleanup (CleanUpJob) with this server's "remove users disabled in AD" (RMDIUSER) and "not found in AD" (RMADUSER, the
    // server options box of that name): AD answers for each stored user
    [Fact]
    public Task Ad_user_cleanup_removes_the_users_the_directory_holds_disabled_or_no_longer_holds()
    {
        KinitServiceAccount();
        const string db = "miletra_cs_adcleanup";
        return RunService(Sql("mysql", $"DROP DATABASE IF EXISTS {db}") + db, 21850,
            $"INSERT INTO tsysASServers (ServerName, Version, RMDIUSER, RMADUSER, REFRADUSERS) VALUES ('{ThisServer}', '1.0.0.0', 1, 1, 1);" +
            $"INSERT INTO tsysDomainControllers (ServerName, DomainNetbios, DomainControllerDns) VALUES ('{ThisServer}', 'MILETRA', '127.0.0.1');" +
            "INSERT INTO tblADObjects (ADObjectID, sAMAccountName, Domain) VALUES (11, 'aduser', 'MILETRA'), (12, 'bob', 'MILETRA'), (13, 'gone', 'MILETRA');" +
            "INSERT INTO tblADusers (Username, Userdomain, ADObjectId) VALUES ('aduser', 'MILETRA', 11), ('bob', 'MILETRA', 12), ('gone', 'MILETRA', 13)", async (_, _) =>
            {
                // bob is disabled in slapd, gone is no longer there
                Assert.Equal("[aduser]", await Eventually(() => Sql(db, "SELECT CONCAT('[', GROUP_CONCAT(Username), ']') FROM tblADusers"), "[aduser]"));
                Assert.Equal("aduser", Sql(db, "SELECT sAMAccountName FROM tblADObjects ORDER BY 1"));
                // the refresh (REFRADUSERS) reads aduser again with the domain's password ages (slapd: 1 and 42 days), his password set on 2026-01-01
                Assert.Equal("2026-01-02\t2026-02-12", await Eventually(() => Sql(db, "SELECT DATE(PwdChangeable), DATE(PwdExpires) FROM tblADusers"), "2026-01-02\t2026-02-12"));
            });
    }

    // the scanning methods page's LDAP(S) configurations of this server, pending (0) as a new or changed one or its Test button leaves them
    [Fact]
    public Task The_ldap_configuration_test_binds_each_pending_protocol_and_checks_the_netbios_name()
    {
        KinitServiceAccount();
        return RunService(Db + "_ldaptest", Port + 1,
            $"INSERT INTO tsysDomainControllers (ServerName, DomainNetbios, DomainControllerDns) VALUES ('{ThisServer}', 'MILETRA', '127.0.0.1'), ('{ThisServer}', 'WRONGNB', '127.0.0.1');" +
            "INSERT INTO tsysLdapConfigurations (LdapId, Description, Dns, Netbios, LdapPort, LdapsPort) VALUES " +
            "(10, 'lab', 'miletra.test', 'MILETRA', 389, 636), (11, 'wrong', 'miletra.test', 'WRONGNB', 389, NULL), (12, 'elsewhere', 'miletra.test', 'MILETRA', 389, NULL);" +
            $"INSERT INTO tsysLdapConfigurationServers (LdapId, ServerName) VALUES (10, '{ThisServer}'), (11, '{ThisServer}'), (12, 'other')", async (_, _) =>
            {
                const string rows = "SELECT s.LdapId, LdapStatus, COALESCE(LdapError, '-'), LdapsStatus, COALESCE(LdapsError, '-'), LastStatusCheck IS NOT NULL " +
                                    "FROM tsysLdapConfigurationServers s JOIN tsysLdapConfigurations c ON c.LdapId = s.LdapId WHERE c.Description <> '' ORDER BY s.LdapId";
                var tested = await Eventually(() => Sql(Db + "_ldaptest", rows), "\t1\t-\t1\n12"); // row 11 done: both protocols written
                // LDAP binds with the service account's ticket; nothing listens for LDAPS on 636; a disabled protocol is not tested
                Assert.Matches(@"^10\t1\t-\t2\t[^\t]+\t1\n11\t2\t[^\t]*MILETRA[^\t]*\t1\t-\t1\n12\t0\t-\t0\t-\t0$", tested);
                // the "All domains" entry this server got at its start shows no status and stays untested
                Assert.Equal("0\t0", Sql(Db + "_ldaptest", "SELECT LdapStatus, LdapsStatus FROM tsysLdapConfigurationServers s JOIN tsysLdapConfigurations c ON c.LdapId = s.LdapId WHERE c.Dns IS NULL"));
            });
    }
}
