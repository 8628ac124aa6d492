using System.Net;
using Microsoft.Extensions.DependencyInjection;
using Miletra.Protocols.SiemensS7.Models;
using Miletra.Protocols.SiemensS7.Passive;
using Miletra.Protocols.SiemensS7.Series1200And1500;
using Miletra.Protocols.SiemensS7.Series300And400;
using PacketDotNet;
using SharpPcap;
using SharpPcap.LibPcap;

namespace Miletra.NetProbe;

/// <summary>
/// s7: scans a device through 082's scanners (AddSiemensS7Scanning) as an S7-300/400 (racks and modules) or an
/// S7-1200/1500; s7-parse: feeds the TCP payloads from port 102 of a capture file to 082's passive parser.
/// </summary>
public static class S7Probe
{
    public static async Task<object> ScanAsync(IServiceProvider provider, IPAddress target, string series, ushort port, int timeoutSeconds)
    {
        var result = series == "300"
            ? await provider.GetRequiredService<ISiemensS7Series300And400Scanner>().Execute(target,
                new SiemensS7Series300And400ScannerSettings(port, timeoutSeconds, 0, 0), CancellationToken.None)
            : await provider.GetRequiredService<ISiemensS7Series1200And1500Scanner>().Execute(target,
                new SiemensS7Series1200And1500ScannerSettings(port, timeoutSeconds, 0, 0), CancellationToken.None);
        return new
        {
            verb = "s7",
            target = target.ToString(),
            port,
            series = series == "300" ? SiemensS7Series300And400ScannerSettings.ProtocolName : SiemensS7Series1200And1500ScannerSettings.ProtocolName,
            success = result.IsSuccess,
            device = result.IsSuccess ? Describe(result.Value) : null,
            racks = result.IsSuccess ? result.Value.RackConfigs?.Select(r => new
            {
                r.RackIndex, r.Name, r.MaxSize,
                modules = r.Modules.Select(m => new { m.ModuleIndex, m.Route, m.Width, info = Describe(m) }),
            }) : null,
            reasons = result.Reasons.Select(r => $"{r.GetType().Name}: {r.Message}"),
        };
    }

    public static object Parse(IServiceProvider provider, string captureFile, ushort port)
    {
        var parser = provider.GetRequiredService<ISiemensS7Parser>();
        ParseResult state = null!;
        int frames = 0, complete = 0;
        using var device = new CaptureFileReaderDevice(captureFile);
        device.Open();
        while (device.GetNextPacket(out PacketCapture capture) == GetPacketStatus.PacketRead)
        {
            var raw = capture.GetPacket();
            var tcp = PacketDotNet.Packet.ParsePacket(raw.LinkLayerType, raw.Data).Extract<TcpPacket>();
            if (tcp == null || tcp.SourcePort != port || tcp.PayloadData is not { Length: > 0 } payload)
                continue;
            frames++;
            state = parser.Parse(payload, state);
            if (state.IsComplete)
                complete++;
        }

        return new { verb = "s7-parse", file = captureFile, frames, completeSzlReplies = complete, device = state?.Data is { } d ? Describe(d) : null };
    }

    private static object Describe(SiemensS7DeviceInfoBase info) => new
    {
        info.Manufacturer, info.DeviceName, info.Model, info.PartNumber, info.Firmware, info.SerialNumber, info.ComponentType,
        MacAddress = info.MacAddress?.ToString(), info.ExtendedInfo,
    };
}
