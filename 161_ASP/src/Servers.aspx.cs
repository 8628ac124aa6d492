/*
 * AssetRadarServerConfig.LoadServers fills the public server list and license through ref
 * parameters on page load; the list starts empty, not null.
 */
using LS;
using LS.CF;
using LS.Models.AssetRadar;
using System;
using System.Collections.Generic;

public partial class Scanning_AssetRadar_Servers : NoViewStatePage
{
    public List<AssetRadarServer> Servers = new List<AssetRadarServer>();
    public License Licence;

    protected void Page_Load(object sender, EventArgs e)
    {
        AssetRadarServerConfig.LoadServers(ref Servers, ref Licence);
    }
}
