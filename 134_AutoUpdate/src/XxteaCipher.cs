/*
 * Encrypts a byte range in place with a key of up to 16 bytes. Encrypt checks the arguments and
 * packs the data and key into little-endian 32-bit words with ToWords. It then runs EncryptWords
 * over the data words and writes them back with ToBytes at the same offset. EncryptWords makes
 * several full passes, and in each pass every word is increased by Mix of its neighbours, the
 * running sum and a key word.
 */
using System;

internal static class XxteaCipher
{
    /// <summary>
    /// The key word is chosen by (index &amp; 3) xor keySelector, so with keySelector 2 the word at
    /// index 1 uses key[3].
    /// </summary>
    private static uint Mix(
        uint sum,
        uint next,
        uint previous,
        int index,
        uint keySelector,
        uint[] key
    ) => (previous >> 5 ^ next << 2) + (next >> 3 ^ previous << 4) ^ (sum ^ next) + (key[index & 3 ^ (long)(ulong)keySelector] ^ previous);

    public static void Encrypt(byte[] data, int offset, int count, byte[] key)
    {
        // Null or empty data returns unchanged instead of throwing.
        if (data == null || data.Length == 0)
        {
            return;
        }
        // The range must hold whole 32-bit words, and at least two of them: 8 or 12 bytes pass,
        // but 4 or 6 do not.
        if (offset + count > data.Length || count % 4 != 0 || count < 8)
        {
            throw new ArgumentException("data");
        }
        if (key == null || key.Length > 16)
        {
            throw new ArgumentNullException("#=z0rw4Fc0=");
        }
        uint[] words = new uint[count / 4];
        ToWords(data, offset, count, words, 0);
        uint[] keyWords = new uint[4];
        // Key words beyond key.Length / 4 keep their initial zero.
        ToWords(key, 0, key.Length, keyWords, 0);
        EncryptWords(words, keyWords);
        ToBytes(words, 0, words.Length, data, offset);
    }

    private static void EncryptWords(uint[] values, uint[] key)
    {
        int index;
        int last = values.Length - 1;
        if (last < 1)
        {
            return;
        }
        uint sum;
        uint previous = values[last];
        sum = 0U;
        // Fewer words get more passes: 2 words give 6 + 26 = 32 passes, and 13 words give 6 + 4 =
        // 10.
        int rounds = 6 + 52 / (last + 1);
        while (0 < rounds--)
        {
            // The sum grows by the same constant each pass and wraps in uint arithmetic. Its bits
            // 2-3 set how key indices are permuted for that pass.
            sum += 2654435769U;
            uint keySelector = sum >> 2 & 3U;
            index = 0;
            uint next;
            for (; index < last; index++)
            {
                next = values[index + 1];
                // Each word is updated from its already-updated left neighbour (previous) and its
                // not-yet-updated right neighbour, so the words must be processed in this order.
                values[index] += Mix(sum, next, previous, index, keySelector, key);
                previous = values[index];
            }
            // The last word wraps around and uses the first word, already updated in this pass, as
            // its right neighbour. previous then carries over into the next pass.
            next = values[0];
            values[last] += Mix(sum, next, previous, index, keySelector, key);
            previous = values[last];
        }
    }

    private static uint[] ToWords(byte[] source, int offset, int count, uint[] target, int targetIndex)
    {
        if (offset + count > source.Length)
        {
            throw new ArgumentException();
        }
        int wordCount = count / 4;
        if (targetIndex + wordCount > target.Length)
        {
            throw new ArgumentException();
        }
        int end = offset + count;
        int position = offset;
        while (position < end)
        {
            // Four bytes form one word, low byte first: 01 02 03 04 becomes 0x04030201.
            target[targetIndex + (position - offset) / 4] =
                source[position]
                | (uint)(source[position + 1] << 8)
                | (uint)(source[position + 2] << 16)
                | (uint)(source[position + 3] << 24);
            position += 4;
        }
        return target;
    }

    private static void ToBytes(uint[] source, int offset, int count, byte[] target, int targetIndex)
    {
        if (offset + count > source.Length)
        {
            throw new ArgumentException();
        }
        int byteCount = count * 4;
        if (targetIndex + byteCount > target.Length)
        {
            throw new ArgumentException();
        }
        int end = targetIndex + byteCount;
        int position = targetIndex;
        while (position < end)
        {
            // Inverse of ToWords: each word is written back low byte first, so 0x04030201 becomes
            // 01 02 03 04.
            uint word = source[(position - targetIndex) / 4 + offset];
            target[position] = (byte)word;
            target[position + 1] = (byte)(word >> 8);
            target[position + 2] = (byte)(word >> 16);
            target[position + 3] = (byte)(word >> 24);
            position += 4;
        }
    }
}
