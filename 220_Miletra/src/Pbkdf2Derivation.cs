/*
 * Derives a byte array from a password, salt and iteration count by filling fixed-size blocks in
 * turn and cutting the result to the requested length. The constructor rejects null arrays and
 * iteration counts below 1, and clones the arrays so later changes by the caller do not alter the
 * output. Each GetBytes call passes the password to _state.pz, then calls ni once per block with
 * the salt, iteration count, block counter, output array and write offset. Reset always throws.
 */
using System;
using System.Security.Cryptography;

internal sealed partial class Pbkdf2Derivation : DeriveBytes
{
    private byte[] _password;
    private byte[] _salt;
    private int _iterations;
    private readonly byte[] _buffer;
    private readonly BlockCipherState _state = new BlockCipherState();

    public Pbkdf2Derivation(byte[] password, byte[] salt, int iterations)
    {
        if (password == null)
        {
            throw new ArgumentNullException(StringTable.awd(-1523998224));
        }

        if (salt == null)
        {
            throw new ArgumentNullException(StringTable.awd(-1523998267));
        }

        if (iterations < 1)
        {
            throw new ArgumentException(StringTable.awd(-1523998258));
        }

        _password = (byte[])password.Clone();
        _salt = (byte[])salt.Clone();
        _iterations = iterations;
        _buffer = new byte[_state.pz()];
    }

    public override byte[] GetBytes(int count)
    {
        int blockSize = _state.pz();
        // Ceiling division, so the last partial block still gets a whole block: with count 50 and
        // block size 32, (50 + 31) / 32 gives 2 blocks, and the 64 bytes are later cut to 50.
        int blockCount = (count + blockSize - 1) / blockSize;
        byte[] counter = new byte[4];
        byte[] output = new byte[blockCount * blockSize];
        int offset = 0;

        _state.pz(_password);

        for (int block = 1; block <= blockCount; block++)
        {
            // Adds one to the four-byte big-endian counter, carrying into the next byte to the
            // left when a byte wraps to 0, so the first block sees 00 00 00 01.
            for (int index = 3; ++counter[index] == 0; index--)
            {
            }

            ni(_salt, _iterations, counter, output, offset);
            offset += blockSize;
        }

        if (count < output.Length)
        {
            byte[] truncated = new byte[count];
            Buffer.BlockCopy(output, 0, truncated, 0, count);
            output = truncated;
        }

        return output;
    }

    public override void Reset()
    {
        throw new NotSupportedException();
    }
}
