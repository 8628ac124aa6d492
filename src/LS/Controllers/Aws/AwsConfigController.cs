namespace LS.Controllers.Aws
{
    /// <summary>AWS scanning configuration as the credential mappings list shows it.</summary>
    public static class AwsConfigController
    {
        /// <summary>The icon (under images/) of an AWS scanning region (tsysAwsScanningRegions).</summary>
        public static string GetIconForScanningRegionId(int scanningRegionId) => "aws16.png";
    }
}
