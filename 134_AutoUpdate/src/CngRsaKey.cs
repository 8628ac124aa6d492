/*
 * Wraps an RSA public key in an operating-system key handle for raw block encryption. Create is
 * the entry point: it builds the key from the modulus and exponent of the passed AsymmetricEngine,
 * and a static flag remembers any failure so later calls return null at once. The constructor
 * sizes the blocks from the modulus bit length, opens a named software key storage provider and
 * imports a public-key blob built by BuildPublicKeyBlob and CopyStructToBuffer. Encrypt then
 * reuses two key-sized buffers, and Dispose frees both native handles.
 */
#nullable disable
using System.Security.Cryptography;

internal sealed class CngRsaKey : Engine, System.IDisposable
{
    protected NativeMethods.SafeProviderHandle providerHandle;

    protected NativeMethods.SafeKeyHandle keyHandle;

    protected int keySize;
    private int maxInputSize;

    private int maxOutputSize;

    private byte[] inputBuffer;

    private byte[] outputBuffer;

    private bool buffersAllocated;
    protected CngRsaKey(bool forEncryption, AsymmetricEngine parameters)
    {
        if (parameters == null)
            throw new System.ArgumentNullException(nameof(parameters));
        int bitLength = parameters.GetModulus().GetBitLength();
        // For a 2048-bit modulus keySize is 256; an encrypting key takes at most 255 bytes in and
        // gives 256 out, and a decrypting key swaps the two limits.
        keySize = ComputeKeySize(bitLength);
        SetMaxInputSize(ComputeMaxInputSize(bitLength, forEncryption));
        SetMaxOutputSize(ComputeMaxOutputSize(bitLength, forEncryption));
        NativeMethods.CheckStatus(NativeMethods.OpenStorageProvider(out providerHandle, "Microsoft Software Key Storage Provider", 0u));
        string blobType;
        byte[] blob = ExportPublicBlob(parameters, out blobType);
        NativeMethods.CheckStatus(NativeMethods.ImportKey(providerHandle, System.IntPtr.Zero, blobType, System.IntPtr.Zero, out keyHandle, blob, blob.Length, 64u));
    }

    /// <summary>
    /// Shared by all callers: once false, no further attempt is made for the life of the process,
    /// so a single failed import disables this path everywhere.
    /// </summary>
    private static bool isAvailable = true;
    public static CngRsaKey Create(bool forEncryption, AsymmetricEngine parameters)
    {
        if (!isAvailable)
        {
            return null;
        }

        // When the platform check reports no support, the flag is cleared so the check is not
        // repeated.
        if (!PlatformCheck.HasSessionSupport())
        {
            isAvailable = false;
            return null;
        }
        CngRsaKey key = null;
        try
        {
            key = (new CngRsaKey(forEncryption, parameters));
        }
        catch
        {
            if (key != null)
            {
                key.Dispose();
            }
            // Any exception from the provider or the import is swallowed; callers get null and
            // must take another route.
            isAvailable = false;
            return null;
        }
        return key;
    }

    public int MaxInputSize() { return maxInputSize; }

    private void SetMaxInputSize(int value) { maxInputSize = value; }

    public int MaxOutputSize() { return maxOutputSize; }

    private void SetMaxOutputSize(int value) { maxOutputSize = value; }

    private static int ComputeMaxInputSize(int bitLength, bool forEncryption)
    {
        if (!forEncryption)
        {
            return (bitLength + 7) / 8;
        }
        return (bitLength - 1) / 8;
    }

    private static int ComputeMaxOutputSize(int bitLength, bool forEncryption)
    {
        if (!forEncryption)
        {
            return (bitLength - 1) / 8;
        }
        return (bitLength + 7) / 8;
    }

    private static int ComputeKeySize(int bitLength)
    {
        return (bitLength + 7) / 8;
    }

    private void EnsureBuffers()
    {
        if (!buffersAllocated)
        {
            inputBuffer = new byte[keySize];
            outputBuffer = new byte[keySize];
            buffersAllocated = true;
        }
    }

    public int Encrypt(byte[] input, int inputOffset, int inputLength, byte[] output, int outputOffset, RandomNumberGenerator random)
    {
        EnsureBuffers();
        byte[] block = inputBuffer;
        // The input is right-aligned in a keySize block behind leading zeros, e.g. 200 bytes in a
        // 256-byte block start at offset 56; the input length must not exceed keySize.
        int padding = block.Length - inputLength;
        if (padding > 0)
        {
            System.Array.Clear(block, 0, padding);
        }

        System.Buffer.BlockCopy(input, inputOffset, block, padding, inputLength);
        int written, start, resultLength;
        NativeMethods.CheckStatus(NativeMethods.Encrypt(keyHandle, block, block.Length, System.IntPtr.Zero, outputBuffer, keySize, out resultLength, 1u));
        // Only the last MaxOutputSize bytes of the native result are copied; with a keySize result
        // an encrypting key copies all of it and a decrypting key drops the first byte.
        written = MaxOutputSize();
        start = resultLength - written;
        System.Buffer.BlockCopy(outputBuffer, start, output, outputOffset, written);
        return written;
    }

    protected byte[] ExportPublicBlob(AsymmetricEngine parameters, out string blobType)
    {
        blobType = "RSAPUBLICBLOB";
        return BuildPublicKeyBlob(parameters);
    }

    protected static byte[] BuildPublicKeyBlob(AsymmetricEngine parameters)
    {
        int headerSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(NativeMethods.RsaKeyBlob));
        // The blob is the fixed header, then the exponent bytes, then the modulus bytes, sized
        // exactly from their byte lengths; each WriteTo returns the count it wrote, which advances
        // position.
        byte[] blob = new byte[headerSize + parameters.GetExponent().GetByteLength() + parameters.GetModulus().GetByteLength()];
        CopyStructToBuffer(new NativeMethods.RsaKeyBlob
        {
            Magic = 826364754u,
            BitLength = parameters.GetModulus().GetBitLength(),
            PublicExponentLength = parameters.GetExponent().GetByteLength(),
            ModulusLength = parameters.GetModulus().GetByteLength()
        }, blob, 0);
        int position = headerSize;
        position += parameters.GetExponent().WriteTo(blob, position);
        position += parameters.GetModulus().WriteTo(blob, position);
        return blob;
    }

    protected static void CopyStructToBuffer(NativeMethods.RsaKeyBlob header, byte[] blob, int offset)
    {
        int size = System.Runtime.InteropServices.Marshal.SizeOf(header);
        if (offset + size > blob.Length)
            throw new System.ArgumentException("blob");
        // Doing the work in a finally block behind an empty try keeps a thread abort from
        // interrupting it between AllocHGlobal and FreeHGlobal.
        try
        {
        }
        finally
        {
            System.IntPtr memory = System.Runtime.InteropServices.Marshal.AllocHGlobal(size);
            System.Runtime.InteropServices.Marshal.StructureToPtr(header, memory, fDeleteOld: false);
            System.Runtime.InteropServices.Marshal.Copy(memory, blob, offset, size);
            System.Runtime.InteropServices.Marshal.DestroyStructure(memory, typeof(NativeMethods.RsaKeyBlob));
            System.Runtime.InteropServices.Marshal.FreeHGlobal(memory);
        }
    }

    public void Dispose()
    {
        // Each handle is set to null after disposal, so a second Dispose call does nothing.
        if (providerHandle != null)
        {
            providerHandle.Dispose();
            providerHandle = null;
        }

        if (keyHandle != null)
        {
            keyHandle.Dispose();
            keyHandle = null;
        }
    }
}
