using System.Collections.Frozen;
using System.Net;
using Miletra.FluentResults;
using Miletra.MacTools;
using Miletra.Protocols.Abstractions.Interfaces;
using Miletra.Protocols.Abstractions.Models;
using Miletra.Protocols.Abstractions.Models.Asset;
using Miletra.Protocols.SiemensS7.Models;
using Miletra.Protocols.SiemensS7.Series1200And1500;
using Miletra.Protocols.SiemensS7.Series300And400;
using AbstractionsDeviceProbe = Miletra.Protocols.Abstractions.Interfaces.IDeviceProbe;

namespace Miletra.Protocols.SiemensS7.Probes;

/// <summary>Defaults of the S7-1200/1500 device probe; its protocol is the key 124 registers it under.</summary>
public sealed record SiemensS7DeviceProbeSettings : IDefaultSettings
{
    public static IDefaultSettings Default { get; } = new SiemensS7DeviceProbeSettings();

    public string Protocol => SiemensS7Series1200And1500ScannerSettings.ProtocolName;

    public ScannerSettings ScannerSettings { get; } = SiemensS7Settings.From(SiemensS7Series1200And1500ScannerSettings.Default.Port,
        SiemensS7Series1200And1500ScannerSettings.Default.TimeoutInSeconds, SiemensS7Series1200And1500ScannerSettings.Default.Retry,
        SiemensS7Series1200And1500ScannerSettings.Default.DelayInSeconds);
}

/// <summary>Defaults of the S7-300/400 deep scanner; its protocol is the key 124 registers it under.</summary>
public sealed record SiemensS7DeepScannerSettings : IDefaultSettings
{
    public static IDefaultSettings Default { get; } = new SiemensS7DeepScannerSettings();

    public string Protocol => SiemensS7Series300And400ScannerSettings.ProtocolName;

    public ScannerSettings ScannerSettings { get; } = SiemensS7Settings.From(SiemensS7Series300And400ScannerSettings.Default.Port,
        SiemensS7Series300And400ScannerSettings.Default.TimeoutInSeconds, SiemensS7Series300And400ScannerSettings.Default.Retry,
        SiemensS7Series300And400ScannerSettings.Default.DelayInSeconds, ScanMode.Deep);
}

internal static class SiemensS7Settings
{
    public const string PortKey = "s7";

    public static ScannerSettings From(ushort port, int timeoutInSeconds, int retry, int delayInSeconds, ScanMode scanMode = ScanMode.Shallow) => new()
    {
        PortInfos = new Dictionary<string, PortInfo> { [PortKey] = new() { Port = port, NetworkProtocol = Abstractions.Models.NetworkProtocol.Tcp } }.ToFrozenDictionary(),
        Timeout = TimeSpan.FromSeconds(timeoutInSeconds),
        Retry = retry,
        Delay = TimeSpan.FromSeconds(delayInSeconds),
        ScanMode = scanMode,
    };

    public static ushort Port(ScannerSettings settings) =>
        settings.PortInfos.TryGetValue(PortKey, out var port) ? port.Port : SiemensS7Series1200And1500ScannerSettings.Default.Port;

    public static int Seconds(TimeSpan value) => (int)Math.Ceiling(value.TotalSeconds);
}

/// <summary>Probe of an S7-1200/1500 for the device-probe registration (IDeviceProbe of 125).</summary>
internal sealed class SiemensS7DeviceProbe(ISiemensS7Series1200And1500Scanner scanner) : AbstractionsDeviceProbe
{
    public async Task<Result<TargetInfo>> ProbeAsync(IPAddress ipAddress, ScannerSettings settings, CancellationToken cancellationToken)
    {
        var scan = await scanner.Execute(ipAddress, new SiemensS7Series1200And1500ScannerSettings(SiemensS7Settings.Port(settings),
            SiemensS7Settings.Seconds(settings.Timeout), settings.Retry, SiemensS7Settings.Seconds(settings.Delay), settings.LocalIpAddress), cancellationToken);
        if (scan.IsFailed)
            return scan.ToResult<TargetInfo>();
        var info = scan.Value;
        return Result.Ok(new TargetInfo
        {
            IpAddress = ipAddress,
            MacAddress = info.MacAddress is null ? null : MacAddress.FromPhysicalAddress(info.MacAddress),
            Vendor = info.Manufacturer,
            DeviceName = info.DeviceName,
        }).WithReasons(scan.Reasons);
    }
}

/// <summary>Deep scan of an S7-300/400 for the deep-scanner registration (IDeepScannerOt of 125): device and its racks as an asset.</summary>
internal sealed class SiemensS7DeepScanner(ISiemensS7Series300And400Scanner scanner) : IDeepScannerOt
{
    public async Task<Result<Asset>> ExecuteAsync(TargetInfo targetInfo, ScannerSettings settings, CancellationToken cancellationToken)
    {
        ushort port = SiemensS7Settings.Port(settings);
        var scan = await scanner.Execute(targetInfo.IpAddress, new SiemensS7Series300And400ScannerSettings(port,
            SiemensS7Settings.Seconds(settings.Timeout), settings.Retry, SiemensS7Settings.Seconds(settings.Delay),
            settings.ScanMode == ScanMode.Deep, settings.LocalIpAddress), cancellationToken);
        if (scan.IsFailed)
            return scan.ToResult<Asset>();
        var info = scan.Value;
        var asset = new Asset { IpAddress = targetInfo.IpAddress, PortsUsed = [new PortInfo { Port = port, NetworkProtocol = Abstractions.Models.NetworkProtocol.Tcp }] };
        Fill(asset, info);
        asset.Mac = info.MacAddress is null ? targetInfo.MacAddress : MacAddress.FromPhysicalAddress(info.MacAddress);
        asset.BusConfigs = (info.RackConfigs ?? []).Select(rack => new BusConfig
        {
            Index = rack.RackIndex,
            Name = rack.Name,
            Type = BusType.Backplane,
            MaxSize = rack.MaxSize,
            ModuleStartIndex = (short)rack.ModuleStartIndex,
            Modules = rack.Modules.Select(m => Fill(new Module { Route = m.Route, PositionInBusConfig = m.ModuleIndex, Width = m.Width,
                Mac = m.MacAddress is null ? null : MacAddress.FromPhysicalAddress(m.MacAddress) }, m)).ToList(),
        }).ToList();
        return Result.Ok(asset).WithReasons(scan.Reasons);
    }

    private static Module Fill(Module module, SiemensS7DeviceInfoBase info)
    {
        module.Name = info.DeviceName;
        module.Manufacturer = info.Manufacturer;
        module.PartNumber = info.PartNumber;
        module.Model = info.Model;
        module.Type = info.ComponentType;
        module.Firmware = info.Firmware;
        module.SerialNumber = info.SerialNumber;
        module.ExtendedInformation = info.ExtendedInfo;
        return module;
    }
}
