/*
 * Exposes the cached license through a field set when the page object is built, before Page_Load,
 * which does nothing.
 */
using LS;
using LS.Controllers;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

public partial class Scanning_MibBrowser_Default : NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }

    public License License = (License)CacheController.GetFromCache(Enums.CacheItem.License);
}
