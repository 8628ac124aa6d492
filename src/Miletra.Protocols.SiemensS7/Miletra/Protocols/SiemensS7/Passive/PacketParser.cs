using System.Buffers.Binary;
using Miletra.Protocols.SiemensS7.Models;

namespace Miletra.Protocols.SiemensS7.Passive;

/// <summary>
/// Passive parser of captured S7 traffic (TCP payloads of port 102): SZL read replies (userdata, CPU functions,
/// read SZL) fill the device info: 0x0011 order number and firmware, 0x001C component identification. A reply
/// split over data units is collected across calls by its data unit reference; other payloads leave the previous
/// result as it was.
/// </summary>
internal sealed class PacketParser : ISiemensS7Parser
{
    private const int ParameterOffset = 17;

    public ParseResult Parse(ReadOnlySpan<byte> packetPayloadBytes, ParseResult previousParseResult = null!)
    {
        var p = packetPayloadBytes;
        ParseResult unchanged = previousParseResult ?? ParseResult.Empty;
        // TPKT, COTP data, S7 userdata with the parameter head 00 01 12, reply of the CPU functions (0x84), read SZL (0x01)
        if (p.Length < ParameterOffset + 12 || p[0] != 0x03 || p[5] != 0xF0 || p[7] != 0x32 || p[8] != 0x07
            || p[17] != 0x00 || p[18] != 0x01 || p[19] != 0x12 || p[22] != 0x84 || p[23] != 0x01)
            return unchanged;

        int parameterLength = BinaryPrimitives.ReadUInt16BigEndian(p[13..]);
        int dataOffset = ParameterOffset + parameterLength;
        if (parameterLength < 12 || p.Length < dataOffset + 4 || p[dataOffset] != 0xFF)
            return unchanged;

        byte dataUnitReference = p[25];
        bool lastDataUnit = p[26] == 0x00;
        var body = p.Slice(dataOffset + 4, Math.Min(BinaryPrimitives.ReadUInt16BigEndian(p[(dataOffset + 2)..]), p.Length - dataOffset - 4));

        ushort szlId, recordLength;
        byte[] records;
        var previous = previousParseResult;
        if (previous is { IsComplete: false, SzlId: not 0 } && dataUnitReference != 0 && previous.DataUnitReference == dataUnitReference)
        {
            szlId = previous.SzlId;
            recordLength = previous.SzlLength;
            records = [.. previous.LeftOverBytes, .. body];
        }
        else
        {
            if (body.Length < 8)
                return unchanged;
            szlId = BinaryPrimitives.ReadUInt16BigEndian(body);
            recordLength = BinaryPrimitives.ReadUInt16BigEndian(body[4..]);
            records = body[8..].ToArray();
        }

        var data = previous?.Data ?? SiemensS7DeviceInfo.Create();
        if (!lastDataUnit)
            return new ParseResult { Data = data, DataUnitReference = dataUnitReference, SzlId = szlId, SzlLength = recordLength, LeftOverBytes = records };

        switch (szlId & 0xFF)
        {
            case 0x11:
                data.ApplyPartInfo(S7Requests.ToPartInfo(records, recordLength));
                break;
            case 0x1C:
                data.ApplyRawInfo(DeviceIdentity.FromRecords(records, recordLength));
                break;
        }

        return new ParseResult { Data = data, DataUnitReference = dataUnitReference, IsComplete = true, SzlId = szlId, SzlLength = recordLength };
    }
}
