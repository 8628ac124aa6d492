// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IBL.Azure;

public partial class AzureServiceAgent : PrineMex.IBL.Azure.IAzureServiceAgent
{
}

public partial interface IAwsManager
{
}

public partial interface IAzureScanningManager
{
}

public partial interface IAzureServiceAgent
{
}

/// <summary>The addresses from a start to an end address ("10.0.0.1-10.0.0.20"), or one address; anything else (a host name) parses to null.</summary>
public partial class IPInterval : System.Collections.Generic.IEnumerable<string>
{
    private UInt128 first, last;
    private bool v6;

    public static PrineMex.IBL.Azure.IPInterval Parse(string target)
    {
        string[] parts = (target ?? "").Split('-', 2);
        if (!System.Net.IPAddress.TryParse(parts[0].Trim(), out System.Net.IPAddress start)) return null;
        System.Net.IPAddress end = start;
        if (parts.Length == 2 && (!System.Net.IPAddress.TryParse(parts[1].Trim(), out end) || end.AddressFamily != start.AddressFamily)) return null;
        return new IPInterval { first = ToNumber(start), last = ToNumber(end), v6 = start.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6 };
    }

    private static UInt128 ToNumber(System.Net.IPAddress ip) => ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6
        ? System.Buffers.Binary.BinaryPrimitives.ReadUInt128BigEndian(ip.GetAddressBytes())
        : System.Buffers.Binary.BinaryPrimitives.ReadUInt32BigEndian(ip.GetAddressBytes());

    public System.Collections.Generic.IEnumerator<string> GetEnumerator()
    {
        for (UInt128 n = first; n <= last; n++)
        {
            byte[] bytes = new byte[v6 ? 16 : 4];
            if (v6) System.Buffers.Binary.BinaryPrimitives.WriteUInt128BigEndian(bytes, n);
            else System.Buffers.Binary.BinaryPrimitives.WriteUInt32BigEndian(bytes, (uint)n);
            yield return new System.Net.IPAddress(bytes).ToString();
            if (n == last) yield break;
        }
    }
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
}

public partial interface ISccmScanningManager
{
}
