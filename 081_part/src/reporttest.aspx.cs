/*
 * On load, checks the current user against the reports permission, then builds the report view
 * model from the same event arguments and exposes it in a public field.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LS;
using LS.Classes;
using LS.Enums;
using LS.Models.ViewModels;

public partial class reporttest : LS.NoViewStatePage
{

    public ReportLoadViewModel ViewModel;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs before the report is built, so the view model is only requested after the reports
        // permission check.
        LS.User.Current().CheckRoleRedirect(Permission.Reports);
        this.ViewModel = WS.Reportaspx.Report_Load(sender, e);
    }
}
