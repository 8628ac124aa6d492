using Miletra.Stubs.S7Plc;

namespace Miletra.Protocols.SiemensS7.Tests;

/// <summary>The data the stand-in PLC answers from.</summary>
internal static class S7Devices
{
    public const string RackConfig =
        "HW CONFIG RACKS 1;\r\n\r\n0\tUR\t9\r\n\r\n" +
        "0\t1\tPS 307 5A\t-\t1\t6ES7 307-1EA00-0AA0\r\n" +
        "0\t2\tCPU 315-2 PN/DP\t-\t1\t6ES7 315-2EH14-0AB0\r\n" +
        "0\t4\tCP 343-1 Lean\t-\t1\t6GK7 343-1CX10-0XE0\r\n" +
        "0\t5\tDI16xDC24V\t-\t2\t6ES7 321-1BH02-0AA0";

    public static S7Module Cpu315(Dictionary<int, string>? sdbs = null, short protectionLevel = 1) => new()
    {
        OrderNumber = "6ES7 315-2EH14-0AB0",
        Firmware = "V3.2.6",
        Identification = { [1] = "SIMATIC 300(1)", [2] = "CPU 315-2 PN/DP", [4] = "Original Siemens Equipment", [5] = "S C-H4N912342011", [7] = "CPU 315-2 PN/DP" },
        Mac = "00-1B-1B-12-34-56",
        ProtectionLevel = protectionLevel,
        Sdbs = sdbs ?? new() { [1000] = RackConfig },
    };

    public static S7Module Cp343() => new()
    {
        OrderNumber = "6GK7 343-1CX10-0XE0",
        Firmware = "V2.1.0",
        Identification = { [2] = "CP 343-1 Lean", [5] = "S C-J7K123456789", [7] = "CP 343-1 Lean" },
        Mac = "00-1B-1B-65-43-21",
    };

    public static S7Module Cpu1214() => new()
    {
        OrderNumber = "6ES7 214-1AG40-0XB0",
        Firmware = "V4.4.1",
        Identification = { [1] = "S71200/ET200MP station_1", [2] = "PLC_1", [4] = "Original Siemens Equipment", [5] = "S V-L9AB12342020", [7] = "CPU 1214C DC/DC/DC" },
        Mac = "28-63-36-AA-BB-CC",
    };

    /// <summary>An S7-300: CPU in rack 0 slot 2, a CP in slot 4 (TSAP byte = rack * 32 + slot).</summary>
    public static S7PlcData S7300(S7Module? cpu = null) => new() { Modules = { [2] = cpu ?? Cpu315(), [4] = Cp343() }, UploadChunk = 40 };

    public static S7PlcData S71200() => new() { Modules = { [1] = Cpu1214() } };
}
