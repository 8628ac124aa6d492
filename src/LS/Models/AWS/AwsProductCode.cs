namespace LS.Models.AWS
{
    /// <summary>A marketplace product code of an instance (tblAWSProductCode).</summary>
    public class AwsProductCode
    {
        public string ProductCodeId { get; set; }
        public string ProductCodeType { get; set; }
    }
}
