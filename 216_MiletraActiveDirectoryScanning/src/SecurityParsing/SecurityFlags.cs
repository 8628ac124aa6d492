/*
 * Stores security flag bits in one unsigned integer and lets subclasses name them through
 * ShortNames. Has is true when any bit of the argument is set. Add ORs values in, Remove XORs out
 * values that Has finds, and both return the object for chaining.
 */
namespace Miletra.ActiveDirectoryScanning.SecurityParsing;

public abstract class SecurityFlags
{
    protected uint z = 0;

    protected SecurityFlags(uint flags = 0)
    {
        z = flags;
    }

    public SecurityFlags Add(params uint[] flags)
    {
        foreach (var flag in flags.Where(x => !Has(x)))
        {
            z |= flag;
        }
        return this;
    }

    public SecurityFlags Remove(params uint[] flags)
    {
        foreach (var flag in flags.Where(Has))
        {
            z ^= flag;
        }
        return this;
    }

    public bool Has(uint flag)
    {
        return (z & flag) != 0;
    }

    public uint GetValue()
    {
        return z;
    }

    public abstract IReadOnlyDictionary<string, uint> ShortNames { get; }
}
