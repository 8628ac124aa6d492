/*
 * Page class that loads helpdesk email configuration for display. Page_Load first checks that the
 * current user has the ITadmin permission. It then fills all of the page's public fields in one
 * call, passing each field by reference. Until Page_Load runs, the fields hold their default
 * values. ConvertChecked turns a boolean string into an HTML checked attribute for rendering
 * checkbox state.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;

public class configuration_HelpdeskEmail_Default : LS.NoViewStatePage, IRequiresSessionState, IReadOnlySessionState
{

    public global::System.Data.DataTable DsEmailAccounts;

    public global::System.Data.DataRow DsSetup;

    public global::System.Data.DataTable DsFilters;

    public Dictionary<int, LS.Models.Helpdesk.EmailTemplate> DsTemplates;

    public global::System.Data.DataTable DsRules;

    public Dictionary<int, LS.Models.Helpdesk.AutomaticClosingRule> DsAutomaticClose;

    public global::System.Data.DataTable scanservers;

    public bool hasherror;

    public bool BasicAuthenticationConfigured;

    /// <summary>
    /// Profile Property.
    /// </summary>
    protected global::System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    /// <summary>
    /// ApplicationInstance Property.
    /// </summary>
    protected global::ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    /// <summary>
    /// Page_Load Method.
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e)
    {
        // This runs before any data is fetched, so the fields are filled only if this call returns
        // normally.
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ITadmin);

        // All nine fields are passed by ref, so the callee writes straight into the page. The
        // argument order must match the callee's parameter list.
        LS.WS.HelpdeskEmail.Load(ref DsEmailAccounts, ref DsSetup, ref DsFilters, ref DsTemplates, ref DsRules, ref DsAutomaticClose, ref scanservers, ref hasherror, ref BasicAuthenticationConfigured);
    }

    /// <summary>
    /// Convert bool to html checked string. used for making checkbox states.
    /// </summary>
    /// <param name="s">the bool string to make -> checked</param>
    public string ConvertChecked(string s)
    {
        // bool.Parse ignores case, so "True" yields checked='checked' and "false" yields an empty
        // string. Any other text throws FormatException, and null throws ArgumentNullException.
        if (bool.Parse(s))
            return "checked='checked'";
        else
            return "";
    }
}
