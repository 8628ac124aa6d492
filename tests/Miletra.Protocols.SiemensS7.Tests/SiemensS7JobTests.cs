using System.Collections.Frozen;
using System.Net;
using System.Net.Sockets;
using Microsoft.Extensions.DependencyInjection;
using Miletra.Protocols.Abstractions.Interfaces;
using Miletra.Protocols.Abstractions.Models;
using Miletra.Protocols.SiemensS7.Series1200And1500;
using Miletra.Protocols.SiemensS7.Series300And400;
using Miletra.Stubs.S7Plc;

namespace Miletra.Protocols.SiemensS7.Tests;

/// <summary>Scans of the stand-in PLC through AddSiemensS7Scanning and 124's keyed probe/deep-scanner registration.</summary>
public class SiemensS7JobTests
{
    internal static ServiceProvider Provider()
    {
        var services = new ServiceCollection();
        services.AddLogging();
        services.AddSiemensS7Scanning().AddSiemensS7PacketParser();
        return services.BuildServiceProvider();
    }

    private static ScannerSettings Settings(int port, ScanMode mode) => new()
    {
        PortInfos = new Dictionary<string, PortInfo> { ["s7"] = new() { Port = (ushort)port, NetworkProtocol = Abstractions.Models.NetworkProtocol.Tcp } }.ToFrozenDictionary(),
        Timeout = TimeSpan.FromSeconds(3),
        ScanMode = mode,
    };

    private static string Reasons(IResultBase result) => string.Join("; ", result.Reasons.Select(r => r.Message));

    [Fact]
    public async Task S7_300_deep_scan_reads_cpu_racks_and_modules_with_the_communication_module_read_through_its_slot()
    {
        await using var plc = new S7PlcServer(S7Devices.S7300(), 0);
        using var provider = Provider();
        var scanner = provider.GetRequiredKeyedService<IDeepScannerOt>(SiemensS7Series300And400ScannerSettings.ProtocolName);

        var result = await scanner.ExecuteAsync(new TargetInfo { IpAddress = IPAddress.Loopback }, Settings(plc.Port, ScanMode.Deep), CancellationToken.None);

        Assert.True(result.IsSuccess, Reasons(result));
        var asset = result.Value;
        Assert.Equal(("CPU 315-2 PN/DP", "6ES7315-2EH14-0AB0", "V3.2.6", "S C-H4N912342011"), (asset.Model, asset.PartNumber, asset.Firmware, asset.SerialNumber));
        Assert.Equal("00:1B:1B:12:34:56", asset.Mac!.Value.ToString());
        var rack = Assert.Single(asset.BusConfigs);
        Assert.Equal(("UR", 9), (rack.Name, rack.MaxSize));
        Assert.Equal([1, 2, 4, 5], rack.Modules.Select(m => m.PositionInBusConfig ?? -1));
        var cp = rack.Modules.Single(m => m.PositionInBusConfig == 4);
        Assert.Equal(("CP 343-1 Lean", "V2.1.0", "S C-J7K123456789", "127.0.0.1:0:4"), (cp.Name, cp.Firmware, cp.SerialNumber, cp.Route));
        var inputs = rack.Modules.Single(m => m.PositionInBusConfig == 5);
        Assert.Equal(("DI16xDC24V", "6ES7321-1BH02-0AA0", (ushort?)2, (string?)null), (inputs.Model, inputs.PartNumber, inputs.Width, inputs.Firmware));
    }

    [Fact]
    public async Task S7_1200_device_probe_and_scanner_read_identity_order_number_and_firmware()
    {
        await using var plc = new S7PlcServer(S7Devices.S71200(), 0);
        using var provider = Provider();
        var probe = provider.GetRequiredKeyedService<Abstractions.Interfaces.IDeviceProbe>(SiemensS7Series1200And1500ScannerSettings.ProtocolName);

        var probed = await probe.ProbeAsync(IPAddress.Loopback, Settings(plc.Port, ScanMode.Shallow), CancellationToken.None);
        var scanned = await provider.GetRequiredService<ISiemensS7Series1200And1500Scanner>()
            .Execute(IPAddress.Loopback, new SiemensS7Series1200And1500ScannerSettings((ushort)plc.Port, 3, 0, 0), CancellationToken.None);

        Assert.True(probed.IsSuccess, Reasons(probed));
        Assert.Equal(("PLC_1", "Siemens AG", "28:63:36:AA:BB:CC"), (probed.Value.DeviceName, probed.Value.Vendor, probed.Value.MacAddress!.Value.ToString()));
        Assert.True(scanned.IsSuccess, Reasons(scanned));
        Assert.Equal(("CPU 1214C DC/DC/DC", "6ES7214-1AG40-0XB0", "V4.4.1", "S V-L9AB12342020"),
            (scanned.Value.Model, scanned.Value.PartNumber, scanned.Value.Firmware, scanned.Value.SerialNumber));
    }

    [Fact]
    public async Task S7_400_cpu_behind_a_wide_power_supply_is_found_in_a_later_slot()
    {
        await using var plc = new S7PlcServer(new S7PlcData { Modules = { [4] = S7Devices.Cpu315(new()) } }, 0);
        using var provider = Provider();

        var result = await provider.GetRequiredService<ISiemensS7Series300And400Scanner>()
            .Execute(IPAddress.Loopback, new SiemensS7Series300And400ScannerSettings((ushort)plc.Port, 3, 0, 0, EnableRackConfigScan: false), CancellationToken.None);

        Assert.True(result.IsSuccess, Reasons(result));
        Assert.Equal("CPU 315-2 PN/DP", result.Value.Model);
    }

    [Fact]
    public async Task Port_with_nothing_listening_fails_with_the_connect_error()
    {
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        using var provider = Provider();

        var result = await provider.GetRequiredService<ISiemensS7Series1200And1500Scanner>()
            .Execute(IPAddress.Loopback, new SiemensS7Series1200And1500ScannerSettings((ushort)port, 2, 1, 0), CancellationToken.None);

        Assert.True(result.IsFailed);
        Assert.Equal(2, result.Errors.Count);
        Assert.All(result.Errors, e => Assert.IsType<SocketException>(Assert.IsType<ExceptionalError>(e).Exception));
    }

    [Theory]
    [InlineData("0300000b06e00000000100", null, "COTP connection request was not confirmed")]
    [InlineData(null, "0300000802f08033", "S7 setup communication was not acknowledged")]
    [InlineData("0300", null, null)]
    public async Task Malformed_replies_fail_the_connection_validation(string? cotpReply, string? setupReply, string? error)
    {
        var data = S7Devices.S71200();
        data.CotpReply = cotpReply;
        data.SetupReply = setupReply;
        await using var plc = new S7PlcServer(data, 0);
        using var provider = Provider();

        var result = await provider.GetRequiredService<ISiemensS7Series1200And1500Scanner>()
            .Execute(IPAddress.Loopback, new SiemensS7Series1200And1500ScannerSettings((ushort)plc.Port, 2, 0, 0), CancellationToken.None);

        Assert.True(result.IsFailed);
        if (error != null)
            Assert.Equal(error, Assert.Single(result.Errors).Message);
        else
            Assert.IsType<IndexOutOfRangeException>(Assert.IsType<ExceptionalError>(Assert.Single(result.Errors)).Exception);
    }

    [Theory]
    [InlineData(3, 1000, S7Devices.RackConfig, false, false)]
    [InlineData(1, 2000, S7Devices.RackConfig, false, false)]
    [InlineData(1, 1000, "no section delimiter", false, false)]
    [InlineData(1, 1000, "no section delimiter", true, true)]
    public async Task Rack_scan_rules(short protectionLevel, int sdb, string content, bool goodSdbAfter, bool racksRead)
    {
        var sdbs = new Dictionary<int, string> { [sdb] = content };
        if (goodSdbAfter)
            sdbs[sdb + 1] = S7Devices.RackConfig;
        await using var plc = new S7PlcServer(S7Devices.S7300(S7Devices.Cpu315(sdbs, protectionLevel)), 0);
        using var provider = Provider();

        var result = await provider.GetRequiredService<ISiemensS7Series300And400Scanner>()
            .Execute(IPAddress.Loopback, new SiemensS7Series300And400ScannerSettings((ushort)plc.Port, 3, 0, 0), CancellationToken.None);

        Assert.True(result.IsSuccess, Reasons(result));
        Assert.Equal("6ES7315-2EH14-0AB0", result.Value.PartNumber);
        Assert.Equal(racksRead, result.Value.RackConfigs != null);
        if (racksRead)
            Assert.Equal(4, Assert.Single(result.Value.RackConfigs!).Modules.Count);
        else
            Assert.NotEmpty(result.Reasons);
    }
}
