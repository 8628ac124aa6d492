// Stand-in for NetTools.IPAddressRange of the IPAddressRange package (not served here): the members its callers use —
// a range of IPv4 or IPv6 addresses from Begin to End, parsed from "a", "a-b", "a/prefix" or "a/mask", enumerable.
using System.Collections;
using System.Net;
using System.Numerics;

namespace NetTools;

public class IPAddressRange : IEnumerable<IPAddress>
{
    public IPAddress Begin { get; set; }
    public IPAddress End { get; set; }

    public IPAddressRange(IPAddress begin, IPAddress end)
    {
        if (begin.AddressFamily != end.AddressFamily)
            throw new ArgumentException("Begin and End must be of one address family.");
        if (ToNumber(begin) > ToNumber(end))
            throw new ArgumentException("Begin must be smaller than or equal to End.");
        Begin = begin;
        End = end;
    }

    public static bool TryParse(string text, out IPAddressRange range)
    {
        range = null;
        if (string.IsNullOrWhiteSpace(text))
            return false;
        text = text.Trim();
        try
        {
            var slash = text.IndexOf('/');
            if (slash >= 0)
            {
                var network = IPAddress.Parse(text[..slash]);
                var bits = network.GetAddressBytes().Length * 8;
                var suffix = text[(slash + 1)..].Trim();
                var prefix = int.TryParse(suffix, out var p) ? p : MaskToPrefix(IPAddress.Parse(suffix), bits);
                if (prefix < 0 || prefix > bits)
                    return false;
                var hostMask = prefix == bits ? BigInteger.Zero : (BigInteger.One << (bits - prefix)) - 1;
                var begin = ToNumber(network) & ~hostMask;
                range = new IPAddressRange(ToAddress(begin, bits), ToAddress(begin | hostMask, bits));
                return true;
            }
            var dash = text.IndexOf('-');
            if (dash >= 0)
            {
                range = new IPAddressRange(IPAddress.Parse(text[..dash].Trim()), IPAddress.Parse(text[(dash + 1)..].Trim()));
                return true;
            }
            var single = IPAddress.Parse(text);
            range = new IPAddressRange(single, single);
            return true;
        }
        catch (Exception e) when (e is FormatException or ArgumentException)
        {
            return false;
        }
    }

    public IEnumerator<IPAddress> GetEnumerator()
    {
        var bits = Begin.GetAddressBytes().Length * 8;
        for (var n = ToNumber(Begin); n <= ToNumber(End); n++)
            yield return ToAddress(n, bits);
    }

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    private static int MaskToPrefix(IPAddress mask, int bits)
    {
        var value = ToNumber(mask);
        var prefix = 0;
        while (prefix < bits && (value >> (bits - 1 - prefix) & 1) == 1)
            prefix++;
        // a mask has its ones first: anything after the first zero bit makes it no mask
        return (value & ((BigInteger.One << (bits - prefix)) - 1)) == 0 ? prefix : -1;
    }

    private static BigInteger ToNumber(IPAddress address) => new(address.GetAddressBytes(), isUnsigned: true, isBigEndian: true);

    private static IPAddress ToAddress(BigInteger value, int bits)
    {
        var bytes = new byte[bits / 8];
        var raw = value.ToByteArray(isUnsigned: true, isBigEndian: true);
        raw.CopyTo(bytes, bytes.Length - raw.Length);
        return new IPAddress(bytes);
    }
}
