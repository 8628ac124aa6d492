/*
 * Report page. It reads display options from the request into public fields, then builds ViewModel
 * through Reportaspx.Report_Load, after the Webinventory role check.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using LS.Models.App_Code.Authentication;
using LS.Security;
using LS.WS;
using LS.Models;
using LS.Enums;
using LS.Models.ConfigFiles;
using LS.Models.ViewModels;


public partial class ReportInsert : LS.NoViewStatePage
{
    public int MaxWidth;
    public bool AutoShow;
    public bool Embedded;
    public ReportLoadViewModel ViewModel;

    protected void Page_Load(object sender, EventArgs e) {
        User.Current().CheckRoleRedirect(Permission.Webinventory);

        // When present, maxwidth must be an integer or Int32.Parse throws; when absent, MaxWidth
        // stays 0.
        if (!String.IsNullOrEmpty(Request["maxwidth"])) {
            this.MaxWidth = Int32.Parse(Request["maxwidth"]);
        }
        // Any non-empty value turns the flag on, so autoshow=0 still sets AutoShow to true.
        if (!String.IsNullOrEmpty(Request["autoshow"])) {
            this.AutoShow = true;
        }
        if (!string.IsNullOrEmpty(Request["embedded"])) {
            Embedded = true;
        }
        ViewModel = Reportaspx.Report_Load(sender, e);
    }
}
