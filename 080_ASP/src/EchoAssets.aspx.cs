/*
 * Fills the view model for the assets page. The user is checked against MANAGE_ECHO first, and
 * then EchoActions reads the current HTTP context to load the assets into the view model.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using LS.Models.ViewModels;
using LS.CF;
using LS.Controllers;
using LS.WS.Exclude;
using LS.Exceptions;
using LS.Enums;
using LS.DAL;
using LS.Models.Other;

public partial class Scanning_Echo_EchoAssets : NoViewStatePage
{
    public EchoViewModel ViewModel = new EchoViewModel();
    protected void Page_Load(object sender, EventArgs e)
    {
        User CurrentUser = LS.User.Current();
        CurrentUser.CheckRoleRedirect(Permission.MANAGE_ECHO);
        EchoActions dth = new EchoActions(new LsAgentController(new LsAgentRepository()), new ScanServerController(new ScanServerRepository()));

        // GetAssets writes into ViewModel and does not return it, so the page markup reads the
        // assets from this field.
        dth.GetAssets(ViewModel, HttpContext.Current);
    }
}
