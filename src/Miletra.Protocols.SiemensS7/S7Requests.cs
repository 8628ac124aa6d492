using System.Buffers.Binary;
using System.Net.NetworkInformation;
using Miletra.FluentResults;
using Miletra.Protocols.OT.Common.NetworkProtocols;
using Miletra.Protocols.SiemensS7;

/// <summary>
/// The S7 requests the scanners make through the current client: COTP connect to a rack/slot, SZL reads (on the
/// request template of ConnectRequestTemplates) and the block list, with the reply checks of ResponseExtensions.
/// </summary>
internal static class S7Requests
{
    /// <summary>Offset of the SZL header (id, index, record length, record count) in a userdata reply.</summary>
    private const int SzlHeaderOffset = 33;

    /// <summary>COTP connection request, local TSAP 0x0100, remote TSAP 0x01 (PG) and rack * 32 + slot.</summary>
    public static byte[] CotpConnectRequest(byte rackSlot) =>
    [
        0x03, 0x00, 0x00, 0x16, 0x11, 0xE0, 0x00, 0x00, 0x00, 0x01, 0x00,
        0xC0, 0x01, 0x0A, 0xC1, 0x02, 0x01, 0x00, 0xC2, 0x02, 0x01, rackSlot,
    ];

    /// <summary>Userdata request "list blocks of type" for system data blocks ("0B").</summary>
    private static readonly byte[] ListSdbRequest =
    [
        0x03, 0x00, 0x00, 0x1F, 0x02, 0xF0, 0x80, 0x32, 0x07, 0x00, 0x00, 0x00, 0x00, 0x00, 0x08, 0x00, 0x06,
        0x00, 0x01, 0x12, 0x04, 0x11, 0x43, 0x02, 0x00, 0xFF, 0x09, 0x00, 0x02, 0x30, 0x42,
    ];

    /// <summary>Reads an SZL list; the result is its record length and the records.</summary>
    public static async Task<Result<(int RecordLength, byte[] Records)>> ReadSzlAsync(
        IOtNetworkProtocolClientFactory factory, ushort szlId, ushort index, CancellationToken cancellationToken)
    {
        byte[] template = ConnectRequestTemplates.GetConnectRequest();
        byte[] request = new byte[template.Length + 4];
        template.CopyTo(request, 0);
        BinaryPrimitives.WriteUInt16BigEndian(request.AsSpan(template.Length), szlId);
        BinaryPrimitives.WriteUInt16BigEndian(request.AsSpan(template.Length + 2), index);

        var reply = await factory.GetCurrentClient().Request(request, cancellationToken);
        if (reply.IsFailed)
            return reply.ToResult<(int, byte[])>();
        var response = reply.Value;
        if (response.Length < SzlHeaderOffset + 8 || !response.IsAcknowledged() || !response.HasTerminator())
            return Result.Fail($"{Errors.SzlReadFailed} (0x{szlId:X4})");

        var data = response.Data.AsSpan();
        int recordLength = BinaryPrimitives.ReadUInt16BigEndian(data[(SzlHeaderOffset + 4)..]);
        int count = BinaryPrimitives.ReadUInt16BigEndian(data[(SzlHeaderOffset + 6)..]);
        var records = data[(SzlHeaderOffset + 8)..];
        return (recordLength, records[..Math.Min(records.Length, recordLength * count)].ToArray());
    }

    /// <summary>Numbers of the system data blocks the CPU holds.</summary>
    public static async Task<Result<List<int>>> ListSdbsAsync(IOtNetworkProtocolClientFactory factory, CancellationToken cancellationToken)
    {
        var reply = await factory.GetCurrentClient().Request(ListSdbRequest, cancellationToken);
        if (reply.IsFailed)
            return reply.ToResult<List<int>>();
        var response = reply.Value;
        if (response.Length < 33 || !response.IsAcknowledged() || !response.HasTerminator())
            return Result.Fail(Errors.BlockListReadFailed);

        var items = response.Data.AsSpan(33, Math.Min(response.Length - 33, BinaryPrimitives.ReadUInt16BigEndian(response.Data.AsSpan(31))));
        var numbers = new List<int>(items.Length / 4);
        for (int i = 0; i + 4 <= items.Length; i += 4)
            numbers.Add(BinaryPrimitives.ReadUInt16BigEndian(items[i..]));
        return numbers;
    }

    /// <summary>Module identification (SZL 0x0011): order number of the module (index 1) and firmware (index 7).</summary>
    public static DeviceNameInfo ToPartInfo(ReadOnlySpan<byte> records, int recordLength)
    {
        var info = new DeviceNameInfo();
        for (int offset = 0; recordLength >= 28 && offset + recordLength <= records.Length; offset += recordLength)
        {
            var record = records.Slice(offset, recordLength);
            switch (BinaryPrimitives.ReadUInt16BigEndian(record))
            {
                case 1:
                    string orderNumber = TextBytesExtensions.StripWhitespace(record[2..22].TrimEnd((byte)0));
                    info.SetDeviceName(orderNumber.Length == 0 ? null : orderNumber);
                    break;
                case 7 when record[24] == 'V':
                    info.SetAlias($"V{record[25]}.{record[26]}.{record[27]}");
                    break;
            }
        }

        return info;
    }

    /// <summary>Ethernet details (SZL 0x0037): the MAC address follows the logical address, IP, mask and gateway.</summary>
    public static PhysicalAddress? ToMacAddress(ReadOnlySpan<byte> records, int recordLength) =>
        recordLength >= 20 && records.Length >= 20 ? new PhysicalAddress(records[14..20].ToArray()) : null;
}
