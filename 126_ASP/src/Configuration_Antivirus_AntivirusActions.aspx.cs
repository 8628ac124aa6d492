/*
 * Code-behind for the antivirus actions page. Page_Load calls CheckRoleRedirect with ViewConfig on
 * the current user, then passes its sender and arguments to AntivirusActions.Load; name receives
 * the text box the page builds.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS.CF;
using LS;
using LS.WS;

public partial class Configuration_Antivirus_AntivirusActions : NoViewStatePage
{
    protected TextBox name;

    protected new System.Web.Profile.DefaultProfile Profile => (System.Web.Profile.DefaultProfile)Context.Profile;

    protected new ASP.global_asax ApplicationInstance => (ASP.global_asax)Context.ApplicationInstance;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(LS.Enums.Permission.ViewConfig);
        AntivirusActions.Load(sender, e);
    }
}
