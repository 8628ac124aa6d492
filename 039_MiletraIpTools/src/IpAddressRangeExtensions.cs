/*
 * Counts the addresses in a range, both ends included, clamped to the int or long maximum.
 */
using NetTools;

namespace Miletra.IpTools;

public static class IpAddressRangeExtensions
{
    public static int GetCount(this IPAddressRange ipAddressRange)
    {
        UInt128 count = ipAddressRange.End.ToNumber() - ipAddressRange.Begin.ToNumber();

        if (count < int.MaxValue)
        {
            count++;
        }

        return count <= int.MaxValue ? (int)count : int.MaxValue;
    }

    public static long GetLongCount(this IPAddressRange ipAddressRange)
    {
        UInt128 count = ipAddressRange.End.ToNumber() - ipAddressRange.Begin.ToNumber();

        if (count < long.MaxValue)
        {
            count++;
        }

        return count <= long.MaxValue ? (long)count : long.MaxValue;
    }
}
