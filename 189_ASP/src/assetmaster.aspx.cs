/*
 * Master page for asset pages that checks the ViewAssets permission, then passes the assethead
 * control and its view model to WS.AssetMaster.Init, which fills the model. Afterwards the markup
 * can call MakeHeaderNetworkHtml, which reads the first row of the loaded asset table and builds
 * the header line of network details. That method needs Init to have filled DsAsset with at least
 * one row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using WS = LS.WS;
using LS.Controllers;
using LS.CustomControls;
using LS.Enums;
using LS.Models.Properties;
using LS.Models.ViewModels;

public partial class assetmaster : MasterPage
{
    /// <summary>
    /// Fixed list of OS code strings that asset pages can check against, held as a static read-only
    /// field shared by all requests.
    /// </summary>
    public static readonly IEnumerable<string> NonDeployableOsCodes = new List<string>
    {
        "0", "4.0.1381", "4.0.1381S", "5.0.2195", "5.0.2195S"
    };

    public int Tel;

    public AssetMasterViewModel ViewModel = new AssetMasterViewModel();

    public License license = (License)CacheController.GetFromCache(CacheItem.License);

    protected void Page_Init(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.ViewAssets);
        // The header control is set on the model before Init so Init can work with it.
        ViewModel.AssetHead = assethead;
        WS.AssetMaster.Init(sender, e, ViewModel);
    }

    public string MakeHeaderNetworkHtml()
    {
        List<string> value = new List<string>
        {
            HttpUtility.HtmlEncode(ViewModel.DsAsset.Rows[0]["IP Address"].ToString())
        };
        // An Assettype of -1 shows Domain as the second item, and any other type shows the MAC
        // address.
        if (Utils.FixDbNull<int>(ViewModel.DsAsset.Rows[0]["Assettype"]) == -1)
        {
            value.Add(HttpUtility.HtmlEncode(ViewModel.DsAsset.Rows[0]["Domain"].ToString()));
        }
        else
        {
            value.Add(HttpUtility.HtmlEncode(ViewModel.DsAsset.Rows[0]["mac"].ToString()));
        }

        if (!string.IsNullOrEmpty(ViewModel.DsAsset.Rows[0]["uptime"].ToString()))
        {
            // Uptime is a count of seconds; for example, 90061 gives "1day(s) 1 h 1 m", with the
            // remaining second dropped.
            TimeSpan timeSpan = new TimeSpan(0, 0, 0, (int)Convert.ToInt64(ViewModel.DsAsset.Rows[0]["uptime"]));
            value.Add("<span><strong>Uptime:</strong>&nbsp;" + timeSpan.Days + "day(s) " + timeSpan.Hours + " h " + timeSpan.Minutes + " m</span>");
        }

        StringBuilder stringBuilder = new StringBuilder();
        // A ping-status icon is added only for non-monitor assets that have an IP address.
        if ((AssetType)ViewModel.DsAsset.Rows[0]["Assettype"] != AssetType.Monitor && !string.IsNullOrEmpty(ViewModel.DsAsset.Rows[0]["IP Address"].ToString()))
        {
            LsIconControl lsIconControl = new LsIconControl("neutral.png", "", 10, "", "", "Ping status", "");
            lsIconControl.ID = "pingimg";
            stringBuilder.Append(lsIconControl + "&nbsp;");
        }

        // Empty items such as a blank IP are skipped, so no stray separators appear.
        stringBuilder.Append(string.Join("&nbsp;-&nbsp;", value.Where((string x) => !string.IsNullOrEmpty(x))));
        stringBuilder.Append("&nbsp;");
        return stringBuilder.ToString();
    }
}
