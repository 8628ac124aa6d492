/*
 * A page that first runs the Configuration permission check and then fills TsysAssetTypes with
 * every row of tsysAssetTypes, sorted by assettypename. It also exposes a fixed Lockeditems array
 * of integers. Both members are public, so other code on the page can read them once the page has
 * loaded.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;

public class Configuration_AssetMapping_Default : LS.NoViewStatePage, IRequiresSessionState, IReadOnlySessionState
{
    protected DefaultProfile Profile { get { return (DefaultProfile)this.Context.Profile; } }
    protected ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)this.Context.ApplicationInstance; } }

    public DataTable TsysAssetTypes;
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration);
        TsysAssetTypes = LS.DB.ExecuteDataset("SELECT * FROM tsysAssetTypes order by assettypename");
    }
    public int[] Lockeditems = { -1, 57, 53, 16, 0, 5, 15, 11, 3, 4, 18, 22, 13, 1, 12, 10, 52, 38, 208, 66, 69, 70, 71, 72, 73, 74, 76, 78, 248 };
}
