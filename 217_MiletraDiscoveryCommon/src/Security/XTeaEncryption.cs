/*
 * Enciphers and deciphers data in 64-bit blocks with an XTEA-style cipher and builds password
 * encoding on top of it. EncryptData pads the input with spaces to a multiple of 8 bytes, and
 * DecryptData reverses each block without removing that padding. Six key words come from two
 * static default key arrays, and the round sums are computed once in the static constructor.
 * EncodePassword appends a byte-sum check value to Base64 ciphertext, and DecodePassword compares
 * against that value.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using Miletra.Discovery.Common.Extensions;

namespace Miletra.Discovery.Common.Security;

#nullable enable

public class XTeaEncryption
{
    private static readonly byte[] defaultKey1 = new byte[8];
    private static readonly byte[] defaultKey2 = new byte[16];
    /// <summary>
    /// sum[n] holds n times the round constant, wrapping modulo 2^32; for example sum[0] is 0 and
    /// sum[2] is twice the constant truncated to 32 bits.
    /// </summary>
    private static readonly int[] sum;
    private bool padded;

    public XTeaEncryption(bool padded = true)
    {
        SetPadding(padded);
    }

    static XTeaEncryption()
    {
        uint delta = 0x9E3779B9;
        sum = new int[32];
        uint summer = 0;
        for (int n = 0; n < 32; n++)
        {
            // The unchecked cast keeps the bit pattern once the total passes int.MaxValue, and
            // Encipher casts it back to uint.
            sum[n] = unchecked((int)summer);
            unchecked
            {
                summer += delta;
            }
        }
    }

    #region Static encrypt / decrypt

    /// <summary>
    /// Packs the 8-byte and 16-byte keys into six 32-bit words in machine byte order, two from the
    /// first key and four from the second; any other key lengths throw ArgumentException.
    /// </summary>
    private static uint[] GetUIntFromBytes(byte[] data1, byte[] data2)
    {
        if (data1.Length == 8 && data2.Length == 16)
        {
            return new uint[]{ BitConverter.ToUInt32(data1, 0),
                BitConverter.ToUInt32(data1, 4),
                BitConverter.ToUInt32(data2, 0),
                BitConverter.ToUInt32(data2, 4),
                BitConverter.ToUInt32(data2, 8),
                BitConverter.ToUInt32(data2, 12) };
        }
        else
        {
            throw new ArgumentException("data1 and data2 are not of the correct length");
        }
    }

    /// <summary>
    /// Used by DecodePassword when no check value is given, so that input is read as hex rather
    /// than Base64.
    /// </summary>
    private static byte[] DecryptData(string hexStr, byte[]? localKey = null, byte[]? key2 = null)
    {
        var hex = Encode.FromHex(hexStr);

        return DecryptData(hex, localKey, key2);
    }

    /// <summary>
    /// The input length must be a multiple of 4 or BlockCopy throws; for example, 12 bytes give
    /// three words, but only one full block, so the last four bytes come back undeciphered.
    /// </summary>
    private static byte[] DecryptData(byte[] data, byte[]? localKey = null, byte[]? key2 = null)
    {
        localKey ??= defaultKey1;
        key2 ??= defaultKey2;

        var getUint = GetUIntFromBytes(localKey, key2);

        uint[] result = new uint[data.Length / 4];
        Buffer.BlockCopy(data, 0, result, 0, data.Length);
        for (int i = 0; i < data.Length / 8; i++)
        {
            uint[] v = new uint[2];
            Array.Copy(result, i * 2, v, 0, 2);
            Decipher(v, getUint);
            Array.Copy(v, 0, result, i * 2, 2);
        }
        byte[] b = new byte[result.Length * 4];
        Buffer.BlockCopy(result, 0, b, 0, result.Length * 4);
        return b;
    }

    public static byte[] DecryptData(byte[] data) => DecryptData(data, null);

    /// <summary>
    /// Pads with space bytes until the length is a multiple of 8, so 5 bytes become 8; empty input
    /// gives an empty result.
    /// </summary>
    public static byte[] EncryptData(byte[] data)
    {
        var getUint = GetUIntFromBytes(defaultKey1, defaultKey2);

        while (data.Length % 8 != 0)
        {
            data = data.Concat(new byte[] { 32 }).ToArray();
        }
        uint[] v = new uint[2];
        byte[] result = new byte[data.Length];
        for (int b = 0; b < data.Length / 8; b++)
        {
            Array.Copy(data, b * 8, result, b * 8, 8);
            Buffer.BlockCopy(result, b * 8, v, 0, 8);
            Encipher(v, getUint);
            Buffer.BlockCopy(v, 0, result, b * 8, 8);
        }
        return result;
    }

    #endregion

    /// <summary>
    /// Blank input returns an empty string, and so does any exception raised while encoding.
    /// </summary>
    public string EncodePassword(string password)
    {
        if (string.IsNullOrWhiteSpace(password))
        {
            return string.Empty;
        }
        try
        {
            // Set Key identifier storage
            int keyHash = 0;
            // The check value is the plain sum of the unpadded password bytes; bytes 97 and 98
            // give 195 and the suffix "$195".
            foreach (var c in Encode.ToASCIIBytes(password))
            {
                keyHash += c;
            }

            var encoded = Encode.ToBase64String(EncryptData(Encode.ToASCIIBytes(password)));
            encoded += "$" + keyHash;
            return encoded;
        }
        catch
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Bad Base64 returns an empty string, as does a decoded text whose byte sum differs from
    /// keyHash.
    /// </summary>
    public string DecodePassword(string encoded, int? keyHash)
    {
        if (keyHash is null)
        {
            return Encode.ToASCIIString(DecryptData(encoded));
        }
        else
        {
            byte[] byteEncoded;
            try
            {
                byteEncoded = Encode.FromBase64String(encoded);
            }
            catch
            {
                return string.Empty;
            }

            var decoded = Encode.ToASCIIString(DecryptData(byteEncoded));
            int testHash = 0;

            foreach (char c in decoded)
            {
                testHash += (byte)c;
            }

            if (keyHash == testHash)
            {
                return decoded;
            }

            return string.Empty;
        }
    }

    /// <summary>
    /// Runs 32 cycles on one 64-bit block. Each cycle updates the first half using the table sum
    /// and then the second half using that sum plus the constant. Key words are picked by bits
    /// 11–12 and bits 0–1 of the sum.
    /// </summary>
    private static void Encipher(uint[] data, uint[] key)
    {
        int num = 0;
        uint num2 = data[0];
        uint num3 = data[1];
        while (num < 32)
        {
            unchecked
            {
                uint s = (uint)sum[num];
                num2 += ((num3 << 4) ^ (num3 >> 5)) + num3 ^ (s + key[s >> 11 & 3]);
                s += 0x9E3779B9;
                num3 += ((num2 << 4) ^ (num2 >> 5)) + num2 ^ (s + key[s & 3]);
                num++;
            }
        }

        data[0] = num2;
        data[1] = num3;
    }

    /// <summary>
    /// Undoes Encipher by running the cycles from 31 down to 0, subtracting the second half before
    /// the first with the same sums and key choices.
    /// </summary>
    private static void Decipher(uint[] data, uint[] key)
    {
        int num = 32;
        uint num2 = data[0];
        uint num3 = data[1];
        while (num-- > 0)
        {
            unchecked
            {
                uint s = (uint)sum[num] + 0x9E3779B9;
                num3 -= ((num2 << 4) ^ (num2 >> 5)) + num2 ^ (s + key[s & 3]);
                s -= 0x9E3779B9;
                num2 -= ((num3 << 4) ^ (num3 >> 5)) + num3 ^ (s + key[s >> 11 & 3]);
            }
        }

        data[0] = num2;
        data[1] = num3;
    }

    private void SetPadding(bool padded) { this.padded = padded; }
}
