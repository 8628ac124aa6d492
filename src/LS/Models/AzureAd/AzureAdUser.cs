using System.Collections.Generic;

namespace LS.Models.AzureAd
{
    /// <summary>An Entra ID (Azure AD) user as scanned (tblAzureAdUser), with the users that have it as manager.</summary>
    public class AzureAdUser
    {
        public string Id;
        public string DisplayName;
        public string UserPrincipalName;
        public List<AzureAdUser> Subordinates = new List<AzureAdUser>();
    }
}
