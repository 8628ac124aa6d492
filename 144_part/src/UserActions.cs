/*
 * A page for user-account actions. It requires UserAccounts_Create_Edit_Delete_, then calls
 * LS.WS.UserActions.Load with no arguments, so that call receives none of the controls declared
 * here.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

[global::System.Serializable]
public class UserActions : global::LS.NoViewStatePage, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.SessionState.IReadOnlySessionState
{
    protected global::System.Web.UI.HtmlControls.HtmlForm frmDeleteUser;

    protected global::System.Web.UI.WebControls.FileUpload FileText;

    protected global::System.Web.UI.WebControls.Button btnOK;

    protected global::System.Web.UI.HtmlControls.HtmlForm frmUploadImg;

    protected void Page_Load(global::System.Object sender, global::System.EventArgs e)
    {
        // The permission is checked before Load, so account actions begin only after the check
        // returns.
        global::LS.User.Current().CheckRoleRedirect(global::LS.Enums.Permission.UserAccounts_Create_Edit_Delete_);
        global::LS.WS.UserActions.Load();
    }

    protected global::System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (global::System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected global::ASP.global_asax ApplicationInstance
    {
        get
        {
            return (global::ASP.global_asax)this.Context.ApplicationInstance;
        }
    }
}
