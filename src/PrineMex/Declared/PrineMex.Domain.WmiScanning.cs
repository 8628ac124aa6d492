// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.WmiScanning;

public partial interface IIpAddress : System.IComparable<PrineMex.Domain.WmiScanning.IIpAddress>
{
    public static bool operator <=(IIpAddress left, IIpAddress right) => left.CompareTo(right) <= 0;
    public static bool operator >=(IIpAddress left, IIpAddress right) => left.CompareTo(right) >= 0;
}

// an IP address ordered by its bytes (IPv4 before IPv6); any address comes after none
public partial class ComparableIpAddress(System.Net.IPAddress address) : IIpAddress
{
    private readonly byte[] bytes = address.GetAddressBytes();

    public int CompareTo(IIpAddress other) => other is not ComparableIpAddress o ? 1
        : bytes.Length != o.bytes.Length ? bytes.Length.CompareTo(o.bytes.Length) : System.MemoryExtensions.SequenceCompareTo<byte>(bytes, o.bytes);
}

public partial interface ITsysDoNotScanCachedRow
{
    string Id { get; set; }
    string WildCard { get; set; }
    PrineMex.Domain.WmiScanning.WildCardTypes WildCardTypeAsEnum { get; set; }
    bool IsMatch(string assetName);
}

public partial interface ITsysIPExcludeCachedRow
{
    string Id { get; set; }
    string IPAddress { get; set; }
    PrineMex.Domain.WmiScanning.IIpAddress IPFROM { get; set; }
    PrineMex.Domain.WmiScanning.IIpAddress IPUNTIL { get; set; }
    bool InRange(string ipAddress);
}

public enum WildCardTypes { WildCardStart, WildCardEnd, WildCardEndAndStart, None }
