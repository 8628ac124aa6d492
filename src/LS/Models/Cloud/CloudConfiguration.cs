namespace LS.Models.Cloud
{
    /// <summary>The installation's link with a cloud site (a row of tsysCloudConfiguration).</summary>
    public class CloudConfiguration
    {
        public int CloudConfigurationId { get; set; }
        public string Region { get; set; }
        public string SiteName { get; set; }
        /// <summary>The cloud site's name as other pages call it.</summary>
        public string ClientName { get => SiteName; set => SiteName = value; }
        public CloudConfigurationStatus Status { get; set; }
        public string FeedbackMessage { get; set; }
        // WR-14: this installation as the cloud site lists it, and the scanning server that syncs it
        public string InstallationName { get; set; }
        public string InstallationDescription { get; set; }
        public string ScanningServerName { get; set; }
        /// <summary>The sync server is pushing all of the installation's data for the first time / the link is being removed.</summary>
        public bool IsInitialPush { get; set; }
        public bool IsDeleting { get; set; }
    }
}
