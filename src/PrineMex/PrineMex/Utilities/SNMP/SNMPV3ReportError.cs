// Which counter an SNMPv3 Report PDU names (SnmpV3Provider logs it when a v3 request comes back as a Report): the report's
// binding is the counter the agent raised when it refused the request. The counters are RFC 3414's usmStats (security
// level, time window, user, engine ID, digest, decryption) and RFC 3412/3413's message-processing and context counters.
using SnmpSharpNet;

namespace PrineMex.Utilities.SNMP;

public static class SNMPV3ReportError
{
    // counter OID: its name in the MIB, and what to check when an agent reports it
    internal static readonly Dictionary<Oid, (string Name, string Advice)> Counters = new()
    {
        [new Oid("1.3.6.1.6.3.15.1.1.1.0")] = ("usmStatsUnsupportedSecLevels",
            "The agent does not serve this user at the security level asked for: check that the device's user has authentication and privacy set up as the credential's protocols say."),
        [new Oid("1.3.6.1.6.3.15.1.1.2.0")] = ("usmStatsNotInTimeWindows",
            "The request's engine boots/time were outside the agent's time window: the scan resynchronises and retries; if this persists check that no two devices share one SNMP engine ID."),
        [new Oid("1.3.6.1.6.3.15.1.1.3.0")] = ("usmStatsUnknownUserNames",
            "The agent does not know this user: check the credential's user name against the SNMPv3 users configured on the device."),
        [new Oid("1.3.6.1.6.3.15.1.1.4.0")] = ("usmStatsUnknownEngineIDs",
            "The agent did not recognise the engine ID sent: engine discovery is repeated; if this persists check that only this device answers at the address."),
        [new Oid("1.3.6.1.6.3.15.1.1.5.0")] = ("usmStatsWrongDigests",
            "The request's digest did not match: check the credential's authentication password and authentication protocol (MD5 or SHA)."),
        [new Oid("1.3.6.1.6.3.15.1.1.6.0")] = ("usmStatsDecryptionErrors",
            "The agent could not decrypt the request: check the credential's encryption key and privacy protocol."),
        [new Oid("1.3.6.1.6.3.11.2.1.1.0")] = ("snmpUnknownSecurityModels",
            "The agent does not support the user-based security model: check that SNMPv3 is enabled on the device."),
        [new Oid("1.3.6.1.6.3.11.2.1.2.0")] = ("snmpInvalidMsgs",
            "The agent found the message's header inconsistent: check the device's SNMPv3 settings and firmware."),
        [new Oid("1.3.6.1.6.3.11.2.1.3.0")] = ("snmpUnknownPDUHandlers",
            "The agent has no application for this request: check that the device's SNMP agent serves read requests."),
        [new Oid("1.3.6.1.6.3.12.1.4.0")] = ("snmpUnavailableContexts",
            "The context asked for is not available on the agent now: check the credential's Context field."),
        [new Oid("1.3.6.1.6.3.12.1.5.0")] = ("snmpUnknownContexts",
            "The agent does not know the context asked for: check the credential's Context field; leave it empty unless the device needs one."),
    };

    /// <summary>The name of the counter the report carries with its value, e.g. "usmStatsWrongDigests (3)"; an OID no RFC
    /// names is given as it is.</summary>
    public static string TranslateError(SnmpV3Packet response)
    {
        var vb = response?.Pdu.VbList.FirstOrDefault();
        if (vb == null) return "empty report";
        return Counters.TryGetValue(vb.Oid, out var counter) ? $"{counter.Name} ({vb.Value})" : $"report {vb.Oid} ({vb.Value})";
    }
}
