/*
 * Requires ManageUsers and then passes the request to LS.WS.UserActions.Load, which, unlike most
 * loaders here, takes no arguments.
 */
using System;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;
using LS;
using LS.Properties;
using LS.WS;


public partial class UserActions : NoViewStatePage
{
    /// <summary>
    /// Designer fields for the page's forms and upload controls; Page_Load does not pass them to
    /// the loader.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlForm frmDeleteUser;
    protected global::System.Web.UI.WebControls.FileUpload FileText;
    protected global::System.Web.UI.WebControls.Button btnOK;
    protected global::System.Web.UI.HtmlControls.HtmlForm frmUploadImg;

    protected new System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }
    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)Context.ApplicationInstance;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ManageUsers);
        LS.WS.UserActions.Load();
    }

}
