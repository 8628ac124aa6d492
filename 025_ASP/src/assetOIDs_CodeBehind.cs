/*
 * Page with an empty Page_Load whose only member exposes the cached base license to its markup;
 * this code makes no permission check.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using LS;
using LS.Controllers;
using LS.Enums;


public partial class assetOIDs:LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// Read from the cache when the page is built; the cast leaves License null when the cache
    /// returns null.
    /// </summary>
    public LS.License License = (LS.License) CacheController.GetFromCache(CacheItem.LicenseBase);
    
}
