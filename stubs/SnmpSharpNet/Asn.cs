// Stand-in for SnmpSharpNet (not served on any registry here): the SNMP value types 128_PrineMex reads, and the BER
// (ITU-T X.690) coding of them. Written from the callers in 128_PrineMex and from RFC 1157, RFC 2578 and RFC 3416.
using System.Collections;
using System.Text;

namespace SnmpSharpNet;

/// <summary>Any SNMP value (SMI type) carried in a variable binding.</summary>
public abstract class AsnType
{
}

/// <summary>INTEGER (tag 0x02).</summary>
public class Integer32 : AsnType
{
    internal Integer32(int value) => Value = value;
    public int Value { get; set; }
    public static explicit operator int(Integer32 value) => value.Value;
    public override string ToString() => Value.ToString();
}

/// <summary>OCTET STRING (tag 0x04); also Opaque (0x44), whose content is an octet string.</summary>
public class OctetString : AsnType
{
    private byte[] _data;
    internal OctetString(byte[] data) => _data = data;
    public void Set(string value) => _data = Encoding.UTF8.GetBytes(value ?? string.Empty);
    public byte[] ToArray() => (byte[])_data.Clone();

    /// <summary>The text when the bytes are printable UTF-8 (trailing NULs ignored), else hex pairs, e.g. "00 1A 2B".</summary>
    public override string ToString()
    {
        var text = _data.AsSpan().TrimEnd((byte)0);
        try
        {
            foreach (var b in text)
            {
                if (b < 0x20 && b is not ((byte)'\t' or (byte)'\r' or (byte)'\n') || b == 0x7F) throw new DecoderFallbackException();
            }

            return new UTF8Encoding(false, true).GetString(text);
        }
        catch (DecoderFallbackException)
        {
            return string.Join(" ", _data.Select(x => x.ToString("X2")));
        }
    }
}

/// <summary>OBJECT IDENTIFIER (tag 0x06): the sub-identifiers, compared by value.</summary>
public class Oid : AsnType, IEnumerable<uint>, IEquatable<Oid>
{
    private readonly uint[] _ids;

    /// <summary>Dotted form, with or without a leading dot: "1.3.6.1.2.1.1.1.0".</summary>
    public Oid(string oid) =>
        _ids = (oid ?? string.Empty).Trim().Split('.', StringSplitOptions.RemoveEmptyEntries).Select(uint.Parse).ToArray();

    /// <summary>From BER content: the first octet(s) hold 40 * first + second arc (X.690 8.19).</summary>
    internal Oid(byte[] ber)
    {
        var ids = new List<uint>();
        ulong value = 0;
        foreach (var b in ber)
        {
            value = (value << 7) | (uint)(b & 0x7F);
            if ((b & 0x80) != 0) continue;
            if (ids.Count == 0)
            {
                var first = Math.Min(value / 40, 2);
                ids.Add((uint)first);
                value -= first * 40;
            }

            ids.Add((uint)value);
            value = 0;
        }

        _ids = ids.ToArray();
    }

    public int Length => _ids.Length;
    public uint this[int index] => _ids[index];

    /// <summary>BER content; a one-arc OID "n" is sent as "n.0".</summary>
    internal byte[] Encode()
    {
        IEnumerable<ulong> arcs = _ids.Length switch
        {
            0 => [0UL],
            1 => [_ids[0] * 40UL],
            _ => _ids.Skip(2).Select(id => (ulong)id).Prepend(_ids[0] * 40UL + _ids[1])
        };
        var bytes = new List<byte>();
        foreach (var arc in arcs)
        {
            var start = bytes.Count;
            bytes.Add((byte)(arc & 0x7F));
            for (var rest = arc >> 7; rest != 0; rest >>= 7) bytes.Insert(start, (byte)(0x80 | (rest & 0x7F)));
        }

        return bytes.ToArray();
    }

    public bool Equals(Oid other) => other is not null && _ids.AsSpan().SequenceEqual(other._ids);
    public override bool Equals(object obj) => Equals(obj as Oid);

    public override int GetHashCode()
    {
        var hash = new HashCode();
        foreach (var id in _ids) hash.Add(id);
        return hash.ToHashCode();
    }

    public override string ToString() => string.Join(".", _ids);
    public IEnumerator<uint> GetEnumerator() => ((IEnumerable<uint>)_ids).GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}

/// <summary>IpAddress (tag 0x40): four octets, shown dotted.</summary>
public class IpAddress(byte[] address) : AsnType
{
    public override string ToString() => string.Join(".", address);
}

/// <summary>Counter32 (tag 0x41).</summary>
public class Counter32(uint value) : AsnType
{
    public override string ToString() => value.ToString();
}

/// <summary>Gauge32 / Unsigned32 (tag 0x42).</summary>
public class Gauge32(uint value) : AsnType
{
    public override string ToString() => value.ToString();
}

/// <summary>TimeTicks (tag 0x43): hundredths of a second; the text is that count.</summary>
public class TimeTicks(uint value) : AsnType
{
    /// <summary>The ticks in milliseconds (the scan keeps them in a long: a device up more than 24.8 days passes int range).</summary>
    public long Milliseconds => value * 10L;

    public override string ToString() => value.ToString();
}

/// <summary>Counter64 (tag 0x46).</summary>
public class Counter64(ulong value) : AsnType
{
    public override string ToString() => value.ToString();
}

/// <summary>NULL (tag 0x05). It and the v2 exceptions below carry no value; all show as "Null".</summary>
public class Null : AsnType
{
    public override string ToString() => "Null";
}

/// <summary>noSuchObject exception (tag 0x80, RFC 3416).</summary>
public class NoSuchObject : Null
{
}

/// <summary>noSuchInstance exception (tag 0x81, RFC 3416).</summary>
public class NoSuchInstance : Null
{
}

/// <summary>endOfMibView exception (tag 0x82, RFC 3416).</summary>
public class EndOfMibView : Null
{
}

/// <summary>BER (X.690) definite-length coding as SNMP uses it.</summary>
internal static class Ber
{
    public static byte[] Tlv(byte tag, params byte[][] parts)
    {
        var length = parts.Sum(p => p.Length);
        var head = new List<byte> { tag };
        if (length < 0x80)
        {
            head.Add((byte)length);
        }
        else
        {
            var octets = BitConverter.GetBytes(length).Reverse().SkipWhile(b => b == 0).ToArray();
            head.Add((byte)(0x80 | octets.Length));
            head.AddRange(octets);
        }

        return head.Concat(parts.SelectMany(p => p)).ToArray();
    }

    /// <summary>INTEGER TLV in the fewest two's-complement octets.</summary>
    public static byte[] Integer(long value)
    {
        var b = BitConverter.GetBytes(value).Reverse().ToArray();
        var i = 0;
        while (i < 7 && (b[i] == 0 && (b[i + 1] & 0x80) == 0 || b[i] == 0xFF && (b[i + 1] & 0x80) != 0)) i++;
        return Tlv(0x02, b[i..]);
    }

    /// <summary>Reads the TLV at pos (single-octet tags): returns the tag and the content, and moves pos past it.</summary>
    public static byte Read(byte[] data, ref int pos, out byte[] content)
    {
        var tag = data[pos++];
        int length = data[pos++];
        if (length == 0x80) throw new SnmpException("Indefinite BER length is not allowed in SNMP");
        if (length > 0x80)
        {
            var count = length & 0x7F;
            for (length = 0; count-- > 0;) length = (length << 8) | data[pos++];
        }

        if (length < 0 || pos + length > data.Length) throw new SnmpException("Truncated BER value");
        content = data[pos..(pos + length)];
        pos += length;
        return tag;
    }

    public static long Signed(byte[] content) =>
        content.Aggregate(content.Length > 0 && (content[0] & 0x80) != 0 ? -1L : 0L, (v, b) => (v << 8) | b);

    public static ulong Unsigned(byte[] content) => content.Aggregate(0UL, (v, b) => (v << 8) | b);

    public static AsnType Value(byte tag, byte[] content) => tag switch
    {
        0x02 => new Integer32((int)Signed(content)),
        0x04 or 0x44 => new OctetString(content),
        0x05 => new Null(),
        0x06 => new Oid(content),
        0x40 => new IpAddress(content),
        0x41 => new Counter32((uint)Unsigned(content)),
        0x42 => new Gauge32((uint)Unsigned(content)),
        0x43 => new TimeTicks((uint)Unsigned(content)),
        0x46 => new Counter64(Unsigned(content)),
        0x80 => new NoSuchObject(),
        0x81 => new NoSuchInstance(),
        0x82 => new EndOfMibView(),
        _ => throw new SnmpException($"Unknown SNMP value type 0x{tag:X2}")
    };
}
