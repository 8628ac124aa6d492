/*
 * Computes a SHA-1 digest incrementally. Update and UpdateByte gather bytes into 32-bit big-endian
 * words, staging an incomplete word in partialWord; ProcessBlock stores each word and Transform
 * compresses once 16 are held. WriteDigest pads, writes the five 32-bit chaining values as 20
 * bytes and resets the instance for a new message. Clone and RestoreFrom deep-copy the whole
 * state, which HmacCore uses to save and restore keyed midstates.
 */
#nullable disable

internal sealed class Sha1Digest
{
    /// <summary>
    /// Holds up to 3 bytes of a word not yet complete; partialWordOffset counts them.
    /// </summary>
    private byte[] partialWord;
    private int partialWordOffset;
    /// <summary>
    /// Total bytes fed so far, which Pad turns into the message length in bits.
    /// </summary>
    private long byteCount;
    private uint h0;
    private uint h1;
    private uint h2;
    private uint h3;
    private uint h4;
    private int wordOffset;
    /// <summary>
    /// Slots 0 to 15 hold the current block's message words, wordOffset being the next free one;
    /// Transform fills 16 to 79 with the expanded schedule.
    /// </summary>
    private uint[] words = new uint[80];

    /// <summary>
    /// Initializes a new instance of the <see cref="Sha1Digest" /> class.
    /// </summary>
    public Sha1Digest()
    {
        partialWord = new byte[4];
        Reset();
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="source">The object to copy.</param>
    public Sha1Digest(Sha1Digest source)
    {
        CopyFrom(source);
    }

    /// <summary>
    /// Append a byte to the current message.
    /// </summary>
    /// <param name="value">The byte to append.</param>
    public void UpdateByte(byte value)
    {
        partialWord[partialWordOffset++] = value;
        if (partialWordOffset == partialWord.Length)
        {
            ProcessBlock(partialWord, 0);
            partialWordOffset = 0;
        }
        byteCount++;
    }

    /// <summary>
    /// Append bytes to the current message.
    /// </summary>
    /// <param name="buffer">An array of bytes to append.</param>
    /// <param name="index">An offset into the array.</param>
    /// <param name="count">The number of bytes to append.</param>
    public void Update(byte[] buffer, int index, int count)
    {
        // A negative count is treated as zero; index and count are otherwise not checked against
        // the buffer.
        count = System.Math.Max(0, count);
        int processed = 0;
        // First completes any pending partial word, stopping as soon as it is full so the rest can
        // be read as aligned words.
        if (partialWordOffset != 0)
        {
            while (processed < count)
            {
                partialWord[partialWordOffset++] = buffer[index + processed++];
                if (partialWordOffset == 4)
                {
                    ProcessBlock(partialWord, 0);
                    partialWordOffset = 0;
                    break;
                }
            }
        }

        // limit is processed plus the remaining count rounded down to a multiple of 4; e.g. count
        // 10 with 3 bytes used completes 4 more, limit 7, leaving 3 bytes for the tail loop.
        for (int limit = ((count - processed) & -4) + processed; processed < limit; processed += 4)
        {
            ProcessBlock(buffer, index + processed);
        }

        while (processed < count)
        {
            partialWord[partialWordOffset++] = buffer[index + processed++];
        }
        byteCount += count;
    }

    /// <summary>
    /// Finish the hash computation.
    /// </summary>
    public void Pad()
    {
        // The length is captured before padding because UpdateByte also raises byteCount; 3 bytes
        // give 24 bits.
        long bitLength = byteCount << 3;
        UpdateByte(128);
        // Zero bytes follow the 128 byte until a word boundary, so ProcessBlock has taken every
        // byte.
        while (partialWordOffset != 0)
        {
            UpdateByte(0);
        }
        WriteLength(bitLength);
        Transform();
    }

    /// <summary>Gets the size, in bytes, of an input block.</summary>
    /// <returns>The size, in bytes, of an input block.</returns>
    public int BlockSize()
    {
        return 64;
    }

    private void CopyFrom(Sha1Digest source)
    {
        // Arrays are copied rather than shared, so a clone and its source evolve independently;
        // words is already allocated by its field initializer, also in the copy constructor.
        partialWord = new byte[source.partialWord.Length];
        System.Buffer.BlockCopy(source.partialWord, 0, partialWord, 0, source.partialWord.Length);
        partialWordOffset = source.partialWordOffset;
        byteCount = source.byteCount;
        h0 = source.h0;
        h1 = source.h1;
        h2 = source.h2;
        h3 = source.h3;
        h4 = source.h4;
        System.Array.Copy(source.words, 0, words, 0, source.words.Length);
        wordOffset = source.wordOffset;
    }

    /// <summary>Gets the size, in bytes, of the computed hash code.</summary>
    /// <returns>The size, in bytes, of the computed hash code.</returns>
    public int HashSize()
    {
        return 20;
    }

    /// <summary>
    /// Takes one 4-byte big-endian word, not a full block; the 16th word triggers Transform.
    /// </summary>
    public void ProcessBlock(byte[] input, int offset)
    {
        words[wordOffset] = BigEndianToUInt32(input, offset);
        wordOffset++;
        if (wordOffset == 16)
        {
            Transform();
        }
    }

    public void WriteLength(long bitLength)
    {
        // Words 14 and 15 carry the length; if padding already reached word 15 the block is
        // compressed first and the length goes into a fresh zeroed block. E.g. a 55-byte message
        // ends padding at word 14 and fits one block, while a 56-byte message ends at word 15 and
        // needs two.
        if (wordOffset > 14)
        {
            Transform();
        }
        words[14] = (uint)(bitLength >> 32);
        words[15] = (uint)bitLength;
    }

    /// <summary>
    /// Write the digest to the specified byte array.
    /// </summary>
    /// <param name="buffer">The destination byte array.</param>
    /// <param name="offset">The index at which to begin writing the message digest.</param>
    /// <returns>The number of bytes written.</returns>
    public int WriteDigest(byte[] buffer, int offset)
    {
        // Finishing resets the state, so WriteDigest yields a message's digest once; a second call
        // returns the digest of an empty message.
        Pad();
        UInt32ToBigEndian(h0, buffer, offset);
        UInt32ToBigEndian(h1, buffer, offset + 4);
        UInt32ToBigEndian(h2, buffer, offset + 8);
        UInt32ToBigEndian(h3, buffer, offset + 12);
        UInt32ToBigEndian(h4, buffer, offset + 16);
        Reset();
        return 20;
    }

    /// <summary>
    /// Reset internal state.
    /// </summary>
    public void Reset()
    {
        byteCount = 0L;
        partialWordOffset = 0;
        System.Array.Clear(partialWord, 0, partialWord.Length);
        h0 = 1732584193u;
        h1 = 4023233417u;
        h2 = 2562383102u;
        h3 = 271733878u;
        h4 = 3285377520u;
        wordOffset = 0;
        System.Array.Clear(words, 0, words.Length);
    }

    /// <summary>
    /// Each result bit is y's bit where x is 1 and z's bit where x is 0.
    /// </summary>
    private static uint Choose(uint x, uint y, uint z)
    {
        return (x & y) | (~x & z);
    }

    private static uint Parity(uint x, uint y, uint z)
    {
        return x ^ y ^ z;
    }

    private static uint Majority(uint x, uint y, uint z)
    {
        // Each result bit is the majority of the three input bits.
        return (x & y) | (x & z) | (y & z);
    }

    /// <summary>
    /// Expands the 16 words to 80, each new word the XOR of four earlier ones rotated left by 1,
    /// then runs 80 steps in four stages of 20, each stage with its own bitwise function and
    /// constant.
    /// </summary>
    private void Transform()
    {
        uint va, vb, vc, vd, ve;
        int wordIndex, expandIndex, round1, round2, round3, round4;
        for (expandIndex = 16; expandIndex < 80; expandIndex++)
        {
            uint mixed = words[expandIndex - 3] ^ words[expandIndex - 8] ^ words[expandIndex - 14] ^ words[expandIndex - 16];
            words[expandIndex] = (mixed << 1) | (mixed >> 31);
        }

        va = h0;
        vb = h1;
        vc = h2;
        vd = h3;
        ve = h4;
        wordIndex = 0;
        // Each pass unrolls five steps; instead of shifting the five working variables their roles
        // rotate, so after five steps they are back in starting order.
        for (round1 = 0; round1 < 4; round1++)
        {
            ve += ((va << 5) | (va >> 27)) + Choose(vb, vc, vd) + words[wordIndex++] + 1518500249u;
            vb = ((vb << 30) | (vb >> 2));
            vd += ((ve << 5) | (ve >> 27)) + Choose(va, vb, vc) + words[wordIndex++] + 1518500249u;
            va = ((va << 30) | (va >> 2));
            vc += ((vd << 5) | (vd >> 27)) + Choose(ve, va, vb) + words[wordIndex++] + 1518500249u;
            ve = ((ve << 30) | (ve >> 2));
            vb += ((vc << 5) | (vc >> 27)) + Choose(vd, ve, va) + words[wordIndex++] + 1518500249u;
            vd = ((vd << 30) | (vd >> 2));
            va += ((vb << 5) | (vb >> 27)) + Choose(vc, vd, ve) + words[wordIndex++] + 1518500249u;
            vc = ((vc << 30) | (vc >> 2));
        }

        for (round2 = 0; round2 < 4; round2++)
        {
            ve += ((va << 5) | (va >> 27)) + Parity(vb, vc, vd) + words[wordIndex++] + 1859775393u;
            vb = ((vb << 30) | (vb >> 2));
            vd += ((ve << 5) | (ve >> 27)) + Parity(va, vb, vc) + words[wordIndex++] + 1859775393u;
            va = ((va << 30) | (va >> 2));
            vc += ((vd << 5) | (vd >> 27)) + Parity(ve, va, vb) + words[wordIndex++] + 1859775393u;
            ve = ((ve << 30) | (ve >> 2));
            vb += ((vc << 5) | (vc >> 27)) + Parity(vd, ve, va) + words[wordIndex++] + 1859775393u;
            vd = ((vd << 30) | (vd >> 2));
            va += ((vb << 5) | (vb >> 27)) + Parity(vc, vd, ve) + words[wordIndex++] + 1859775393u;
            vc = ((vc << 30) | (vc >> 2));
        }

        for (round3 = 0; round3 < 4; round3++)
        {
            ve += ((va << 5) | (va >> 27)) + Majority(vb, vc, vd) + words[wordIndex++] + 2400959708u;
            vb = ((vb << 30) | (vb >> 2));
            vd += ((ve << 5) | (ve >> 27)) + Majority(va, vb, vc) + words[wordIndex++] + 2400959708u;
            va = ((va << 30) | (va >> 2));
            vc += ((vd << 5) | (vd >> 27)) + Majority(ve, va, vb) + words[wordIndex++] + 2400959708u;
            ve = ((ve << 30) | (ve >> 2));
            vb += ((vc << 5) | (vc >> 27)) + Majority(vd, ve, va) + words[wordIndex++] + 2400959708u;
            vd = ((vd << 30) | (vd >> 2));
            va += ((vb << 5) | (vb >> 27)) + Majority(vc, vd, ve) + words[wordIndex++] + 2400959708u;
            vc = ((vc << 30) | (vc >> 2));
        }

        for (round4 = 0; round4 < 4; round4++)
        {
            ve += ((va << 5) | (va >> 27)) + Parity(vb, vc, vd) + words[wordIndex++] + 3395469782u;
            vb = ((vb << 30) | (vb >> 2));
            vd += ((ve << 5) | (ve >> 27)) + Parity(va, vb, vc) + words[wordIndex++] + 3395469782u;
            va = ((va << 30) | (va >> 2));
            vc += ((vd << 5) | (vd >> 27)) + Parity(ve, va, vb) + words[wordIndex++] + 3395469782u;
            ve = ((ve << 30) | (ve >> 2));
            vb += ((vc << 5) | (vc >> 27)) + Parity(vd, ve, va) + words[wordIndex++] + 3395469782u;
            vd = ((vd << 30) | (vd >> 2));
            va += ((vb << 5) | (vb >> 27)) + Parity(vc, vd, ve) + words[wordIndex++] + 3395469782u;
            vc = ((vc << 30) | (vc >> 2));
        }

        // The result is added into the chaining values and the first 16 words are cleared so the
        // next block starts empty; words 16 to 79 are rewritten by the next expansion.
        h0 += va;
        h1 += vb;
        h2 += vc;
        h3 += vd;
        h4 += ve;
        wordOffset = 0;
        System.Array.Clear(words, 0, 16);
    }

    private static void UInt32ToBigEndian(uint value, byte[] buffer, int offset)
    {
        buffer[offset] = (byte)(value >> 24);
        buffer[offset + 1] = (byte)(value >> 16);
        buffer[offset + 2] = (byte)(value >> 8);
        buffer[offset + 3] = (byte)value;
    }

    private static uint BigEndianToUInt32(byte[] buffer, int offset)
    {
        return ((((uint)buffer[offset] << 24) | ((uint)buffer[offset + 1] << 16)) | ((uint)buffer[offset + 2] << 8)) | buffer[offset + 3];
    }
    public Sha1Digest Clone() { return new Sha1Digest(this); }
    public void RestoreFrom(Sha1Digest value) { CopyFrom(value); }
}
