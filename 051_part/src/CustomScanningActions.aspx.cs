/*
 * Runs the Configuration permission check for the current user, then hands the sender and event
 * arguments to CustomScanningActions.Load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS;
using LS.CF;
using LS.Enums;

public partial class Scanning_CustomScanning_CustomScanningActions : NoViewStatePage
{   
    /// <summary>
    /// Protected fields let ASP.NET bind markup controls with matching IDs to this page.
    /// </summary>
    protected TextBox txtfilename;
    protected CheckBox fEnabled;
    protected DropDownList Rrootkey;
    protected TextBox txtRegpath;
    protected TextBox txtRegvalue;
    protected CheckBox REnabled;
    protected HtmlForm Form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.Configuration);
        CustomScanningActions.Load(sender, e);
    }
}
