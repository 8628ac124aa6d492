/*
 * Dashboard page code-behind whose Page_Load checks DashboardAccess and hands the form, page
 * selector, page and report tables and refresh setting to LS.Widgets.DashBoard.Load. It then sets
 * the save button's translated label.
 */
using System;
using System.Data;

public class DashBoard : LS.BaseControl, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState {
    protected System.Web.UI.WebControls.DropDownList SelectPage;
    protected System.Web.UI.WebControls.Button save;
    protected System.Web.UI.HtmlControls.HtmlForm WidgetForm;
    public int AlertReportRefresh;
    public DataTable dspages = new DataTable();
    public DataTable dsreports = new DataTable();

    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected ASP.global_asax ApplicationInstance {
        get {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }

    protected void Page_Load(object sender, EventArgs e) {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.DashboardAccess);
        // All five arguments are passed by ref, so Load may replace any of them, including the two
        // empty DataTables created with the object.
        LS.Widgets.DashBoard.Load(sender, e, ref WidgetForm, ref SelectPage, ref dspages, ref dsreports, ref AlertReportRefresh);
        save.Text = LS.Tr.Do("Save Settings", LS.Tr.TranslationEncoding.None);
    }
}
