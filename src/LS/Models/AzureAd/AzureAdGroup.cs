namespace LS.Models.AzureAd
{
    /// <summary>An Entra ID (Azure AD) group as scanned (tblAzureAdGroup).</summary>
    public class AzureAdGroup
    {
        public string AzureId;
        public string DisplayName;
        public string Description;
    }
}
