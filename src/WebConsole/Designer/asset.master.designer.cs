// The asset master (189 ASP.asset_master): the control fields its generated class assigns and the render method of
// its MainContent block, whose generated code is not in the first commit. The block shows what the master loads:
// the asset's header (name, type, network line) and its tabs, then the asset page's own content (assetdetail).
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using LS.CustomControls;

public partial class assetmaster
{
    protected global::System.Web.UI.WebControls.ContentPlaceHolder assethead;
    protected global::System.Web.UI.WebControls.ContentPlaceHolder assetdetail;
}

namespace ASP
{
    public partial class asset_master
    {
        /// <summary>Tabs of an asset: page, title.</summary>
        private static readonly string[][] AssetTabs =
        {
            new[] { "asset.aspx", "Summary" }, new[] { "editasset.aspx", "Edit asset" }, new[] { "events.aspx", "Events" },
            new[] { "hist.aspx", "History" }, new[] { "uptime.aspx", "Uptime" }, new[] { "AssetTickets.aspx", "Tickets" },
            new[] { "AssetComments.aspx", "Comments" }, new[] { "AssetDocs.aspx", "Documents" },
        };

        private void __RenderContent2(HtmlTextWriter __w, Control parameterContainer)
        {
            __w.Write("\r\n<div id=\"assetpage\">\r\n");
            if (ViewModel.DsAsset.Rows.Count > 0)
            {
                var asset = ViewModel.DsAsset.Rows[0];
                var assetId = HttpUtility.UrlEncode(asset["AssetID"].ToString());
                __w.Write("<div id=\"assetheader\"><h1>");
                __w.Write(new LsIconControl(asset["AssetTypeIcon16"].ToString()));
                __w.Write("&nbsp;<span id=\"assetname\">");
                __w.Write(HttpUtility.HtmlEncode(asset["AssetName"].ToString()));
                __w.Write("</span></h1><div id=\"assettypeline\">");
                __w.Write(HttpUtility.HtmlEncode(asset["AssetTypename"].ToString()));
                __w.Write("</div><div id=\"assetnetwork\">");
                __w.Write(MakeHeaderNetworkHtml());
                __w.Write("</div></div>\r\n<ul id=\"assettabs\">");
                var tabs = AssetTabs.ToList();
                if (Convert.ToInt32(asset["Assettype"]) == (int)LS.Enums.AssetType.Mac) tabs.Insert(1, new[] { "softmac.aspx", "Software" });
                foreach (var tab in tabs)
                {
                    var active = ViewModel.CurrentPage == "asp." + tab[0].ToLowerInvariant().Replace('.', '_');
                    __w.Write("<li" + (active ? " class=\"active\"" : "") + "><a href=\"" + LS.General.PathPrefix() + tab[0] + "?AssetID=" + assetId + "\">" + HttpUtility.HtmlEncode(tab[1]) + "</a></li>");
                }
                __w.Write("</ul>\r\n");
            }
            __w.Write("<div id=\"assetdetail\">");
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("</div>\r\n</div>\r\n");
        }
    }
}
