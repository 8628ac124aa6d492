/*
 * On page load, AssetRadarServerConfig.LoadServer fills the public server, license and migration
 * flag fields through ref parameters.
 */
using LS;
using LS.CF;
using LS.Models.AssetRadar;
using System;

public partial class Scanning_AssetRadar_SingleServer : NoViewStatePage
{
    public License Licence;
    public AssetRadarServer SingleServer;
    public bool IsMigratingToNetworkDiscovery;

    protected void Page_Load(object sender, EventArgs e)
    {
        AssetRadarServerConfig.LoadServer(ref SingleServer, ref Licence, ref IsMigratingToNetworkDiscovery);
    }
}
