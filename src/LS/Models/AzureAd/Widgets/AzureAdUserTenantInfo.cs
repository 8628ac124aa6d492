using System.Collections.Generic;

namespace LS.Models.AzureAd.Widgets
{
    /// <summary>A tenant whose Entra ID users were scanned, with its users counted per group.</summary>
    public class AzureAdUserTenantInfo
    {
        public string TenantName { get; set; }
        public string TenantId { get; set; }
        public List<AzureAdUserAmountPerGroup> UserAmountsPerGroup { get; set; } = new List<AzureAdUserAmountPerGroup>();
    }
}
