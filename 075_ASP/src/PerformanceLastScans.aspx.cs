/*
 * Page that fills the Scans list, which starts out empty, by passing it by reference to
 * PerformanceLastScans.Load.
 */
using System;
using System.Collections.Generic;
using LS;
using LS.CF;
using LS.Controllers;
using LS.DAL;
using LS.Models.PerformanceCounters;

public class Scanning_PerformanceScanning_PerformanceLastScans : NoViewStatePage
{
    public List<PerformanceTargetScan> Scans = new List<PerformanceTargetScan>();

    protected void Page_Load(object sender, EventArgs e)
    {
        PerformanceLastScans.Load(ref Scans);
    }
}
