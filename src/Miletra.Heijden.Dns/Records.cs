using System.Net;
using System.Text;

namespace Miletra.Heijden.Dns.Records;

/// <summary>The data part of a resource record.</summary>
public abstract class Record
{
    /// <summary>The resource record this data belongs to.</summary>
    public RR? ResourceRecord { get; internal set; }
}

public sealed class RecordA(IPAddress address) : Record
{
    public IPAddress Address { get; } = address;
    public override string ToString() => Address.ToString();
}

public sealed class RecordAAAA(IPAddress address) : Record
{
    public IPAddress Address { get; } = address;
    public override string ToString() => Address.ToString();
}

/// <summary>A domain-name pointer (for DNS-SD: a service type or instance name).</summary>
public sealed class RecordPTR(string name) : Record
{
    public string Name { get; } = name;
    public override string ToString() => Name;
}

public sealed class RecordSRV(ushort priority, ushort weight, ushort port, string target) : Record
{
    public ushort Priority { get; } = priority;
    public ushort Weight { get; } = weight;
    public ushort Port { get; } = port;
    public string Target { get; } = target;
    public override string ToString() => $"{Priority} {Weight} {Port} {Target}";
}

/// <summary>TXT strings (for DNS-SD: key=value pairs).</summary>
public sealed class RecordTXT(List<string> text) : Record
{
    public List<string> Text { get; } = text;
    public override string ToString() => string.Join(' ', Text.Select(t => $"\"{t}\""));
}

/// <summary>Any other type: its raw data.</summary>
public sealed class RecordUnknown(byte[] data) : Record
{
    public byte[] Data { get; } = data;
    public override string ToString() => Convert.ToHexString(Data);
}
