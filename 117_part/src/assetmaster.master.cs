/*
 * Master page for asset detail views. On init it checks the asset overview permission, gives the
 * head placeholder to the view model and calls AssetMaster.Init. MakeHeaderNetworkHtml builds the
 * header's network line from the first row of ViewModel.DsAsset, so that table must hold at least
 * one row when it is called.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using LS.Controllers;
using LS.CustomControls;
using LS.Models;
using LS.Models.ViewModels;
using LS.WS;
using ClientController = LS.Controllers.Helpdesk.ClientController;

public partial class assetmaster : MasterPage
{
    protected ContentPlaceHolder assethead;
    protected ContentPlaceHolder assetdetail;

    public AssetMasterViewModel ViewModel = new AssetMasterViewModel();

    public static readonly IEnumerable<string> NonDeployableOsCodes = new List<string> { "0", "4.0.1381", "4.0.1381S", "5.0.2195", "5.0.2195S" };

    /// <summary>
    /// Read from the cache and cast each time a master page instance is created.
    /// </summary>
    public License license = (License)CacheController.GetFromCache(Enums.CacheItem.LicenseInfo);
    public int Tel;

    protected void Page_Init(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Enums.Permission.AssetOverview);
        // Assigned before AssetMaster.Init so the placeholder is already on the view model when
        // Init runs.
        ViewModel.AssetHead = assethead;
        AssetMaster.Init(sender, e, ViewModel);
    }


    public string MakeHeaderNetworkHtml()
    {
        // The IP address always comes first, even when empty; empty parts are dropped at the join.
        var titleParts = new List<string> {Server.HtmlEncode(ViewModel.DsAsset.Rows[0]["IP Address"].ToString())};
        
        // Computers show their domain next, and every other type shows its MAC.
        if (Utils.FixDbNull<int>(ViewModel.DsAsset.Rows[0]["Assettype"]) == -1) // computer
        {
            titleParts.Add(Server.HtmlEncode(ViewModel.DsAsset.Rows[0]["Domain"].ToString()));
        }
        else
        {
            titleParts.Add(Server.HtmlEncode(ViewModel.DsAsset.Rows[0]["mac"].ToString()));
        }
        if (!String.IsNullOrEmpty(ViewModel.DsAsset.Rows[0]["uptime"].ToString()))
        {
            // Uptime is read as seconds; for example, 90061 gives 1 day, 1 h and 1 m, shown as
            // "1day(s) 1 h 1 m".
            TimeSpan t = new TimeSpan(0, 0, 0, (int)Convert.ToInt64(ViewModel.DsAsset.Rows[0]["uptime"]));
            titleParts.Add("<span><strong>Uptime:</strong>&nbsp;" + t.Days + "day(s) " + t.Hours + " h " + t.Minutes + " m</span>");
        }

        var htmlResult = new StringBuilder();

        // The ping icon is added only for assets that are not switches and that have an IP
        // address.
        if ((Enums.AssetType)ViewModel.DsAsset.Rows[0]["Assettype"] != Enums.AssetType.Switch && !String.IsNullOrEmpty(ViewModel.DsAsset.Rows[0]["IP Address"].ToString()))
        {
            var ping = new LsIconControl("neutral.png", "", 10, "", "", string.Format("Ping status"), "");
            ping.ID = "pingimg";
            htmlResult.Append(ping + "&nbsp;");
        }

        // This will make sure we do not have an '&nbsp;' before any entries that
        // are empty
        htmlResult.Append(String.Join("&nbsp;-&nbsp;", titleParts.Where(x => !String.IsNullOrEmpty(x))));
        // A trailing non-breaking space always ends the line.
        htmlResult.Append("&nbsp;");

        return htmlResult.ToString();
    }
}
