// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.Credentials;

public enum CredentialFamily { ActiveDirectory, ADSI, CredentialSnmp, CredentialVmware, CredFamily_System, Linux, Local, OperatingSystem, SNMP, Token, VMware, Windows, Wmi }

public partial interface ICredential
{
    System.Security.SecureString ApiKey { get; set; }
    object ApiURL { get; set; }
    SnmpSharpNet.AuthenticationDigests AuthenticationDigest { get; set; }
    string Context { get; set; }
    global::PrineMex.Utilities.Strings.CredentialType CredentialType { get; set; }
    string DisplayName { get; set; }
    int Flags { get; set; }
    string GetSudo(System.Collections.Generic.List<PrineMex.Utilities.Credentials.ICredential> credentials);
    dynamic Id { get; set; }
    bool IsGlobal { get; set; }
    System.Security.SecureString JsonKey { get; set; }
    System.Security.SecureString Password { get; set; }
    // the second secret (SNMPv3: the privacy password), read like Password
    System.Security.SecureString Password2 { get; set; }
    SnmpSharpNet.PrivacyProtocols PrivacyProtocol { get; set; }
    dynamic SSHKey { get; set; }
    global::PrineMex.Utilities.Strings.SshCredentialSubType SshSubType { get; set; }
    global::PrineMex.Utilities.Strings.CredentialType Type { get; set; }
    string Username { get; set; }
}

// the credentials an asset or domain may be scanned with, in the order they are tried; a credential is held once
public partial class KeyRing
{
    private readonly System.Collections.Generic.List<ICredential> credentials = new();
    public void Add(System.Collections.Generic.List<ICredential> credentials)
    {
        foreach (var credential in credentials)
            if (!this.credentials.Exists(c => Equals((object)c.Id, (object)credential.Id))) this.credentials.Add(credential);
    }
    public void AddAll(KeyRing keyRing) => Add(keyRing.credentials);
    public void ClearAll() => credentials.Clear();
    // LAPS passwords are read for one scan and are not stored credentials: their secrets are disposed and they leave the ring
    public void DisposeLapsCredentials()
    {
        foreach (var laps in credentials.FindAll(c => c is not Credential)) laps.Password?.Dispose();
        credentials.RemoveAll(c => c is not Credential);
    }
    public System.Collections.Generic.List<ICredential> Get(CredentialFamily family) => credentials.FindAll(c => c is Credential credential && credential.In(family));
}

// a stored scanning credential (a tsysCredentials row; secrets as stored); it is also the SystemCredential the Windows families are cast to
public partial class Credential : global::PrineMex.Domain.SystemCredential, ICredential
{
    // tsysCredentials.Credtype as the service names them (ScanConfiguration: 1 Windows, 2 SNMP, 3 SSH, 4 VMware, 5 SNMPv3; 6 holds an SSH key;
    // 8 Citrix, as the console numbers it, for the Xen Management API scan)
    private static readonly System.Collections.Generic.Dictionary<int, CredentialFamily[]> families = new()
    {
        [1] = new[] { CredentialFamily.Windows, CredentialFamily.ActiveDirectory, CredentialFamily.ADSI, CredentialFamily.Wmi, CredentialFamily.OperatingSystem, CredentialFamily.CredFamily_System, CredentialFamily.Token, CredentialFamily.Local },
        [2] = new[] { CredentialFamily.SNMP, CredentialFamily.CredentialSnmp }, [5] = new[] { CredentialFamily.SNMP, CredentialFamily.CredentialSnmp },
        [3] = new[] { CredentialFamily.Linux }, [6] = new[] { CredentialFamily.Linux }, [4] = new[] { CredentialFamily.VMware, CredentialFamily.CredentialVmware },
    };
    private static readonly System.Collections.Generic.Dictionary<int, global::PrineMex.Utilities.Strings.CredentialType> types = new()
    {
        [1] = global::PrineMex.Utilities.Strings.CredentialType.Windows, [2] = global::PrineMex.Utilities.Strings.CredentialType.Snmp, [3] = global::PrineMex.Utilities.Strings.CredentialType.Ssh,
        [4] = global::PrineMex.Utilities.Strings.CredentialType.SnmpVM, [5] = global::PrineMex.Utilities.Strings.CredentialType.SnmpV3, [6] = global::PrineMex.Utilities.Strings.CredentialType.SshPkc,
        [8] = global::PrineMex.Utilities.Strings.CredentialType.Citrix,
    };
    private readonly int credtype;

    public Credential(System.Data.DataRow r)
    {
        Id = System.Convert.ToInt32(r["CredID"]);
        DisplayName = (string)r["Credname"];
        credtype = System.Convert.ToInt32(r["Credtype"]);
        Type = CredentialType = types.GetValueOrDefault(credtype);
        Username = global::PrineMex.Utilities.Utils.FixDbNull<string>(r["Username"]);
        Password = global::PrineMex.Utilities.Utils.FixDbNull<string>(r["Password"]);
        ((ICredential)this).Password = Password == null ? null : global::PrineMex.Utilities.Strings.MyStrings.StringToSecureString(Password);
        Password2 = global::PrineMex.Utilities.Utils.FixDbNull<string>(r["Password2"]);
        ((ICredential)this).Password2 = Password2 == null ? null : global::PrineMex.Utilities.Strings.MyStrings.StringToSecureString((string)Password2);
        SSHKey = global::PrineMex.Utilities.Utils.FixDbNull<string>(r["SSHKey"]);
        SshSubType = string.IsNullOrEmpty(SSHKey) ? global::PrineMex.Utilities.Strings.SshCredentialSubType.UserPass : global::PrineMex.Utilities.Strings.SshCredentialSubType.Key;
        ApiKey = global::PrineMex.Utilities.Utils.FixDbNull<string>(r["ApiKey"]);
        ((ICredential)this).ApiKey = ApiKey is string apiKey ? global::PrineMex.Utilities.Strings.MyStrings.StringToSecureString(apiKey) : null;
        // the Workspace ONE server URL (tsysCredentials.ApiURL); a row without that column has none
        ApiURL = r.Table.Columns.Contains("ApiURL") ? global::PrineMex.Utilities.Utils.FixDbNull<string>(r["ApiURL"]) : null;
        ((ICredential)this).JsonKey = global::PrineMex.Utilities.Utils.FixDbNull<string>(r["JsonKey"]) is string jsonKey ? global::PrineMex.Utilities.Strings.MyStrings.StringToSecureString(jsonKey) : null;
    }

    public bool In(CredentialFamily family) => families.TryGetValue(credtype, out var f) && System.Array.IndexOf(f, family) >= 0;
    public SnmpSharpNet.AuthenticationDigests AuthenticationDigest { get; set; }
    public string Context { get; set; }
    public global::PrineMex.Utilities.Strings.CredentialType CredentialType { get; set; }
    public string DisplayName { get; set; }
    public int Flags { get; set; }
    // the password sudo asks on the host: the credential's second password when one is stored, else its login password
    public string GetSudo(System.Collections.Generic.List<ICredential> credentials) => string.IsNullOrEmpty((string)Password2) ? Password : (string)Password2;
    public dynamic Id { get; set; }
    public bool IsGlobal { get; set; }
    System.Security.SecureString ICredential.ApiKey { get; set; }
    System.Security.SecureString ICredential.JsonKey { get; set; }
    System.Security.SecureString ICredential.Password { get; set; }
    public dynamic Password2 { get; set; }
    System.Security.SecureString ICredential.Password2 { get; set; }
    public SnmpSharpNet.PrivacyProtocols PrivacyProtocol { get; set; }
    public dynamic SSHKey { get; set; }
    public global::PrineMex.Utilities.Strings.SshCredentialSubType SshSubType { get; set; }
    public global::PrineMex.Utilities.Strings.CredentialType Type { get; set; }
    public override string ToString() => DisplayName;
}


public enum HostType { Aws, Azure, AzureAd, Intune, VMwareWorkspaceOneUem, Instance }
