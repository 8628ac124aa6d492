// The IT sensor's start: runs one scan and writes its sections as JSON (to stdout, or to --out FILE).
//   local [--sections S1,S2]                         scan this machine through the local shell
//   ssh HOST USER (--password PW | --key FILE [--passphrase P]) [--port N] [--sections ...]
//                                                    scan a Unix host over SSH
//   os-version                                       the Unix OS name and version (GetUnixOsVersion consumer)
//   ad DOMAIN USER --password PW [--port N] [--ldaps] [--base DN] [--devices] [--users] [--logons]
//                                                    scan an Active Directory domain over LDAP (all three parts if none named)
using System.Net;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Common.Security;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Common.OSScanner;
using Miletra.IT.Sensor.Host;
using Miletra.IT.Sensor.Unix;

var options = Options.Parse(args);
if (options.Command is null)
{
    Console.Error.WriteLine("usage: local | ssh HOST USER (--password PW | --key FILE [--passphrase P]) [--port N] | os-version | ad DOMAIN USER --password PW [--port N] [--ldaps] [--base DN] [--devices] [--users] [--logons]   [--sections A,B] [--out FILE] [--verbose]");
    return 2;
}

await using var services = SensorServices.Build(options.Has("verbose") ? LogLevel.Debug : LogLevel.Warning);
var sections = options.Get("sections") is { } list
    ? new SectionsToScan(list.Split(',').Select(s => Enum.Parse<ScannableSection>(s, true)))
    : SectionsToScan.All;

JsonNode output;
int exitCode;
switch (options.Command)
{
    case "local":
    {
        var scanner = services.GetRequiredService<IBaseOSScanner<UnixScan>>();
        var result = await scanner.ScanLocal(sections);
        (output, exitCode) = Report(result);
        break;
    }
    case "ssh" when options.Positional.Count >= 3:
    {
        var scanner = services.GetRequiredService<IBaseOSScanner<UnixScan>>();
        var rsa = services.GetRequiredService<ICredentialSecurityOptions>().RsaKey;
        var credential = new ScanCredential { Name = "command line", Type = ScanCredentialType.Unix }
            .SetProperty(rsa, ScanCredentialPropertyTypes.Username, options.Positional[2]);
        if (options.Get("password") is { } password)
        {
            credential.CredentialTypes |= ScanCredentialTypes.Password;
            credential.SetProperty(rsa, ScanCredentialPropertyTypes.Password, password);
        }
        if (options.Get("key") is { } keyFile)
        {
            credential.CredentialTypes |= ScanCredentialTypes.Rsakey;
            credential.SetProperty(rsa, ScanCredentialPropertyTypes.SshKey, File.ReadAllText(keyFile));
            if (options.Get("passphrase") is { } passphrase)
                credential.SetProperty(rsa, ScanCredentialPropertyTypes.CertificatePassphrase, passphrase);
        }
        var remote = new OptionsToScanRemote { ScanCredentials = [credential] };
        if (options.Get("port") is { } port)
            remote.ITConnectionInfos.Add(new ITConnectionInfo { Protocol = ProtocolName.SSH, Port = int.Parse(port) });
        var address = IPAddress.TryParse(options.Positional[1], out var ip) ? ip : (await Dns.GetHostAddressesAsync(options.Positional[1]))[0];
        var result = await scanner.ScanRemote(address, remote, sections);
        (output, exitCode) = Report(result);
        break;
    }
    case "os-version":
    {
        // Through the sensor's mediator, as the hub's request reaches the consumer.
        var mediator = services.GetRequiredService<MassTransit.Mediator.IMediator>();
        var result = await mediator.Request<Miletra.Discovery.Model.Proto.Sensor.GetUnixOsVersionQuery, string>(new());
        output = result.IsSuccess ? new JsonObject { ["osVersion"] = result.Value } : new JsonObject { ["errors"] = Errors(result.Errors) };
        exitCode = result.IsSuccess ? 0 : 1;
        break;
    }
    case "ad" when options.Positional.Count >= 3:
    {
        var scanner = services.GetServices<Miletra.IT.Model.Scan.IApiScanner>().Single(s => s.ScannerType == ScannerType.ActiveDirectory);
        var rsa = services.GetRequiredService<ICredentialSecurityOptions>().RsaKey;
        var credential = new ScanCredential { Name = "command line", Type = ScanCredentialType.ActiveDirectory, CredentialTypes = ScanCredentialTypes.Password }
            .SetProperty(rsa, ScanCredentialPropertyTypes.Username, options.Positional[2])
            .SetProperty(rsa, ScanCredentialPropertyTypes.Password, options.Get("password") ?? "");
        var domain = options.Positional[1];
        var all = !options.Has("devices") && !options.Has("users") && !options.Has("logons");
        var adOptions = new Miletra.Discovery.Model.Scan.ScanOptions.AdScanOptions
        {
            Domain = domain,
            Port = options.Get("port") is { } port ? int.Parse(port) : null,
            LdapType = options.Has("ldaps") ? LdapType.Ldaps : LdapType.Ldap,
            AdsiFilter = options.Get("base") ?? Miletra.ActiveDirectoryScanning.Tools.ActiveDirectoryTools.ConvertDomainDnsToAdsiPath(domain),
            DeviceScan = all || options.Has("devices"),
            UserGroupScan = all || options.Has("users"),
            LogonScan = all || options.Has("logons")
        };
        var scanOptions = new Miletra.Discovery.Model.Scan.ScanOptions.ScanOptions { AdScanOptions = adOptions, SensorEncryptedScanCredentials = [credential] };
        var result = await scanner.ExecuteScan(scanOptions, [credential]);
        if (result.IsFailed)
        {
            (output, exitCode) = (new JsonObject { ["errors"] = Errors(result.Errors) }, 1);
            break;
        }
        var queue = services.GetRequiredService<SensorScanQueue>();
        output = new JsonObject
        {
            ["result"] = JsonNode.Parse(Google.Protobuf.JsonFormatter.Default.Format(result.Value)),
            ["childScans"] = new JsonArray(queue.Items.Select(i => (JsonNode)new JsonArray(i.Targets.Select(t => (JsonNode)t.IpAddress?.ToString()).ToArray())).ToArray())
        };
        exitCode = 0;
        break;
    }
    default:
        Console.Error.WriteLine($"unknown or incomplete command: {string.Join(' ', args)}");
        return 2;
}

var json = output.ToJsonString(new JsonSerializerOptions { WriteIndented = true });
if (options.Get("out") is { } outFile)
    File.WriteAllText(outFile, json);
else
    Console.WriteLine(json);
return exitCode;

static (JsonNode, int) Report(FluentResults.Result<Miletra.IT.Model.Scan.DeviceScan> result)
{
    if (result.IsFailed)
        return (new JsonObject { ["errors"] = Errors(result.Errors) }, 1);
    if (result.ValueOrDefault is null)
        return (new JsonObject { ["errors"] = new JsonArray("the scan returned no result") }, 1);
    return (SectionJson.ToJson(result.Value, SectionJson.UnixParsers), 0);
}

static JsonArray Errors(IEnumerable<FluentResults.IError> errors) => new(errors.Select(e => (JsonNode)e.Message).ToArray());

internal sealed record Options(string Command, List<string> Positional, Dictionary<string, string> Named)
{
    public string Get(string name) => Named.GetValueOrDefault(name);
    public bool Has(string name) => Named.ContainsKey(name);

    public static Options Parse(string[] args)
    {
        var positional = new List<string>();
        var named = new Dictionary<string, string>();
        for (var i = 0; i < args.Length; i++)
        {
            if (args[i].StartsWith("--"))
                named[args[i][2..]] = i + 1 < args.Length && !args[i + 1].StartsWith("--") ? args[++i] : "";
            else
                positional.Add(args[i]);
        }
        return new Options(positional.FirstOrDefault(), positional, named);
    }
}
