/*
 * Checks read-only access, loads the Chrome OS assets for the email in the query string, and takes
 * the license from the cache, exposing both as public fields the page markup reads.
 */
using System.Data;
using System.Web;
using LS;
using LS.Controllers.ChromeOs;
using LS.DAL;
using LS.Enums;

public partial class User_LastChromeOs : NoViewStatePage
{
    #region Properties

    public DataTable LastChromeOs = new DataTable();

    public License License;

    #endregion

    #region Methods

    protected void Page_Load(object sender, System.EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.ReadOnlyAccess);

        var email = Request["email"];
        // With no email, LastChromeOs stays the empty table set at its declaration.
        if (!string.IsNullOrEmpty(email))
        {
            LastChromeOs = new ChromeOsController(new ChromeOsRepository()).GetChromeOsAssetsByEmail(email);
        }

        License = LS.Controllers.CacheController.GetFromCache(CacheItem.License) as License;
        
    }

    #endregion
}
