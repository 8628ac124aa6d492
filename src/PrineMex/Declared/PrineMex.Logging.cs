// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Logging;

public abstract partial class SnmpProvider
{
    protected SnmpProvider(int timeout) { Timeout = timeout; }
    public abstract System.Collections.Generic.Dictionary<global::SnmpSharpNet.Oid, global::SnmpSharpNet.AsnType> Get(global::SnmpSharpNet.Pdu pdu, string context = "");
    public abstract System.Collections.Generic.Dictionary<global::SnmpSharpNet.Oid, global::SnmpSharpNet.AsnType> GetBulk(string root, int expectedSize = 20);
    public abstract bool Valid { get; }
    public abstract global::SnmpSharpNet.SnmpVersion Version { get; }
    public global::SnmpSharpNet.AsnType Get(string wanted) => throw new NotImplementedException();
    public int Timeout { get; set; }
    public global::System.Collections.Generic.Dictionary<global::SnmpSharpNet.Oid, global::SnmpSharpNet.AsnType> Walk(string arg0) => throw new NotImplementedException();
    public System.Collections.Generic.Dictionary<global::SnmpSharpNet.Oid, global::SnmpSharpNet.AsnType> Walk(string oidPrefix, string arg1, int maxRows) => throw new NotImplementedException();
    public System.Collections.Generic.Dictionary<global::SnmpSharpNet.Oid, global::SnmpSharpNet.AsnType> Walk(string arg0, string arg1, int arg2, int arg3) => throw new NotImplementedException();
    public System.Collections.Generic.Dictionary<global::SnmpSharpNet.Oid, global::SnmpSharpNet.AsnType> Walk(string arg0, string arg1) => throw new NotImplementedException();
    public System.Collections.Generic.Dictionary<global::SnmpSharpNet.Oid, global::SnmpSharpNet.AsnType> Walk(global::SnmpSharpNet.Oid oidPrefix, string arg1, int maxRows) => throw new NotImplementedException();
}
