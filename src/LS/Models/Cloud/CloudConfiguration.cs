namespace LS.Models.Cloud
{
    /// <summary>The installation's link with a cloud site (a row of tsysCloudConfiguration).</summary>
    public class CloudConfiguration
    {
        public int CloudConfigurationId { get; set; }
        public string Region { get; set; }
        public string SiteName { get; set; }
        public CloudConfigurationStatus Status { get; set; }
        public string FeedbackMessage { get; set; }
    }
}
