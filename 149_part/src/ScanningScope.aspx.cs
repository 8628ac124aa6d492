/*
 * On each load, passes the scanning options and the network discovery migration flag by reference
 * to ScanningScope.Load, which sets them.
 */
using System;

using LS.CF;
using LS.Models.ActiveDirectory;
using LS.Models.ViewModels;

public partial class Scanning_ScanningMethods_ScanningScope : LS.NoViewStatePage {
    public AdScanningOptions ScanningOptions;
    public bool MigrateToNetworkDiscovery;

    protected void Page_Load(object sender, EventArgs e) {
        ScanningScope.Load(ref ScanningOptions, ref MigrateToNetworkDiscovery);
    }
}
