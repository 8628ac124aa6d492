// 128's base of its SNMP providers (SnmpV1V2Provider, SnmpV3Provider): the single-OID get and the subtree walks its
// SNMP, printer, UPS and Cisco wireless scans call, built on the providers' own Get(Pdu).
using System.Collections.Generic;
using SnmpSharpNet;

namespace PrineMex.Logging;

public abstract partial class SnmpProvider
{
    protected SnmpProvider(int timeout) { Timeout = timeout; }
    public abstract Dictionary<Oid, AsnType> Get(Pdu pdu, string context = "");
    public abstract Dictionary<Oid, AsnType> GetBulk(string root, int expectedSize = 20);
    public abstract bool Valid { get; }
    public abstract SnmpVersion Version { get; }
    public int Timeout { get; set; }

    /// <summary>The value of one OID; null when the agent does not answer or does not hold it.</summary>
    public AsnType Get(string wanted)
    {
        var oid = new Oid(wanted);
        var pdu = new Pdu { Type = PduType.Get };
        pdu.VbList.Add(oid);
        var response = Get(pdu, "");
        return response != null && response.TryGetValue(oid, out var value) && value is not (NoSuchObject or NoSuchInstance or EndOfMibView) ? value : null;
    }

    public Dictionary<Oid, AsnType> Walk(string arg0) => Walk(new Oid(arg0), "", int.MaxValue);
    public Dictionary<Oid, AsnType> Walk(string arg0, string arg1) => Walk(new Oid(arg0), arg1, int.MaxValue);
    public Dictionary<Oid, AsnType> Walk(string oidPrefix, string arg1, int maxRows) => Walk(new Oid(oidPrefix), arg1, maxRows);

    /// <summary>Like <see cref="Walk(Oid, string, int)"/>; the rows per request (<paramref name="arg2"/>) only matter to
    /// a bulk request, and the walk asks one row at a time (GETNEXT), which every SNMP version serves.</summary>
    public Dictionary<Oid, AsnType> Walk(string arg0, string arg1, int arg2, int arg3) => Walk(new Oid(arg0), arg1, arg3);

    /// <summary>The rows under <paramref name="oidPrefix"/> in the agent's order, read with GETNEXT in the context
    /// <paramref name="arg1"/> until the agent leaves the subtree, reports its end, stops answering or
    /// <paramref name="maxRows"/> rows are read. Empty when nothing is under the prefix.</summary>
    public Dictionary<Oid, AsnType> Walk(Oid oidPrefix, string arg1, int maxRows)
    {
        var rows = new Dictionary<Oid, AsnType>();
        var current = oidPrefix;
        while (rows.Count < maxRows)
        {
            var pdu = new Pdu { Type = PduType.GetNext };
            pdu.VbList.Add(current);
            var response = Get(pdu, arg1 ?? "");
            if (response == null || response.Count == 0) break;
            var (oid, value) = System.Linq.Enumerable.First(response);
            if (value is null or EndOfMibView or NoSuchObject or NoSuchInstance || !IsUnder(oid, oidPrefix) || !rows.TryAdd(oid, value)) break;
            current = oid;
        }

        return rows;
    }

    private static bool IsUnder(Oid oid, Oid prefix)
    {
        if (oid.Length <= prefix.Length) return false;
        for (var i = 0; i < prefix.Length; i++)
            if (oid[i] != prefix[i]) return false;
        return true;
    }
}
