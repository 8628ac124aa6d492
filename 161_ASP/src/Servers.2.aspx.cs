/*
 * On each load, fetches asset radar server data from the manager and keeps it in a public list
 * field.
 */
using LS;
using LS.Helpers.Admin.PerfChecks;
using LS.Models.AssetRadar;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Scanning_AssetRadar_Servers : System.Web.UI.Page
{
    public List<AssetRadarServer> Servers;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, because no IsPostBack check guards it.
        Servers = AssetRadarManager.GetAssetRadarServerData();
    }
}
