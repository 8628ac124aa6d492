/*
 * Checks and produces byte signatures for arbitrary values. Verify rejects a null signature and
 * applies the caller's chosen reaction to nulls anywhere inside the value. It then recomputes the
 * expected bytes with BlockEncryptor.EncryptObject, using the seed and a shared engine, and
 * compares them byte by byte. The engine is built once, on the first Verify that reaches it, from
 * the modulus and exponent under a lock. ComputeMac concatenates BlockEncryptor.ToBytes of each
 * value, hands the result with the seed to MessageDigest, and returns wv applied to the key.
 */
using System;
using System.IO;

internal static class MessageAuthentication
{
    private static readonly object syncRoot = new object();

    private static readonly NumberValue exponent = NumberValue.aus(65537uL);

    private static readonly byte[] modulus = LoadModulus();

    private static CryptoStreamEngine engine;

    private static bool initialized;

    private static void EnsureInitialized()
    {
        // The unlocked test skips the lock once setup is done. The second test inside the lock
        // stops two threads that both saw false from building the engine twice.
        if (initialized)
        {
            return;
        }
        lock (syncRoot)
        {
            if (initialized)
            {
                return;
            }
            NumberValue modulusValue = new NumberValue(1, modulus);
            AsymmetricEngine asymmetricEngine = new AsymmetricEngine(false, modulusValue, exponent);
            engine = new CryptoStreamEngine(true, asymmetricEngine, false);
            initialized = true;
        }
    }

    private static byte[] LoadModulus() => null;

    public static bool Verify(object value, byte[] signature, ulong seed, int nullArgBehaviour)
    {
        if (signature == null)
        {
            return false;
        }
        if (ContainsNullValue(value))
        {
            // nullArgBehaviour 0 returns false, 1 throws ArgumentNullException, 2 throws
            // NullReferenceException, and any other value throws ArgumentOutOfRangeException.
            return nullArgBehaviour switch
            {
                0 => false,
                1 => throw new ArgumentNullException("value"),
                2 => throw new NullReferenceException("value"),
                _ => throw new ArgumentOutOfRangeException("nullArgBehaviour"),
            };
        }
        EnsureInitialized();
        byte[] expected = BlockEncryptor.EncryptObject(value, seed, engine, null);
        return BytesEqual(signature, expected);
    }

    private static bool BytesEqual(byte[] left, byte[] right)
    {
        // Different lengths fail at once; otherwise the first differing byte ends the loop.
        if (left.Length != right.Length)
        {
            return false;
        }
        for (int i = 0; i < left.Length; i++)
        {
            if (left[i] != right[i])
            {
                return false;
            }
        }
        return true;
    }

    public static byte[] ComputeMac(object[] values, byte[] key, ulong seed)
    {
        if (values == null)
        {
            throw new ArgumentNullException("#=zmPXCX1E=");
        }
        if (key == null)
        {
            throw new ArgumentNullException("#=zxrSPi88=");
        }
        byte[] bytes;
        byte[] data;
        using (MemoryStream memoryStream = new MemoryStream())
        {
            foreach (object value in values)
            {
                // Values are serialized in array order with no separators, so reordering the
                // values changes the digest input.
                bytes = BlockEncryptor.ToBytes(value);
                memoryStream.Write(bytes, 0, bytes.Length);
            }
            data = memoryStream.ToArray();
        }
        MessageDigest digest = new MessageDigest(data, (long)seed);
        return digest.wv(key);
    }

    internal static bool ContainsNullValue(object value)
    {
        if (value == null)
        {
            return true;
        }
        // Strings enumerate chars but are treated as single values. Other enumerables are searched
        // recursively, so a list holding an array that contains a null counts as containing null.
        if (!(value is string))
        {
            global::System.Collections.IEnumerable enumerable = value as global::System.Collections.IEnumerable;
            if (enumerable != null)
            {
                foreach (object item in enumerable)
                {
                    if (ContainsNullValue(item))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
}
