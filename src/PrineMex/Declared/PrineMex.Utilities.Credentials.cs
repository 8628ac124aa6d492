// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.Credentials;

public static partial class CredentialFamily
{
    public static dynamic ActiveDirectory { get; set; }
    public static dynamic ADSI { get; set; }
    public static dynamic CredentialSnmp { get; set; }
    public static dynamic CredentialVmware { get; set; }
    public static object CredFamily_System { get; set; }
    public static dynamic Linux { get; set; }
    public static dynamic Local { get; set; }
    public static dynamic OperatingSystem { get; set; }
    public static dynamic SNMP { get; set; }
    public static dynamic Token { get; set; }
    public static dynamic VMware { get; set; }
    public static dynamic Windows { get; set; }
    public static dynamic Wmi { get; set; }
}

public partial interface ICredential
{
    dynamic ApiKey { get; set; }
    object ApiURL { get; set; }
    SnmpSharpNet.AuthenticationDigests AuthenticationDigest { get; set; }
    string Context { get; set; }
    object CredentialType { get; set; }
    string DisplayName { get; set; }
    int Flags { get; set; }
    string GetSudo(System.Collections.Generic.List<PrineMex.Utilities.Credentials.ICredential> credentials);
    dynamic Id { get; set; }
    bool IsGlobal { get; set; }
    dynamic Password { get; set; }
    dynamic Password2 { get; set; }
    SnmpSharpNet.PrivacyProtocols PrivacyProtocol { get; set; }
    dynamic SSHKey { get; set; }
    object SshSubType { get; set; }
    int Type { get; set; }
    string Username { get; set; }
}

public partial class KeyRing
{
    public void DisposeLapsCredentials() => throw new NotImplementedException();
    public System.Collections.Generic.IEnumerable<dynamic> Get(object activeDirectory) => throw new NotImplementedException();
}


public partial class HostType
{
    public static object Aws { get; set; }
    public static object Azure { get; set; }
    public static object AzureAd { get; set; }
    public static object Intune { get; set; }
    public static object VMwareWorkspaceOneUem { get; set; }
}

public partial class SystemCredential
{
    public SystemCredential(dynamic arg0, dynamic arg1, dynamic arg2) { }
    public object ApiKey { get; set; }
    public object ApiURL { get; set; }
    public object JsonKey { get; set; }
    public string Password { get; set; }
    public string Username { get; set; }
}
