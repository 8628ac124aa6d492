/*
 * Loads an Exchange overview widget after a SeeReports role check, passing the domain filter,
 * server list and string-to-count map by ref to Widgets.ExchangeOverview.Load so it can fill them.
 */
using System.Web;
using System.Web.SessionState;
using System;
using LS;
using LS.Models.Exchange;
using System.Collections.Generic;

public partial class Widgets_ExchangeOverview : BaseControl, IRequiresSessionState
{
    public string DomainFilter;
    public List<ExchangeServer> Servers;
    public Dictionary<string, int> UserLicenses;
    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Enums.Permission.SeeReports);
        Widgets.ExchangeOverview.Load(sender, e, ref WidgetForm, ref DomainFilter, ref Servers, ref UserLicenses);
    }
}
