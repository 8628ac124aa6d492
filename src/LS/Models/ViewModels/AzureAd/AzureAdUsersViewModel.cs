using System.Collections.Generic;
using LS.Models.AzureAd.Widgets;

namespace LS.Models.ViewModels.AzureAd
{
    /// <summary>The Entra ID users widget (Widgets/AzureAdUsers.aspx): the scanned tenants with their users per group.</summary>
    public class AzureAdUsersViewModel
    {
        public List<AzureAdUserTenantInfo> AzureAdTenantUserAmounts { get; set; } = new List<AzureAdUserTenantInfo>();
    }
}
