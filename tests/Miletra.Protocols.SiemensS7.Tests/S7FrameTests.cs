using System.Net;
using Microsoft.Extensions.DependencyInjection;
using Miletra.Protocols.OT.Common.NetworkProtocols;
using Miletra.Protocols.SiemensS7.Models;
using Miletra.Protocols.SiemensS7.Passive;
using Miletra.Protocols.SiemensS7.Series1200And1500;
using Miletra.Stubs.S7Plc;

namespace Miletra.Protocols.SiemensS7.Tests;

public class S7FrameTests
{
    [Fact]
    public async Task Passive_parser_reads_the_device_from_captured_replies()
    {
        await using var plc = new S7PlcServer(S7Devices.S71200(), 0);
        using var provider = SiemensS7JobTests.Provider();
        await provider.GetRequiredService<ISiemensS7Series1200And1500Scanner>()
            .Execute(IPAddress.Loopback, new SiemensS7Series1200And1500ScannerSettings((ushort)plc.Port, 3, 0, 0), CancellationToken.None);
        var parser = provider.GetRequiredService<ISiemensS7Parser>();

        ParseResult state = null!;
        foreach (var frame in plc.SentFrames)
            state = parser.Parse(frame, state);

        Assert.True(state.IsComplete);
        Assert.Equal(("CPU 1214C DC/DC/DC", "6ES7214-1AG40-0XB0", "V4.4.1", "PLC_1"), (state.Data.Model, state.Data.PartNumber, state.Data.Firmware, state.Data.DeviceName));
    }

    [Fact]
    public void Passive_parser_joins_a_reply_split_over_data_units_and_ignores_other_payloads()
    {
        var parser = SiemensS7JobTests.Provider().GetRequiredService<ISiemensS7Parser>();
        byte[] record = new byte[34];
        record[1] = 7;
        "CPU 1516-3 PN/DP"u8.CopyTo(record.AsSpan(2));
        byte[] header = [0x00, 0x1C, 0x00, 0x00, 0x00, 34, 0x00, 0x01];

        var first = parser.Parse(UserDataReply(dataUnit: 5, last: false, [.. header, .. record[..10]]));
        var unrelated = parser.Parse("GET / HTTP/1.1\r\n\r\n"u8, first);
        var second = parser.Parse(UserDataReply(dataUnit: 5, last: true, record[10..]), unrelated);

        Assert.False(first.IsComplete);
        Assert.Same(first, unrelated);
        Assert.True(second.IsComplete);
        Assert.Equal("CPU 1516-3 PN/DP", second.Data.Model);
    }

    /// <summary>S7 userdata reply of "read SZL" (CPU functions) carrying the given data.</summary>
    private static byte[] UserDataReply(byte dataUnit, bool last, byte[] data)
    {
        byte[] s7 = [0x32, 0x07, 0x00, 0x00, 0x00, 0x01, 0x00, 0x0C, 0x00, (byte)(data.Length + 4),
            0x00, 0x01, 0x12, 0x08, 0x12, 0x84, 0x01, 0x01, dataUnit, (byte)(last ? 0 : 1), 0x00, 0x00,
            0xFF, 0x09, 0x00, (byte)data.Length, .. data];
        return [0x03, 0x00, 0x00, (byte)(7 + s7.Length), 0x02, 0xF0, 0x80, .. s7];
    }

    [Theory]
    [InlineData(7, 0x32, true)]
    [InlineData(7, 0x33, false)]
    [InlineData(29, 0xFF, true)]
    [InlineData(29, 0x0A, false)]
    [InlineData(5, 0xD0, true)]
    [InlineData(5, 0xE0, false)]
    public void Reply_checks_read_their_marker_byte(int offset, byte value, bool expected)
    {
        byte[] data = new byte[30];
        data[offset] = value;
        Func<Response, bool> check = offset switch { 7 => ResponseExtensions.IsAcknowledged, 29 => ResponseExtensions.HasTerminator, _ => ResponseExtensions.HasHeaderMarker };

        Assert.Equal(expected, check(new Response(data)));
        Assert.False(check(new Response([])));
        Assert.Throws<IndexOutOfRangeException>(() => check(new Response([0x03, 0x00])));
    }
}
