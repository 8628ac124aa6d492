/// <summary>
/// Computes an HMAC over Sha1Digest. SetKey hashes a key longer than the 64-byte block down to 20
/// bytes, zero-pads it to the block, XORs one copy with 54 for the inner pad and one with 92 for
/// the outer pad, and saves two digest snapshots: outer after hashing the outer pad, inner after
/// hashing the inner pad. Update feeds message bytes to the live digest; WriteHmac finishes the
/// inner hash, rehashes it from the outer snapshot, writes 20 bytes and restores the inner
/// snapshot, so the next message reuses the key. SetKey must come first.
/// </summary>
internal sealed class HmacCore
{
    private readonly int digestSize;

    private readonly int blockSize;

    private Sha1Digest innerState;
    private Sha1Digest outerState;

    private readonly byte[] inputPad;
    private readonly byte[] outputBuffer;

    private readonly Sha1Digest digest = new();

    public HmacCore()
    {
        digestSize = digest.HashSize();
        blockSize = digest.BlockSize();
        inputPad = new byte[blockSize];
        outputBuffer = new byte[blockSize + digestSize];
    }
    public void SetKey(byte[] key)
    {
        digest.Reset();
        int keyLength = key.Length;
        if (keyLength > blockSize)
        {
            digest.Update(key, 0, keyLength);
            digest.WriteDigest(inputPad, 0);
            keyLength = digestSize;
        }
        else
        {
            System.Array.Copy(key, 0, inputPad, 0, keyLength);
        }
        System.Array.Clear(inputPad, keyLength, blockSize - keyLength);
        System.Array.Copy(inputPad, 0, outputBuffer, 0, blockSize);
        XorPad(inputPad, blockSize, 54);
        XorPad(outputBuffer, blockSize, 92);
        outerState = digest.Clone();
        outerState.Update(outputBuffer, 0, blockSize);
        digest.Update(inputPad, 0, inputPad.Length);
        innerState = digest.Clone();
    }
    public int GetDigestSize() { return digestSize; }
    public void Update(byte[] input, int offset, int length) { digest.Update(input, offset, length); }
    public int WriteHmac(byte[] output, int offset)
    {
        digest.WriteDigest(outputBuffer, blockSize);
        digest.RestoreFrom(outerState);
        digest.Update(outputBuffer, blockSize, digest.HashSize());
        int written = digest.WriteDigest(output, offset);
        System.Array.Clear(outputBuffer, blockSize, digestSize);
        digest.RestoreFrom(innerState);
        return written;
    }
    private static void XorPad(byte[] pad, int length, byte mask)
    {
        for (int index = 0; index < length; index++)
        {
            pad[index] ^= mask;
        }
    }
}
