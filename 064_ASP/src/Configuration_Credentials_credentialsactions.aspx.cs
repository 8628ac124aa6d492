/*
 * Code-behind for the credential add, edit and import page. On a first request with
 * action=editcred it loads the credential named by the id query value. On every load it fills the
 * scan server table and the 64-bit server list through a shared helper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using LS.Enums;
using LS.Models;

public partial class configuration_Credentials_credentialsactions
{
    protected System.Web.UI.HtmlControls.HtmlForm frmEditCredentials;
    protected System.Web.UI.WebControls.CheckBox ScanSSHLink;
    protected System.Web.UI.HtmlControls.HtmlForm addcredfrm;
    protected System.Web.UI.WebControls.FileUpload FileText;
    protected System.Web.UI.HtmlControls.HtmlForm importForm;
    public LS.Models.Credential Credential;
    public DataTable ScanServers;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Manage_Scanning);
        // On postbacks and other actions, Credential stays null.
        if (! base.IsPostBack && base.Request["action"] == "editcred"  )
        {
            // int.Parse throws if id is missing or not a whole number.
            Credential = LS.CF.Credentialsactions.LoadCredential(int.Parse(base.Request.QueryString["id"]));
        }
        LS.CF.Credentialsactions.Load(sender, e, ref ScanServers, ref Servers64Bit);
    }

    /// <summary>
    /// Field initializers run before Page_Load, so this list already exists when it is passed by
    /// ref.
    /// </summary>
    public List<string> Servers64Bit = new List<string>();
}
