namespace LS.Models.AzureAd.Widgets
{
    /// <summary>The Entra ID users of one group of a tenant: how many there are and how many of them are enabled.</summary>
    public class AzureAdUserAmountPerGroup
    {
        public string GroupName { get; set; }
        public int Enabled { get; set; }
        public int Total { get; set; }
    }
}
