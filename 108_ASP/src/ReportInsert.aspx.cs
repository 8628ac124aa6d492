/*
 * Prepares a report for display. After the permission check it reads three optional query flags
 * and takes its view model from LS.WS.Reportaspx.Report_Load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MiletraNew.Global_Bits;
using LS;

public partial class ReportInsert : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
    public LS.Models.ViewModels.ReportLoadViewModel ViewModel;
    public int MaxWidth;
    public bool AutoShow;
    public bool Embedded;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.CF_CanViewTech);

        // When "maxwidth" is missing or empty, MaxWidth stays 0.
        if (!string.IsNullOrEmpty(Request["maxwidth"]))
            MaxWidth = int.Parse(Request["maxwidth"]);
        // The value is not read. Any non-empty text, even "false" or "0", sets the flag to true.
        if (!string.IsNullOrEmpty(Request["autoshow"]))
            AutoShow = true;
        if (!string.IsNullOrEmpty(Request["embedded"]))
            Embedded = true;

        ViewModel = LS.WS.Reportaspx.Report_Load(sender, e);
    }
}
