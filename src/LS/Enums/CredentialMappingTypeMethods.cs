namespace LS.Enums
{
    public static class CredentialMappingTypeMethods
    {
        /// <summary>The icon file (under images/) of a kind of mapping.</summary>
        public static string GetIcon(CredentialMappingType type)
        {
            switch (type)
            {
                case CredentialMappingType.Domain: return "scanning-ad-domain-16.png";
                case CredentialMappingType.IPRange: case CredentialMappingType.IP: return "scanning-ip-range-16.png";
                case CredentialMappingType.Windows: return "cok.png";
                case CredentialMappingType.Aws: case CredentialMappingType.AwsService: case CredentialMappingType.AwsAccountRegion: case CredentialMappingType.AwsInventory: return "aws16.png";
                case CredentialMappingType.Azure: case CredentialMappingType.AzureClientCert: case CredentialMappingType.AzureUserCreds: return "azure16.png";
                case CredentialMappingType.AzureAd: return "azureAd16.png";
                case CredentialMappingType.Intune: case CredentialMappingType.IntuneV2: return "intune16.png";
                case CredentialMappingType.Office365: case CredentialMappingType.Office365V2: return "office365_16.png";
                case CredentialMappingType.Sccm: return "sccm16.png";
                default: return "key.png";
            }
        }
    }
}
