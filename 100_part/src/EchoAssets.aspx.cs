/*
 * Page that runs a role check for the Assets3rd permission on each load and exposes a cached
 * License.
 */
using System;
using System.Data.SqlClient;
using LS;


public partial class Scanning_Assets_EchoAssets : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Assets3rd);        
    }

    /// <summary>
    /// Set when the page is constructed, before Page_Load; the cast throws if the cached item isn't
    /// a License.
    /// </summary>
    public License License = (License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);
}
