/*
 * Renders the notes of one helpdesk ticket as HTML, writing markup straight to the response for
 * each row of the inherited Notes table on top of the helpdesk_TicketNotes page. The constructor
 * records the page's virtual path and, guarded by a static flag, builds the file-dependency list
 * once per application domain. FrameworkInitialize then configures the page, installs
 * __Render__control1 as its render delegate and registers those dependencies. At render time a row
 * whose notetype is 2 becomes an internal or system note block, a row whose notetype is 1 becomes
 * a public or outside note block, and other rows emit nothing. Notes, Ticketdata, ShowInternal,
 * IsAgent and Subtype must be set before rendering, and Ticketdata needs at least one row whenever
 * a note is written.
 */
#pragma warning disable 1591

using System;
using System.Data;

namespace ASP {
    
    
    /// <summary>
    /// helpdesk_ticketnotes_aspx 的预编译视图。
    /// </summary>
    public class helpdesk_ticketnotes_aspx : global::helpdesk_TicketNotes, System.Web.IHttpHandler {
        
        /// <summary>
        /// helpdesk_ticketnotes_aspx 的构造函数。
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public helpdesk_ticketnotes_aspx() {
            // Set on every instance, not only the first, because the static guard below covers
            // only the dependency list.
            this.AppRelativeVirtualPath = "~/helpdesk/TicketNotes.aspx";
            // Only the first instance builds the dependency array; later instances reuse the
            // wrapped value cached in the static field. The flag is written only after that field
            // is filled, so any instance that sees true also sees the cached list.
            if ((global::ASP.helpdesk_ticketnotes_aspx.@__initialized == false)) {
                string[] dependencies;
                dependencies = new string[2];
                // Both the markup file and its code file are listed, so the page depends on each
                // of them.
                dependencies[0] = "~/helpdesk/TicketNotes.aspx";
                dependencies[1] = "~/helpdesk/TicketNotes.aspx.cs";
                // GetWrappedFileDependencies turns the path array into the object form that
                // AddWrappedFileDependencies accepts in FrameworkInitialize.
                global::ASP.helpdesk_ticketnotes_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.helpdesk_ticketnotes_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Shared by all instances; false until the first constructor has stored
        /// __fileDependencies.
        /// </summary>
        private static bool @__initialized;


        /// <summary>
        /// Wrapped dependency list filled by the first constructor and handed to
        /// AddWrappedFileDependencies on every FrameworkInitialize; it stays null until a
        /// constructor has run.
        /// </summary>
        private static object @__fileDependencies;

        /// <summary>
        /// BuildControlTree。
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(helpdesk_ticketnotes_aspx @__ctrl) {
            // Called from FrameworkInitialize with this page as __ctrl. It adds no child controls,
            // so the page body is produced only by the render delegate installed at the end. The
            // response is declared as UTF-8.
            @__ctrl.ResponseEncoding = "utf-8";
            // With view state off, nothing from an earlier request is restored, so the renderer's
            // inputs have to be filled again on every request.
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // Culture is initialised before the render delegate is attached, and therefore before
            // any date is formatted in __Render__control1.
            this.InitializeCulture();
            // From here on, rendering the page calls __Render__control1 with the response writer.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// __Render__control1。
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            
            // i is incremented for every row visited, including rows of other types and internal
            // notes skipped by the ShowInternal test, and is not read anywhere in this method.
            int i = 0;
            
            // Rows are written in the order the table holds them. Each row must provide notetype,
            // noteid, userid, username, userdomain, name, agentid, edited, date, status,
            // timeworked, timeworkedname, timeworkeddate, calendar, note, appendage and files, and
            // type 1 rows also need dtype; a missing column throws while rendering.
            foreach (DataRow dr in Notes.Rows)
            {
                i++;
            
                // notetype must hold a boxed int; DBNull or another numeric type makes this cast
                // throw. Type 2 is handled here, type 1 in the else-if branch, and any other value
                // falls through without output.
                if ((int)dr["notetype"] == 2) { 

                    // With ShowInternal false, a type 2 note is kept only when its userid text
                    // equals the current user's UserId text. For example, with userid 7 on the
                    // note and current UserId 7 the note is shown, while with userid 8 it is
                    // skipped. With ShowInternal true every type 2 note is shown.
                    if (!ShowInternal && dr["userid"].ToString() != LS.User.Current().UserId.ToString()) { continue; } 

                    // noteid is written twice, as the element id notenr followed by the id, and as
                    // data-nid, so client code can find the block either way.
                    @__w.Write("\r\n            <div id=\"notenr");
                    @__w.Write(dr["noteid"]);
                    @__w.Write("\" class=\'noteblock\' data-nid=\"");
                    @__w.Write(dr["noteid"]);
                    @__w.Write("\">\r\n                <table>\r\n                    <tbody>\r\n                        <tr>\r\n                            <td width=\"45\" valign=\"top\" style=\"position: relative;\">\r\n                                ");
                    // The avatar is requested by username and domain only when both are non-empty;
                    // otherwise it falls back to the display name plus the userid.
                    // DBNull.ToString() returns an empty string, so null columns take the fallback
                    // branch.
                    if (dr["username"].ToString() != "" && dr["userdomain"].ToString() != "") { 
                        @__w.Write("\r\n                                    <img class=\"avatar\" src=\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("thumbnail.aspx?user=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(dr["username"].ToString()));
                        @__w.Write("&domain=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(dr["userdomain"].ToString()));
                        @__w.Write("&size=32&name=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(dr["name"].ToString()));
                        // Whatever GetUserImageVersion returns is appended directly after the
                        // URL-encoded name, so it becomes part of the image query string.
                        @__w.Write(LS.WS.HelpdeskActions.GetUserImageVersion(dr["userid"].ToString(),dr["userdomain"].ToString(),dr["username"].ToString()));
                        @__w.Write("\" alt=\"\" width=\"32\" height=\"32\" style=\"float: left;\"/>\r\n                                ");
                    } else { 
                        @__w.Write("\r\n                                    <img class=\"avatar\" src=\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("thumbnail.aspx?user=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(dr["name"].ToString()));
                        @__w.Write("&size=32&uid=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["userid"]));
                        @__w.Write("&name=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(dr["name"].ToString()));
                        @__w.Write(LS.WS.HelpdeskActions.GetUserImageVersion(dr["userid"].ToString(),dr["userdomain"].ToString(),dr["username"].ToString()));
                        @__w.Write("\" alt=\"\" width=\"32\" height=\"32\" style=\"float: left;\"/>\r\n                                ");
                    } 
                    @__w.Write("\r\n                                <div class=\"notearrow ");
                    // A userid of -1 marks a system note; every other userid gets the internal
                    // styling. The same test chooses the classes of the second arrow and of the
                    // note cell.
                    @__w.Write(dr["userid"].ToString() == "-1" ? " notearrowsystem" : " notearrowinternal");
                    @__w.Write("\"></div>\r\n                                <div class=\"notearrow2 ");
                    @__w.Write(dr["userid"].ToString() == "-1" ? " notearrow2system" : " notearrow2internal");
                    @__w.Write("\"></div>\r\n                                ");
                    // files must hold a DataTable, which may be empty; the paperclip icon appears
                    // only when it has at least one row.
                    if (((DataTable)dr["files"]).Rows.Count > 0) { 
                        @__w.Write("<img class=\"paperclip\" alt=\"\" src=\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("images/paper_clip_attachment.png\" width=\"25\" height=\"25\"/>");
                    }
                    // The personal-ticket icon is always written. It is hidden with an inline
                    // style rather than left out, so the element exists for every note.
                    @__w.Write("\r\n                                <img class=\"ticketispersonal\" alt=\"\" src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/imessage-32.png\" width=\"32\" height=\"32\" ");
                    // ispersonal is read from the first Ticketdata row for every note, so all note
                    // blocks on the page show or hide this icon together; the column must hold a
                    // boxed bool.
                    if (!(bool)Ticketdata.Rows[0]["ispersonal"]) @__w.Write("style=\"display: none;\"");
                    @__w.Write(" title=\"");
                    @__w.Write(LS.Tr.Do("Ticket is personal"));
                    @__w.Write("\"/>\r\n                            </td>\r\n                            <td valign=\"top\" class=\"note");
                    @__w.Write(dr["userid"].ToString() == "-1" ? " systemnote" : " internalnote");
                    @__w.Write("\">\r\n                                <div class=\"noteheader\">\r\n                                    <span style=\"float: left; padding-left: 5px; word-break: break-all; word-wrap: normal; overflow: hidden; white-space: nowrap;\">\r\n                                        ");
                    // Users with the InventoryView permission get the author's name as a link: to
                    // user.aspx when both username and domain are known, or to hduser.aspx by
                    // userid when they are not. Other users get a plain span. Each variant carries
                    // the popup class and a rel value.
                    if (LS.User.Current().IsInRole(LS.Enums.Permission.InventoryView)) { 
                        if (dr["username"].ToString() != "" && dr["userdomain"].ToString() != "") { 
                            @__w.Write("\r\n                                                <a style=\"font-weight: bold;\" href=\"");
                            @__w.Write(LS.General.PathPrefix());
                            @__w.Write("user.aspx?username=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["username"].ToString()));
                            @__w.Write("&userdomain=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["userdomain"].ToString()));
                            // The rel value has the form u, then domain, then username, each
                            // separated by a double pipe, while the fallback link and the span use
                            // hdu followed by the userid.
                            @__w.Write("\" class=\"popup\" rel=\"u||");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["userdomain"].ToString()));
                            @__w.Write("||");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["username"].ToString()));
                            @__w.Write("\">");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["name"]));
                            @__w.Write("</a>\r\n                                            ");
                        } else { 
                            @__w.Write("\r\n                                                <a href=\"");
                            @__w.Write(LS.General.PathPrefix());
                            @__w.Write("hduser.aspx?uid=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["userid"]));
                            @__w.Write("\" class=\"popup clientname\" href=\"#\" rel=\"hdu||");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["userid"]));
                            @__w.Write("\"  style=\"font-weight: bold;\">");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["name"]));
                            @__w.Write("</a>\r\n                                            ");
                        } 
                    } else { 
                        @__w.Write("\r\n                                            <span class=\"popup\" href=\"#\" rel=\"hdu||");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["userid"]));
                        @__w.Write("\" style=\"font-weight: bold; cursor: pointer; white-space: nowrap;\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["name"]));
                        @__w.Write("</span>\r\n                                        ");
                    } 
                    @__w.Write("\r\n                                    </span>\r\n                                    ");
                    // The time-worked button uses the current user's IsAgent() result together
                    // with Subtype below 3. It is still written when the ticket's timeworked flag
                    // is false, only hidden, so toggling the style is enough to reveal it.
                    if (LS.User.Current().IsAgent() && Subtype < 3) { 
                        @__w.Write("\r\n                                        <a href=\"#\" class=\"settimeworked\" data-nid=\"");
                        @__w.Write(dr["noteid"]);
                        @__w.Write("\" style=\"");
                        if (!(bool)Ticketdata.Rows[0]["timeworked"]) @__w.Write("display: none;");
                        @__w.Write("\" title=\"");
                        @__w.Write(LS.Tr.Do("Set time worked on"));
                        @__w.Write("\"><img alt=\"\" src=\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("images/hammer.png\"/></a>\r\n                                    ");
                    } 
                    // This test uses the IsAgent field, not the current user's IsAgent() method
                    // used just above, so the two can disagree. Agents and the note's own author
                    // pass, and the history link then also needs an edited value and Subtype below
                    // 3.
                    if ( IsAgent || dr["userid"].ToString() == LS.User.Current().UserId.ToString()) { 
                        // bool.Parse accepts only True or False text in any letter case; an empty
                        // or DBNull edited column makes it throw, which stops rendering for the
                        // whole page.
                        if (bool.Parse(dr["edited"].ToString()) && Subtype < 3){ 
                            @__w.Write("<span  style=\"float: right; margin-right: 5px; margin-top: 5px;\"><a href=\"#\" class=\"editnotehistory\" data-id=\"");
                            @__w.Write(dr["noteid"]);
                            @__w.Write("\" title=\"");
                            @__w.Write(LS.Tr.Do("Note editing history"));
                            @__w.Write("\"><img alt=\"\" src=\"");
                            @__w.Write(LS.General.PathPrefix());
                            @__w.Write("images/user_edit_info.gif\" width=\"16\" height=\"16\"/></a></span>");
                        }
                    }
                    // The edit link appears when any of three cases holds. An agent may edit notes
                    // with an empty agentid if they hold HelpdeskSetHideAnonNotes, and notes with
                    // an agentid if they hold HelpdeskSetHideInternalNotes, and both of these
                    // ignore Subtype. Editing a note the agent wrote, matched by AgentId, or a
                    // note the user wrote, matched by UserId, also needs Subtype below 3. For
                    // example, with Subtype 5, an agent holding HelpdeskSetHideAnonNotes still
                    // sees the link on a note with no agentid, but not on an own note without that
                    // permission.
                    if ( (IsAgent && ( dr["agentid"].ToString() == "" && LS.User.Current().IsInRole(LS.Enums.Permission.HelpdeskSetHideAnonNotes))) || 
                        (IsAgent && (dr["agentid"].ToString() != "" && LS.User.Current().IsInRole(LS.Enums.Permission.HelpdeskSetHideInternalNotes))) ||
                        (((IsAgent && (dr["agentid"].ToString() == LS.User.Current().AgentId.ToString())) || 
                        dr["userid"].ToString() == LS.User.Current().UserId.ToString()) && Subtype < 3)) { 
                        @__w.Write("\r\n                                        <span style=\"float: right; margin-right: 5px;  margin-top: 5px; margin-left: 5px;\"><a href=\"#\" class=\"editnote\" title=\"");
                        @__w.Write(LS.Tr.Do("Edit note"));
                        @__w.Write("\" data-id=\"");
                        @__w.Write(dr["noteid"]);
                        @__w.Write("\"><img alt=\"\" src=\"");
                        @__w.Write(LS.General.PathPrefix() );
                        @__w.Write("images/user_edit.gif\" width=\"16\" height=\"16\"/></a></span>\r\n                                    ");
                    }
                    @__w.Write("\r\n                                    <span  style=\"float: right; margin-right: 5px; margin-left: 5px;\">");
                    // The date is written in the user's DateFormat followed by a space and HH:mm.
                    // The empty catch means a date that is not a DateTime, or a format that cannot
                    // be applied, leaves the span empty instead of ending the render.
                    try {
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(((DateTime)dr["date"]).ToString(LS.User.Current().DateFormat + " HH:mm")));
                    } catch {
                    }
                    @__w.Write("</span>\r\n                                </div>\r\n                                ");
                    // The resend button is shown only to users whose IsAgent() is true, and only
                    // when the status column reads exactly 2.
                    if (LS.User.Current().IsAgent() && dr["status"].ToString() == "2")
                    { 
                        @__w.Write("\r\n                                    <a style=\"float: right; margin-right: 15px;\" href=\"#\" class=\"tryresendingnote btn\" data-nid=\"");
                        @__w.Write(dr["noteid"]);
                        @__w.Write("\">");
                        @__w.Write(LS.Tr.Do("Try resending note"));
                        @__w.Write("</a>   \r\n                                ");
                    }
                    // The time-worked block is written for every agent. It is hidden when the
                    // ticket's timeworked flag is false or the note has no timeworked value, so
                    // client code can fill it in and reveal it.
                    if (LS.User.Current().IsAgent())
                    { 
                        @__w.Write("\r\n                                    <div class=\"notetimeworked\" data-nid=\"");
                        @__w.Write(dr["noteid"]);
                        @__w.Write("\" style=\"float: right; margin-right: 10px; margin-top: 10px; ");
                        if (!(bool)Ticketdata.Rows[0]["timeworked"] || dr["timeworked"].ToString() == "") @__w.Write("display: none;");
                        @__w.Write("\">\r\n                                        ");
                        if (dr["timeworked"].ToString() != "") {
                            // timeworked must be integer text giving a number of minutes; anything
                            // else makes int.Parse throw. The value is held in a double so the
                            // divisions below keep their fractions before flooring.
                            double minutes = int.Parse(dr["timeworked"].ToString());

                            // Minutes are split into days, hours and leftover minutes. For
                            // example, 1510 gives days = floor(1510 / 1440) = 1, hours =
                            // floor(25.17 - 24) = 1, and minutes = 1510 - 60 - 1440 = 10.
                            int days = (int)(Math.Floor((minutes / 24 / 60)));
                            int hours = (int)Math.Floor(minutes / 60 - days * 24);
                            minutes = (int)(minutes - (hours * 60) - days * 60 * 24);

                            @__w.Write("\r\n                                            <b>&nbsp;");
                            @__w.Write(LS.Tr.Do("Worked on"));
                            @__w.Write(":&nbsp;</b>\r\n                                            <span>\r\n                                                ");
                            // Each unit is written only when it is non-zero, so 60 minutes prints
                            // just 1 followed by the hours word, and 1440 prints just 1 followed
                            // by the days word.
                            if (days != 0) { 
                                @__w.Write(days);
                                @__w.Write("&nbsp;");
                                @__w.Write(LS.Tr.Do("days"));
                                @__w.Write("&nbsp;");
                            } 
                            if (hours != 0) { 
                                @__w.Write(hours);
                                @__w.Write("&nbsp;");
                                @__w.Write(LS.Tr.Do("hours"));
                                @__w.Write("&nbsp;");
                            } 
                            if (minutes != 0) { 
                                @__w.Write(minutes);
                                @__w.Write("&nbsp;");
                                @__w.Write(LS.Tr.Do("minutes"));
                                @__w.Write("&nbsp;");
                            } 
                            @__w.Write("\r\n                                            </span>\r\n                                            <span style=\"color: #888;\">(");
                            // The name of whoever recorded the time is HTML-encoded; the date
                            // after it uses the user's full DateTimeFormat.
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["timeworkedname"].ToString()));
                            @__w.Write("&nbsp;-&nbsp;");
                            // timeworkeddate must hold a DateTime whenever timeworked is
                            // non-empty, because this cast sits outside any try block.
                            @__w.Write(((DateTime)dr["timeworkeddate"]).ToString(LS.User.Current().DateTimeFormat));
                            @__w.Write(")</span>\r\n                                        ");
                        } 
                        @__w.Write("\r\n                                    </div>\r\n                                ");
                    } 
                    @__w.Write("\r\n                                <div class=\"notetext\" data-noteid=\"");
                    @__w.Write(dr["noteid"]);
                    @__w.Write("\">");
                    // The calendar, note and appendage columns are written in that order, as they
                    // are and without encoding, so any markup they hold becomes part of the note
                    // body.
                    @__w.Write(dr["calendar"]);
                    @__w.Write(dr["note"].ToString());
                    @__w.Write(dr["appendage"].ToString());
                    @__w.Write("</div>\r\n                                ");
                    // The separator line appears only when the note has attachments, matching the
                    // paperclip test above.
                    if (((DataTable)dr["files"]).Rows.Count > 0){ 
                        @__w.Write("<hr class=\"notedatasplitter\"/>");
                    }
                    @__w.Write("\r\n                                <div class=\"notefiles\">\r\n                                    ");
                    // Each attachment row must provide fileid, uid, filename and attachmentid. The
                    // download link points to HelpdeskActions.aspx with the getattachement action,
                    // the file uid and the owning noteid.
                    foreach (DataRow  row in ((DataTable)dr["files"]).Rows) { 
                        @__w.Write("\r\n                                        <div class=\"attach\">\r\n                                            <a data-fid=\"");
                        @__w.Write(row["fileid"]);
                        @__w.Write("\" href=\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("helpdesk/HelpdeskActions.aspx?action=getattachement&fileuid=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["uid"]));
                        @__w.Write("&nid=");
                        @__w.Write(dr["noteid"]);
                        @__w.Write("\" ");
                        // When GetIcon returns picture.png, the link is marked for the lightbox.
                        // GetIcon is called again below to choose the icon image, so both uses
                        // depend on the same result.
                        if ( LS.General.GetIcon(row["filename"].ToString()) == "picture.png") { 
                            @__w.Write("rel=\"lightbox\"");
                        }
                        @__w.Write(">\r\n                                            <img align=\"absbottom\" src=\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("images/");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetIcon(row["filename"].ToString())));
                        @__w.Write("\" alt=\"\" width=\"16\" height=\"16\" />\r\n                                            ");
                        // The visible label is the Shorten result for the file name, HTML-encoded;
                        // the full name is used only for choosing the icon.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Strings.Shorten(row["filename"].ToString(),50,4)));
                        @__w.Write("</a>\r\n                                            ");
                        // The delete control carries both the attachment id and the file id, and
                        // is written only for users holding HelpdeskCanRemoveNoteAttachments.
                        if (LS.User.Current().IsInRole(LS.Enums.Permission.HelpdeskCanRemoveNoteAttachments)) { 
                            @__w.Write("\r\n                                                <a class=\"delAttachment\" href=\"#\" data-id=\"");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["attachmentid"]));
                            @__w.Write("\"  data-fileid=\"");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["fileid"]));
                            @__w.Write("\">\r\n                                                    <img align=\"absbottom\" src=\"");
                            @__w.Write(LS.General.PathPrefix());
                            @__w.Write("images/delete16.png\" alt=\"\" width=\"14\" height=\"14\" />\r\n                                                </a>\r\n                                            ");
                        } 
                        @__w.Write("\r\n                                        </div>\r\n                                    ");
                    } 
                    // Closes the note's cell, row, table and outer block, which keeps each type 2
                    // note self-contained.
                    @__w.Write("\r\n                                </div>\r\n                            </td>\r\n                        </tr>\r\n                    </tbody>\r\n                </table>\r\n            </div>\r\n        ");
                } else if ((int)dr["notetype"] == 1) { 
                    @__w.Write("\r\n            \r\n        <div id=\"notenr");
                    @__w.Write(dr["noteid"]);
                    @__w.Write("\" class=\'noteblock\' data-nid=\"");
                    @__w.Write(dr["noteid"]);
                    @__w.Write("\">\r\n            <table>\r\n                <tbody>\r\n                    <tr>\r\n                        <td width=\"45\" valign=\"top\" style=\"position: relative;\">\r\n                            ");
                    // Avatar selection is the same as for type 2 notes: username and domain when
                    // both are present, otherwise name and userid.
                    if (dr["username"].ToString() != "" && dr["userdomain"].ToString() != "") { 
                        @__w.Write("\r\n                                <img class=\"avatar\" src=\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("thumbnail.aspx?user=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(dr["username"].ToString()));
                        @__w.Write("&domain=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(dr["userdomain"].ToString()));
                        @__w.Write("&size=32&name=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(dr["name"].ToString()));
                        @__w.Write(LS.WS.HelpdeskActions.GetUserImageVersion(dr["userid"].ToString(), dr["userdomain"].ToString(), dr["username"].ToString()));
                        @__w.Write("\" alt=\"\" width=\"32\" height=\"32\" style=\"float: left;\"/>\r\n                            ");
                    } else { 
                        @__w.Write("\r\n                                <img class=\"avatar\" src=\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("thumbnail.aspx?user=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(dr["name"].ToString()));
                        @__w.Write("&size=32&uid=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["userid"]));
                        @__w.Write("&name=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(dr["name"].ToString()));
                        @__w.Write(LS.WS.HelpdeskActions.GetUserImageVersion(dr["userid"].ToString(), dr["userdomain"].ToString(), dr["username"].ToString()));
                        @__w.Write("\" alt=\"\" width=\"32\" height=\"32\" style=\"float: left;\"/>\r\n                            ");
                    } 
                    @__w.Write("\r\n                            <div class=\"notearrow");
                    // A dtype of -2 adds the outside variants of both arrow classes; any other
                    // dtype leaves just the base class.
                    @__w.Write(dr["dtype"].ToString() == "-2" ? " notearrowoutside" : "");
                    @__w.Write("\"></div>\r\n                            <div class=\"notearrow2");
                    @__w.Write(dr["dtype"].ToString() == "-2" ? " notearrow2outside" : "");
                    @__w.Write("\"></div>\r\n                            ");
                    if (((DataTable)dr["files"]).Rows.Count > 0) { 
                        @__w.Write("<img class=\"paperclip\" alt=\"\" src=\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("images/paper_clip_attachment.png\" width=\"25\" height=\"25\"/>");
                    }
                    @__w.Write("\r\n                            <img class=\"ticketispersonal\" alt=\"\" src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/imessage-32.png\" width=\"32\" height=\"32\" ");
                    // As with type 2 notes, the personal icon follows the first Ticketdata row and
                    // is hidden rather than omitted.
                    if (!(bool)Ticketdata.Rows[0]["ispersonal"]) @__w.Write("style=\"display: none;\"");
                    @__w.Write(" title=\"");
                    @__w.Write(LS.Tr.Do("Ticket is personal"));
                    @__w.Write("\"/>\r\n                        </td>\r\n                        <td valign=\"top\" class=\"");
                    // dtype -2 selects the outsidenote cell class, and every other value selects
                    // publicnote.
                    @__w.Write(dr["dtype"].ToString() == "-2" ? "outsidenote" : "publicnote");
                    @__w.Write("\">\r\n                            <div class=\"noteheader\">\r\n                                ");
                    // The author name is linked or shown as a span by the same InventoryView rule
                    // and with the same rel values as for type 2 notes.
                    if (LS.User.Current().IsInRole(LS.Enums.Permission.InventoryView)) { 
                        if (dr["username"].ToString() != "" && dr["userdomain"].ToString() != "") { 
                            @__w.Write("\r\n                                                <a style=\"font-weight: bold\" href=\"");
                            @__w.Write(LS.General.PathPrefix());
                            @__w.Write("user.aspx?username=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["username"].ToString()));
                            @__w.Write("&userdomain=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["userdomain"].ToString()));
                            @__w.Write("\" class=\"popup\" rel=\"u||");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["userdomain"].ToString()));
                            @__w.Write("||");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["username"].ToString()));
                            @__w.Write("\">");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["name"]));
                            @__w.Write("</a>\r\n                                            ");
                        } else { 
                            @__w.Write("\r\n                                                <a href=\"");
                            @__w.Write(LS.General.PathPrefix());
                            @__w.Write("hduser.aspx?uid=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["userid"]));
                            @__w.Write("\" class=\"popup clientname\" href=\"#\" rel=\"hdu||");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["userid"]));
                            @__w.Write("\" style=\"font-weight: bold;\">");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["name"]));
                            @__w.Write("</a>\r\n                                            ");
                        } 
                    } else { 
                        @__w.Write("\r\n                                            <span class=\"popup\" href=\"#\" rel=\"hdu||");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["userid"]));
                        @__w.Write("\" style=\"font-weight: bold; cursor: pointer; white-space: nowrap;\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["name"]));
                        @__w.Write("</span>\r\n                                        ");
                    } 
                    // The time-worked button uses the same rule as for type 2 notes: IsAgent() and
                    // Subtype below 3.
                    if (LS.User.Current().IsAgent() && Subtype < 3) { 
                        @__w.Write("\r\n                                    <a href=\"#\" class=\"settimeworked\" data-nid=\"");
                        @__w.Write(dr["noteid"]);
                        @__w.Write("\" style=\"");
                        if (!(bool)Ticketdata.Rows[0]["timeworked"]) @__w.Write("display: none;");
                        @__w.Write("\" title=\"");
                        @__w.Write(LS.Tr.Do("Set time worked on"));
                        @__w.Write("\"><img alt=\"\" src=\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("images/hammer.png\"/></a>\r\n                                ");
                    } 
                    if (IsAgent || dr["userid"].ToString() == LS.User.Current().UserId.ToString()) { 
                        // For public notes the history link needs Subtype below 2, not below 3.
                        // With Subtype 2, for example, edited type 2 notes show the link while
                        // edited type 1 notes do not.
                        if (bool.Parse(dr["edited"].ToString()) && Subtype < 2){ 
                            @__w.Write("<span  style=\"float: right; margin-right: 5px; margin-top: 5px; margin-left: 5px;\"><a href=\"#\" class=\"editnotehistory\" data-id=\"");
                            @__w.Write(dr["noteid"]);
                            @__w.Write("\" title=\"");
                            @__w.Write(LS.Tr.Do("Note editing history"));
                            @__w.Write("\"><img alt=\"\" src=\"");
                            @__w.Write(LS.General.PathPrefix());
                            @__w.Write("images/user_edit_info.gif\" width=\"16\" height=\"16\"/></a></span>");
                        }
                    }
                    // Four cases, each passing on its own: anonymous-note permission,
                    // internal-note permission, the agent's own note, or the user's own note.
                    // Unlike type 2 notes, all four are then gated together by Subtype below 2.
                    if ( (IsAgent && ( dr["agentid"].ToString() == "" && LS.User.Current().IsInRole(LS.Enums.Permission.HelpdeskSetHideAnonNotes))) || 
                        (IsAgent && (dr["agentid"].ToString() != "" && LS.User.Current().IsInRole(LS.Enums.Permission.HelpdeskSetHideInternalNotes))) ||
                        (IsAgent && (dr["agentid"].ToString() == LS.User.Current().AgentId.ToString())) ||
                        dr["userid"].ToString() == LS.User.Current().UserId.ToString()) { 
                        // With Subtype 2 or more no edit link is written, even for an agent
                        // holding either permission. For example, with Subtype 2 an agent holding
                        // HelpdeskSetHideAnonNotes can edit an anonymous type 2 note but not a
                        // type 1 one.
                        if (Subtype < 2) { 
                            @__w.Write("\r\n                                    <span  style=\"float: right; margin-right: 5px; margin-top: 5px; margin-left: 5px;\"><a href=\"#\" class=\"editnote\" title=\"");
                            @__w.Write(LS.Tr.Do("Edit note"));
                            @__w.Write("\" data-id=\"");
                            @__w.Write(dr["noteid"]);
                            @__w.Write("\"><img alt=\"\" src=\"");
                            @__w.Write(LS.General.PathPrefix() );
                            @__w.Write("images/user_edit.gif\" width=\"16\" height=\"16\"/></a></span>\r\n                                ");
                        }
                    }
                    @__w.Write("\r\n                                <span style=\"float: right; margin-right: 5px;\">");
                    // The same empty catch keeps a bad or missing date from ending the render; the
                    // span is just left empty.
                    try {
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(((DateTime)dr["date"]).ToString(LS.User.Current().DateFormat + " HH:mm")));
                    } catch {
                    }
                    @__w.Write("</span>\r\n                            </div>\r\n                            ");
                    // The resend button uses the same rule as for type 2 notes: IsAgent() is true
                    // and status reads 2.
                    if (LS.User.Current().IsAgent() && dr["status"].ToString() == "2")
                    { 
                        @__w.Write("\r\n                                <a style=\"float: right; margin-right: 15px;\" href=\"#\" class=\"tryresendingnote btn\" data-nid=\"");
                        @__w.Write(dr["noteid"]);
                        @__w.Write("\">");
                        @__w.Write(LS.Tr.Do("Try resending note"));
                        @__w.Write("</a>   \r\n                            ");
                    }
                    if (LS.User.Current().IsAgent())
                    { 
                        @__w.Write("\r\n                                <div class=\"notetimeworked\" data-nid=\"");
                        @__w.Write(dr["noteid"]);
                        @__w.Write("\" style=\"float: right; margin-right: 10px; margin-top: 10px; ");
                        // The block is hidden under the same two conditions as for type 2 notes,
                        // the ticket's timeworked flag or an empty value on this note.
                        if (!(bool)Ticketdata.Rows[0]["timeworked"] || dr["timeworked"].ToString() == "") @__w.Write("display: none;");
                        @__w.Write("\">\r\n                                    ");
                        if (dr["timeworked"].ToString() != ""){

                            // Int32.Parse behaves exactly like the int.Parse used for type 2
                            // notes; the value must be integer minutes.
                            double minutes = Int32.Parse(dr["timeworked"].ToString());

                            // Same split as for type 2 notes: 1510 minutes gives 1 day, 1 hour and
                            // 10 minutes.
                            int days = (int)(Math.Floor((minutes / 24 / 60)));
                            int hours = (int)Math.Floor(minutes / 60 - days * 24);
                            minutes = (int)(minutes - (hours * 60) - days * 60 * 24);

                            @__w.Write("\r\n                                        <b>&nbsp;");
                            @__w.Write(LS.Tr.Do("Worked on"));
                            @__w.Write(":&nbsp;</b>\r\n                                        <span>\r\n                                            ");
                            if (days != 0) { 
                                @__w.Write(days);
                                @__w.Write("&nbsp;");
                                @__w.Write(LS.Tr.Do("days"));
                                @__w.Write("&nbsp;");
                            } 
                            if (hours != 0) { 
                                @__w.Write(hours);
                                @__w.Write("&nbsp;");
                                @__w.Write(LS.Tr.Do("hours"));
                                @__w.Write("&nbsp;");
                            } 
                            if (minutes != 0) { 
                                @__w.Write(minutes);
                                @__w.Write("&nbsp;");
                                @__w.Write(LS.Tr.Do("minutes"));
                                @__w.Write("&nbsp;");
                            } 
                            @__w.Write("\r\n                                        </span>\r\n                                        <span style=\"color: #888;\">(");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["timeworkedname"].ToString()));
                            @__w.Write("&nbsp;-&nbsp;");
                            // As for type 2 notes, timeworkeddate must hold a DateTime whenever
                            // timeworked is set.
                            @__w.Write(((DateTime)dr["timeworkeddate"]).ToString(LS.User.Current().DateTimeFormat));
                            @__w.Write(")</span>\r\n                                    ");
                        } 
                        @__w.Write("\r\n                                </div>\r\n                            ");
                    } 
                    @__w.Write("\r\n                            <div class=\"notetext\" data-noteid=\"");
                    @__w.Write(dr["noteid"]);
                    @__w.Write("\">");
                    // The body is written from the same three unencoded columns, in the same
                    // order, as for type 2 notes.
                    @__w.Write(dr["calendar"]);
                    @__w.Write(dr["note"].ToString());
                    @__w.Write(dr["appendage"].ToString());
                    @__w.Write("</div>\r\n                            ");
                    if (((DataTable)dr["files"]).Rows.Count > 0){ 
                        @__w.Write("<hr class=\"notedatasplitter\"/>");
                    }
                    @__w.Write("\r\n                            <div class=\"notefiles\">\r\n                                ");
                    // Attachments are listed as for type 2 notes, with the same lightbox test and
                    // delete permission.
                    foreach (DataRow row in ((DataTable)dr["files"]).Rows ) { 
                        @__w.Write("\r\n                                    <div class=\"attach\">\r\n                                        <a data-fid=\"");
                        @__w.Write(row["fileid"]);
                        @__w.Write("\" href=\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("helpdesk/HelpdeskActions.aspx?action=getattachement&fileuid=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["uid"]));
                        @__w.Write("&nid=");
                        @__w.Write(dr["noteid"]);
                        @__w.Write("\" ");
                        if ( LS.General.GetIcon(row["filename"].ToString()) == "picture.png") { 
                            @__w.Write("rel=\"lightbox\"");
                        }
                        @__w.Write(">\r\n                                        <img align=\"absbottom\" src=\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("images/");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetIcon(row["filename"].ToString())));
                        @__w.Write("\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                        ");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Strings.Shorten(row["filename"].ToString(),50,4)));
                        @__w.Write("</a>\r\n                                        ");
                        if (LS.User.Current().IsInRole(LS.Enums.Permission.HelpdeskCanRemoveNoteAttachments)) { 
                            @__w.Write("\r\n                                            <a class=\"delAttachment\" href=\"#\" data-id=\"");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["attachmentid"]));
                            @__w.Write("\"  data-fileid=\"");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["fileid"]));
                            @__w.Write("\">\r\n                                                <img align=\"absbottom\" src=\"");
                            @__w.Write(LS.General.PathPrefix());
                            @__w.Write("images/delete16.png\" alt=\"\" width=\"14\" height=\"14\" />\r\n                                            </a>\r\n                                        ");
                        } 
                        @__w.Write("\r\n                                    </div>\r\n                                ");
                    } 
                    // Closes the type 1 block; rows of any other notetype add nothing to the
                    // output.
                    @__w.Write("\r\n                            </div>\r\n                        </td>\r\n                    </tr>\r\n                </tbody>\r\n            </table>\r\n        </div>\r\n    ");
                } 
            }
        }
        
        /// <summary>
        /// FrameworkInitialize。
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // The base setup runs first. __BuildControlTree then sets the encoding, the view-state
            // and event-validation flags and the render delegate, before the dependencies are
            // added and request validation is enabled.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            // Registers the wrapped list that the first constructor cached in the static field.
            this.AddWrappedFileDependencies(@__fileDependencies);
            // ValidateInput turns on request validation, so request collections such as the form,
            // query string and cookies are checked when they are read.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// GetTypeHashCode。
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Returns a fixed constant, the same for every instance of this page type.
            return -1770398530;
        }
        
        /// <summary>
        /// ProcessRequest。
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Adds nothing of its own; the base Page.ProcessRequest runs the page life cycle,
            // which ends in the render delegate above.
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
