namespace LS.Enums
{
    /// <summary>Kinds of configuration the scanning service reloads when their tsysupdate column changes
    /// (UpdateController.Update stamps the column named after the item).</summary>
    public enum UpdateItem { LicenseFile, LicenseGroup, NewVersionCheck,
        // WR-11
        TblAssetGroups, TsysIPLocations,
        // WR-13
        TsysUpdatePerformanceCounterTargets, TsysWaitTime,
        // the scanning configuration the console saves: custom scanning files and registry keys, IP ranges, credentials
        TsysFiles, TsysRegistry, IPScanRanges, Credentials,
        // deployment schedules and configurations (the service rebuilds its deployment schedule list)
        DeploymentPackageSchedules,
        // asset states (whether a rescan keeps one) and the product keys the software scan reads
        AssetStates, ScanningData,
        // the installation's link with a cloud site
        CloudConfiguration }
}
