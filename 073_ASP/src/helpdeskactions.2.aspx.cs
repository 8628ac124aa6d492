/*
 * Renders three form bodies that are written straight to the response: the edit history of a note
 * or ticket description, a form for entering a new SLA time, and a form for defining a custom SLA.
 * The history renderer reads past versions and the current version from the database and checks
 * ticket access. It rewrites inline cid: image references into attachment download links, then
 * shows each stored version beside the version that followed it. Each form builder creates a
 * multipart post form and registers a render method as its delegate, so no HTML is produced until
 * the form itself renders. When the "one" request value is "1", both SLA renderers first load the
 * ticket and show the time left before its current deadline.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Globalization;
using System.Net.Mail;
using LS;
using LS.Controllers.Helpdesk;
using LS.Enums;
using System.Web.Hosting;
using System.Data.Common;
using LS.Extensions.HtmlSanitizer;

public partial class helpdesk_HelpdeskActions
{
    /// <summary>
    /// Request["action"] picks the history source. "editnotehistory" reads htblnotehistory rows for
    /// the note whose id is Request["id"]. Any other value reads htbloldticketdata rows for the
    /// ticket with that id, aliasing description to note and changed to date so the loop below can
    /// read both result shapes through the same column names.
    /// </summary>
    protected void __Rendereditnotehistoryfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
__w.Write("\r\n   ");

        DataTable dt;

        // Rows come back oldest first; the ascending order matters because each row is later
        // compared with the row after it.
        if (Request["action"] == "editnotehistory")
        {
            dt = DB.ExecuteDataset(@"SELECT htblusers.userid, htblusers.name, htblusers.username, htblusers.userdomain, htblnotehistory.note, htblnotehistory.date, htblnotehistory.noteid
                                            FROM htblnotehistory INNER JOIN htblusers ON htblnotehistory.userid = htblusers.userid
                                            WHERE htblnotehistory.noteid = @p1 ORDER BY htblnotehistory.date ASC", DB.NewDBParameter("@p1", Request["id"]));
        }
        else
        {
            dt = DB.ExecuteDataset(@"SELECT htblusers.userid, htblusers.name, htblusers.username, htblusers.userdomain, htbloldticketdata.subject, htbloldticketdata.description AS note, htbloldticketdata.changed AS date
                                            FROM htbloldticketdata INNER JOIN htblusers ON htbloldticketdata.userid = htblusers.userid
                                            WHERE htbloldticketdata.ticketid = @p1 ORDER BY htbloldticketdata.changed ASC", DB.NewDBParameter("@p1", Request["id"]));
        }
        DataTable dtOriginal;
        // dtOriginal holds the current version: either the note itself by id, or the ticket's
        // notetype 3 note joined to htblticket to get the current subject. Only Rows[0] is read,
        // so this query must return a row; with none, the indexing below throws before anything is
        // written.
        if (Request["action"] == "editnotehistory")
            dtOriginal = DB.ExecuteDataset(
            @"SELECT htblnotes.note, htblusers.name, htblusers.username, htblusers.userdomain, htblnotes.ticketid, htblnotes.noteid FROM htblnotes INNER JOIN
                                                    htblusers ON htblusers.userid = htblnotes.userid WHERE htblnotes.noteid = @p1", DB.NewDBParameter("@p1", Request["id"]));
        else
            dtOriginal = DB.ExecuteDataset(
               @"SELECT htblnotes.note, htblusers.name, htblusers.username, htblusers.userdomain, htblnotes.ticketid, htblnotes.noteid, htblticket.subject
                                                    FROM htblnotes INNER JOIN htblusers ON htblusers.userid = htblnotes.userid INNER JOIN htblticket ON htblnotes.ticketid = htblticket.ticketid 
                                                    WHERE htblnotes.ticketid = @p1 AND htblnotes.notetype = 3", DB.NewDBParameter("@p1", Request["id"]));
        // noteId is the note that attachment lookups are scoped to. For note history it is parsed
        // from the request id, and int.Parse throws if that id is not numeric. For description
        // history it is taken from the current description row.
        var noteId = int.Parse(Request["action"] == "editnotehistory" ? Request["id"].ToString() : dtOriginal.Rows[0]["noteid"].ToString());
        // Ticket Access Check
        if (TicketController.HasTicketAccess((int)dtOriginal.Rows[0]["ticketid"]))
        {
            // Convert attachments in original values to right path
                string ComparisonNoteOriginal = "";
                // Only reached after the access check passes; without access the method writes
                // nothing beyond the leading whitespace.
                string original = dtOriginal.Rows[0]["note"].ToString();
                string uid;
                int cur = 0;
                int z;
                // Each pass finds the next src="cid: marker at or after cur and makes z absolute.
                // The marker is 9 characters long, so z+9 is the first character of the content id
                // and z+5 is just past src=". For example, in <img src="cid:ab"> the marker is at
                // z=5, the content id "ab" starts at 14, and the closing quote is at 16.
                while ((z = original.Substring(cur, original.Length - cur).IndexOf("src=\"cid:")) > -1)
                {
                    z += cur;
                    // Absolute index of the quote that closes the cid value, found by searching
                    // only the text after the marker.
                    int endOfSubString = original.Substring(z + 9).IndexOf('"') + z + 9;
                    uid = "";
                    try
                    {
                        // Resolves the content id to a stored file uid for this note. If no row
                        // matches, Rows[0] throws, the empty catch swallows the exception, and uid
                        // stays "" because it is reset on every pass; the link is still rebuilt,
                        // just with an empty fileuid.
                        uid = DB.ExecuteDataset("select uid from htblfiles inner join htblattachements on htblattachements.fileid = htblfiles.fileid where htblattachements.contentid = @p1 AND htblattachements.noteid = @p2", DB.NewDBParameter("@p1", original.Substring(z + 9, endOfSubString - z - 9)), DB.NewDBParameter("@p2", noteId)).Rows[0][0].ToString();
                    }
                    catch
                    {
                    }

                    // Copies everything from cur up to and including src=", puts the download URL
                    // in place of the cid reference, and closes the quote again. In the example,
                    // "<img src=\"" is copied and cur moves to 17, which is past the original
                    // closing quote.
                    ComparisonNoteOriginal += original.Substring(cur, z + 5 - cur) + "HelpdeskActions.aspx?action=getattachement&fileuid=" + uid + "&nid=" + noteId.ToString() + "\"";
                    cur = endOfSubString + 1;
                }
                // Appends the text after the last match. With no cid references at all, the whole
                // note is copied unchanged.
                ComparisonNoteOriginal += original.Substring(cur, original.Length - cur);
            // With no stored history there is nothing to compare, so only a message is written and
            // the current version is not shown.
            if (dt.Rows.Count == 0)
            {
                __w.Write("<p style=\"float: left;\">\r\n    ");
__w.Write(Strings.UCaseFirst(Tr.Do("This note has not been altered", Tr.TranslationEncoding.PlainTextOneline)));
__w.Write(".</p>\r\n");
return;
            }

            // Each history row holds the content as it was before a change. Change i shows row i
            // as "Original" and the next version as "Changed". With history rows H0 and H1 and
            // current version C, the output is 1/2 for H0 to H1 and 2/2 for H1 to C.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                __w.Write("\r\n<div class=\"stippel\" style=\"float: left; padding-bottom: 10px;\">\r\n    <p style=\"float: left; font-weight: bold; margin-bottom: 10px;\">\r\n        <img alt=\"\" src=\"");
__w.Write(General.PathPrefix());
__w.Write("images/user_edit.gif\" align=\"absbottom\" width=\"16\"\r\n            height=\"16\" />&nbsp;");
__w.Write(Tr.Do("Change", Tr.TranslationEncoding.PlainTextOneline));
__w.Write("\r\n        ");
__w.Write(System.Web.HttpUtility.HtmlEncode((i + 1)));
__w.Write("/");
__w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows.Count));
__w.Write("\r\n        ");
__w.Write(Tr.Do("by", Tr.TranslationEncoding.PlainTextOneline));
__w.Write("\r\n        ");
// Only users with the CanManageProducts permission get a link to the editor's user page; everyone
// else sees the name in a span.
if (LS.User.Current().IsInRole(Permission.CanManageProducts))
                    {
                        // The pair domain ".." and username "Unauthenticated" is treated as having
                        // no user page, so it falls through to the same span that unprivileged
                        // viewers get.
                        if (!(dt.Rows[i]["userdomain"].ToString() == ".." && dt.Rows[i]["username"].ToString() == "Unauthenticated"))
                        {
                            
// rel packs the domain and username with || separators, and the href points to user.aspx with the
// same two values, each HTML-encoded.
__w.Write("\r\n        <a class=\"popup\" rel=\"u||");
__w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[i]["userdomain"]));
__w.Write("||");
__w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[i]["username"]));
__w.Write("\"\r\n            href=\"");
__w.Write(General.PathPrefix());
__w.Write("user.aspx?username=");
__w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[i]["username"]));
__w.Write("&userdomain=");
__w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[i]["userdomain"]));
__w.Write("\">\r\n            ");
__w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[i]["name"]));
__w.Write("</a>\r\n        ");

                        }
                        else
                        {
                            
// This variant identifies the editor by the numeric userid under the hdu prefix instead of by
// username and domain.
__w.Write("\r\n        <span class=\"popup\" rel=\"hdu||");
__w.Write(dt.Rows[i]["userid"]);
__w.Write("\"\r\n            href=\"#\">\r\n            ");
__w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[i]["name"]));
__w.Write("</span>\r\n        ");

                        }
                    }
                    else
                    {
                        
__w.Write("\r\n        <span class=\"popup\" rel=\"hdu||");
__w.Write(dt.Rows[i]["userid"]);
__w.Write("\"\r\n            href=\"#\">\r\n            ");
__w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[i]["name"]));
__w.Write("</span>\r\n        ");

                    }
                
__w.Write(Tr.Do("on", Tr.TranslationEncoding.PlainTextOneline));
__w.Write("\r\n        ");
// The date is formatted with the current user's pattern but with the invariant culture, so any
// month or day names come out in the invariant form rather than the server's culture.
__w.Write(System.Web.HttpUtility.HtmlEncode(((DateTime)dt.Rows[i]["date"]).ToString(LS.User.Current().DateTimeFormat, CultureInfo.InvariantCulture)));
__w.Write("\r\n    </p>\r\n    <br class=\"clear\" />\r\n    <div>\r\n    <span style=\"font-style: italic;color: gray;\">");
__w.Write(Strings.UCaseFirst(Tr.Do("Original", Tr.TranslationEncoding.PlainTextOneline)));
__w.Write("</span>\r\n        <div style=\"padding: 3px;margin: 15px;overflow-x: auto;max-width: 900px\">\r\n            ");

                    // Only description history rows carry a subject column, so the heading is
                    // written only for that action; reading it for note history would fail because
                    // the column does not exist.
                    if (Request["action"] == "editdescriptionhistory")
                    {
                        
__w.Write("\r\n                <h3>");
__w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[i]["subject"]));
__w.Write("</h3>\r\n                <br class=\"clear\"/>\r\n            ");

                    }

                    string ComparisonNoteChange = "";
                    // Stored versions are sanitized before their cid references are rewritten,
                    // whereas the current version is rewritten first and sanitized only when it is
                    // written out.
                    string changed = HtmlSanitizer.SanitizeHtml(dt.Rows[i]["note"].ToString());
                    string uidChanged = "";
                    int curC = 0;
                    int zC;
                    // Same rewriting as for the current version, and every version's attachments
                    // are resolved against the same noteId. uidChanged is declared outside the
                    // loop and is not reset on each pass.
                    while ((zC = changed.Substring(curC, changed.Length - curC).IndexOf("src=\"cid:")) > -1)
                    {
                        zC += curC;
                        int endOfSubString = changed.Substring(zC + 9).IndexOf('"') + zC + 9;
                        
                        try
                        {
                            string contentIdChanged = changed.Substring(zC + 9, endOfSubString - zC - 9);
                            uidChanged = DB.ExecuteDataset("select uid from htblfiles inner join htblattachements on htblattachements.fileid = htblfiles.fileid where htblattachements.contentid = @p1 AND htblattachements.noteid = @p3", DB.NewDBParameter("@p1", contentIdChanged), DB.NewDBParameter("@p3", noteId)).Rows[0][0].ToString();
                        }
                        catch
                        {
                        }

                        ComparisonNoteChange += changed.Substring(curC, zC + 5 - curC) + "HelpdeskActions.aspx?action=getattachement&fileuid=" + uidChanged + "&nid=" + noteId.ToString() + "\"";
                        curC = endOfSubString + 1;
                    }
                    ComparisonNoteChange += changed.Substring(curC, changed.Length - curC);

// Written without HTML encoding because it is meant to render as markup; the sanitizing above is
// what limits its content.
__w.Write(ComparisonNoteChange);
__w.Write("\r\n        </div>\r\n        <br />\r\n        <span style=\"font-style: italic;color: gray;\">");
__w.Write(Strings.UCaseFirst(Tr.Do("Changed", Tr.TranslationEncoding.PlainTextOneline)));
__w.Write("</span>\r\n        <div style=\"padding: 3px; margin: 15px;overflow-x: auto;max-width: 900px\">\r\n            \r\n            ");
// The newest stored version is compared with the current version from dtOriginal; every earlier
// row is compared with the row that follows it.
if (i == dt.Rows.Count - 1)
                    {
                        if (Request["action"] == "editdescriptionhistory")
                        {
                            
__w.Write("\r\n                    <h3>");
// The current subject comes from htblticket through the join in the description query.
__w.Write(System.Web.HttpUtility.HtmlEncode(dtOriginal.Rows[0]["subject"]));
__w.Write("</h3>\r\n                    <br class=\"clear\"/>\r\n                ");

                        }
                        
// The rewritten current note is sanitized here and the result is assigned back. This branch runs
// only for the last row, so the sanitizing happens once per request.
__w.Write(ComparisonNoteOriginal = HtmlSanitizer.SanitizeHtml(ComparisonNoteOriginal));
__w.Write("\r\n            ");

                    }
                    else
                    {
                        if (Request["action"] == "editdescriptionhistory")
                        {
                            
__w.Write("\r\n                    <h3>");
// Subject of the following version, which exists because i is below the last index in this branch.
__w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[i + 1]["subject"]));
__w.Write("</h3>\r\n                    <br class=\"clear\"/>\r\n               ");

                        }

                        string ComparisonNoteChange3 = "";
                        // The following version goes through the same sanitize-then-rewrite steps
                        // as the "Original" column, so both sides of a change are treated the same
                        // way.
                        string changed3 = HtmlSanitizer.SanitizeHtml(dt.Rows[i + 1]["note"].ToString());
                        string uidChanged3 = "";
                        int curC3 = 0;
                        int zC3;
                        while ((zC3 = changed3.Substring(curC3, changed3.Length - curC3).IndexOf("src=\"cid:")) > -1)
                        {
                            zC3 += curC3;
                            int endOfSubString = changed3.Substring(zC3 + 9).IndexOf('"') + zC3 + 9;
                            
                            try
                            {
                                string contentIdChanged3 = changed3.Substring(zC3 + 9, endOfSubString - zC3 - 9);
                                uidChanged3 = DB.ExecuteDataset("select uid from htblfiles inner join htblattachements on htblattachements.fileid = htblfiles.fileid where htblattachements.contentid = @p1 AND htblattachements.noteid = @p2", DB.NewDBParameter("@p1", contentIdChanged3), DB.NewDBParameter("@p2", noteId)).Rows[0][0].ToString();
                            }
                            catch
                            {
                            }

                            ComparisonNoteChange3 += changed3.Substring(curC3, zC3 + 5 - curC3) + "HelpdeskActions.aspx?action=getattachement&fileuid=" + uidChanged3 + "&nid=" + noteId.ToString() + "\"";
                            curC3 = endOfSubString + 1;
                        }
                        ComparisonNoteChange3 += changed3.Substring(curC3, changed3.Length - curC3);

__w.Write(ComparisonNoteChange3);
__w.Write("\r\n            ");

                    }
                
__w.Write("\r\n        </div>\r\n    </div>\r\n</div>\r\n<br />\r\n<br class=\"clear\" />\r\n");

            }
        }
    }
    /// <summary>
    /// Creates the form and stores it in the changeslafrm field so the page can reach it. It sets a
    /// post method, the frmConfigPopup class and multipart encoding, and registers
    /// __Renderchangeslafrm as the render delegate. The form gets no child controls; all of its
    /// content comes from that delegate.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    protected System.Web.UI.HtmlControls.HtmlForm __BuildControlchangeslafrm() {
        System.Web.UI.HtmlControls.HtmlForm ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
        }
        else {
            ctrl = new System.Web.UI.HtmlControls.HtmlForm();
        }
        changeslafrm = ctrl;
        ctrl.ID = "changeslafrm";
        ctrl.Method = "post";
        ((System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("class", "frmConfigPopup");
        ctrl.Enctype = "multipart/form-data";
        ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderchangeslafrm));
        return ctrl;
    }
    /// <summary>
    /// Writes an optional current-SLA row and three selectors for a new time. The selectors post as
    /// sladay, slahour and slaminute.
    /// </summary>
    private void __Renderchangeslafrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
__w.Write("\r\n");
DataTable dt = new DataTable();

        // dt stays an empty table unless "one" is "1", and every later read of dt is guarded by
        // the same test, so the empty table is never indexed.
        if (Request["one"] != null && Request["one"] == "1")
            dt = DB.ExecuteDataset(@"SELECT  htblticket.ticketid, htblticket.ticketstateid, htblticket.sourceid, htblticket.priority, htblticket.fromuserid, htblticket.tickettypeid, htblticket.date, 
                                                        htblticket.agentid, htblusers.department, htblusers.company, GETDATE() AS datenow, CASE WHEN htblticket.resolvecalc = 0 THEN htblticket.slainitial - GETDATE() 
                                                        ELSE htblticket.slaresolved - GETDATE() END AS slatime, htblticket.resolvecalc AS slatype, htblticket.slaname
                                                        FROM htblticket LEFT OUTER JOIN htblusers ON htblusers.userid = htblticket.fromuserid
                                                        WHERE (htblticket.ticketid = @p1)", DB.NewDBParameter("@p1", Request["id"]));

        // A ticket without the relevant deadline yields NULL for slatime, and DBNull.ToString()
        // gives "". In that case only a notice is written and the time selectors are not rendered
        // at all.
        if (Request["one"] != null && Request["one"] == "1" && dt.Rows[0]["slatime"].ToString() == "")
        {
            
__w.Write("\r\n<span class=\"rred\" id=\"missingsla\">This ticket does not have an SLA.</span>\r\n");

            return;
        }
        
__w.Write("\r\n<table cellpadding=\"2\" style=\"font-family: Arial, Helvetica, sans-serif; font-size: 12px\">\r\n    ");
if (Request["one"] != null && Request["one"] == "1")
        {
            
__w.Write("\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <label>\r\n                ");
__w.Write(Tr.Do("Current SLA", Tr.TranslationEncoding.PlainTextOneline));
__w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            ");
      // Subtracting two SQL Server datetimes yields a datetime counted from 1900-01-01, so taking
      // away that base date gives the remaining time as a TimeSpan. A negative span means the
      // deadline has passed.
      TimeSpan diff = (DateTime)dt.Rows[0]["slatime"] - DateTime.Parse("1900-01-01 00:00:00.000");
                int operand = diff.Ticks < 0 ? -1 : 1;
                // By operator precedence, the test reads as (no days and no hours and under 31
                // minutes) or overdue. For example, 0d 0h 20m shows in the danger colour, 0d 1h 5m
                // in the primary colour, and any overdue time in the danger colour.
                string color = (diff.Days * operand == 0 && (diff.Hours * operand == 0 && diff.Minutes * operand < 31) || operand == -1) ? "var(--text-danger)" : "var(--text-primary)";
                
__w.Write("\r\n            <span title=\" ");
// slatype is the ticket's resolvecalc flag: false means the initial response deadline is being
// measured and true means the resolve deadline, matching the CASE in the query.
__w.Write((bool)dt.Rows[0]["slatype"] == false ? Tr.Do("Initial response time", Tr.TranslationEncoding.PlainTextOneline) : Tr.Do("Resolve time", Tr.TranslationEncoding.PlainTextOneline));
__w.Write("\"\r\n                style=\"color: ");
__w.Write(color);
__w.Write(";\">\r\n                ");
__w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[0]["slaname"]));
__w.Write(":&nbsp;<img style=\"margin-right: 5px;\" align=\"absbottom\"\r\n                    alt=\"\" src=\"");
__w.Write(General.PathPrefix());
__w.Write("images/");
__w.Write((bool)dt.Rows[0]["slatype"] == false ? "clock_green" : "alarm-clock-select-remain");
__w.Write(".png\"\r\n                    width=\"16\" height=\"16\" /><b style=\"margin-right: 2px;\">");
// For example, a span of minus 2 hours 15 minutes has Days 0, Hours -2 and Minutes -15, and prints
// as "- 0d 2h 15m".
__w.Write(((operand == -1) ? "- " : "") + (diff.Days * operand) + "d " + (diff.Hours * operand) + "h " + (diff.Minutes * operand) + "m");
__w.Write("</b></span>\r\n        </td>\r\n    </tr>\r\n    ");

        }
        
__w.Write("\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <label>\r\n                ");
__w.Write(Tr.Do("New time", Tr.TranslationEncoding.PlainTextOneline));
__w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <div class=\"slashuve\">\r\n                <select name=\"sladay\" id=\"sladay\" class=\"selectp\" data-width=\"65px\">\r\n                    ");
// Days run from 0 to 30 with 1 preselected. Hours 0 to 23 and minutes 0 to 59 default to their
// first option, so an untouched form posts 1 day, 0 hours and 0 minutes.
for (int i = 0; i < 31; i++)
                    {
                        
__w.Write("\r\n                    <option value=\"");
__w.Write(i);
__w.Write("\" ");
if(i == 1){
__w.Write("selected=\"selected\" ");
}
__w.Write(">\r\n                        ");
__w.Write(i);
__w.Write("</option>\r\n                    ");

                    }
                    
__w.Write("\r\n                </select>\r\n                <span style=\"padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n                    ");
__w.Write(Tr.Do("days", Tr.TranslationEncoding.PlainTextOneline));
__w.Write("\r\n                </span>\r\n                <select name=\"slahour\" id=\"slahour\" class=\"selectp\" data-width=\"65px\">\r\n                    ");
for (int i = 0; i < 24; i++)
                    {
                        
__w.Write("\r\n                    <option value=\"");
__w.Write(i);
__w.Write("\">\r\n                        ");
__w.Write(i);
__w.Write("</option>\r\n                    ");

                    }
                    
__w.Write("\r\n                </select>\r\n                <span style=\"padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n                    ");
__w.Write(Tr.Do("hours", Tr.TranslationEncoding.PlainTextOneline));
__w.Write("\r\n                </span>\r\n                <select name=\"slaminute\" id=\"slaminute\" class=\"selectp\" data-width=\"65px\">\r\n                    ");
for (int i = 0; i < 60; i++)
                    {
                        
__w.Write("\r\n                    <option value=\"");
__w.Write(i);
__w.Write("\">\r\n                        ");
__w.Write(i);
__w.Write("</option>\r\n                    ");

                    }
                    
__w.Write("\r\n                </select>\r\n                <span style=\"padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n                    ");
__w.Write(Tr.Do("minutes", Tr.TranslationEncoding.PlainTextOneline));
__w.Write("</span>\r\n            </div>\r\n        </td>\r\n    </tr>\r\n</table>\r\n");

        }

    /// <summary>
    /// Builds the customslafrm form the same way as the change-SLA form, with __Rendercustomslafrm
    /// as its render delegate.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    protected System.Web.UI.HtmlControls.HtmlForm __BuildControlcustomslafrm() {
        System.Web.UI.HtmlControls.HtmlForm ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
        }
        else {
            ctrl = new System.Web.UI.HtmlControls.HtmlForm();
        }
        customslafrm = ctrl;
        ctrl.ID = "customslafrm";
        ctrl.Method = "post";
        ((System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("class", "frmConfigPopup");
        ctrl.Enctype = "multipart/form-data";
        ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Rendercustomslafrm));
        return ctrl;
    }
    /// <summary>
    /// Unlike the change-SLA renderer, a ticket without an SLA shows "None" in the current-SLA row,
    /// and the custom SLA fields are still rendered.
    /// </summary>
    private void __Rendercustomslafrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
__w.Write("\r\n");
  DataTable dt = new DataTable();

        if (Request["one"] != null && Request["one"] == "1")
            dt = DB.ExecuteDataset(@"SELECT  htblticket.ticketid, htblticket.ticketstateid, htblticket.sourceid, htblticket.priority, htblticket.fromuserid, htblticket.tickettypeid, htblticket.date, 
                                                        htblticket.agentid, htblusers.department, htblusers.company, GETDATE() AS datenow, CASE WHEN htblticket.resolvecalc = 0 THEN htblticket.slainitial - GETDATE() 
                                                        ELSE htblticket.slaresolved - GETDATE() END AS slatime, htblticket.resolvecalc AS slatype, htblticket.slaname
                                                        FROM htblticket LEFT OUTER JOIN htblusers ON htblusers.userid = htblticket.fromuserid
                                                        WHERE (htblticket.ticketid = @p1)", DB.NewDBParameter("@p1", Request["id"]));
        
__w.Write("\r\n<table cellpadding=\"2\" style=\"font-family: Arial, Helvetica, sans-serif; font-size: 12px\">\r\n    ");
if (Request["one"] != null && Request["one"] == "1")
        {
            
__w.Write("\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <label>\r\n                ");
__w.Write(Tr.Do("Current SLA", Tr.TranslationEncoding.PlainTextOneline));
__w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            ");
 // Guards the datetime cast, because slatime is DBNull when the ticket has no relevant deadline.
 if (dt.Rows[0]["slatime"].ToString() != "")
                {
                    // Same remaining-time calculation and colour rule as in the change-SLA form:
                    // time is measured from the 1900-01-01 base, and the danger colour is used
                    // when the deadline is overdue or under 31 minutes away.
                    TimeSpan diff = (DateTime)dt.Rows[0]["slatime"] - DateTime.Parse("1900-01-01 00:00:00.000");
                    int operand = diff.Ticks < 0 ? -1 : 1;
                    string color = (diff.Days * operand == 0 && (diff.Hours * operand == 0 && diff.Minutes * operand < 31) || operand == -1) ? "var(--text-danger)" : "var(--text-primary)";
                    
__w.Write("\r\n            <span title=\" ");
__w.Write((bool)dt.Rows[0]["slatype"] == false ? Tr.Do("Initial response time", Tr.TranslationEncoding.PlainTextOneline) : Tr.Do("Resolve time", Tr.TranslationEncoding.PlainTextOneline));
__w.Write("\"\r\n                style=\"color: ");
__w.Write(color);
__w.Write(";\">\r\n                ");
__w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[0]["slaname"]));
__w.Write(":&nbsp;<img style=\"margin-right: 5px;\" align=\"absbottom\"\r\n                    alt=\"\" src=\"");
__w.Write(General.PathPrefix());
            
__w.Write("images/");
__w.Write((bool)dt.Rows[0]["slatype"] == false ? "clock_green" : "alarm-clock-select-remain");
__w.Write(".png\" /><b\r\n                        style=\"margin-right: 2px;\">");
__w.Write(((operand == -1) ? "- " : "") + (diff.Days * operand) + "d " + (diff.Hours * operand) + "h " + (diff.Minutes * operand) + "m");
__w.Write("</b></span>\r\n            ");

               
                }
                else
                {
                    
__w.Write(Tr.Do("None", Tr.TranslationEncoding.PlainTextOneline));
__w.Write("\r\n            ");
        
                }
                
__w.Write("\r\n        </td>\r\n    </tr>\r\n    ");

        }
        
__w.Write("\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <label>\r\n                ");
__w.Write(Tr.Do("Custom SLA", Tr.TranslationEncoding.PlainTextOneline));
__w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <table>\r\n                <tr>\r\n                    <td>\r\n                        ");
__w.Write(Tr.Do("Name", Tr.TranslationEncoding.PlainTextOneline));
// The name field is prefilled with the translated text "Custom SLA", so submitting without editing
// it posts that text as the name.
__w.Write(":\r\n                    </td>\r\n                    <td>\r\n                        <input type=\"text\" id=\"slaname\" name=\"slaname\" value=\"");
__w.Write(Tr.Do("Custom SLA", Tr.TranslationEncoding.PlainTextOneline));
__w.Write("\"\r\n                            class=\"stylish\" style=\"width: 198px;\" />\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td>\r\n                        ");
__w.Write(Strings.UCaseFirst(Tr.Do("Hours", Tr.TranslationEncoding.PlainTextOneline)));
// The posted hours value is 0 for calendar hours and 1 for business hours. The option labels are
// written as fixed English text, not passed through the translator.
__w.Write(":\r\n                    </td>\r\n                    <td>\r\n                        <select name=\"hours\" id=\"hours\" class=\"selectp\">\r\n                            <option value=\"0\">Calendar hours</option>\r\n                            <option value=\"1\">Business hours</option>\r\n                        </select>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td>\r\n                        ");
__w.Write(Tr.Do("Initial response time", Tr.TranslationEncoding.PlainTextOneline));
__w.Write(":\r\n                    </td>\r\n                    <td>\r\n                        <div class=\"slashuve\">\r\n                            <select id=\"sladay1\" name=\"sladay1\" class=\"selectp\" data-width=\"65px\">\r\n                                ");
  // Initial response selectors use the suffix 1 (sladay1, slahour1, slaminute1), with the same
  // ranges as before and 1 day preselected.
  for (int i = 0; i < 31; i++)
                                {
                                    
__w.Write("\r\n                                <option value=\"");
__w.Write(i);
__w.Write("\" ");
if(i == 1){
__w.Write("selected=\"selected\" ");
}
__w.Write(">\r\n                                    ");
__w.Write(i);
__w.Write("</option>\r\n                                ");

                                }
                                
__w.Write("\r\n                            </select>\r\n                            <span style=\"padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n                                ");
__w.Write(Tr.Do("days", Tr.TranslationEncoding.PlainTextOneline));
__w.Write("\r\n                            </span>\r\n                            <select id=\"slahour1\" name=\"slahour1\" class=\"selectp\" data-width=\"65px\">\r\n                                ");
 for (int i = 0; i < 24; i++)
                                {
                                    
__w.Write("\r\n                                <option value=\"");
__w.Write(i);
__w.Write("\">\r\n                                    ");
__w.Write(i);
__w.Write("</option>\r\n                                ");

                                }
                                
__w.Write("\r\n                            </select>\r\n                            <span style=\"padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n                                ");
__w.Write(Tr.Do("hours", Tr.TranslationEncoding.PlainTextOneline));
__w.Write("\r\n                            </span>\r\n                            <select id=\"slaminute1\" name=\"slaminute1\" class=\"selectp\" data-width=\"65px\">\r\n                                ");
for (int i = 0; i < 60; i++)
                                {
                                    
__w.Write("\r\n                                <option value=\"");
__w.Write(i);
__w.Write("\">\r\n                                    ");
__w.Write(i);
__w.Write("</option>\r\n                                ");

                                }
                                
__w.Write("\r\n                            </select>\r\n                            <span style=\"padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n                                ");
__w.Write(Tr.Do("minutes", Tr.TranslationEncoding.PlainTextOneline));
__w.Write("</span>\r\n                        </div>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td>\r\n                        ");
__w.Write(Tr.Do("Resolve time", Tr.TranslationEncoding.PlainTextOneline));
__w.Write(":\r\n                    </td>\r\n                    <td>\r\n                        <div class=\"slashuve\">\r\n                            <select id=\"sladay2\" name=\"sladay2\" class=\"selectp\" data-width=\"65px\">\r\n                                ");
// Resolve time selectors use the suffix 2 (sladay2, slahour2, slaminute2), again defaulting to 1
// day, 0 hours and 0 minutes.
for (int i = 0; i < 31; i++)
                                {
                                    
__w.Write("\r\n                                <option value=\"");
__w.Write(i);
__w.Write("\" ");
if(i == 1){
__w.Write("selected=\"selected\" ");
}
__w.Write(">\r\n                                    ");
__w.Write(i);
__w.Write("</option>\r\n                                ");

                                }
                                
__w.Write("\r\n                            </select>\r\n                            <span style=\"padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n                                ");
__w.Write(Tr.Do("days", Tr.TranslationEncoding.PlainTextOneline));
__w.Write("\r\n                            </span>\r\n                            <select id=\"slahour2\" name=\"slahour2\" class=\"selectp\" data-width=\"65px\">\r\n                                ");
 for (int i = 0; i < 24; i++)
                                {
                                    
__w.Write("\r\n                                <option value=\"");
__w.Write(i);
__w.Write("\">\r\n                                    ");
__w.Write(i);
__w.Write("</option>\r\n                                ");

                                }
                                
__w.Write("\r\n                            </select>\r\n                            <span style=\"padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n                                ");
__w.Write(Tr.Do("hours", Tr.TranslationEncoding.PlainTextOneline));
__w.Write("\r\n                            </span>\r\n                            <select id=\"slaminute2\" name=\"slaminute2\" class=\"selectp\" data-width=\"65px\">\r\n                                ");
for (int i = 0; i < 60; i++)
                                {
                                    
__w.Write("\r\n                                <option value=\"");
__w.Write(i);
__w.Write("\">\r\n                                    ");
__w.Write(i);
__w.Write("</option>\r\n                                ");

                                }
                                
__w.Write("\r\n                            </select>\r\n                            <span style=\"padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n                                ");
__w.Write(Tr.Do("minutes", Tr.TranslationEncoding.PlainTextOneline));
// nowdate starts checked. Per standard HTML form submission, an unchecked checkbox is not posted
// at all, so the form only sends this field while the box stays ticked.
__w.Write("</span>\r\n                        </div>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td>\r\n                        <label style=\"font-weight: normal;\" for=\"nowdate\">\r\n                            ");
__w.Write(Tr.Do("Use now as start date", Tr.TranslationEncoding.PlainTextOneline));
__w.Write("</label>\r\n                    </td>\r\n                    <td>\r\n                        <input type=\"checkbox\" checked=\"checked\" id=\"nowdate\" name=\"nowdate\" />\r\n                    </td>\r\n                </tr>\r\n            </table>\r\n        </td>\r\n    </tr>\r\n</table>\r\n");

    }
}
