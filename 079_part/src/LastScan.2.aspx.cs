/*
 * On each load, sets LastScan to the asset's last performance scan time.
 */
using System;
using LS.Models.Assets;

public partial class Asset_Performance_LastScan : PageBase
{
	protected void Page_Load(object sender, EventArgs e)
	{
		LastScan = asset.GetLastPerformanceScanTime(Request);
	}
}
