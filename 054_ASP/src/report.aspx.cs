/*
 * Builds the software report view model from the request, uses it for the page title, and limits
 * group reports to members of that group.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using LS.CF;
using LS.Enums;
using LS.Helpers;
using LS.Models.Settings;
using LS.OutA;
using LS.ScriptHost.Helpers;
using LS.ScriptHost.Helpers.EventArguments;
using LS.ScriptHost.Model.ItemModels;

/// <summary>
/// report page from software perspective, using code from /report/report.aspx.
/// </summary>
public partial class reportSoftware : System.Web.UI.Page
{
    public SoftwareReportViewModel ViewModel;

    protected void Page_Load(object sender, EventArgs e)
    {
        ViewModel = new SoftwareReportViewModel(Request);

        if(LS.General.IsGroup(Request["det"]))
        {
		    // Only the membership check URL-decodes "det"; the group test above gets the raw
		    // value.
		    if (LS.User.Current().HasGroup(HttpUtility.UrlDecode(Request["det"])) == false)
            {
                Response.Redirect(LS.General.PathPrefix()+"accessdenied.aspx");
            }
        }
    }

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        // OnInit runs before Page_Load, so the title comes from this instance, and Page_Load then
        // replaces ViewModel with a new one.
        ViewModel = new SoftwareReportViewModel(Request);
        Title = ViewModel.Title;
    }
}
