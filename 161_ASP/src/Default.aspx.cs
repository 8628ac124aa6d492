/*
 * On page load, AssetRadarServerConfig.LoadDefault fills the public server name, server list,
 * license and migration flag fields through ref parameters.
 */
using LS;
using LS.CF;
using LS.Enums;
using LS.Models;
using System;
using System.Collections.Generic;
using System.Web.UI.HtmlControls;

public partial class Scanning_AssetRadar_Default : NoViewStatePage
{
    public string ServerName;
    public List<ScanServer> Servers;
    public License Licence;
    public bool SingleServer;
    public bool IsMigratingToNetworkDiscovery;

    protected void Page_Load(object sender, EventArgs e)
    {
        AssetRadarServerConfig.LoadDefault(ref ServerName, ref Servers, ref Licence,ref IsMigratingToNetworkDiscovery);
    }

}
