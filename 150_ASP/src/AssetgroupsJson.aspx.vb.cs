/*
 * Handles the asset-group JSON requests. Once the ManageSystem check passes, a first request whose
 * action value is addassets fills Assettypes from Assetgroupjson.Addassets. Assetgroupjson.Load
 * then runs on every request.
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

public class configuration_Assetgroups_AssetgroupsJson : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState
{
    protected System.Web.UI.HtmlControls.HtmlInputHidden addingassets;

    public DataTable Assettypes;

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
        // The non-short-circuit & evaluates both sides. Assettypes stays null on postbacks and for
        // any other or missing action value.
        if (Request["action"] == "addassets" & IsPostBack == false)
        {
            Assettypes = Assetgroupjson.Addassets();
        }

        Assetgroupjson.Load();
    }
}
