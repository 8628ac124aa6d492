// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.ActiveDirectory;

public static partial class AdMethods
{
    public static void LdapScanConclusion(PrineMex.Utilities.BaseClasses.Domain domain, System.Collections.Generic.List<PrineMex.Utilities.Credentials.ICredential> errorsList, object none, PrineMex.BL.IScanConfig scanConfig, ref string errorText) => throw new NotImplementedException();
}

public partial class EventAlert
{
    public object Alertname { get; set; }
    public string AssetUnique { get; set; }
    public string Eventcode { get; set; }
    public string Eventtype { get; set; }
    public string Logfile { get; set; }
    public object MailRecipients { get; set; }
    public string Message { get; set; }
    public string Sourcename { get; set; }
    public System.DateTime Timegenerated { get; set; }
    public string User { get; set; }
}

public partial class LsLdapConnection : System.IDisposable
{
    public LsLdapConnection(PrineMex.IBL.ActiveDirectory.ILdapConnectionCreator ldapConnectionCreator, PrineMex.Utilities.BaseClasses.Domain domain, string netbios, string server, object credentials, System.Collections.Generic.List<PrineMex.Utilities.Credentials.ICredential> errorsList, PrineMex.BL.IScanConfig scanConfig, PrineMex.Logging.LogSection serviceAdsiSchedule, object none, ref string errorText, ref System.Net.NetworkCredential networkCredential, ref string message, bool arg12) { }
    public LsLdapConnection(PrineMex.IBL.ActiveDirectory.ILdapConnectionCreator ldapConnectionCreator, PrineMex.Utilities.BaseClasses.Domain domain, string arg2, object arg3, object username, PrineMex.Logging.LogSection activeScanning, ref System.Exception connectionException, ref System.Nullable<System.DirectoryServices.Protocols.AuthType> pAuthType, System.DirectoryServices.Protocols.AuthType anonymous) { }
    public LsLdapConnection(PrineMex.IBL.ActiveDirectory.ILdapConnectionCreator ldapConnectionCreator, object domain, object netbiosName, object dnsName, System.Collections.Generic.IEnumerable<object> credentialsToCheck, System.Collections.Generic.List<PrineMex.Utilities.Credentials.ICredential> credentialsChecked, PrineMex.BL.IScanConfig scanConfig, PrineMex.Logging.LogSection arg7, object general, ref string error, ref System.Net.NetworkCredential lastUnsuccessfulCredential, ref string ldapWarnings, bool arg12, System.DirectoryServices.Protocols.AuthType anonymous) { }
    public System.DirectoryServices.Protocols.LdapConnection Connection { get; set; }
    public void Dispose() => throw new NotImplementedException();
}

public partial class TsysLogScheduleCachedRow
{
    public object Id { get; set; }
    public System.TimeSpan Interval { get; set; }
    public System.DateTime? LastScanned { get; set; }
    public string NetbiosDomain { get; set; }
    public bool ScanNow { get; set; }
    public string ScanTarget { get; set; }
    public int ScanType { get; set; }
}
