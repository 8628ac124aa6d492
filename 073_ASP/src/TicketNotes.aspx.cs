/*
 * Holds the note table, ticket data and flags the renderer reads.
 */
using System.Data;

public partial class helpdesk_TicketNotes : System.Web.UI.Page
{
    public DataTable Notes;
    public DataTable Ticketdata;

    public bool ShowInternal;
    public bool IsAgent;
    public int Subtype; 
}
