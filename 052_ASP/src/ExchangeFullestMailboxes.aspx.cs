/*
 * Widget code-behind for the fullest-mailboxes view. Page_Load checks DashboardAccess, then
 * LS.Widgets.ExchangeFullestMailboxes.Load fills the form reference, domain filter, mailbox count
 * and mailbox list through ref parameters.
 */
using System;
using System.Collections.Generic;

public class Widgets_CitrixOverview_Mailboxes : LS.BaseControl, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState {
    protected System.Web.UI.WebControls.Button save;
    protected System.Web.UI.HtmlControls.HtmlForm WidgetForm;
    public string DomainFilter;
    public int TopMailboxes;
    /// <summary>
    /// Has no initializer, so it is null and TopMailboxes is 0 unless Load assigns them through
    /// their ref parameters.
    /// </summary>
    public List<LS.Models.Exchange.ExchangeMailbox> FullestMailboxes;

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
        LS.Widgets.ExchangeFullestMailboxes.Load(sender, e, ref WidgetForm, ref DomainFilter, ref TopMailboxes, ref FullestMailboxes);
    }
}
