/*
 * Checks website access, then lets TicketNotes.Load fill the notes, ticket data, subtype, page
 * size, agent and internal-visibility fields by reference. Unlike the read-only pages, it asks for
 * writable session state.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Compilation;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Net.Mail;
using ASP;
using LS;
using System.Web.SessionState;
using LS.Controllers;
using LS.DAL.Windows;
using LS.WS;

public partial class helpdesk_TicketNotes : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
    new protected DefaultProfile Profile
    {
        get { return (DefaultProfile) Context.Profile; }
    }

    new protected global_asax ApplicationInstance
    {
        get { return (global_asax) Context.ApplicationInstance; }
    }

    public DataTable Notes;
    public DataTable Ticketdata;

    /// <summary>
    /// Starts at 50 but goes by ref, so Load may change the page size.
    /// </summary>
    public int MaxNotesPerPage = 50;
    public int Subtype;
    public bool IsAgent;
    public bool ShowInternal;

    protected void Page_Load(System.Object sender, System.EventArgs e)
    {
        LS.User.Current().CheckUserWebsiteAccess();
        LS.WS.TicketNotes.Load(sender, e, ref Notes, ref Ticketdata, ref Subtype,ref MaxNotesPerPage ,ref IsAgent, ref ShowInternal);
    }
}
