/*
 * Fills the interface list and license through AssetRadarServerConfig.LoadInterfaces, then sets a
 * flag from the singleserver request value.
 */
using LS;
using LS.CF;
using LS.Models;
using System;
using System.Collections.Generic;

public partial class Scanning_AssetRadar_Interfaces : NoViewStatePage
{
    public List<InitialNetworkInterface> Interfaces = new List<InitialNetworkInterface>();
    public License Licence;
    public bool SingleServer;

    protected void Page_Load(object sender, EventArgs e)
    {
        AssetRadarServerConfig.LoadInterfaces(ref Interfaces, ref Licence);
        // Only the exact value "1" gives true; a missing or other value gives false.
        SingleServer = Request["singleserver"] == "1";
    }
}
