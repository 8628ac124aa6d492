namespace LS.Models.AWS
{
    /// <summary>An elastic GPU attached to an instance (tblAWSElasticGpu).</summary>
    public class AwsElasticGpu
    {
        public string ElasticGpuId { get; set; }
        public string Type { get; set; }
        public string State { get; set; }
    }
}
