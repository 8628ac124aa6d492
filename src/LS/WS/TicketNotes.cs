// One page of a ticket's notes (helpdesk/TicketNotes.aspx?tid=&p=), as the ticket page loads them: page p (from 1) of
// MaxNotesPerPage notes, the ticket's row, and whether the user is an agent who sees internal notes.
using System;
using System.Data;
using System.Linq;
using System.Web;

namespace LS.WS
{
    public static class TicketNotes
    {
        public static void Load(object sender, EventArgs e, ref DataTable Notes, ref DataTable Ticketdata, ref int Subtype, ref int MaxNotesPerPage, ref bool IsAgent, ref bool ShowInternal)
        {
            var request = HttpContext.Current.Request;
            var user = User.Current();
            IsAgent = user.IsAgent();
            ShowInternal = IsAgent;
            int.TryParse(request["tid"], out var tid);
            if (!int.TryParse(request["p"], out var page) || page < 1) page = 1;
            var access = Controllers.Helpdesk.TicketController.HasTicketAccess(tid);
            Ticketdata = DB.ExecuteDataset("SELECT ticketid, spam, ispersonal FROM htblticket WHERE ticketid = @tid AND @access = 1", DB.NewDBParameter("@tid", tid), DB.NewDBParameter("@access", access ? 1 : 0));
            Ticketdata.Columns.Add("timeworked", typeof(bool)).DefaultValue = false;
            foreach (DataRow r in Ticketdata.Rows) r["timeworked"] = false;
            Subtype = Ticketdata.Rows.Count > 0 && Convert.ToBoolean(Ticketdata.Rows[0]["spam"]) ? 3 : 1;
            var all = Ticket.Notes(access ? tid : 0, IsAgent, out _);
            Notes = all.Clone();
            foreach (var r in all.Rows.Cast<DataRow>().Skip((page - 1) * MaxNotesPerPage).Take(MaxNotesPerPage)) Notes.ImportRow(r);
        }
    }
}
