// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.SNMP;

public static partial class SnmpV3ErrorTranslator
{
    public static dynamic MakeErrorHumanReadable(object reportError) => throw new NotImplementedException();
}

public static partial class SNMPV3ReportError
{
    public static dynamic TranslateError(global::SnmpSharpNet.SnmpV3Packet response) => throw new NotImplementedException();
}
