/*
 * Record bundling one parse step's output: device info, a data unit reference, a completion flag,
 * SZL id and length, and leftover bytes.
 */
namespace Miletra.Protocols.SiemensS7.Models;

public record ParseResult
{
    public static readonly ParseResult Empty = new ParseResult();

    public SiemensS7DeviceInfo Data { get; set; }
    public byte DataUnitReference { get; set; }
    public bool IsComplete { get; set; }
    public ushort SzlId { get; set; }
    public ushort SzlLength { get; set; }
    public byte[] LeftOverBytes { get; set; } = Array.Empty<byte>();
}
