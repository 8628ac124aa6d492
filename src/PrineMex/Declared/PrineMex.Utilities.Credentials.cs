// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.Credentials;

public enum CredentialFamily { ActiveDirectory, ADSI, CredentialSnmp, CredentialVmware, CredFamily_System, Linux, Local, OperatingSystem, SNMP, Token, VMware, Windows, Wmi }

public partial interface ICredential
{
    dynamic ApiKey { get; set; }
    object ApiURL { get; set; }
    SnmpSharpNet.AuthenticationDigests AuthenticationDigest { get; set; }
    string Context { get; set; }
    global::PrineMex.Utilities.Strings.CredentialType CredentialType { get; set; }
    string DisplayName { get; set; }
    int Flags { get; set; }
    string GetSudo(System.Collections.Generic.List<PrineMex.Utilities.Credentials.ICredential> credentials);
    dynamic Id { get; set; }
    bool IsGlobal { get; set; }
    dynamic Password { get; set; }
    dynamic Password2 { get; set; }
    SnmpSharpNet.PrivacyProtocols PrivacyProtocol { get; set; }
    dynamic SSHKey { get; set; }
    global::PrineMex.Utilities.Strings.SshCredentialSubType SshSubType { get; set; }
    global::PrineMex.Utilities.Strings.CredentialType Type { get; set; }
    string Username { get; set; }
}

public partial class KeyRing
{
    public void DisposeLapsCredentials() => throw new NotImplementedException();
    public System.Collections.Generic.List<ICredential> Get(CredentialFamily family) => throw new NotImplementedException();
}


public enum HostType { Aws, Azure, AzureAd, Intune, VMwareWorkspaceOneUem, Instance }

public partial class SystemCredential
{
    public SystemCredential() { }
    public SystemCredential(dynamic arg0, dynamic arg1, dynamic arg2) { }
    public object ApiKey { get; set; }
    public object ApiURL { get; set; }
    public object JsonKey { get; set; }
    public string Password { get; set; }
    public string Username { get; set; }
}
