namespace LS.Models.ViewModels
{
    /// <summary>What the top bar (MainMaster/TopBar.aspx) shows: the licence notice, the cloud link, the migration notice.</summary>
    public class TopBarViewModel
    {
        public string LicenseText { get; set; }
        public string LicenseMessage { get; set; }
        public string LicenseActionText { get; set; }
        public string LicenseActionLink { get; set; }
        public string LicenseButtonText { get; set; }
        public string LicenseButtonLink { get; set; }
        public string Icon { get; set; }
        public bool HasCloudConfig { get; set; }
        public bool ReadyToCloudSync { get; set; }
        public bool MigrateToNetworkDiscovery { get; set; }
    }
}
