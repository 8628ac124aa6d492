/*
 * Derives bytes by PBKDF2 with HMAC over Sha1Digest, using one HmacCore per object. GetBytes keys
 * the HMAC with the password, builds as many 20-byte blocks as needed through ComputeBlock with a
 * 4-byte block counter, and trims the result. Every call starts again at block 1, so repeated
 * calls return the same leading bytes.
 */
#nullable disable

internal sealed class Pbkdf2DeriveBytes : System.Security.Cryptography.DeriveBytes
{
    private byte[] password;

    private byte[] salt;

    private int iterations;

    private readonly byte[] block;

    private readonly HmacCore hmac = new HmacCore();

    public Pbkdf2DeriveBytes(byte[] password, byte[] salt, int iterations)
    {
        if (password == null)
            throw new System.ArgumentNullException("#=zmPXCX1E=");
        if (salt == null)
            throw new System.ArgumentNullException("#=zxrSPi88=");
        if (iterations < 1)
            throw new System.ArgumentException("iterationCount");
        // Both arrays are cloned, so later changes to the caller's arrays do not alter the output.
        this.password = (byte[])password.Clone();
        this.salt = (byte[])salt.Clone();
        this.iterations = iterations;
        block = new byte[hmac.GetDigestSize()];
    }

    private void ComputeBlock(byte[] blockSalt, int iterationCount, byte[] blockIndex, byte[] output, int outputOffset)
    {
        if (blockSalt != null)
        {
            hmac.Update(blockSalt, 0, blockSalt.Length);
        }
        hmac.Update(blockIndex, 0, blockIndex.Length);
        hmac.WriteHmac(block, 0);
        System.Buffer.BlockCopy(block, 0, output, outputOffset, block.Length);

        // Each further round hashes the previous block and XORs it into the output; WriteHmac
        // restores the keyed state, so every round is a fresh HMAC.
        for (int iteration = 1; iteration < iterationCount; iteration++)
        {
            hmac.Update(block, 0, block.Length);
            hmac.WriteHmac(block, 0);
            for (int position = 0; position < block.Length; position++)
            {
                output[outputOffset + position] ^= block[position];
            }
        }
    }

    public override byte[] GetBytes(int cb)
    {
        byte[] result;
        int digestSize = hmac.GetDigestSize();
        int offset, blockNumber, counterIndex;
        // Ceiling division: cb 50 with a 20-byte digest gives 3 blocks, 60 bytes, trimmed to 50
        // below; cb 0 gives an empty array.
        int blockCount = (cb + digestSize - 1) / digestSize;
        byte[] counter = new byte[4];
        result = new byte[blockCount * digestSize];
        offset = 0;
        hmac.SetKey(password);
        for (blockNumber = 1; blockNumber <= blockCount; blockNumber++)
        {
            counterIndex = 3;

            while (counterIndex >= 0 && ++counter[counterIndex--] == 0) ;

            ComputeBlock(salt, iterations, counter, result, offset);
            offset += digestSize;
        }

        if (cb < result.Length)
        {
            byte[] trimmed = new byte[cb];
            System.Buffer.BlockCopy(result, 0, trimmed, 0, cb);
            result = trimmed;
        }
        return result;
    }

    public override void Reset()
    {
        throw new System.NotSupportedException();
    }
}
