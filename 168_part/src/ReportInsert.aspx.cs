/*
 * Checks the dashboard permission, copies the optional maxwidth, autoshow and embedded query
 * values into public fields, then takes the view model from Report_Load.
 */
using LS;
using LS.Enums;
using LS.Models.ViewModels;
using LS.WS;
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using static LS.WS.Reportaspx;

public partial class ReportInsert : LS.NoViewStatePage, IRequiresSessionState
{
    public ReportLoadViewModel ViewModel;
    public int MaxWidth;
    public bool AutoShow;
    public bool Embedded;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.Dashboard.Show);

        if (!string.IsNullOrEmpty(Request["maxwidth"]))
        {
            // int.Parse throws on a non-numeric maxwidth, and when the value is absent MaxWidth
            // stays 0.
            MaxWidth = int.Parse(Request["maxwidth"]);
        }

        if (!string.IsNullOrEmpty(Request["autoshow"]))
        {
            // Any non-empty value, even "0" or "false", turns this flag on, as it also does for
            // embedded below.
            AutoShow = true;
        }

        if (!string.IsNullOrEmpty(Request["embedded"]))
        {
            Embedded = true;
        }

        ViewModel = Report_Load(sender, e);
    }
}
