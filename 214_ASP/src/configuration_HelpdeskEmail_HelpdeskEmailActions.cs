/*
 * Page class that declares controls and forms named for helpdesk email accounts, templates, rules
 * and automatic closing. Incoming-mail fields cover the display name, address, server, port,
 * credentials and folder names. A second group holds the SMTP server and port with its own
 * endpoint select, authentication checkbox and credentials. On load, the page checks the current
 * user for the ITadmin permission and then passes its sender and event arguments to
 * LS.CF.HelpdeskEmailActions.Load, which does the page's work.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class configuration_HelpdeskEmail_HelpdeskEmailActions : LS.NoViewStatePage, IRequiresSessionState, IReadOnlySessionState
{

    protected global::System.Web.UI.WebControls.TextBox displayname;

    protected global::System.Web.UI.WebControls.TextBox address;

    protected global::System.Web.UI.WebControls.TextBox mailserver;

    protected global::System.Web.UI.WebControls.TextBox serverport;

    /// <summary>
    /// Endpoint selection for the incoming account; graphEndpointOutgoingAdd below is its
    /// counterpart for outgoing mail.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlSelect graphEndpointIncomingAdd;

    protected global::System.Web.UI.WebControls.CheckBox authentication;

    protected global::System.Web.UI.WebControls.TextBox username;

    protected global::System.Web.UI.WebControls.TextBox password;

    protected global::System.Web.UI.WebControls.TextBox inboxfolders;

    protected global::System.Web.UI.WebControls.TextBox archivefolder;

    protected global::System.Web.UI.WebControls.TextBox ignoredfolder;

    protected global::System.Web.UI.WebControls.TextBox SMTPserver;

    protected global::System.Web.UI.WebControls.TextBox SMTPport;

    protected global::System.Web.UI.HtmlControls.HtmlSelect graphEndpointOutgoingAdd;

    /// <summary>
    /// The controls suffixed 2 follow the SMTP fields and form a second authentication set,
    /// separate from authentication, username and password above.
    /// </summary>
    protected global::System.Web.UI.WebControls.CheckBox authentication2;

    protected global::System.Web.UI.WebControls.TextBox username2;

    protected global::System.Web.UI.WebControls.TextBox password2;

    protected global::System.Web.UI.HtmlControls.HtmlForm addemailaccountfrm;

    protected global::System.Web.UI.HtmlControls.HtmlForm Form2;

    protected global::System.Web.UI.HtmlControls.HtmlForm addtemplatefrm;

    protected global::System.Web.UI.HtmlControls.HtmlForm frmchangetemplatetext;

    protected global::System.Web.UI.HtmlControls.HtmlForm frmchangetemptt;

    protected global::System.Web.UI.HtmlControls.HtmlForm frmAddRule;

    protected global::System.Web.UI.HtmlControls.HtmlForm editrulefrm;

    protected global::System.Web.UI.HtmlControls.HtmlForm autoclosefrm;

    protected global::System.Web.UI.HtmlControls.HtmlForm autoclosetypesfrm;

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
    /// The value contains HTML tags and a link, so it is markup rather than plain text; any edit
    /// must keep the tags well formed.
    /// </summary>
    public string GraphTooltipContent = "In order to use Microsoft Graph mailing you need register an app in your azure portal. <br/><br/> You can read more about this <a href='https://vendor-docs.example/knowledgebase/microsoft-graph-email-configuration'>here</a>";
    
    /// <summary>
    /// Page_Load Method.
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e)
    {
        // The permission check comes first, so the action handler runs only if this call returns
        // normally.
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ITadmin);
        // The original sender and event arguments are forwarded unchanged, so the handler sees the
        // same event the page received.
        LS.CF.HelpdeskEmailActions.Load(sender, e);
    }
}
