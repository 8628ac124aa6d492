/*
 * Reads primitive values, length-prefixed strings and character data from a ByteStream that the
 * reader holds for its lifetime. Fixed-size numbers are first pulled into the shared buffer by
 * FillBuffer and then assembled with per-type byte orders that differ from plain little-endian.
 * Float and double bytes are reordered into a scratch array and reinterpreted through a private
 * BinaryReader over a MemoryStream, while decimal bytes go through DecimalFromBytes. Text passes
 * through one stateful Decoder, so a partial multi-byte sequence carries over between chunked
 * reads. Close nulls the stream and buffers, and after that any read that calls EnsureOpen throws.
 */
using System;
using System.IO;
using System.Text;

internal sealed class BinaryDataReader : IDisposable
{
    private ByteStream stream;

    /// <summary>
    /// Holds the bytes of one fixed-size read. The constructor makes it at least 16 bytes so that
    /// ReadDecimal's 16-byte fill fits.
    /// </summary>
    private byte[] buffer;

    private Decoder decoder;

    /// <summary>
    /// Lazily allocated 128-byte staging area for string and char reads. 128 is the chunk limit
    /// used by ReadString and InternalReadChars.
    /// </summary>
    private byte[] charBytes;

    private char[] singleChar;

    private char[] charBuffer;

    private int maxCharsSize;

    /// <summary>
    /// True only for UnicodeEncoding, where each char takes two bytes. The public constructor
    /// passes UTF-8, so it is false there.
    /// </summary>
    private bool is2BytesPerChar;

    /// <summary>
    /// When set, ReadInt32 and InternalReadChars go through BufferedInputStream members instead of
    /// the generic Read calls.
    /// </summary>
    private bool isBufferedStream;

    /// <summary>
    /// 16-byte array reused by the float, double and decimal readers for their reordered bytes. Its
    /// contents only last until the next such call.
    /// </summary>
    private byte[] scratch;

    private MemoryStream scratchStream;

    private BinaryReader scratchReader;

    public BinaryDataReader(ByteStream input)
        : this(input, new UTF8Encoding()) { }

    private BinaryDataReader(ByteStream input, Encoding encoding)
    {
        if (input == null)
        {
            throw new ArgumentNullException();
        }
        if (encoding == null)
        {
            throw new ArgumentNullException();
        }
        if (!input.CanRead())
        {
            throw new ArgumentException();
        }
        stream = input;
        decoder = encoding.GetDecoder();
        // The most chars that 128 bytes can decode to. It sizes charBuffer so that one ReadString
        // chunk's output always fits.
        maxCharsSize = encoding.GetMaxCharCount(128);
        // For UTF-8 one char needs only a few bytes, so the floor of 16 normally decides the
        // buffer size.
        int bufferSize = encoding.GetMaxByteCount(1);
        if (bufferSize < 16)
        {
            bufferSize = 16;
        }
        buffer = new byte[bufferSize];
        charBuffer = null;
        charBytes = null;
        is2BytesPerChar = encoding is global::System.Text.UnicodeEncoding;
        isBufferedStream = stream is BufferedInputStream;
    }

    public ByteStream GetSource() => stream;

    public void Close() => Release(disposing: true);

    private void Release(bool disposing)
    {
        if (disposing)
        {
            // The field is cleared before Close is called, so EnsureOpen fails for any later call
            // even if Close throws.
            ByteStream result = stream;
            stream = null;
            result?.Close();
        }
        stream = null;
        buffer = null;
        decoder = null;
        charBytes = null;
        singleChar = null;
        charBuffer = null;
    }

    void IDisposable.Dispose() => Release(disposing: true);

    public int PeekChar()
    {
        EnsureOpen();
        // Restores the position only when the stream reports CanWrite; otherwise it returns -1
        // without reading anything.
        if (!stream.CanWrite())
        {
            return -1;
        }
        long position = stream.Position();
        // Reads and decodes one char, then seeks back so that the next read starts at the same
        // byte.
        int result = ReadCharCode();
        stream.Position(position);
        return result;
    }

    public int ReadCharCode()
    {
        EnsureOpen();
        return InternalReadOneChar();
    }

    public bool ReadBoolean()
    {
        FillBuffer(1);
        // Any nonzero byte reads as true.
        return buffer[0] != 0;
    }

    public byte ReadByte()
    {
        // End of stream (-1) throws instead of returning a sentinel, so Read7BitEncodedInt never
        // sees a missing byte.
        EnsureOpen();
        int value = stream.ReadByte();
        return value switch
        {
            -1 => throw new Exception(),
            _ => (byte)value,
        };
    }

    public sbyte ReadSByte()
    {
        FillBuffer(1);
        return (sbyte)buffer[0];
    }

    public char ReadChar()
    {
        int value = ReadCharCode();
        return value switch
        {
            -1 => throw new Exception(),
            _ => (char)value,
        };
    }

    private static decimal DecimalFromParts(int low, int middle, int high, int flags)
    {
        // The sign is the top bit of flags and the scale is bits 16-23. For flags 0x80020000 and
        // parts 12345, 0, 0 the result is -123.45. The decimal constructor rejects scales above
        // 28.
        bool isNegative = (flags & int.MinValue) != 0;
        byte scale = (byte)(flags >> 16);
        return new decimal(low, middle, high, isNegative, scale);
    }

    internal static decimal DecimalFromBytes(byte[] bytes)
    {
        // Each group of four bytes is read as a little-endian int: low from bytes 0-3, middle from
        // 4-7, high from 8-11 and flags from 12-15.
        int low = (int)bytes[0] | (bytes[1] << 8) | (bytes[2] << 16) | (bytes[3] << 24);
        int middle = (int)bytes[4] | (bytes[5] << 8) | (bytes[6] << 16) | (bytes[7] << 24);
        int high = (int)bytes[8] | (bytes[9] << 8) | (bytes[10] << 16) | (bytes[11] << 24);
        return DecimalFromParts(
            low,
            middle,
            high,
            (int)bytes[12] | (bytes[13] << 8) | (bytes[14] << 16) | (bytes[15] << 24)
        );
    }

    public string ReadString()
    {
        int length;
        int totalRead = 0;
        EnsureOpen();
        // A negative length can only come from a prefix whose fifth byte sets the top bits. It is
        // rejected before any allocation.
        length = Read7BitEncodedInt();
        if (length < 0)
        {
            throw new IOException();
        }
        if (length == 0)
        {
            return string.Empty;
        }
        if (charBytes == null)
        {
            charBytes = new byte[128];
        }
        if (charBuffer == null)
        {
            charBuffer = new char[maxCharsSize];
        }
        StringBuilder stringBuilder = null;
        do
        {
            // Reads at most 128 bytes per pass; a 300-byte string is read as 128, 128 and 44.
            int chunkSize = ((length - totalRead > 128) ? 128 : (length - totalRead));
            // A zero result means the stream ended mid-string. Shorter reads are fine, because
            // totalRead advances by bytesRead.
            int bytesRead = stream.Read(charBytes, 0, chunkSize);
            if (bytesRead == 0)
            {
                throw new Exception();
            }
            // The decoder keeps a UTF-8 sequence that is split across a chunk boundary and emits
            // it with the next chunk, so charCount can be smaller than bytesRead.
            int charCount = decoder.GetChars(charBytes, 0, bytesRead, charBuffer, 0);
            // Fast path: when the whole string arrives in the first chunk, it is built straight
            // from charBuffer without a StringBuilder.
            if (totalRead == 0 && bytesRead == length)
            {
                return new string(charBuffer, 0, charCount);
            }
            if (stringBuilder == null)
            {
                stringBuilder = new StringBuilder(length);
            }
            stringBuilder.Append(charBuffer, 0, charCount);
            totalRead += bytesRead;
        } while (totalRead < length);
        return stringBuilder.ToString();
    }

    public int ReadCharsInto(char[] target, int index, int count)
    {
        if (target == null)
        {
            throw new ArgumentNullException("#=zmPXCX1E=", "ArgumentNull_Buffer");
        }
        if (index < 0)
        {
            throw new ArgumentOutOfRangeException();
        }
        if (count < 0)
        {
            throw new ArgumentOutOfRangeException();
        }
        if (target.Length - index < count)
        {
            throw new ArgumentException();
        }
        EnsureOpen();
        return InternalReadChars(target, index, count);
    }

    private int InternalReadChars(char[] target, int index, int count)
    {
        int charsRead = 0;
        int bytesToRead = 0;
        int remaining = count;
        if (charBytes == null)
        {
            charBytes = new byte[128];
        }
        while (remaining > 0)
        {
            // The number of chars still wanted is used as the byte budget, doubled for two-byte
            // encodings and capped at 128. With 300 chars wanted and UTF-8, the first pass asks
            // for 128 bytes.
            bytesToRead = remaining;
            if (is2BytesPerChar)
            {
                bytesToRead <<= 1;
            }
            if (bytesToRead > 128)
            {
                bytesToRead = 128;
            }
            if (isBufferedStream)
            {
                // The result of aad is used as the start index into the array returned by aab, and
                // the result of aae as the byte count. A zero count ends the loop.
                BufferedInputStream buffered = (BufferedInputStream)stream;
                int position = buffered.aad();
                bytesToRead = buffered.aae(bytesToRead);
                if (bytesToRead == 0)
                {
                    break;
                }
                charsRead = decoder.GetChars(buffered.aab(), position, bytesToRead, target, index);
            }
            else
            {
                bytesToRead = stream.Read(charBytes, 0, bytesToRead);
                if (bytesToRead == 0)
                {
                    break;
                }
                charsRead = decoder.GetChars(charBytes, 0, bytesToRead, target, index);
            }
            // Progress is counted in decoded chars, so bytes that only complete a held sequence
            // advance nothing. At end of stream the loop stops early, and the return value reports
            // the chars actually stored.
            remaining -= charsRead;
            index += charsRead;
        }
        return count - remaining;
    }

    private int InternalReadOneChar()
    {
        // The start position is captured only when CanWrite is true, for the rewind in the catch
        // block.
        long startPosition = 0L;
        if (stream.CanWrite())
        {
            startPosition = stream.Position();
        }
        if (charBytes == null)
        {
            charBytes = new byte[128];
        }
        if (singleChar == null)
        {
            singleChar = new char[1];
        }
        int count;
        while (true)
        {
            // Reads one byte, or two for a two-byte encoding. A -1 on the first byte ends with -1,
            // while a -1 on the second leaves one byte to decode.
            count = (is2BytesPerChar ? 2 : 1);
            int value = stream.ReadByte();
            charBytes[0] = (byte)value;
            if (value == -1)
            {
                count = 0;
            }
            if (count == 2)
            {
                value = stream.ReadByte();
                charBytes[1] = (byte)value;
                if (value == -1)
                {
                    count = 1;
                }
            }
            if (count == 0)
            {
                return -1;
            }
            try
            {
                count = decoder.GetChars(charBytes, 0, count, singleChar, 0);
            }
            catch
            {
                // On a decoding failure, and when CanWrite allows, the stream is moved back by the
                // bytes consumed since the call began before the exception is rethrown.
                if (stream.CanWrite())
                {
                    stream.Seek(
                        startPosition - stream.Position(),
                        1
                    );
                }
                throw;
            }
            // Zero chars means the decoder is holding an incomplete sequence, so another byte is
            // read. A three-byte UTF-8 char takes three passes.
            if (count != 0)
            {
                break;
            }
        }
        return singleChar[0];
    }

    public char[] ReadCharArray(int count)
    {
        EnsureOpen();
        if (count < 0)
        {
            throw new ArgumentOutOfRangeException();
        }
        char[] chars = new char[count];
        int read = InternalReadChars(chars, 0, count);
        if (read != count)
        {
            char[] copy = new char[read];
            // BlockCopy counts bytes, so two bytes are copied per char.
            Buffer.BlockCopy(chars, 0, copy, 0, 2 * read);
            chars = copy;
        }
        return chars;
    }

    public int ReadBytesInto(byte[] target, int index, int count)
    {
        if (target == null)
        {
            throw new ArgumentNullException();
        }
        if (index < 0)
        {
            throw new ArgumentOutOfRangeException();
        }
        if (count < 0)
        {
            throw new ArgumentOutOfRangeException();
        }
        if (target.Length - index < count)
        {
            throw new ArgumentException();
        }
        EnsureOpen();
        // A single Read call, so fewer than count bytes may be stored; the return value tells how
        // many.
        return stream.Read(target, index, count);
    }

    private void EnsureOpen()
    {
        if (stream == null)
        {
            throw new Exception();
        }
    }

    public byte[] ReadBytes(int count)
    {
        if (count < 0)
        {
            throw new ArgumentOutOfRangeException();
        }
        EnsureOpen();
        byte[] bytes = new byte[count];
        int total = 0;
        do
        {
            // Each pass asks for the remaining count at offset total, and a zero read ends the
            // loop. The array is then trimmed, so asking for 10 bytes with 6 available returns a
            // 6-byte array.
            int read = stream.Read(bytes, total, count);
            if (read == 0)
            {
                break;
            }
            total += read;
            count -= read;
        } while (count > 0);
        if (total != bytes.Length)
        {
            byte[] copy = new byte[total];
            Buffer.BlockCopy(bytes, 0, copy, 0, total);
            bytes = copy;
        }
        return bytes;
    }

    private void FillBuffer(int count)
    {
        EnsureOpen();
        int offset = 0;
        int read = 0;
        // One byte is read with ReadByte. Larger sizes loop until count bytes are in buffer and
        // throw if the stream ends first, instead of returning a short value.
        if (count == 1)
        {
            read = stream.ReadByte();
            if (read == -1)
            {
                throw new Exception();
            }
            buffer[0] = (byte)read;
            return;
        }
        do
        {
            read = stream.Read(buffer, offset, count - offset);
            if (read == 0)
            {
                throw new Exception();
            }
            offset += read;
        } while (offset < count);
    }

    internal int Read7BitEncodedInt()
    {
        int result = 0;
        int shift = 0;
        byte b;
        do
        {
            // An int needs at most five 7-bit groups. Reaching shift 35 means a sixth byte with
            // the continuation bit still set, which is rejected.
            if (shift == 35)
            {
                throw new FormatException();
            }
            b = ReadByte();
            // The low seven bits of each byte are placed lowest group first: 0xAC 0x02 gives 0x2C
            // | (0x02 << 7) = 44 + 256 = 300.
            result |= (b & 0x7F) << shift;
            shift += 7;
        } while ((b & 0x80u) != 0);
        return result;
    }

    public int ReadInt32()
    {
        if (isBufferedStream)
        {
            // Buffered streams supply the value through aaj and skip both FillBuffer and the byte
            // ordering below.
            return ((BufferedInputStream)stream).aaj();
        }
        FillBuffer(4);
        // From low to high the byte order is 0, 2, 1, 3: bytes 01 02 03 04 give 0x04020301.
        return buffer[0] | (buffer[3] << 24) | (buffer[1] << 16) | (buffer[2] << 8);
    }

    public uint ReadUInt32()
    {
        FillBuffer(4);
        // From high to low the bytes are 2, 3, 0, 1: bytes 01 02 03 04 give 0x03040102.
        return (uint)((buffer[3] << 16) | buffer[1] | (buffer[0] << 8) | (buffer[2] << 24));
    }

    public long ReadInt64()
    {
        FillBuffer(8);
        byte[] bytes = buffer;
        // The low word takes bytes 0, 7, 1, 2 from low to high. It is cast to uint so that its top
        // bit does not sign-extend into the high half. The high word takes bytes 4, 3, 6, 5.
        return (uint)((bytes[7] << 8) | (bytes[2] << 24) | bytes[0] | (bytes[1] << 16))
            | ((long)
                (
                    (bytes[5] << 24)
                    | (bytes[6] << 16)
                    | bytes[4]
                    | (bytes[3] << 8)
                ) << 32);
    }

    public ulong ReadUInt64()
    {
        FillBuffer(8);
        byte[] bytes = buffer;
        // The low word takes bytes 6, 4, 2, 5 from low to high; the high word takes bytes 0, 3, 1,
        // 7.
        return (uint)((bytes[2] << 16) | (bytes[5] << 24) | (bytes[4] << 8) | bytes[6])
            | ((ulong)
                ((bytes[1] << 16) | bytes[0] | (bytes[7] << 24) | (bytes[3] << 8)) << 32);
    }

    public short ReadInt16()
    {
        FillBuffer(2);
        byte[] bytes = buffer;
        // Big-endian: bytes 0x01 0x02 give 0x0102 = 258.
        return (short)((bytes[0] << 8) | bytes[1]);
    }

    public ushort ReadUInt16()
    {
        FillBuffer(2);
        byte[] bytes = buffer;
        return (ushort)(bytes[1] | (bytes[0] << 8));
    }

    private byte[] GetScratch()
    {
        byte[] result;
        if ((result = scratch) == null)
        {
            result = (scratch = new byte[16]);
        }
        return result;
    }

    public float ReadSingle2()
    {
        FillBuffer(4);
        byte[] bytes = buffer;
        byte[] ordered = GetScratch();
        // Puts stream byte 3 first and byte 0 last, keeping bytes 1 and 2 in place, so that
        // BinaryReader's little-endian ReadSingle sees the intended order.
        ordered[1] = bytes[1];
        ordered[3] = bytes[0];
        ordered[2] = bytes[2];
        ordered[0] = bytes[3];
        return GetScratchReader(ordered).ReadSingle();
    }

    public double ReadDouble2()
    {
        FillBuffer(8);
        byte[] bytes = buffer;
        byte[] ordered = GetScratch();
        // Stream bytes 2, 5, 4, 3, 6, 1, 7, 0 land in slots 0 to 7 for a little-endian ReadDouble.
        ordered[5] = bytes[1];
        ordered[2] = bytes[4];
        ordered[0] = bytes[2];
        ordered[3] = bytes[3];
        ordered[7] = bytes[0];
        ordered[4] = bytes[6];
        ordered[1] = bytes[5];
        ordered[6] = bytes[7];
        return GetScratchReader(ordered).ReadDouble();
    }

    public decimal ReadDecimal()
    {
        FillBuffer(16);
        byte[] bytes = buffer;
        byte[] ordered = GetScratch();
        // Scatters the 16 stream bytes into the layout DecimalFromBytes expects: low, middle, high
        // and flags as little-endian ints.
        ordered[14] = bytes[11];
        ordered[5] = bytes[12];
        ordered[7] = bytes[9];
        ordered[6] = bytes[1];
        ordered[10] = bytes[8];
        ordered[11] = bytes[10];
        ordered[8] = bytes[3];
        ordered[0] = bytes[14];
        ordered[4] = bytes[15];
        ordered[3] = bytes[13];
        ordered[1] = bytes[2];
        ordered[2] = bytes[6];
        ordered[15] = bytes[7];
        ordered[9] = bytes[4];
        ordered[12] = bytes[0];
        ordered[13] = bytes[5];
        return DecimalFromBytes(ordered);
    }

    private BinaryReader GetScratchReader(byte[] bytes)
    {
        MemoryStream memoryStream = scratchStream;
        BinaryReader result = scratchReader;
        if (memoryStream == null)
        {
            memoryStream = (scratchStream = new MemoryStream(8));
            result = (scratchReader = new BinaryReader(memoryStream));
        }
        else
        {
            // Rewinds before writing, so the new scratch bytes overwrite the previous call's bytes
            // instead of growing the stream.
            result.BaseStream.Position = 0L;
        }
        // The whole 16-byte scratch array is written, and the position is then reset so that
        // ReadSingle or ReadDouble starts at slot 0. Bytes past the ones it needs are leftovers
        // and are never read.
        memoryStream.Write(bytes, 0, bytes.Length);
        memoryStream.Position = 0L;
        return result;
    }
}
