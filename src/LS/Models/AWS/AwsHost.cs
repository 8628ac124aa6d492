namespace LS.Models.AWS
{
    /// <summary>A dedicated host instances run on (tblAWSHost).</summary>
    public class AwsHost
    {
        public int AwsHostId { get; set; }
        public string HostId { get; set; }
    }
}
