/*
 * Loads ChromeOS details for one asset, but only when the type query value is the ChromeOs asset
 * type. For other types the fields stay as initialised: an empty UserData, a null entity and a
 * null last user. Type is public so the page can branch on it too.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LS;
using LS.Controllers;
using LS.Controllers.ChromeOs;
using LS.DAL;
using LS.Enums;
using LS.Models;
using LS.Models.ChromeOs;

public partial class Asset_Summary_ChromeOsSummaryData : NoViewStatePage {

    private static readonly ChromeOsController ChromeOsController = new ChromeOsController(new ChromeOsRepository());

    public DataTable UserData = new DataTable();
    public int Type;
    public ChromeOsEntity ChromeOsEntity;
    public ChromeOsRecentUser ChromeOsLastUser;

    protected void Page_Load(object sender, EventArgs e) {

        User.Current().CheckRoleRedirect(Permission.Read);

        var assetId = int.Parse(Request["AssetID"]);
        Type = int.Parse(Request["type"]);

        // The last-user lookup needs the ChromeOsId of the entity, so it runs only when an entity
        // was found.
        if (Type == (int) AssetType.ChromeOs) {
            ChromeOsEntity = ChromeOsController.GetChromeOsByAssetId(assetId);

            if (ChromeOsEntity != null) {
                ChromeOsLastUser = ChromeOsController.GetChromeOsLastUser(ChromeOsEntity.ChromeOsId);
            }
            
            // AD users are matched case-insensitively on either email or UPN against
            // AnnotatedUser. With no match, the LEFT JOIN still returns the device, with empty
            // domain and username and a null display name. If several AD users match, the device
            // appears once per user.
            UserData = DB.ExecuteDataset(@"SELECT tblChromeOs.ChromeOsId, COALESCE(tblADusers.Userdomain, '') AS ChromeUserdomain,
                                                   COALESCE(tblADusers.Username, '') AS ChromeUsername, tblADusers.Displayname AS ChromeDisplayname
                                                   FROM tblChromeOs
                                                   LEFT OUTER JOIN tblADusers ON LOWER(tblADusers.email) = LOWER(tblChromeOs.AnnotatedUser) OR LOWER(tblADusers.UPN) = LOWER(tblChromeOs.AnnotatedUser)
                                                   WHERE tblChromeOs.AssetId = @assetId", true, DB.NewDBParameter("@assetId", assetId));
        }
    }
}
