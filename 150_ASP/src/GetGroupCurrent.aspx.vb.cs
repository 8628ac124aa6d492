/*
 * Builds the view of one asset group chosen by the GID request value. After the ManageSystem check
 * and the no-cache headers, it looks up the group's name for the title. GetGroup.Load then assigns
 * the result, excluded and freeAssets tables by reference.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS.Enums;
using LS.CF;
using LS;
using ASP;

public class configuration_Assetgroups_GetGroupCurrent : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState
{
    protected System.Web.UI.HtmlControls.HtmlGenericControl grouptitle;

    public DataTable excluded;
    public DataTable freeAssets;
    public DataTable result;

    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile) this.Context.Profile;
        }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax) this.Context.ApplicationInstance;
        }
    }
    
    protected void Page_Load(object sender, EventArgs e)
    {
        
        LS.User.Current().CheckRoleRedirect(Permission.ManageSystem);
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;
        // GID is passed as a query parameter rather than spliced into the SQL. The first column of
        // the first row supplies the name, so a GID that matches no group makes Rows[0] throw
        // before GetGroup.Load runs.
        grouptitle.InnerText = "Group name: " + Convert.ToString(DB.ExecuteDataset("SELECT AssetGroup FROM tblAssetGroups WHERE AssetGroupID=@groupID", DB.NewDBParameter("@groupID", Request["GID"])).Rows[0][0]);
        GetGroup.Load(ref result, ref excluded, ref freeAssets);
     
    }
}
