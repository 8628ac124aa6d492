/*
 * Requires the Configuration permission, then lets LS.CF.HelpdeskLicensesActions.Load handle the
 * request and set agentKey by ref.
 */
using System;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;

public class hdconfig_HelpdeskLicenses_HelpdeskLicensesActions : LS.NoViewStatePage, IRequiresSessionState, IReadOnlySessionState
{
    protected HtmlForm Form1;
    protected HtmlForm Form2;
    protected HtmlForm Form3;
    protected HtmlForm Form4;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration);
        LS.CF.HelpdeskLicensesActions.Load(sender, e, ref agentKey);
    }

    /// <summary>
    /// Starts empty, so it stays an empty string if Load leaves it unchanged.
    /// </summary>
    public string agentKey = string.Empty;
}
