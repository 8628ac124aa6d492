namespace LS.Models.Cloud
{
    /// <summary>State of the link with the cloud site (tsysCloudConfiguration.Status).</summary>
    public enum CloudConfigurationStatus { Inactive = 0, Active = 1, Error = 2 }
}
