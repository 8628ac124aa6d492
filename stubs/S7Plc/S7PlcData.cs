// Stand-in for a Siemens S7 PLC: the data it answers from, given by the test (or a JSON file for the program).
using System.Text.Json;

namespace Miletra.Stubs.S7Plc;

/// <summary>The PLC: its modules by rack * 32 + slot (what the remote TSAP addresses), and optional malformed replies.</summary>
public sealed class S7PlcData
{
    public Dictionary<byte, S7Module> Modules { get; set; } = new();

    /// <summary>Hex frame sent instead of the COTP connection confirm (malformed peer).</summary>
    public string? CotpReply { get; set; }

    /// <summary>Hex frame sent instead of the setup-communication acknowledgement (malformed peer).</summary>
    public string? SetupReply { get; set; }

    /// <summary>Bytes of a block per upload reply.</summary>
    public int UploadChunk { get; set; } = 200;

    public static S7PlcData Load(string path) => JsonSerializer.Deserialize<S7PlcData>(File.ReadAllText(path))!;
}

public sealed class S7Module
{
    /// <summary>Order number as the module reports it, e.g. "6ES7 315-2EH14-0AB0" (SZL 0x0011 index 1).</summary>
    public string? OrderNumber { get; set; }

    /// <summary>Firmware "Vx.y.z" (SZL 0x0011 index 7).</summary>
    public string? Firmware { get; set; }

    /// <summary>Component identification texts by index (SZL 0x001C): 1 AS name, 2 module name, 4 copyright, 5 serial, 7 type.</summary>
    public Dictionary<ushort, string> Identification { get; set; } = new();

    /// <summary>MAC address "00-1B-1B-..." (SZL 0x0037); none: the list is not there.</summary>
    public string? Mac { get; set; }

    /// <summary>Valid protection level (SZL 0x0232 index 4).</summary>
    public short ProtectionLevel { get; set; } = 1;

    /// <summary>System data blocks by number, their contents as text.</summary>
    public Dictionary<int, string> Sdbs { get; set; } = new();
}
