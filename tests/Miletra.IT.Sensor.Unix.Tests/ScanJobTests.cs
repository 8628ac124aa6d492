// The sensor's jobs from its start (SensorServices: the scanners' own registration): a local scan of this machine,
// a scan over SSH (password, key, wrong password; peer: .ci/services/70-sensor.sh), the OS-version request.
using System.Net;
using MassTransit.Mediator;
using Microsoft.Extensions.DependencyInjection;
using Miletra.Discovery.Common.DataSources;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Common.Security;
using Miletra.Discovery.Model.Proto.Sensor;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Common.OSScanner;
using Miletra.IT.Sensor.Host;
using Miletra.IT.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.PciCard;
using Miletra.IT.Sensor.Unix.Commands.Software;
using OperatingSystem = Miletra.Discovery.Model.Proto.Sensor.Unix.OperatingSystem;

namespace Miletra.IT.Sensor.Unix.Tests;

public class ScanJobTests
{
    private const string SshKeyFile = "/var/lib/miletra-sensor-test/id_rsa";

    [Fact]
    public async Task LocalScan_ReadsOsSoftwareNetworkAndUsersOfThisMachine()
    {
        await using var services = SensorServices.Build();
        var scanner = services.GetRequiredService<IBaseOSScanner<UnixScan>>();

        var result = await scanner.ScanLocal();

        Assert.True(result.IsSuccess);
        var scan = Assert.IsType<UnixScan>(result.Value);
        Assert.True(scan.IsScanSuccess());
        Assert.Equal(UnixDistribution.Debian, scan.DistributionInfo.Distribution);
        var os = scan.GetSectionData<OperatingSystem>(ScannerType.UnixShell, ScannableSection.OperatingSystem);
        Assert.Equal("Linux", os.KernelName);
        Assert.Contains(scan.Software, s => s.Name == "dpkg" && s.Type == SoftwareType.Package);
        Assert.Contains(scan.NetworkDetection.NetworkAdapters, a => a.Name == "lo" && a.Ip4 == "127.0.0.1");
        Assert.Contains(scan.Users, u => u.UserName == "root" && u.UserId == 0);
    }

    [Fact]
    public async Task LocalScan_GivesTheDefaultRouteToItsAdapter()
    {
        await using var services = SensorServices.Build();
        var route = (await new ShellDataSource().RunCommand("ip route show default", false)).Output.Split(' '); // default via GW dev IF

        var result = await services.GetRequiredService<IBaseOSScanner<UnixScan>>().ScanLocal(new SectionsToScan([ScannableSection.Network]));

        var scan = Assert.IsType<UnixScan>(result.Value);
        Assert.Equal(route[2], scan.NetworkDetection.NetworkAdapters.Single(a => a.Name == route[4]).Gateway);
    }

    [Fact]
    public async Task DpkgQuery_OnThisMachine_GivesEachPackagesArchitecture()
    {
        await using var services = SensorServices.Build();

        var (software, _) = await services.GetRequiredService<IUnixCommandFactory>().GetCommand<SoftwareWithDpkgQueryCommand>().ExecuteCommand(new ShellDataSource());

        Assert.NotEmpty(software!);
        Assert.All(software!, s => Assert.NotEmpty(s.Architecture));
    }

    [Fact]
    public async Task Lspci_OnThisMachine_EveryCardWithItsSlot()
    {
        await using var services = SensorServices.Build();
        var shell = new ShellDataSource();
        var slots = (await shell.RunCommand("lspci | cut -d' ' -f1", false)).Output.Split('\n', StringSplitOptions.RemoveEmptyEntries);

        var (cards, _) = await services.GetRequiredService<IUnixCommandFactory>().GetCommand<PciCardsWithLspciVmCommand>().ExecuteCommand(shell);

        Assert.Equal(slots, cards!.Select(c => c.DeviceId));
    }

    public static TheoryData<string, string> Logins => new() { { "password", "sensortest" }, { "key", SshKeyFile } };

    [Theory]
    [MemberData(nameof(Logins))]
    public async Task SshScan_LogsInAndReadsTheHost(string method, string secret)
    {
        await using var services = SensorServices.Build();
        var result = await ScanOverSsh(services, method, secret);

        Assert.True(result.IsSuccess, string.Join("; ", result.Errors.Select(e => e.Message)));
        var scan = Assert.IsType<UnixScan>(result.Value);
        Assert.Equal(IPAddress.Loopback, scan.IpAddress);
        Assert.StartsWith("SSH-2.0-OpenSSH", scan.System.SshServer);
        Assert.Contains(scan.Users, u => u.UserName == "sensortest");
        Assert.True(Assert.Single(scan.ScanMetadata.UsedScanCredentials).Used);
    }

    [Fact]
    public async Task SshScan_WithWrongPassword_Fails()
    {
        await using var services = SensorServices.Build();

        var result = await ScanOverSsh(services, "password", "not-the-password");

        Assert.True(result.IsFailed);
    }

    [Fact]
    public async Task OsVersionRequest_AnswersNameAndVersionOfThisMachine()
    {
        await using var services = SensorServices.Build();
        var mediator = services.GetRequiredService<IMediator>();

        var result = await mediator.Request<GetUnixOsVersionQuery, string>(new GetUnixOsVersionQuery());

        Assert.True(result.IsSuccess);
        Assert.Matches(@"^debian \d+\.\d+$", result.Value);
    }

    private static Task<Result<Miletra.IT.Model.Scan.DeviceScan>> ScanOverSsh(ServiceProvider services, string method, string secret)
    {
        var rsa = services.GetRequiredService<ICredentialSecurityOptions>().RsaKey;
        var credential = new ScanCredential { Type = ScanCredentialType.Unix }
            .SetProperty(rsa, ScanCredentialPropertyTypes.Username, "sensortest");
        if (method == "password")
        {
            credential.CredentialTypes = ScanCredentialTypes.Password;
            credential.SetProperty(rsa, ScanCredentialPropertyTypes.Password, secret);
        }
        else
        {
            credential.CredentialTypes = ScanCredentialTypes.Rsakey;
            credential.SetProperty(rsa, ScanCredentialPropertyTypes.SshKey, File.ReadAllText(secret));
        }
        var scanner = services.GetRequiredService<IBaseOSScanner<UnixScan>>();
        return scanner.ScanRemote(IPAddress.Loopback, new OptionsToScanRemote { ScanCredentials = [credential] });
    }
}
