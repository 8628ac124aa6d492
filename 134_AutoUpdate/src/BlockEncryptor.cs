/*
 * Turns integers, strings, byte arrays and nested sequences into big-endian or UTF-16 bytes and
 * encrypts them in blocks. Encrypt pads the data to whole input blocks with derived bytes and runs
 * XxteaCipher over the buffer. The Engine then transforms each block into an output block whose
 * size it also supplies.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

internal static class BlockEncryptor {

    /// <summary>
    /// Casting to unsigned keeps the bit pattern, so -1 becomes {0xFF, 0xFF}.
    /// </summary>
    private static byte[] FromInt16(Int16 value) {
        return FromUInt16((UInt16)value);
    }

    private static byte[] FromUInt16(UInt16 value) {
        byte[] bytes = new byte[2] {
            0,
            (byte)value
        };
        bytes[0] = (byte)(value >> 8);
        return bytes;
    }

    private static byte[] FromInt32(Int32 value) {
        return FromUInt32((UInt32)value);
    }

    /// <summary>
    /// Big-endian: 0x01020304 yields {1, 2, 3, 4}, most significant byte first.
    /// </summary>
    private static byte[] FromUInt32(UInt32 value) {
        byte[] bytes = new byte[4] {
            0,
            0,
            0,
            (byte)value
        };
        bytes[2] = (byte)(value >> 8);
        bytes[1] = (byte)(value >> 16);
        bytes[0] = (byte)(value >> 24);
        return bytes;
    }

    private static byte[] FromInt64(Int64 value) {
        return FromUInt64((UInt64)value);
    }

    private static byte[] FromUInt64(UInt64 value) {
        byte[] bytes = new byte[8] {
            0,
            0,
            0,
            0,
            0,
            0,
            0,
            0
        };
        bytes[7] = (byte)value;
        bytes[6] = (byte)(value >> 8);
        bytes[5] = (byte)(value >> 16);
        bytes[4] = (byte)(value >> 24);
        bytes[3] = (byte)(value >> 32);
        bytes[2] = (byte)(value >> 40);
        bytes[1] = (byte)(value >> 48);
        bytes[0] = (byte)(value >> 56);
        return bytes;
    }

    /// <summary>
    /// The 64-bit key is expanded to its 8 big-endian bytes before encryption.
    /// </summary>
    public static byte[] EncryptObject(System.Object value, UInt64 key, Engine engine, RandomNumberGenerator random) {
        return Encrypt(ToBytes(value), FromUInt64(key), engine, random);
    }

    public static byte[] Encrypt(byte[] data, byte[] key, Engine engine, RandomNumberGenerator random) {
        Int32 inputBlockSize;
        byte[] padded;
        Int32 dataLength = data.Length;
        if ((dataLength == 0)) {
            throw new System.ArgumentException();
        }
        inputBlockSize = engine.__n8e15705e5d3c837a5d943c1a();
        Int32 blockCount, block, remainder;
        byte[] padding, output;
        Int32 outputBlockSize = engine.__n73df1f70395cb7ed8868c80e();
        // Example with an input block size of 8 and 10 data bytes: remainder is 2 and blockCount
        // rounds up to 2, which gives a 16-byte padded buffer.
        remainder = (dataLength % inputBlockSize);
        blockCount = (dataLength + (inputBlockSize - 1)) / inputBlockSize;
        if ((remainder == 0)) {
            padded = new byte[dataLength];
            System.Buffer.BlockCopy(data, 0, padded, 0, dataLength);
        }
        else {
            // Padding comes from FallbackDeriveBytes seeded with the data and the key.
            // GetIterations picks 200 iterations when fewer than 8 bytes spill over, and 1
            // otherwise.
            Int32 iterations = GetIterations(remainder);
            padding = new FallbackDeriveBytes(data, key, iterations).GetBytes(inputBlockSize);
            // With one block, the derived bytes become the buffer itself; with more blocks, they
            // fill the last block. The data copy then overwrites their start, which leaves 6
            // padding bytes in the 10-byte example.
            if ((blockCount == 1)) {
                padded = padding;
            }
            else {
                padded = new byte[(inputBlockSize * blockCount)];
                System.Buffer.BlockCopy(padding, 0, padded, (inputBlockSize * (blockCount - 1)), inputBlockSize);
            }
            System.Buffer.BlockCopy(data, 0, padded, 0, data.Length);
        }
        // Only the length rounded down to a multiple of 4 is handed to XxteaCipher, so up to 3
        // trailing bytes skip this pass.
        XxteaCipher.Encrypt(padded, 0, ((padded.Length / 4) * 4), key);
        output = new byte[(engine.__n73df1f70395cb7ed8868c80e() * blockCount)];
        // Each block lands in its own output slot, offset by block times the output block size.
        for (block = 0; (block < blockCount); block++) {
            engine.__n7999dceb2df5a3ef092d610c(padded, (inputBlockSize * block), inputBlockSize, output, (outputBlockSize * block), random);
        }
        return output;
    }

    private static Int32 GetIterations(Int32 remainder) {
        if ((remainder < 8)) {
            return 200;
        }
        return 1;
    }

    /// <summary>
    /// Returns the byte representation of an object.
    /// </summary>
    public static byte[] ToBytes(System.Object value) {
        // Byte arrays and strings are IEnumerable, so their cases must come before the sequence
        // case. Strings become UTF-16 little-endian, 2 bytes per char. A null value matches no
        // pattern and throws.
        switch (value) {
            case System.SByte sbyteValue:
            return new byte[1] {
                (byte)sbyteValue
            };
            case System.Byte byteValue:
            return new byte[1] {
                byteValue
            };
            case System.Int16 int16Value:
            return FromInt16(int16Value);
            case System.UInt16 uint16Value:
            return FromUInt16(uint16Value);
            case System.Int32 int32Value:
            return FromInt32(int32Value);
            case System.UInt32 uint32Value:
            return FromUInt32(uint32Value);
            case System.Int64 int64Value:
            return FromInt64(int64Value);
            case System.UInt64 uint64Value:
            return FromUInt64(uint64Value);
            case System.Byte[] bytes:
            return bytes;
            case System.String text:
            return System.Text.Encoding.Unicode.GetBytes(text);
            // Sequences are flattened recursively by concatenating the bytes of each item; an
            // unsupported item throws.
            case System.Collections.IEnumerable items: {
                    MemoryStream stream = new MemoryStream();
                    foreach (System.Object item in items) {
                        var itemBytes = ToBytes(item);
                        stream.Write(itemBytes, 0, itemBytes.Length);
                    }
                    return stream.ToArray();
                }

            default:
            throw new System.ArgumentOutOfRangeException("obj");
        }
    }
}
