/*
 * On each load this page checks the API key administrator permission, then fills a public table of
 * API keys; the license is read from cache when the page is created.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LS;
using System.Data;

public partial class configuration_Api_HelpdeskApi : NoViewStatePage
{

    public License license = (License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);
    
    /// <summary>
    /// Stays null until Page_Load hands it by reference to the key load.
    /// </summary>
    public DataTable apikeys = null;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(LS.Enums.Permission.ApiKeyAdministrator);

        LS.WS.ApiKeys.Load(ref apikeys);
    }
}
