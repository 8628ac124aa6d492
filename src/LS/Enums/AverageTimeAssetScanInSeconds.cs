namespace LS.Enums
{
    /// <summary>The seconds one asset's scan takes on average, per kind of scan, for the scan time estimates of the scanning pages.</summary>
    public enum AverageTimeAssetScanInSeconds { PerformanceScanning = 30 }
}
