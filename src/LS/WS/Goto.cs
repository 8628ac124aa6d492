// goto.aspx: where the top bar's search form and the quick search's hits send the browser.
//   s, t (and l): a chosen hit, its search field and type (web50fullsearch: type 1 is an asset, s its AssetID);
//   q: a typed search without a chosen hit, listed by quicksearch.aspx;
//   page: a page of this console (a path below the site's root; anything else, such as another site, goes to the start page).
using System;
using System.Web;

namespace LS.WS
{
    public static class Goto
    {
        public static void Load(object sender, EventArgs e)
        {
            var context = HttpContext.Current;
            var request = context.Request;
            if (request["t"] == "1" && int.TryParse(request["s"], out var assetId))
            {
                context.Response.Redirect(General.PathPrefix() + "asset.aspx?AssetID=" + assetId, false);
                return;
            }
            if (!string.IsNullOrWhiteSpace(request["q"]))
            {
                context.Response.Redirect(General.PathPrefix() + "quicksearch.aspx?q=" + HttpUtility.UrlEncode(request["q"]), false);
                return;
            }
            var page = (request["page"] ?? "").TrimStart('/');
            bool local = page.Length > 0 && page.IndexOf("//", StringComparison.Ordinal) < 0 && page.IndexOf(':') < 0 && page.IndexOf('\\') < 0;
            context.Response.Redirect(General.PathPrefix() + (local ? page : "Default.aspx"), false);
        }
    }
}
