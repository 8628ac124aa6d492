/*
 * Extension helpers over PacketBytes that read MAC and IP addresses, test lengths and turn
 * nullable bytes into values. The MAC helpers check for exactly six bytes before reading any
 * content, while the IP conversions hand the bytes straight to NetAddress factories.
 */
using Miletra.IpTools;
using Miletra.MacTools;
using System.Runtime.CompilerServices;

namespace Miletra.Packet;

public static class PacketBytesExtensions
{
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static MacAddress AsMacAddress(this PacketBytes bytes) => bytes.IsExactLength(6) ? new MacAddress(bytes) : MacAddress.None;
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsMacBroadcast(this PacketBytes bytes) => bytes.IsExactLength(6) && bytes[0] == 0xFF && bytes[1] == 0xFF && bytes[2] == 0xFF && bytes[3] == 0xFF && bytes[4] == 0xFF && bytes[5] == 0xFF;
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsMacMulticast(this PacketBytes bytes) => bytes.IsExactLength(6) && ((bytes[0] & 1) == 1);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static NetAddress AsIpv4Address(this PacketBytes bytes) => NetAddress.FromIpV4Bytes(bytes);
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static NetAddress AsIpv6Address(this PacketBytes bytes) => NetAddress.FromIpV6Bytes(bytes);
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static NetAddress AsIpAddress(this PacketBytes bytes) => NetAddress.FromBytes(bytes);

    /// <summary>
    /// This bound is inclusive, while IsShorterThan and IsLongerThan are strict: for length 20,
    /// HasMinimumLength(20) is true and IsLongerThan(20) is false.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool HasMinimumLength(this PacketBytes bytes, int requiredLength) => bytes.Length >= requiredLength;
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsShorterThan(this PacketBytes bytes, int maxLength) => bytes.Length < maxLength;
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsLongerThan(this PacketBytes bytes, int minLength) => bytes.Length > minLength;
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsExactLength(this PacketBytes bytes, int exactLength) => bytes.Length == exactLength;
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static byte AsZeroIfNull(this byte? b) => b ?? 0;
    /// <summary>
    /// A null byte becomes 0 before the cast, so the result is the IpProtocol whose value is zero.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static IpProtocol AsIpProtocol(this byte? b) => (IpProtocol)AsZeroIfNull(b);
}
