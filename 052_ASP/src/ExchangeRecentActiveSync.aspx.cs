/*
 * Widget code-behind for recently synced devices. Page_Load checks DashboardAccess, then
 * LS.Widgets.ExchangeRecentActiveSync.Load sets the form reference, domain filter, device count
 * and device list through ref parameters.
 */
using System;
using System.Collections.Generic;

public class Widgets_ExchangeSync : LS.BaseControl, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState {
    protected System.Web.UI.WebControls.Button save;
    protected System.Web.UI.HtmlControls.HtmlForm WidgetForm;
    public string DomainFilter;
    public int TopDevices;
    /// <summary>
    /// Null until Load assigns it through its ref parameter, just as TopDevices starts at 0.
    /// </summary>
    public List<LS.Models.Exchange.ExchangeActiveSyncDevice> LastSyncDevices;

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
        LS.Widgets.ExchangeRecentActiveSync.Load(sender, e, ref WidgetForm, ref DomainFilter, ref TopDevices, ref LastSyncDevices);
    }
}
