/*
 * Loads the cloud configuration, the scan server list and the license in one
 * CloudOptions.LoadMainPage call, exposing them as public fields for the markup.
 */
using LS;
using LS.Controllers;
using LS.DAL;
using LS.Models;
using LS.Models.Cloud;
using System.Collections.Generic;
using System;
using System.Web.Profile;
using LS.CF;

public partial class configuration_LinkWithCloudSite_Default : LS.NoViewStatePage
{
    public CloudConfiguration CloudConfig;
    public List<ScanServer> ScanServers = new List<ScanServer>();
    public License License;

    /// <summary>
    /// True when there is no configuration or only zero or one scan server, for example one server
    /// gives Count 1, which is below 2.
    /// </summary>
    public bool HasNoConfigOrHasSingleScanServer => (CloudConfig == null || ScanServers.Count < 2);

    protected void Page_Load(object sender, EventArgs e)
    {
        CloudOptions.LoadMainPage(out CloudConfig, out ScanServers, out License);
    }
}
