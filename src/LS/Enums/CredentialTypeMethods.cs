namespace LS.Enums
{
    /// <summary>Icon (file under images/) of each kind of credential.</summary>
    public static class CredentialTypeMethods
    {
        public static string GetIcon(CredentialType type)
        {
            switch (type)
            {
                case CredentialType.Windows: case CredentialType.ActiveDirectoryModule: case CredentialType.Laps: case CredentialType.ManagedUserAccount: return "cok.png";
                case CredentialType.Snmp: case CredentialType.SnmpV3: return "snmp16.png";
                case CredentialType.Ssh: return "ssh16.png";
                case CredentialType.VMware: return "vmware16.png";
                case CredentialType.Mac: return "mac16.png";
                case CredentialType.Aws: return "aws16.png";
                case CredentialType.Azure: return "azure16.png";
                case CredentialType.Office365: case CredentialType.Office365V2: return "office365_16.png";
                case CredentialType.Intune: return "intune16.png";
                case CredentialType.ChromeOs: case CredentialType.GoogleWorkspace: return "ChromeOs16.png";
                case CredentialType.AirWatch: return "VMwareWorkspaceOneUEM16.png";
                case CredentialType.Sccm: return "sccm16.png";
                case CredentialType.MicrosoftCloudConnection: return "azureAd16.png";
                default: return "key.png";
            }
        }
    
        /// <summary>The data-cy attribute of a credential type option.</summary>
        public static string GetDataCyValue(CredentialType type) => "credential-type-" + type.ToString().ToLowerInvariant();
    }
}
