// Stand-ins for the obfuscator runtime types that 220's residue classes (Security.cs, DeviceScanSession.cs,
// Pbkdf2Derivation.cs) name. The runtime is not in the first commit and nothing calls these classes: every member
// here only throws, none holds real logic.
using System.Security.Cryptography;

internal interface IRandomCipher;

internal static class ObfuscatorRuntime
{
    public static NotSupportedException Missing() => new("obfuscator runtime code, not in the first commit");
}

internal sealed class ProviderSettings
{
    public ProviderSettings pgs() => throw ObfuscatorRuntime.Missing();
    public int pgc() => throw ObfuscatorRuntime.Missing();
}

internal sealed class ProviderSettingsHolder
{
    public void ajy(bool enabled, ProviderSettings settings) => throw ObfuscatorRuntime.Missing();
    public int ajy() => throw ObfuscatorRuntime.Missing();
    public int ajz() => throw ObfuscatorRuntime.Missing();
}

internal sealed class BlockCipherState
{
    public int pz() => throw ObfuscatorRuntime.Missing();
    public void pz(byte[] key) => throw ObfuscatorRuntime.Missing();
}

internal sealed class FallbackDeriveBytes(byte[] secret, byte[] salt, int iterations) : DeriveBytes
{
    public override byte[] GetBytes(int cb) => throw ObfuscatorRuntime.Missing();
    public override void Reset() => throw ObfuscatorRuntime.Missing();
}

internal class ResidueSymmetricAlgorithm : SymmetricAlgorithm
{
    public override ICryptoTransform CreateDecryptor(byte[] rgbKey, byte[] rgbIV) => throw ObfuscatorRuntime.Missing();
    public override ICryptoTransform CreateEncryptor(byte[] rgbKey, byte[] rgbIV) => throw ObfuscatorRuntime.Missing();
    public override void GenerateIV() => throw ObfuscatorRuntime.Missing();
    public override void GenerateKey() => throw ObfuscatorRuntime.Missing();
}

internal sealed class SymmetricCipher : ResidueSymmetricAlgorithm;

internal sealed class CascadedSymmetricAlgorithm(SymmetricAlgorithm[] algorithms) : ResidueSymmetricAlgorithm
{
    public int ri() => throw ObfuscatorRuntime.Missing();
}

internal class TreeNode(int kind);

internal class SizedRecordBase(int size);

internal class ByteSource
{
    public bool __n09c5f4851270d7a912b07485() => throw ObfuscatorRuntime.Missing();
}

internal sealed class ByteBufferStream : ByteSource;

internal class ByteProvider;

internal sealed class RsaKeyGenerator
{
    public static RsaKeyGenerator qj(ulong exponent) => throw ObfuscatorRuntime.Missing();
}

internal abstract partial class CipherSetBase
{
    private static byte[] aen(long salt) => throw ObfuscatorRuntime.Missing();
}

internal sealed partial class ScanSessionCache
{
    private static int aga(int limit, bool mode) => throw ObfuscatorRuntime.Missing();
    private static int agb(int limit, bool mode) => throw ObfuscatorRuntime.Missing();
}

internal static partial class SessionKeyStore
{
    private static byte[] pht() => throw ObfuscatorRuntime.Missing();
}

internal sealed partial class Pbkdf2Derivation
{
    private void ni(byte[] salt, int iterations, byte[] counter, byte[] output, int offset) => throw ObfuscatorRuntime.Missing();
}

internal sealed partial class BufferedStreamReader
{
    public void Dispose() => throw ObfuscatorRuntime.Missing();
}
