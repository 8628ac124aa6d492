// Stand-in for SnmpSharpNet (not served on any registry here): PDUs, variable bindings and an SNMP v1/v2c client over
// UDP (GET, GETNEXT, GETBULK) with only the members 128_PrineMex calls. Written from those callers and from RFC 1157 and
// RFC 3416. SNMPv3 (USM authentication and privacy, RFC 3414) is not implemented: its calls throw NotSupportedException.
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace SnmpSharpNet;

/// <summary>SNMP message version field: v1 = 0, v2c = 1, v3 = 3.</summary>
public enum SnmpVersion { Ver1 = 0, Ver2 = 1, Ver3 = 3 }

/// <summary>PDU context tags (RFC 3416).</summary>
public enum PduType { Get = 0xA0, GetNext = 0xA1, Response = 0xA2, GetBulk = 0xA5, Report = 0xA8 }

public enum AuthenticationDigests { None, HMACMD5_96 }

public enum PrivacyProtocols { None, Aes128, Aes256, Aes128Cfb128, Aes256Cfb128 }

public static class SnmpConstants
{
    public const int ErrTooBig = 1;
}

public static class SnmpError
{
    // error-status names, RFC 3416 section 3
    private static readonly string[] Names =
    [
        "noError", "tooBig", "noSuchName", "badValue", "readOnly", "genErr", "noAccess", "wrongType", "wrongLength",
        "wrongEncoding", "wrongValue", "noCreation", "inconsistentValue", "resourceUnavailable", "commitFailed",
        "undoFailed", "authorizationError", "notWritable", "inconsistentName"
    ];

    public static string ErrorMessage(int errorStatus) =>
        errorStatus >= 0 && errorStatus < Names.Length ? Names[errorStatus] : $"unknown error {errorStatus}";
}

public class SnmpException : Exception
{
    internal SnmpException(string message) : base(message) { }
}

/// <summary>A variable binding: a name and its value (Null in requests).</summary>
public class Vb(Oid oid, AsnType value)
{
    public Oid Oid { get; } = oid;
    public AsnType Value { get; } = value;
    public override string ToString() => $"{Oid}: {Value}";
}

public class VbCollection : IEnumerable<Vb>
{
    private readonly List<Vb> _items = [];
    public int Count => _items.Count;
    public Vb this[int index] => _items[index];
    public void Add(Vb vb) => _items.Add(vb);
    public void Add(Oid oid) => _items.Add(new Vb(oid, new Null()));
    public void Add(string oid) => Add(new Oid(oid));

    public void Add(IEnumerable<Oid> oids)
    {
        foreach (var oid in oids) Add(oid);
    }

    public void Clear() => _items.Clear();
    public bool ContainsOid(Oid oid) => _items.Any(vb => vb.Oid.Equals(oid));
    public IEnumerator<Vb> GetEnumerator() => _items.GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}

public class Pdu : IEnumerable<Vb>
{
    public PduType Type { get; set; } = PduType.Get;
    public VbCollection VbList { get; } = new();
    public int ErrorStatus { get; internal set; }
    public int ErrorIndex { get; internal set; }
    internal int RequestId { get; set; }

    public Pdu Clone()
    {
        var copy = new Pdu { Type = Type, ErrorStatus = ErrorStatus, ErrorIndex = ErrorIndex, RequestId = RequestId };
        foreach (var vb in VbList) copy.VbList.Add(vb);
        return copy;
    }

    public IEnumerator<Vb> GetEnumerator() => VbList.GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    /// <summary>Message = SEQUENCE { version, community, PDU }; a GETBULK PDU carries non-repeaters and
    /// max-repetitions where the others carry error-status and error-index (RFC 3416 section 3).</summary>
    internal byte[] Encode(SnmpVersion version, string community, int maxRepetitions)
    {
        var bindings = VbList.Select(vb => Ber.Tlv(0x30, Ber.Tlv(0x06, vb.Oid.Encode()), Ber.Tlv(0x05))).ToArray();
        return Ber.Tlv(0x30, Ber.Integer((int)version), Ber.Tlv(0x04, Encoding.UTF8.GetBytes(community)),
            Ber.Tlv((byte)Type, Ber.Integer(RequestId), Ber.Integer(0),
                Ber.Integer(Type == PduType.GetBulk ? maxRepetitions : 0), Ber.Tlv(0x30, bindings)));
    }

    internal static Pdu Decode(byte[] message)
    {
        var pos = 0;
        Ber.Read(message, ref pos, out var body);
        pos = 0;
        Ber.Read(body, ref pos, out _); // version
        Ber.Read(body, ref pos, out _); // community
        var pdu = new Pdu { Type = (PduType)Ber.Read(body, ref pos, out var fields) };
        pos = 0;
        Ber.Read(fields, ref pos, out var field);
        pdu.RequestId = (int)Ber.Signed(field);
        Ber.Read(fields, ref pos, out field);
        pdu.ErrorStatus = (int)Ber.Signed(field);
        Ber.Read(fields, ref pos, out field);
        pdu.ErrorIndex = (int)Ber.Signed(field);
        Ber.Read(fields, ref pos, out var list);
        for (pos = 0; pos < list.Length;)
        {
            Ber.Read(list, ref pos, out var binding);
            var at = 0;
            Ber.Read(binding, ref at, out var name);
            var tag = Ber.Read(binding, ref at, out var value);
            pdu.VbList.Add(new Vb(new Oid(name), Ber.Value(tag, value)));
        }

        return pdu;
    }
}

public class FixedPdu : Pdu
{
    public FixedPdu() { }
    public FixedPdu(PduType type) => Type = type;

    public FixedPdu(VbCollection vbs)
    {
        foreach (var vb in vbs) VbList.Add(vb);
    }
}

/// <summary>SNMP v1/v2c requests with a community string, one UDP request per call, no retry.</summary>
public class SimpleSnmp
{
    private const int BulkMaxRepetitions = 20;
    private readonly IPEndPoint _peer;
    private readonly string _community;

    public SimpleSnmp(string peerName, int peerPort, string community)
    {
        if (IPAddress.TryParse(peerName, out var address)) _peer = new IPEndPoint(address, peerPort);
        _community = community;
    }

    /// <summary>Milliseconds to wait for the response.</summary>
    public int Timeout { get; set; } = 2000;

    /// <summary>True when the peer is an IP address and a community is set (no packet is sent).</summary>
    public bool Valid => _peer != null && !string.IsNullOrEmpty(_community);

    /// <summary>Sends the PDU as it is (GET, GETNEXT or GETBULK). Null on no answer (e.g. a wrong community) or
    /// a non-zero error-status; otherwise every returned binding, v2c exceptions included.</summary>
    public Dictionary<Oid, AsnType> Get(SnmpVersion version, Pdu pdu) => ToDictionary(Request(version, pdu), false);

    /// <summary>One GETBULK (v2c) of up to 20 successors of each OID; endOfMibView bindings are left out.</summary>
    public Dictionary<Oid, AsnType> GetBulk(string[] oids, SnmpVersion version)
    {
        if (version != SnmpVersion.Ver2) throw new NotSupportedException("GETBULK needs SNMP v2c (RFC 3416).");
        var pdu = new Pdu { Type = PduType.GetBulk };
        foreach (var oid in oids) pdu.VbList.Add(oid);
        return ToDictionary(Request(version, pdu), true);
    }

    private static Dictionary<Oid, AsnType> ToDictionary(Pdu response, bool skipEndOfMib)
    {
        if (response == null || response.ErrorStatus != 0) return null;
        var result = new Dictionary<Oid, AsnType>();
        foreach (var vb in response.VbList.Where(vb => !skipEndOfMib || vb.Value is not EndOfMibView))
            result.TryAdd(vb.Oid, vb.Value);
        return result;
    }

    private Pdu Request(SnmpVersion version, Pdu pdu)
    {
        if (version == SnmpVersion.Ver3) throw UdpTarget.NoV3();
        if (!Valid) return null;
        var request = pdu.Clone();
        request.RequestId = Random.Shared.Next(1, int.MaxValue);
        var message = request.Encode(version, _community, BulkMaxRepetitions);
        using var udp = new UdpClient(_peer.AddressFamily);
        var deadline = Environment.TickCount64 + Timeout;
        try
        {
            udp.Connect(_peer);
            udp.Send(message, message.Length);
            while (deadline > Environment.TickCount64)
            {
                udp.Client.ReceiveTimeout = (int)Math.Max(1, deadline - Environment.TickCount64);
                IPEndPoint from = null;
                var data = udp.Receive(ref from);
                Pdu response;
                try
                {
                    response = Pdu.Decode(data);
                }
                catch (Exception e) when (e is SnmpException or IndexOutOfRangeException or ArgumentException)
                {
                    continue; // not a well-formed SNMP message: keep waiting for ours
                }

                if (response.RequestId == request.RequestId && response.Type == PduType.Response) return response;
            }
        }
        catch (SocketException)
        {
            // timed out, or the port is unreachable
        }

        return null;
    }
}

/// <summary>SNMPv3 agent parameters (USM). Values can be set; key building and engine checks are not implemented.</summary>
public class SecureAgentParameters
{
    public OctetString SecurityName { get; } = new([]);
    public OctetString AuthenticationSecret { get; } = new([]);
    public OctetString PrivacySecret { get; } = new([]);
    public OctetString ContextName { get; } = new([]);
    public AuthenticationDigests Authentication { get; set; }
    public PrivacyProtocols Privacy { get; set; }
    public Integer32 EngineBoots { get; } = new(0);
    public Integer32 EngineTime { get; } = new(0);
    public void BuildCachedSecurityKeys() => throw UdpTarget.NoV3();
    public bool ValidateEngineTime() => throw UdpTarget.NoV3();
}

public class SnmpV3Packet
{
    public Pdu Pdu { get; } = new();
}

/// <summary>SNMPv3 target. Engine discovery and v3 requests are not implemented here and throw NotSupportedException.</summary>
public class UdpTarget : IDisposable
{
    public UdpTarget(IPAddress peer, int port, int timeout, int retry) => Timeout = timeout;
    public int Timeout { get; set; }
    public bool Discovery(SecureAgentParameters secureAgentParameters) => throw NoV3();
    public SnmpV3Packet Request(Pdu pdu, SecureAgentParameters secureAgentParameters) => throw NoV3();

    public void Dispose()
    {
    }

    internal static NotSupportedException NoV3() =>
        new("SNMPv3 (USM, RFC 3414) is not implemented by this SnmpSharpNet stand-in; use SNMP v1/v2c.");
}
