/*
 * On each load, checks the current user for the EditSetting permission, reads whether migration to
 * network discovery is set, and fetches the cached license into public fields.
 */
using LS;
using Enums = LS.Enums; // the LS namespace the code names by its last part
using LS.Controllers;
using LS.Models.Enums;
using LS.Models.ViewModels;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

public partial class Scanning_CustomOidScanning_Default : NoViewStatePage
{
    /// <summary>
    /// The field is static, so every request to this page shares one controller instance.
    /// </summary>
    private static readonly ConfigController ConfigController = new ConfigController();

    public License License;
    public bool MigrateToNetworkDiscovery;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs before the setting and license are read.
        LS.User.Current().CheckRoleRedirect(Enums.Permission.EditSetting);
        MigrateToNetworkDiscovery = ConfigController.GetIsMigratingToNetworkDiscovery();
        // The cache entry is cast to License, so an entry of any other type makes the cast throw.
        License = (License)CacheController.GetFromCache(Enums.CacheItem.License);
    }
}
