/*
 * Derives key bytes with the runtime's Rfc2898DeriveBytes and switches to the managed
 * Pbkdf2DeriveBytes when construction or GetBytes throws. The switch is a static volatile flag, so
 * after the first failure every instance, existing or new, takes the managed path.
 */
#nullable disable
using System.Security.Cryptography;

internal sealed class FallbackDeriveBytes : DeriveBytes
{
    private static volatile bool useManagedFallback;

    private DeriveBytes inner;

    private readonly byte[] password;

    private readonly byte[] salt;

    private readonly int iterations;

    public FallbackDeriveBytes(byte[] password, byte[] salt, int iterations)
    {
        this.password = password;
        this.salt = salt;
        this.iterations = iterations;
        if (!useManagedFallback)
        {
            try
            {
                inner = new Rfc2898DeriveBytes(password, salt, iterations);
            }
            catch
            {
                useManagedFallback = true;
            }
        }

        if (inner == null)
        {
            inner = new Pbkdf2DeriveBytes(password, salt, iterations);
        }
    }

    public override byte[] GetBytes(int cb)
    {
        byte[] result = null;
        if (!useManagedFallback)
        {
            try
            {
                result = inner.GetBytes(cb);
            }
            catch
            {
                useManagedFallback = true;
            }
        }
        // On the managed path a fresh Pbkdf2DeriveBytes is built on every call, so its output
        // starts again from the first block.
        if (result == null)
        {
            inner = new Pbkdf2DeriveBytes(password, salt, iterations);
            result = inner.GetBytes(cb);
        }
        return result;
    }

    public override void Reset() { throw new System.NotSupportedException(); }
}
