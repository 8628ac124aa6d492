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
            $"INSERT INTO tsysDomainControllers (ServerName, DomainNetbios, DomainControllerDns) VALUES ('{ThisServer}', 'MILETRA', '127.0.0.1');" +
            $"INSERT INTO tsysUserSchedule (ServerName, NetbiosDomain, ScanTarget, ScanNow) VALUES ('{ThisServer}', 'MILETRA', '{path}', 1), ('{ThisServer}', 'WRONGNB', '{path}', 1);" +
            $"INSERT INTO tsysAdsiSchedule (ServerName, NetbiosDomain, ScanTarget, ScanType, ScanNow) VALUES ('{ThisServer}', 'MILETRA', '{computers}', 1, 1);" +
            $"INSERT INTO tsysLogSchedule (ServerName, NetbiosDomain, ScanTarget, ScanType, ScanNow) VALUES ('{ThisServer}', 'WRONGNB', '{path}', 2, 1)", async (_, log) =>
            {
                // the user schedule finds the domain's users and group; reading each one opens an ADSI entry, which only Windows has
                Assert.Contains($"User schedule {path}: 2 users, 1 groups found, 0 saved", await Eventually(log, "groups found"));
                Assert.Equal("0\t3 objects found, none could be read",
                    await Eventually(() => Sql(Db, "SELECT ScanNow + 0, ErrorText FROM tsysUserSchedule WHERE NetbiosDomain = 'MILETRA' AND LastScanned IS NOT NULL"), "read"));
                Assert.Contains("does not match NetBIOS domain MILETRA", Sql(Db, "SELECT ErrorText FROM tsysUserSchedule WHERE NetbiosDomain = 'WRONGNB' AND ScanNow = 0"));
                // the ADSI path schedule queues the Windows computer; the Debian one has no address here and is left
                Assert.Contains(@"Adding Windows MILETRA\WS02\1 to queue", log());
                Assert.DoesNotContain("WS01", log());
                // the event log schedule (first run a minute after the start) connects and refuses the domain whose NetBIOS name differs
                Assert.Contains("does not match NetBIOS domain MILETRA",
                    await Eventually(() => Sql(Db, "SELECT ErrorText FROM tsysLogSchedule WHERE LastScanned IS NOT NULL"), "MILETRA", 90));
                Assert.DoesNotContain("NotImplementedException", log().Split('\n').Where(l => l.Contains("[AD]") || l.Contains("ADSI") || l.Contains("adsi")));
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
                var tested = await Eventually(() => Sql(Db + "_ldaptest", rows), "\n11\t2");
                // LDAP binds with the service account's ticket; nothing listens for LDAPS on 636; a disabled protocol is not tested
                Assert.Matches(@"^10\t1\t-\t2\t[^\t]+\t1\n11\t2\t[^\t]*MILETRA[^\t]*\t1\t-\t1\n12\t0\t-\t0\t-\t0$", tested);
                // the "All domains" entry this server got at its start shows no status and stays untested
                Assert.Equal("0\t0", Sql(Db + "_ldaptest", "SELECT LdapStatus, LdapsStatus FROM tsysLdapConfigurationServers s JOIN tsysLdapConfigurations c ON c.LdapId = s.LdapId WHERE c.Dns IS NULL"));
            });
    }
}
