// Missing product code (Miletra.Discovery.Common.Extensions.Encode), written from XTeaEncryption and LicenseDecoder.
using System.Text;

namespace Miletra.Discovery.Common.Extensions;

/// <summary>Byte/text encodings: hex ("AA-BB" as BitConverter writes it), base64, base32 (RFC 4648) and ASCII.</summary>
public static class Encode
{
    private const string Base32Alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ234567";

    public static string ToHex(byte[] data) => BitConverter.ToString(data);

    public static byte[] FromHex(string hex) => Convert.FromHexString(hex.Replace("-", string.Empty, StringComparison.Ordinal));

    public static string ToBase64String(byte[] data) => Convert.ToBase64String(data);

    public static byte[] FromBase64String(string text) => Convert.FromBase64String(text);

    public static byte[] ToASCIIBytes(string text) => Encoding.ASCII.GetBytes(text);

    public static string ToASCIIString(byte[] data) => Encoding.ASCII.GetString(data);

    public static byte[] FromBase32String(string text)
    {
        var bytes = new List<byte>();
        int buffer = 0, bits = 0;
        foreach (var c in text.TrimEnd('=').ToUpperInvariant())
        {
            var value = Base32Alphabet.IndexOf(c);
            if (value < 0)
                throw new FormatException($"'{c}' is not a base32 character.");
            buffer = (buffer << 5) | value;
            bits += 5;
            if (bits >= 8)
            {
                bits -= 8;
                bytes.Add((byte)(buffer >> bits));
                buffer &= (1 << bits) - 1;
            }
        }
        return bytes.ToArray();
    }
}
