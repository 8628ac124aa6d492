/*
 * Checks the current user's website access, then hands the request to HelpdeskActions.Load, which
 * writes its output into strdata by reference. Session state is only read, since
 * IReadOnlySessionState is declared. The Profile and ApplicationInstance properties hide the base
 * ones to return the typed profile and application class.
 */
using System.Web.Profile;
using ASP;

public partial class helpdesk_HelpdeskActions : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState
{

    /// <summary>
    /// The cast throws InvalidCastException if the context profile is not a DefaultProfile.
    /// </summary>
    new protected DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }

    /// <summary>
    /// Same cast pattern, giving the application instance as global_asax.
    /// </summary>
    new protected global_asax ApplicationInstance
    {
        get { return (global_asax)Context.ApplicationInstance; }
    }

    /// <summary>
    /// Output filled by HelpdeskActions.Load; it stays null if Load does not set it.
    /// </summary>
    public string strdata;
    /// <summary>
    /// Fields for the page's server forms; none is used in this code, so they only give typed
    /// access to the forms matched by ID.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlForm frmAssignTicket;
    protected System.Web.UI.HtmlControls.HtmlForm frmchangetypes;
    protected System.Web.UI.HtmlControls.HtmlForm frmchangepriorities;
    protected System.Web.UI.HtmlControls.HtmlForm frmrenamefilter;
    protected System.Web.UI.HtmlControls.HtmlForm addassetfrm;
    protected System.Web.UI.HtmlControls.HtmlForm edittickfrm;
    protected System.Web.UI.HtmlControls.HtmlForm selectknowledgefrm;
    protected System.Web.UI.HtmlControls.HtmlForm editnotefrm;
    protected System.Web.UI.HtmlControls.HtmlForm frmedittickclient;
    protected System.Web.UI.HtmlControls.HtmlForm editnotehistoryfrm;
    protected System.Web.UI.HtmlControls.HtmlForm changeslafrm;
    protected System.Web.UI.HtmlControls.HtmlForm customslafrm;
    protected System.Web.UI.HtmlControls.HtmlForm customfieldselect;
    protected System.Web.UI.HtmlControls.HtmlForm duplicateticketfrm;
    protected System.Web.UI.HtmlControls.HtmlForm addfromoutsidefrm;
    protected System.Web.UI.HtmlControls.HtmlForm addassetnewticketfrm;
    protected System.Web.UI.HtmlControls.HtmlForm selectclientfrm;
    protected System.Web.UI.HtmlControls.HtmlForm removeccclientfrm;
    protected System.Web.UI.HtmlControls.HtmlForm frmSelectSubscriber;
    protected System.Web.UI.HtmlControls.HtmlForm submitemailfrm;
    protected System.Web.UI.HtmlControls.HtmlForm selecttemplatefrm;
    protected System.Web.UI.HtmlControls.HtmlForm changefooterfrm;
    protected System.Web.UI.HtmlControls.HtmlForm frmAddSubscription;
    protected System.Web.UI.HtmlControls.HtmlForm frmAddCustomFollowup;
    protected System.Web.UI.HtmlControls.HtmlForm addtemplatefrm;
    protected System.Web.UI.HtmlControls.HtmlForm addclientfrm;
    protected System.Web.UI.HtmlControls.HtmlForm frmChangeteams;
    protected System.Web.UI.HtmlControls.HtmlForm frmEditDescription;
    protected System.Web.UI.HtmlControls.HtmlForm editsubjecthistoryfrm;
    protected System.Web.UI.HtmlControls.HtmlForm settimeworkedfrm;
    protected System.Web.UI.HtmlControls.HtmlForm selectcustomfieldsfrm;
    protected System.Web.UI.HtmlControls.HtmlForm frmchangetemplatetext;

    protected void Page_Load(System.Object sender, System.EventArgs e)
    {
        // The access check runs first, so any action handling comes after it.
        LS.User.Current().CheckUserWebsiteAccess();
        LS.WS.HelpdeskActions.Load(sender, e ,ref strdata);
    }
}
