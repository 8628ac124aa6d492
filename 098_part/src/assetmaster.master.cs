/*
 * Builds the asset page frame: Page_Init checks read-only asset rights, gives the assethead
 * control to ViewModel and passes the model to WS.AssetMaster.Init. MakeHeaderNetworkHtml then
 * reads only the first row of ViewModel.DsAsset and joins IP address, domain or MAC, and uptime
 * into one HTML header line. It needs DsAsset to hold at least one row with the columns it reads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS;
using UIHelpers;

using Resources;
using LS.CustomControls;
using LS.Models.ViewModels;

public partial class assetmaster : System.Web.UI.MasterPage
{
    public static readonly IEnumerable<string> NonDeployableOsCodes = new List<string>() { "0", "4.0.1381", "4.0.1381S", "5.0.2195", "5.0.2195S"};
    public AssetMasterViewModel ViewModel = new AssetMasterViewModel();
    public int Tel;
    public License license = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);


    protected void Page_Init(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(LS.Enums.Permission.AssetsRO);
        // Set before Init so the shared model already carries the header control when Init
        // receives it.
        ViewModel.AssetHead = assethead;
        WS.AssetMaster.Init(sender, e, ViewModel);
    }

    public string MakeHeaderNetworkHtml()
    {
        var items = new List<string>();
        
        items.Add(HttpUtility.HtmlEncode(ViewModel.DsAsset.Rows[0]["IP Address"].ToString()));
        // An Assettype of -1 shows the domain in the second slot; every other type shows the MAC
        // address.
        if (Utils.FixDbNull<int>(ViewModel.DsAsset.Rows[0]["Assettype"]) == -1)
        {
            items.Add(HttpUtility.HtmlEncode(ViewModel.DsAsset.Rows[0]["Domain"].ToString()));
        }
        else
        {
            items.Add(HttpUtility.HtmlEncode(ViewModel.DsAsset.Rows[0]["mac"].ToString()));
        }

        if (!String.IsNullOrEmpty(ViewModel.DsAsset.Rows[0]["uptime"].ToString()))
        {
            // Uptime is read as seconds, e.g. 90061 gives "1day(s) 1 h 1 m"; the seconds part is
            // not shown.
            TimeSpan ts = new TimeSpan(0, 0, 0, (int)Convert.ToInt64(ViewModel.DsAsset.Rows[0]["uptime"]));
            items.Add("<span><strong>Uptime:</strong>&nbsp;"+ ts.Days.ToString() +"day(s) "+ ts.Hours.ToString() + " h " + ts.Minutes.ToString() + " m</span>");
        }

        StringBuilder sb = new StringBuilder();
        // The ping icon is added only for non-Log assets that have an IP address.
        if ((LS.Enums.AssetType)ViewModel.DsAsset.Rows[0]["Assettype"] != LS.Enums.AssetType.Log && !string.IsNullOrEmpty(ViewModel.DsAsset.Rows[0]["IP Address"].ToString()))
        {
            // Add ping status icon.
            LsIconControl pingImg = new LsIconControl("neutral.png", "", 10, "", "", "Ping status", "")
            {
                ID = "pingimg",
            };
            sb.Append(pingImg + "&nbsp;");
        }

        // Filter out empty items.
        sb.Append(string.Join("&nbsp;-&nbsp;", items.Where(x => !string.IsNullOrEmpty(x))));
        sb.Append("&nbsp;");
        return sb.ToString();
    }
}
