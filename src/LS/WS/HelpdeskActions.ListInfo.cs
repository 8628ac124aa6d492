// What the ticket list and ticket page ask helpdesk/HelpdeskActions.aspx for besides their dialogs (041 Tickets.js, 179 ticket.js,
// 073's signature form): a ticket's description shown on hover (getdescription), the time the checked rows are stamped with after
// a change (getdateinfo), whether tickets about to be closed lack required fields (OpenRequiredFields), the lines of an attached
// iCalendar file (geticalendar) and a picture of the agent's e-mail signature (getfooterattachement).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using LS.WS.Exclude;

namespace LS.WS
{
    public static partial class HelpdeskActions
    {
        /// <summary>The list's hover over a subject: AddedRows [[the description as HTML]], Emsg its note type (the script colours 2 apart).</summary>
        private static void GetDescription(JsReturnObject ret, int ticketId)
        {
            if (!Controllers.Helpdesk.TicketController.HasTicketAccess(ticketId)) { ret.Error = true; ret.Emsg = Tr.Do("You do not have access to this ticket"); return; }
            var note = DB.ExecuteDataset("SELECT note, notetype FROM htblnotes WHERE ticketid = @id AND notetype = 3 ORDER BY noteid LIMIT 1", DB.NewDBParameter("@id", ticketId)).Rows;
            ret.AddedRows.Add(new object[] { note.Count == 0 ? "" : note[0]["note"].ToString() });
            ret.Emsg = note.Count == 0 ? "3" : note[0]["notetype"].ToString();
        }

        /// <summary>The stamp of rows just changed: AddedRows [[the time as the list keeps it, its date and its time in the user's formats]].</summary>
        private static void GetDateInfo(JsReturnObject ret)
        {
            var now = DateTime.Now;
            ret.AddedRows.Add(new object[] { now.ToString("yyyy-MM-dd HH:mm:ss"), now.ToString(User.Current().DateFormat), now.ToString("HH:mm") });
        }

        /// <summary>"True" when one of the tickets (ticketids: JSON {id: id}) has a custom field of its type required on creation or for
        /// closing (htbltickettypecustomfield, as the ticket content page sets them) without a value (htblticketcustomfield), else "False".</summary>
        private static string OpenRequiredFields(string ticketIds)
        {
            var ids = string.IsNullOrWhiteSpace(ticketIds) ? new List<int>()
                : Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, int>>(ticketIds).Values.Where(Controllers.Helpdesk.TicketController.HasTicketAccess).ToList();
            return ids.Any(id => Convert.ToInt32(DB.ExecuteScalar(
                "SELECT COUNT(*) FROM htblticket t JOIN htbltickettypecustomfield f ON f.tickettypeid = t.tickettypeid AND (f.requiredOnCreation = 1 OR f.requiredOnClosing = 1)" +
                " LEFT JOIN htblticketcustomfield v ON v.ticketid = t.ticketid AND v.fieldid = f.fieldid WHERE t.ticketid = @id AND IFNULL(v.data, '') = ''",
                DB.NewDBParameter("@id", id))) > 0) ? "True" : "False";
        }

        /// <summary>The hover over an attached .ics file (?fid, htblfiles of a note's attachment whose ticket the user may see): one AddedRows
        /// row per property line, [name, parameters, value as HTML], folded lines joined.</summary>
        private static void GetICalendar(JsReturnObject ret, int fileId)
        {
            var rows = DB.ExecuteDataset("SELECT n.ticketid, f.data FROM htblattachements a JOIN htblfiles f ON f.fileid = a.fileid JOIN htblnotes n ON n.noteid = a.noteid WHERE a.fileid = @id LIMIT 1",
                DB.NewDBParameter("@id", fileId)).Rows;
            if (rows.Count == 0 || !(rows[0]["data"] is byte[] data) || !Controllers.Helpdesk.TicketController.HasTicketAccess(Convert.ToInt32(rows[0]["ticketid"])))
            { ret.Error = true; ret.Emsg = Tr.Do("File not found"); return; }
            var text = System.Text.Encoding.UTF8.GetString(data).Replace("\r\n ", "").Replace("\r\n\t", "").Replace("\n ", "").Replace("\n\t", "");
            foreach (var line in text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                var colon = line.IndexOf(':');
                if (colon < 1) continue;
                var head = line.Substring(0, colon).Split(new[] { ';' }, 2);
                ret.AddedRows.Add(new object[] { HttpUtility.HtmlEncode(head[0]), HttpUtility.HtmlEncode(head.Length > 1 ? head[1] : ""),
                    HttpUtility.HtmlEncode(line.Substring(colon + 1).Replace("\\n", " ").Replace("\\,", ",").Replace("\\;", ";")) });
            }
        }

        /// <summary>A picture of the signed-in user's e-mail signature (?fileuid: htblfiles of htblfooterattachements), as the signature form
        /// shows it; else 404 "File not found".</summary>
        private static void SendFooterAttachment(HttpContext context, string fileUid)
        {
            var rows = DB.ExecuteDataset("SELECT a.contentid, f.data FROM htblfooterattachements a JOIN htblfiles f ON f.fileid = a.fileid WHERE a.userid = @user AND f.uid = @uid LIMIT 1",
                DB.NewDBParameter("@user", User.Current().UserId), DB.NewDBParameter("@uid", fileUid)).Rows;
            var response = context.Response;
            response.Clear();
            if (rows.Count == 0 || rows[0]["data"] == DBNull.Value)
            {
                response.StatusCode = 404;
                response.ContentType = "text/plain";
                response.Write(Tr.Do("File not found"));
            }
            else
            {
                response.ContentType = MimeMapping.GetMimeMapping(rows[0]["contentid"].ToString());
                response.BinaryWrite((byte[])rows[0]["data"]);
            }
            response.End();
        }
    }
}
