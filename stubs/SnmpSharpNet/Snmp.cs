// Stand-in for SnmpSharpNet (not served on any registry here): PDUs, variable bindings, an SNMP v1/v2c client over UDP
// (GET, GETNEXT, GETBULK) and an SNMPv3 target (engine discovery and requests in the user-based security model) with only the
// members 128_PrineMex calls. Written from those callers and from RFC 1157, RFC 3416, RFC 3412 (v3 message format), RFC 3414
// (USM: discovery, key localisation, HMAC-MD5-96 / HMAC-SHA-96) and RFC 3826 (AES-128-CFB privacy). The AES-256 privacy
// protocols the callers also name have no RFC key extension and throw NotSupportedException.
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;

namespace SnmpSharpNet;

/// <summary>SNMP message version field: v1 = 0, v2c = 1, v3 = 3.</summary>
public enum SnmpVersion { Ver1 = 0, Ver2 = 1, Ver3 = 3 }

/// <summary>PDU context tags (RFC 3416).</summary>
public enum PduType { Get = 0xA0, GetNext = 0xA1, Response = 0xA2, GetBulk = 0xA5, Report = 0xA8 }

public enum AuthenticationDigests { None, HMACMD5_96, HMACSHA1_96 }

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

    /// <summary>Message = SEQUENCE { version, community, PDU } (RFC 3416 section 3).</summary>
    internal byte[] Encode(SnmpVersion version, string community, int maxRepetitions) =>
        Ber.Tlv(0x30, Ber.Integer((int)version), Ber.Tlv(0x04, Encoding.UTF8.GetBytes(community)), EncodePdu(maxRepetitions));

    /// <summary>The PDU alone; a GETBULK PDU carries non-repeaters and max-repetitions where the others carry error-status
    /// and error-index.</summary>
    internal byte[] EncodePdu(int maxRepetitions)
    {
        var bindings = VbList.Select(vb => Ber.Tlv(0x30, Ber.Tlv(0x06, vb.Oid.Encode()), Ber.Tlv(0x05))).ToArray();
        return Ber.Tlv((byte)Type, Ber.Integer(RequestId), Ber.Integer(0),
            Ber.Integer(Type == PduType.GetBulk ? maxRepetitions : 0), Ber.Tlv(0x30, bindings));
    }

    internal static Pdu Decode(byte[] message)
    {
        var pos = 0;
        Ber.Read(message, ref pos, out var body);
        pos = 0;
        Ber.Read(body, ref pos, out _); // version
        Ber.Read(body, ref pos, out _); // community
        return DecodePdu(body, ref pos);
    }

    internal static Pdu DecodePdu(byte[] data, ref int pos)
    {
        var pdu = new Pdu { Type = (PduType)Ber.Read(data, ref pos, out var fields) };
        var at = 0;
        Ber.Read(fields, ref at, out var field);
        pdu.RequestId = (int)Ber.Signed(field);
        Ber.Read(fields, ref at, out field);
        pdu.ErrorStatus = (int)Ber.Signed(field);
        Ber.Read(fields, ref at, out field);
        pdu.ErrorIndex = (int)Ber.Signed(field);
        Ber.Read(fields, ref at, out var list);
        for (at = 0; at < list.Length;)
        {
            Ber.Read(list, ref at, out var binding);
            var i = 0;
            Ber.Read(binding, ref i, out var name);
            var tag = Ber.Read(binding, ref i, out var value);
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
        if (version == SnmpVersion.Ver3) throw new NotSupportedException("SimpleSnmp sends community requests (v1/v2c); SNMPv3 goes through UdpTarget.");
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

/// <summary>SNMPv3 agent parameters in the user-based security model (RFC 3414): the user, its secrets and protocols, the
/// context, and what discovery learns of the agent's engine (snmpEngineID, boots, time).</summary>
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
    internal byte[] EngineId { get; set; } = [];
    internal byte[] AuthKey { get; private set; }
    internal byte[] PrivKey { get; private set; }
    private long _timeLearnedAt = Environment.TickCount64;
    private string _keysFor;

    internal bool Authenticates => Authentication != AuthenticationDigests.None;
    internal bool Encrypts => Authenticates && Privacy != PrivacyProtocols.None;

    /// <summary>The agent's engine time now: the time it last told plus the seconds since then.</summary>
    internal int CurrentEngineTime => EngineTime.Value + (int)((Environment.TickCount64 - _timeLearnedAt) / 1000);

    internal void LearnEngine(byte[] engineId, int boots, int time)
    {
        EngineId = engineId;
        EngineBoots.Value = boots;
        EngineTime.Value = time;
        _timeLearnedAt = Environment.TickCount64;
    }

    /// <summary>The user's keys localised to the discovered engine (RFC 3414 A.2): each secret becomes a key with the
    /// authentication digest, then H(key | snmpEngineID | key). AES-128 uses the first 16 octets of the privacy key.</summary>
    public void BuildCachedSecurityKeys()
    {
        AuthKey = PrivKey = null;
        _keysFor = KeyInputs();
        if (!Authenticates) return;
        AuthKey = LocalizedKey(AuthenticationSecret.ToArray());
        if (!Encrypts) return;
        if (Privacy is not (PrivacyProtocols.Aes128 or PrivacyProtocols.Aes128Cfb128))
            throw new NotSupportedException($"SNMPv3 privacy {Privacy} is not implemented by this SnmpSharpNet stand-in; AES-128 (RFC 3826) is.");
        PrivKey = LocalizedKey(PrivacySecret.ToArray())[..16];
    }

    internal void BuildKeysIfChanged()
    {
        if (_keysFor != KeyInputs()) BuildCachedSecurityKeys();
    }

    private string KeyInputs() => string.Join("|", Authentication, Privacy, Convert.ToHexString(AuthenticationSecret.ToArray()),
        Convert.ToHexString(PrivacySecret.ToArray()), Convert.ToHexString(EngineId));

    private byte[] LocalizedKey(byte[] password)
    {
        if (password.Length == 0) throw new SnmpException("An SNMPv3 authentication or privacy password is empty.");
        using var hash = IncrementalHash.CreateHash(Authentication == AuthenticationDigests.HMACMD5_96 ? HashAlgorithmName.MD5 : HashAlgorithmName.SHA1);
        var expanded = new byte[1048576]; // the password repeated to one megabyte (RFC 3414 A.2.1, A.2.2)
        for (var i = 0; i < expanded.Length; i++) expanded[i] = password[i % password.Length];
        hash.AppendData(expanded);
        var key = hash.GetHashAndReset();
        hash.AppendData(key);
        hash.AppendData(EngineId);
        hash.AppendData(key);
        return hash.GetHashAndReset();
    }

    /// <summary>HMAC-MD5-96 / HMAC-SHA-96 (RFC 3414 6.3.1, 7.3.1): the first 12 octets of the HMAC of the whole message.</summary>
    internal byte[] Digest(byte[] message) =>
        (Authentication == AuthenticationDigests.HMACMD5_96 ? HMACMD5.HashData(AuthKey, message) : HMACSHA1.HashData(AuthKey, message))[..12];

    /// <summary>True while the engine values can be used without a new discovery: the engine is known, its boots have not
    /// reached their limit and the time was learned within the USM time window of 150 seconds (RFC 3414 3.2.7).</summary>
    public bool ValidateEngineTime() =>
        EngineId.Length > 0 && EngineBoots.Value < int.MaxValue && Environment.TickCount64 - _timeLearnedAt < 150_000;
}

/// <summary>A received SNMPv3 message: its PDU (a Response, or a Report naming the USM or MPD counter that refused the
/// request).</summary>
public class SnmpV3Packet
{
    internal SnmpV3Packet(Pdu pdu) => Pdu = pdu;
    public Pdu Pdu { get; }
}

/// <summary>SNMPv3 target: engine discovery and requests in the user-based security model, one UDP socket per request,
/// each try waiting <see cref="Timeout"/> milliseconds.</summary>
public class UdpTarget : IDisposable
{
    private const int BulkMaxRepetitions = 20;
    private static long _salt = Random.Shared.NextInt64();
    private readonly IPEndPoint _peer;
    private readonly int _retry;

    public UdpTarget(IPAddress peer, int port, int timeout, int retry)
    {
        _peer = new IPEndPoint(peer, port);
        Timeout = timeout;
        _retry = retry;
    }

    public int Timeout { get; set; }

    /// <summary>Engine discovery (RFC 3414 section 4): a GET with no bindings, no user and no engine ID is answered with a
    /// Report (usmStatsUnknownEngineIDs) in a message carrying the agent's snmpEngineID, boots and time. When it gives no
    /// time and the user authenticates, an authenticated empty GET is answered with a Report (usmStatsNotInTimeWindows)
    /// that carries them. True when the engine ID was learned.</summary>
    public bool Discovery(SecureAgentParameters secureAgentParameters)
    {
        secureAgentParameters.LearnEngine([], 0, 0);
        var probe = new Pdu { Type = PduType.Get };
        if (Exchange(probe, secureAgentParameters, [], false, false) == null || secureAgentParameters.EngineId.Length == 0) return false;
        if (secureAgentParameters.Authenticates && secureAgentParameters.EngineBoots.Value == 0 && secureAgentParameters.EngineTime.Value == 0)
        {
            secureAgentParameters.BuildKeysIfChanged();
            Exchange(probe, secureAgentParameters, secureAgentParameters.SecurityName.ToArray(), true, false);
        }

        return true;
    }

    /// <summary>Sends the PDU as the user at its security level (authPriv, authNoPriv or noAuthNoPriv). The Response, a
    /// Report, or null when no valid answer came.</summary>
    public SnmpV3Packet Request(Pdu pdu, SecureAgentParameters secureAgentParameters)
    {
        secureAgentParameters.BuildKeysIfChanged();
        return Exchange(pdu, secureAgentParameters, secureAgentParameters.SecurityName.ToArray(),
            secureAgentParameters.Authenticates, secureAgentParameters.Encrypts);
    }

    private SnmpV3Packet Exchange(Pdu pdu, SecureAgentParameters agent, byte[] user, bool auth, bool priv)
    {
        var request = pdu.Clone();
        request.RequestId = Random.Shared.Next(1, int.MaxValue);
        var msgId = Random.Shared.Next(1, int.MaxValue);
        for (var attempt = 0; attempt <= _retry; attempt++)
        {
            var message = Encode(request, agent, msgId, user, auth, priv);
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
                    try
                    {
                        var response = Decode(data, agent, msgId);
                        if (response != null) return response;
                    }
                    catch (Exception e) when (e is SnmpException or IndexOutOfRangeException or ArgumentException or CryptographicException)
                    {
                        // not a well-formed SNMPv3 message: keep waiting for ours
                    }
                }
            }
            catch (SocketException)
            {
                // timed out, or the port is unreachable
            }
        }

        return null;
    }

    /// <summary>SNMPv3Message (RFC 3412 section 6) = SEQUENCE { msgVersion 3, msgGlobalData SEQUENCE { msgID,
    /// msgMaxSize, msgFlags (auth 1, priv 2, reportable 4), msgSecurityModel 3 (USM) }, msgSecurityParameters OCTET STRING
    /// holding the USM SEQUENCE { engine ID, boots, time, user name, authentication parameters, privacy parameters }
    /// (RFC 3414 section 2.4), the ScopedPDU SEQUENCE { contextEngineID, contextName, PDU } or, with privacy, it encrypted
    /// in an OCTET STRING }. The digest is computed with 12 zero octets in place of the authentication parameters.</summary>
    private static byte[] Encode(Pdu pdu, SecureAgentParameters agent, int msgId, byte[] user, bool auth, bool priv)
    {
        var boots = agent.EngineBoots.Value;
        var time = agent.EngineId.Length == 0 ? 0 : agent.CurrentEngineTime;
        var scoped = Ber.Tlv(0x30, Ber.Tlv(0x04, agent.EngineId), Ber.Tlv(0x04, agent.ContextName.ToArray()), pdu.EncodePdu(BulkMaxRepetitions));
        byte[] salt = [];
        if (priv)
        {
            salt = BitConverter.GetBytes(Interlocked.Increment(ref _salt));
            scoped = Ber.Tlv(0x04, AesCfb(agent.PrivKey, boots, time, salt, scoped, true));
        }

        byte[] Message(byte[] digest) => Ber.Tlv(0x30, Ber.Integer(3),
            Ber.Tlv(0x30, Ber.Integer(msgId), Ber.Integer(65507), Ber.Tlv(0x04, [(byte)(4 | (auth ? 1 : 0) | (priv ? 2 : 0))]), Ber.Integer(3)),
            Ber.Tlv(0x04, Ber.Tlv(0x30, Ber.Tlv(0x04, agent.EngineId), Ber.Integer(boots), Ber.Integer(time), Ber.Tlv(0x04, user),
                Ber.Tlv(0x04, digest), Ber.Tlv(0x04, salt))),
            scoped);

        return auth ? Message(agent.Digest(Message(new byte[12]))) : Message([]);
    }

    /// <summary>Our answer (same msgID), its digest checked when it is authenticated and its scoped PDU decrypted when it is
    /// encrypted; null for another message or a wrong digest. An authenticated message, or any message while the engine is
    /// not yet known (discovery), gives the agent's engine ID, boots and time.</summary>
    private static SnmpV3Packet Decode(byte[] data, SecureAgentParameters agent, int msgId)
    {
        var pos = 0;
        Ber.Read(data, ref pos, out var body);
        var bodyStart = pos - body.Length;
        var at = 0;
        Ber.Read(body, ref at, out var field);
        if (Ber.Signed(field) != 3) return null;
        Ber.Read(body, ref at, out var header);
        Ber.Read(body, ref at, out var security);
        var usmStart = bodyStart + at - security.Length;
        var h = 0;
        Ber.Read(header, ref h, out field);
        if (Ber.Signed(field) != msgId) return null;
        Ber.Read(header, ref h, out _); // msgMaxSize
        Ber.Read(header, ref h, out var flags);
        var u = 0;
        Ber.Read(security, ref u, out var usm);
        usmStart += u - usm.Length;
        u = 0;
        Ber.Read(usm, ref u, out var engineId);
        Ber.Read(usm, ref u, out field);
        var boots = (int)Ber.Signed(field);
        Ber.Read(usm, ref u, out field);
        var time = (int)Ber.Signed(field);
        Ber.Read(usm, ref u, out _); // user name
        Ber.Read(usm, ref u, out var digest);
        var digestStart = usmStart + u - digest.Length;
        Ber.Read(usm, ref u, out var salt);
        var authenticated = (flags[0] & 1) != 0;
        if (authenticated)
        {
            if (agent.AuthKey == null || digest.Length != 12) return null;
            var zeroed = (byte[])data.Clone();
            Array.Clear(zeroed, digestStart, 12);
            if (!CryptographicOperations.FixedTimeEquals(agent.Digest(zeroed), digest)) return null;
        }

        if (authenticated || agent.EngineId.Length == 0) agent.LearnEngine(engineId, boots, time);
        var scopedTag = Ber.Read(body, ref at, out var scoped);
        if ((flags[0] & 2) != 0)
        {
            if (agent.PrivKey == null || scopedTag != 0x04) return null;
            scoped = AesCfb(agent.PrivKey, boots, time, salt, scoped, false);
            var s = 0;
            Ber.Read(scoped, ref s, out scoped);
        }

        var p = 0;
        Ber.Read(scoped, ref p, out _); // contextEngineID
        Ber.Read(scoped, ref p, out _); // contextName
        return new SnmpV3Packet(Pdu.DecodePdu(scoped, ref p));
    }

    /// <summary>AES-128 in CFB mode with 128-bit feedback (RFC 3826 section 3.1): the IV is the engine's boots and time
    /// (32 bits each, big-endian) and the 64-bit salt sent as msgPrivacyParameters; each block is XORed with the encryption of
    /// the previous ciphertext block (the IV for the first), and a last short block is not padded.</summary>
    private static byte[] AesCfb(byte[] key, int boots, int time, byte[] salt, byte[] input, bool encrypt)
    {
        if (salt.Length != 8) throw new SnmpException("The AES privacy parameters must be 8 octets.");
        var feedback = new byte[16];
        System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(feedback, boots);
        System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(feedback.AsSpan(4), time);
        salt.CopyTo(feedback, 8);
        using var aes = Aes.Create();
        aes.Key = key;
        var output = new byte[input.Length];
        for (var i = 0; i < input.Length; i += 16)
        {
            var stream = aes.EncryptEcb(feedback, PaddingMode.None);
            var n = Math.Min(16, input.Length - i);
            for (var j = 0; j < n; j++) output[i + j] = (byte)(input[i + j] ^ stream[j]);
            feedback = (encrypt ? output : input)[i..(i + n)];
        }

        return output;
    }

    public void Dispose()
    {
    }
}
