using System.ComponentModel;

namespace LS.Enums
{
    /// <summary>What a credential mapping of the credentials page maps credentials to. Domain, IP range, IP address and Windows
    /// computer mappings are the tables the scanning service reads (tsysDomainCredentials, tsysIPRangeCredentials,
    /// tsysUniqueIpCredentials, tsysUniqueWindowsCredentials); the others name scanning targets and special uses the list knows.</summary>
    public enum CredentialMappingType
    {
        [Description("Domain")] Domain = 1, [Description("IP Range")] IPRange = 2, [Description("IP Address")] IP = 3, [Description("Windows Computer")] Windows = 4,
        [Description("AWS")] Aws = 5, Azure = 6, [Description("Microsoft Entra ID (Azure Active Directory)")] AzureAd = 7, Intune = 8, [Description("Intune (V2)")] IntuneV2 = 9,
        [Description("Microsoft 365")] Office365 = 10, [Description("Microsoft 365 (V2)")] Office365V2 = 11, [Description("SCCM")] Sccm = 12,
        Scan = 20, [Description("Azure client certificate")] AzureClientCert = 21, [Description("Azure user credentials")] AzureUserCreds = 22,
        [Description("Remote storage unit SNMP")] RemoteStorageUnitSNMP = 23, [Description("Proxy")] WIAutoIfProxy = 24, [Description("User details")] WIUserDetails = 25,
        [Description("Firewall discovery")] FirewallDiscovery = 26, [Description("Remote WMI")] RemoteWMI = 27, [Description("Remote memory")] RemoteMemory = 28,
        [Description("AWS service")] AwsService = 29, [Description("AWS account region")] AwsAccountRegion = 30, [Description("AWS inventory")] AwsInventory = 31,
    }
}
