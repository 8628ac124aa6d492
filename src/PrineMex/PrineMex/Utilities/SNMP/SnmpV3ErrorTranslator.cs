// What to check for an SNMPv3 report: the sentence for the counter SNMPV3ReportError.TranslateError named.
namespace PrineMex.Utilities.SNMP;

public static class SnmpV3ErrorTranslator
{
    /// <summary>A short sentence saying what to check for the reported counter (<paramref name="reportError"/> as
    /// SNMPV3ReportError.TranslateError gives it); a general one for a counter no RFC names.</summary>
    public static string MakeErrorHumanReadable(string reportError)
    {
        var name = reportError?.Split(' ')[0];
        foreach (var (counterName, advice) in SNMPV3ReportError.Counters.Values)
            if (counterName == name) return advice;
        return "The agent refused the SNMPv3 request: check the credential's user name, passwords, protocols and context against the device.";
    }
}
