using System.Text;

/// <summary>
/// Component identification of an S7 module (SZL 0x001C): text records of 32 characters by index:
/// 1 automation system name, 2 module name, 3 plant identification, 4 copyright, 5 serial number,
/// 7 module type name, 8 memory card serial number, 0x0A OEM id (manufacturer), 0x0B location.
/// </summary>
internal sealed class DeviceIdentity
{
    private readonly Dictionary<ushort, string> texts = new();

    public Dictionary<string, string> ExtendedInfo { get; } = new();

    public static DeviceIdentity FromRecords(ReadOnlySpan<byte> records, int recordLength)
    {
        var identity = new DeviceIdentity();
        for (int offset = 0; recordLength >= 4 && offset + recordLength <= records.Length; offset += recordLength)
        {
            var record = records.Slice(offset, recordLength);
            ushort index = (ushort)(record[0] << 8 | record[1]);
            string text = Encoding.ASCII.GetString(record[2..]).TrimEnd('\0', ' ');
            if (text.Length == 0)
                continue;
            identity.texts[index] = text;
            string? key = index switch
            {
                3 => "PlantIdentification",
                4 => "Copyright",
                8 => "MemoryCardSerialNumber",
                0x0B => "Location",
                _ => null,
            };
            if (key != null)
                identity.ExtendedInfo[key] = text;
        }

        return identity;
    }

    private string? Text(ushort index) => texts.GetValueOrDefault(index);

    public string? GetName() => Text(1);

    public string? GetComponentName() => Text(2);

    public string? GetSerialNumber() => Text(5);

    public string? GetPlcModel() => Text(7);

    public string? GetManufacturer() => Text(0x0A);
}
