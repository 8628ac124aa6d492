using LS;
using Enums = LS.Enums; // the LS namespace the code names by its last part
using LS.Controllers;
using System;
using System.Web;
using System.Web.UI;

public partial class Scanning_OidExplorer_Default : NoViewStatePage
{
    /// <summary>
    /// The licence comes from the cache when the page object is built, so it is set before
    /// Page_Load runs.
    /// </summary>
    public License License = (License)CacheController.GetFromCache(Enums.CacheItem.License);

    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
