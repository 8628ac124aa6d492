/*
 * Loads the cloud configuration, scan server list and license in one call and exposes them as
 * public fields for the page markup.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.HtmlControls;
using Miletra.Logic;
using Miletra.Models;

public partial class configuration_LinkWithCloudSite_Default : LS.NoViewStatePage
{
    public LS.Models.Cloud.CloudConfiguration CloudConfig;
    public LS.License License;
    public List<LS.Models.ScanServer> ScanServers = new List<LS.Models.ScanServer>();

    /// <summary>
    /// True when no cloud configuration exists or fewer than two scan servers are listed; for
    /// example, a count of 1 gives true.
    /// </summary>
    public bool HasNoConfigOrHasSingleScanServer => CloudConfig == null || ScanServers.Count < 2;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.CF.CloudOptions.LoadMainPage(out CloudConfig, out ScanServers, out License);
    }
}
