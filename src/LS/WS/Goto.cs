// gotopage.aspx?page=...: sends the browser on to a page of this console (a path below the site's root; anything
// else, such as another site, goes to the start page).
using System;
using System.Web;

namespace LS.WS
{
    public static class Goto
    {
        public static void Load(object sender, EventArgs e)
        {
            var context = HttpContext.Current;
            var page = (context.Request["page"] ?? "").TrimStart('/');
            bool local = page.Length > 0 && page.IndexOf("//", StringComparison.Ordinal) < 0 && page.IndexOf(':') < 0 && page.IndexOf('\\') < 0;
            context.Response.Redirect(General.PathPrefix() + (local ? page : "Default.aspx"), false);
        }
    }
}
