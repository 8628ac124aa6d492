/*
 * Loads the cloud configuration, scan server list and license into public fields through
 * CloudOptions.LoadMainPage, which fills them by reference.
 */
using System;
using System.Collections.Generic;
using LS;
using LS.CF;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models;
using LS.Models.Cloud;

public partial class configuration_LinkWithCloudSite_Default : LS.NoViewStatePage
{
    public CloudConfiguration CloudConfig;
    public List<ScanServer> ScanServers = new List<ScanServer>();
    public License License;
    
    /// <summary>
    /// True when no configuration exists or fewer than two scan servers are listed, an empty list
    /// included.
    /// </summary>
    public bool HasNoConfigOrHasSingleScanServer => CloudConfig == null || ScanServers.Count < 2;

    protected void Page_Load(object sender, EventArgs e)
    {
        CloudOptions.LoadMainPage(ref CloudConfig, ref ScanServers, ref License);
    }
}
