// Stand-in for SnmpSharpNet (not served), declared from the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace SnmpSharpNet;

public partial class AsnType
{
    public string GetSnmpMacAddress() => throw new NotImplementedException();
    public string GetSnmpString() => throw new NotImplementedException();
}

public enum AuthenticationDigests { None, HMACMD5_96 }

public partial class FixedPdu
{
    public FixedPdu(object get) { }
    public dynamic VbList { get; set; }
}

public partial class Integer32
{
    public int Value { get; set; }
}

public partial class NoSuchInstance
{
}

public partial class NoSuchObject
{
}

public partial class OctetString
{
}

public partial class Oid
{
    public Oid(string arg0) { }
    public int Length { get; set; }
}

public partial class Pdu
{
    public global::SnmpSharpNet.Pdu Clone() => throw new NotImplementedException();
    public int Type { get; set; }
    public System.Collections.Generic.IEnumerable<object> VbList { get; set; }
}

public enum PduType { Get, Report, GetBulk, GetNext }

public enum PrivacyProtocols { None, Aes128, Aes256, Aes128Cfb128, Aes256Cfb128 }

public partial class SecureAgentParameters
{
    public global::SnmpSharpNet.AuthenticationDigests Authentication { get; set; }
    public dynamic AuthenticationSecret { get; set; }
    public void BuildCachedSecurityKeys() => throw new NotImplementedException();
    public dynamic ContextName { get; set; }
    public object EngineBoots { get; set; }
    public object EngineTime { get; set; }
    public global::SnmpSharpNet.PrivacyProtocols Privacy { get; set; }
    public dynamic PrivacySecret { get; set; }
    public dynamic SecurityName { get; set; }
    public bool ValidateEngineTime() => throw new NotImplementedException();
}

public partial class SimpleSnmp
{
    public SimpleSnmp(string ip, int port, string arg2) { }
    public System.Collections.Generic.Dictionary<global::SnmpSharpNet.Oid, global::SnmpSharpNet.AsnType> Get(global::SnmpSharpNet.SnmpVersion version, global::SnmpSharpNet.Pdu pdu) => throw new NotImplementedException();
    public System.Collections.Generic.IEnumerable<object> GetBulk(string[] arg0, object ver2) => throw new NotImplementedException();
}

public static partial class SnmpConstants
{
    public static int ErrTooBig { get; set; }
}

public static partial class SnmpError
{
    public static object ErrorMessage(object errorStatus) => throw new NotImplementedException();
}

public partial class SnmpException : System.Exception
{
}

public partial class SnmpSharpNet
{
}

public partial class SnmpV3Packet
{
    public dynamic Pdu { get; set; }
}

public enum SnmpVersion { Ver2, Ver1, Ver3 }

public partial class TimeTicks
{
}

public partial class UdpTarget : System.IDisposable
{
    public UdpTarget(System.Net.IPAddress ip, int port, object timeout, int arg3) { }
    public bool Discovery(global::SnmpSharpNet.SecureAgentParameters secureAgentParameters) => throw new NotImplementedException();
    public void Dispose() => throw new NotImplementedException();
    public global::SnmpSharpNet.SnmpV3Packet Request(global::SnmpSharpNet.Pdu pdu, global::SnmpSharpNet.SecureAgentParameters secureAgentParameters) => throw new NotImplementedException();
    public object Timeout { get; set; }
}

public partial class VbCollection
{
    public System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<global::SnmpSharpNet.Oid, global::SnmpSharpNet.AsnType>> Count { get; set; }
}
