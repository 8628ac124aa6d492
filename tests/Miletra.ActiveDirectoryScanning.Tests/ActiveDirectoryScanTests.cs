// The AD scan as the sensor start joins it (SensorServices: AddActiveDirectoryScanning), against slapd on 127.0.0.1:389
// (.ci/services/70-sensor.sh), and the parts that need no bind on data: the user/group/computer building from search
// entries, the LDAP filters the scans send, the protobuf mapping and the ACE binary form the security descriptor rests on.
using System.DirectoryServices.Protocols;
using System.Net;
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Miletra.ActiveDirectoryScanning;
using Miletra.ActiveDirectoryScanning.Interfaces;
using Miletra.ActiveDirectoryScanning.Models;
using Miletra.ActiveDirectoryScanning.ProtobufMapping;
using Miletra.ActiveDirectoryScanning.SecurityParsing;
using Miletra.ActiveDirectoryScanning.SecurityParsing.Ace;
using Miletra.Discovery.Common.Security;
using Miletra.Discovery.Model.Scan;
using Miletra.Discovery.Model.Scan.ScanOptions;
using Miletra.IT.Model.Scan;
using Miletra.IT.Sensor.Host;
using Proto = Miletra.Discovery.Model.Proto.Sensor.Api;

namespace Miletra.ActiveDirectoryScanning.Tests;

public class ActiveDirectoryScanTests
{
    private static ScanCredential Credential(ServiceProvider services, string user, string password)
    {
        var rsa = services.GetRequiredService<ICredentialSecurityOptions>().RsaKey;
        return new ScanCredential { Type = ScanCredentialType.ActiveDirectory, CredentialTypes = ScanCredentialTypes.Password }
            .SetProperty(rsa, ScanCredentialPropertyTypes.Username, user)
            .SetProperty(rsa, ScanCredentialPropertyTypes.Password, password);
    }

    [Fact]
    public async Task Scan_of_the_slapd_domain_ends_in_the_could_not_connect_path()
    {
        // Negotiate/NTLM binds are not available through libldap with an explicit credential, so no credential connects:
        // the scan succeeds with no objects and queues no child scans; the port defaults to LDAP's.
        await using var services = SensorServices.Build();
        var scanner = services.GetServices<IApiScanner>().Single(s => s.ScannerType == ScannerType.ActiveDirectory);
        var credential = Credential(services, "aduser@MILETRA.TEST", "adpass");
        var options = new ScanOptions
        {
            AdScanOptions = new AdScanOptions { Domain = "127.0.0.1", AdsiFilter = "DC=miletra,DC=test", DeviceScan = true, UserGroupScan = true, LogonScan = true }
        };

        var result = await scanner.ExecuteScan(options, [credential]);

        Assert.True(result.IsSuccess);
        Assert.Empty(((Proto.ActiveDirectoryScanResult)result.Value).Entries);
        Assert.Equal(389, options.AdScanOptions.Port);
        Assert.Empty(services.GetRequiredService<SensorScanQueue>().Items);
    }

    [Fact]
    public async Task Scan_without_ad_options_fails()
    {
        await using var services = SensorServices.Build();
        var scanner = services.GetServices<IApiScanner>().Single(s => s.ScannerType == ScannerType.ActiveDirectory);

        var result = await scanner.ExecuteScan(new ScanOptions(), [Credential(services, "aduser", "adpass")]);

        Assert.True(result.IsFailed);
        Assert.Equal("No adScanOptions were passed.", result.Errors[0].Message);
    }

    [Fact]
    public void Users_groups_and_computers_are_built_from_search_entries_and_filters_are_valid_ldap()
    {
        var communication = new RecordingCommunication();
        var common = new ActiveDirectoryCommon(null!, NullLogger<ActiveDirectoryCommon>.Instance);
        var domainScanning = new ActiveDirectoryDomainScanning(communication, common, NullLogger<ActiveDirectoryDomainScanning>.Instance);
        var userScanning = new ActiveDirectoryUserScanning(communication, domainScanning, common, NullLogger<ActiveDirectoryUserScanning>.Instance);
        var computerScanning = new ActiveDirectoryComputerScanning(communication, domainScanning, common, NullLogger<ActiveDirectoryComputerScanning>.Instance);

        var users = userScanning.ScanUsersAndGroups("OU=Staff,DC=miletra,DC=test", "miletra.test", null!);
        var devices = computerScanning.ScanActiveDirectoryDevices("DC=miletra,DC=test", "miletra.test", null!);
        computerScanning.ScanLastLoggedOnComputersInDomain("DC=miletra,DC=test", "miletra.test", new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc),
            LdapType.Ldap, 389, null!, new NetworkCredential());

        // The domain search goes to the base path, not the OU; its policy gives the password dates.
        Assert.Equal("DC=miletra,DC=test", communication.Searches[0].Base);
        Assert.Equal("miletra.test", users.Domain.DomainDns);
        Assert.Equal(42, users.Domain.MaximumPasswordAge);
        var user = Assert.Single(users.Users);
        Assert.Equal("Ann Admin", user.DisplayName);
        Assert.True(user.Enabled);
        Assert.True(user.PasswordNeverExpires);
        Assert.Equal(new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddDays(42), user.PasswordExpirationDate);
        Assert.Equal("CN=Admins,OU=Groups,DC=miletra,DC=test", Assert.Single(user.MemberOf).DistinguishedName);
        Assert.Equal("CN=Admins,OU=Groups,DC=miletra,DC=test", Assert.Single(users.Groups).DistinguishedName);
        var computer = Assert.Single(devices.Computers);
        Assert.Equal("127.0.0.1", computer.IpAddress);
        Assert.Null(computer.AdministratorPassword);
        Assert.Equal("10.1.2.3", Assert.Single(devices.Printers).IpAddress);
        Assert.Contains(communication.Searches, s => s.Filter == "(&(objectCategory=computer)(lastLogonTimestamp>=133485408000000000))");

        // Every filter the scans send must be accepted by a real LDAP library and server.
        using var connection = new LdapConnection(new LdapDirectoryIdentifier("127.0.0.1", 389)) { AuthType = AuthType.Anonymous };
        connection.SessionOptions.ProtocolVersion = 3;
        foreach (var filter in communication.Searches.Select(s => s.Filter).Where(f => f is not null).Distinct())
        {
            var response = (SearchResponse)connection.SendRequest(new SearchRequest("", filter, SearchScope.Base));
            Assert.Equal(ResultCode.Success, response.ResultCode);
        }
    }

    [Fact]
    public void Mapper_keys_objects_once_and_follows_user_relations()
    {
        var domain = new ActiveDirectoryDomain { DistinguishedName = "DC=miletra,DC=test", DomainDns = "miletra.test", ObjectGuid = Guid.NewGuid() };
        var group = new ActiveDirectoryGroup { DistinguishedName = "CN=Admins,DC=miletra,DC=test", ActiveDirectoryDomain = domain };
        var manager = new ActiveDirectoryUser { DistinguishedName = "CN=Boss,DC=miletra,DC=test", ObjectGuid = Guid.NewGuid(), ActiveDirectoryDomain = domain };
        var user = new ActiveDirectoryUser
        {
            DistinguishedName = "CN=Ann,DC=miletra,DC=test", ObjectGuid = Guid.NewGuid(), Enabled = true, Manager = manager, MemberOf = [group],
            WhenCreated = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc), ActiveDirectoryDomain = domain
        };
        var mapper = new ActiveDirectoryProtobufMapper();

        var mapped = mapper.MapActiveDirectoryUserScanResultToProtobuf(new ActiveDirectoryScanResult { Domain = domain, Users = [user, user], Groups = [group] });
        var devices = mapper.MapActiveDirectoryScanResultToProtobuf(new ActiveDirectoryScanResult { Users = [user] });

        Assert.Equal(4, mapped.Count);
        var ann = mapped[user.ObjectGuid!.Value.ToString()];
        Assert.Equal(Proto.ActiveDirectoryObjectType.User, ann.Type);
        Assert.Equal("miletra.test", ann.DomainDns);
        Assert.Equal("True", ann.Properties["Enabled"]);
        Assert.Equal("CN=Boss,DC=miletra,DC=test", ann.Properties["Manager"]);
        Assert.Equal(["CN=Admins,DC=miletra,DC=test"], ann.MemberOf);
        Assert.Equal(1704067200, ann.WhenCreated.Seconds);
        Assert.True(mapped.ContainsKey("cn=admins,dc=miletra,dc=test"));
        Assert.Single(devices);
    }

    [Fact]
    public void Ace_binary_form_round_trips_through_the_security_descriptor()
    {
        // A "user cannot change password" DACL: deny SELF the change-password right, allow Everyone read.
        var sddl = "O:BAG:BAD:(OD;;CR;ab721a53-1e2f-11d0-9819-00aa0040529b;;PS)(A;;RP;;;WD)";
        var parsed = new SecurityDescriptor(new SecurityDescriptor(sddl).ToBinary());

        var deny = parsed.Dacl!.Aces.First(a => a.IsDenyAce());
        Assert.True(deny.IsObjectAce());
        Assert.Equal(AceType.AceTypes["ACCESS_DENIED_OBJECT"], deny.Type!.Value);
        Assert.Equal(Ace.ExtendedRights["CHANGE_PASSWORD"], deny.ObjectType.ToString());
        Assert.Equal(Sid.WellKnownSids["PRINCIPAL_SELF"], deny.Trustee.ToString());
        Assert.Equal(2, parsed.Dacl.Aces.Count);
        Assert.Equal("(A;;RP;;;WD)", parsed.Dacl.Aces.Single(a => !a.IsDenyAce()).ToString());
    }

    /// <summary>Answers the scans' searches with a small fixed directory, and records each search.</summary>
    private sealed class RecordingCommunication : IActiveDirectoryCommunication
    {
        public List<(string Base, string? Filter)> Searches { get; } = [];

        public List<SearchResultEntry> SendSearchRequest(LdapConnection connection, string adsiPath, string? filter = null,
            SearchScope searchScope = SearchScope.Subtree, int pageSize = 500, params string[] attributes)
        {
            Searches.Add((adsiPath, filter));
            return (adsiPath, filter) switch
            {
                ("DC=miletra,DC=test", null) => [Entry("DC=miletra,DC=test", ("name", "miletra"), ("maxpwdage", "-36288000000000"))],
                (_, "(objectCategory=group)") or ("CN=Admins,OU=Groups,DC=miletra,DC=test", null) =>
                    [Entry("CN=Admins,OU=Groups,DC=miletra,DC=test", ("grouptype", "-2147483646"), ("samaccountname", "Admins"))],
                (_, { } f) when f.Contains("objectCategory=person") =>
                [
                    Entry("CN=Ann,OU=Staff,DC=miletra,DC=test", ("displayname", "Ann Admin"), ("useraccountcontrol", "66048"),
                        ("pwdlastset", new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToFileTimeUtc().ToString()),
                        ("memberof", "CN=Admins,OU=Groups,DC=miletra,DC=test"))
                ],
                (_, "(objectCategory=computer)") => [Entry("CN=PC01,DC=miletra,DC=test", ("dnshostname", "localhost"), ("ms-mcs-admpwd", "secret"))],
                (_, "(objectCategory=printQueue)") => [Entry("CN=PRN1,DC=miletra,DC=test", ("portname", "IP_10.1.2.3"))],
                _ => []
            };
        }

        private static SearchResultEntry Entry(string dn, params (string Name, string Value)[] attributes)
        {
            var collection = (SearchResultAttributeCollection)Activator.CreateInstance(typeof(SearchResultAttributeCollection), true)!;
            var add = typeof(SearchResultAttributeCollection).GetMethod("Add", BindingFlags.Instance | BindingFlags.NonPublic)!;
            foreach (var group in attributes.GroupBy(a => a.Name))
                add.Invoke(collection, [group.Key, new DirectoryAttribute(group.Key, group.Select(a => (object)a.Value).ToArray())]);
            return (SearchResultEntry)typeof(SearchResultEntry)
                .GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, [typeof(string), typeof(SearchResultAttributeCollection)])!
                .Invoke([dn, collection]);
        }
    }
}
