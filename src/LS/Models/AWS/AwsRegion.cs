namespace LS.Models.AWS
{
    /// <summary>An AWS region a scanning target can name (tsysAwsRegions).</summary>
    public class AwsRegion
    {
        public int RegionId { get; set; }
        public string Name { get; set; }
        public string Icon { get; set; }
    }
}
