/*
 * Renders the markup and client script for a calendar event dialog: an existing event when the
 * request carries "id", a blank or ticket-seeded new event otherwise. FrameworkInitialize calls
 * __BuildControlTree, which creates a single HtmlForm and points both the page and the form at
 * render delegates instead of child controls. On a non-postback request whose action is
 * "scheduleinfo" or "cloneevent", __Render__control1 writes the inline script and styles and then
 * renders the form. The form's delegate, __RenderfrmScheduleEvent, queries the event row, its
 * assigned agents and its teams, and writes every field prefilled from that data or from the
 * "tid", "date" and "allday" request values. The client script keeps the chosen agents and teams
 * in two objects that it serialises as JSON into the hidden "agents" and "teams" inputs, which are
 * posted together with the other form fields.
 */
using System;
using System.Data;
using System.Linq;

namespace ASP
{
/// <summary>
/// Page handler for the calendar event dialog. The class is not partial, so frmScheduleEvent and
/// the other members it uses without declaring them come from the global Calendar_CalendarActions
/// base. This class adds only building and rendering of the control tree.
/// </summary>
public class calendar_calendaractions_aspx : global::Calendar_CalendarActions, System.Web.IHttpHandler
{
    public calendar_calendaractions_aspx() {
        // Sets the app-relative path of the .aspx file, which the page uses to resolve relative
        // virtual paths and to place itself in the application.
        base.AppRelativeVirtualPath = "~/Calendar/CalendarActions.aspx";
    }

    /// <summary>
    /// Builds the one form control of the page. The form gets its id, POST method, multipart
    /// encoding and a fixed size, and its content comes from the __RenderfrmScheduleEvent delegate
    /// rather than parsed child controls. It stores the control in frmScheduleEvent and returns it
    /// so __BuildControlTree can add it as the page's first and only child.
    /// </summary>
    private System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmScheduleEvent() {
        System.Web.UI.HtmlControls.HtmlForm @__ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
        @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
        }
        else {
        @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
        }
        // The inherited field is assigned before the form is configured, so anything that reads
        // frmScheduleEvent sees the same instance that is added to the page.
        this.frmScheduleEvent = @__ctrl;
        // The client script scopes its selectors with "#frmScheduleEvent", for example the
        // datepicker setup, the change handler that refreshes the summary, and the description
        // counter. Renaming this id breaks those selectors.
        @__ctrl.ID = "frmScheduleEvent";
        @__ctrl.Method = "post";
        // With multipart encoding every field, including the JSON held in the hidden agents and
        // teams inputs, is posted as a separate part. Request[...] and Request.Form read multipart
        // fields the same way as urlencoded ones.
        @__ctrl.Enctype = "multipart/form-data";
        ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "height: 625px; width: 661px;");
        // HtmlForm still writes its own opening and closing tags. Everything between them comes
        // from __RenderfrmScheduleEvent, which gets the writer and this form as
        // parameterContainer.
        @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderfrmScheduleEvent));
        return @__ctrl;
    }
    
    /// <summary>
    /// Writes the inner HTML of the form. It first resolves editability and loads three tables
    /// keyed by Request["id"] (the event row, assigned agents, assigned teams), plus the event
    /// types. Then it writes either the full field table or, when an id matches no row, a script
    /// that reports deletion. Every field honours the editable flag by adding a disabled attribute
    /// or class, and every selection is decided by comparing the string form of a column against
    /// the option value.
    /// </summary>
    private void __RenderfrmScheduleEvent(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
        __w.Write("\r\n");
        // A new event, with no id, is always editable. Only an existing event asks the controller
        // whether the current user may change it.
        bool editable = true;
        // ev stays null for new events. The take-ownership check below tests for null before it
        // dereferences ev.
        LS.Models.Helpdesk.Event ev = null;
        // The presence of "id" decides between the existing-event and new-event branches all
        // through the method. An empty id string still counts as present here.
        if (Request["id"] != null) 
        {
            // int.Parse throws on a non-numeric id, so such a request fails before any markup
            // beyond the leading line break is written.
            ev = LS.Controllers.Helpdesk.EventController.GetCachedEvent(int.Parse(Request["id"]));
            editable = LS.Controllers.Helpdesk.EventController.IsEventEditable(ev);
        }
        // Loads the event with optional joins: the creator's user name, the repeat rule, the
        // linked ticket's subject, and the name of the user who last altered it (aliased name2).
        // Rows without a repeat or ticket get DBNull in those columns, which is why later checks
        // compare the column's ToString() with "". Without an id the parameter is "0", and only
        // the first row is ever read.
        System.Data.DataTable dat = LS.DB.ExecuteDataset(@"SELECT htblschedule.title, htblschedule.description, htblschedule.[date], htblschedule.[enddate], htblschedule.typeid, htblschedule.allday,
                                        htblschedule.createdby, htblusers.name, htblschedule.status, htblschedule.ticketid, htblschedulerepeat.repeatid, htblschedulerepeat.repeattype, htblschedulerepeat.amount, htblschedulerepeat.dayofmonth, 
                                        htblschedulerepeat.ends, htblschedulerepeat.occurrences, htblschedulerepeat.weekdays, htblschedulerepeat.day, htblschedulerepeat.enddate AS repeatenddate,
                                        htblticket.subject, htblschedule.reminder, htblschedule.[public], htblusers_2.name AS name2 FROM htblschedule 
                                        LEFT JOIN htblagents ON htblagents.agentid = htblschedule.createdBy
                                        LEFT JOIN htblusers ON htblusers.userid = htblagents.userid 
                                        LEFT JOIN htblschedulerepeat ON htblschedule.scheduleid = htblschedulerepeat.scheduleid 
                                        LEFT JOIN htblticket ON htblticket.ticketid = htblschedule.ticketid 
                                        LEFT JOIN htblusers AS htblusers_2 ON htblusers_2.userid = htblschedule.alteredby
                                        WHERE htblschedule.scheduleid=@p1", 
                                        LS.DB.NewDBParameter("@p1", Request["id"] ?? "0"));
        // Agents already assigned to the event, with their editAllowed flag and active state,
        // ordered by name. The inner joins drop assignments whose agent or user row is missing.
        // This table both removes agents from the pickable lists and fills the Selected list when
        // an event is edited.
        System.Data.DataTable agents = LS.DB.ExecuteDataset(@"SELECT htblscheduleagents.AgentID, htblscheduleagents.editAllowed, htblusers.name, htblagents.active FROM htblscheduleagents 
                                        JOIN htblagents on htblagents.agentid = htblscheduleagents.AgentID
                                        JOIN htblusers on htblusers.userid = htblagents.userid
                                        JOIN htblschedule on htblschedule.scheduleid = htblscheduleagents.ScheduleID
                                        WHERE htblschedule.scheduleid = @scheduleid
                                        ORDER BY htblusers.name", 
                                        LS.DB.NewDBParameter("@scheduleid", Request["id"] ?? "0"));
        // Teams already assigned to the event, with editAllowed and the team colour used to style
        // the row. Like the agents query, an absent id queries schedule "0".
        System.Data.DataTable teams = LS.DB.ExecuteDataset(@"SELECT htblscheduleteams.TeamID, htblscheduleteams.editAllowed, htblteams.color, htblteams.teamname FROM htblscheduleteams 
                                        JOIN htblschedule on htblschedule.scheduleid = htblscheduleteams.ScheduleID
                                        JOIN htblteams on htblteams.teamid = htblscheduleteams.teamid
                                        WHERE htblschedule.scheduleid = @scheduleid
                                        ORDER BY htblteams.teamname", 
                                        LS.DB.NewDBParameter("@scheduleid", Request["id"] ?? "0"));

        // Event types sorted by their GetNameTranslation text, so the Type dropdown lists them
        // alphabetically by displayed name. The result is copied into a new dictionary keyed as in
        // the cached source.
        var types = LS.Controllers.Helpdesk.EventTypeController.GetClonedCachedEventTypes()
                                    .OrderBy(x => x.Value.GetNameTranslation())
                                    .ToDictionary(key => key.Key, key => key.Value);

        // The form is written when the event row exists or when no id was given. An id that
        // matches no row goes to the final else branch, which writes only a script that reports
        // the deletion and removes the dialog.
        if (dat.Rows.Count > 0 || Request["id"] == null) {
            __w.Write("\r\n    <table width=\"100%\">\r\n    ");
            // The delete button, take-ownership button, owner row and last-altered row exist only
            // for existing events. Because of the row-count test above, dat.Rows[0] is guaranteed
            // to exist inside this block.
            if (Request["id"] != null) {
                __w.Write("\r\n        <tr>\r\n            <td>\r\n            </td>\r\n            <td>\r\n                  <a href=\"#\" id=\"deleteevent\" class=\"btn\" style=\"float: right; ");
                // The delete link is hidden with CSS rather than left out, so the client
                // enableEdit function can reveal it with $("#deleteevent").show() after the user
                // takes ownership.
                if (!editable) {
                    __w.Write("display: none;");
                }
                __w.Write("\">\r\n                    <img align=\"absbottom\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/delete16.png\" alt=\"\" width=\"16\" height=\"16\" />&nbsp;");
                __w.Write(LS.Tr.Do("Delete", LS.Tr.TranslationEncoding.HtmlEncode));
                __w.Write("</a>\r\n                \r\n                ");
                // Take ownership is offered only when the event was loaded, the user holds the
                // EditCalendarEvent permission, and the controller reports the user as team lead
                // of the event's creator. The nested test then leaves it out when the user already
                // is the creator.
                if (ev != null && LS.User.Current().IsInRole(LS.Enums.Permission.EditCalendarEvent) && LS.Controllers.Helpdesk.EventController.IsTeamleadOfCreator(ev.EventID)) {
                    // A null Creator counts as "not me", so an event without a creator agent still
                    // shows the button to a qualifying team lead.
                    if (ev.Creator == null || ev.Creator.AgentID != LS.User.Current().AgentId) {
                        __w.Write("<a href=\"#\" id=\"makeMeCreator\" class=\"btn\" style=\"float: right; margin-right: 10px\" data-eventid=\"");
                        // The event id goes into data-eventid, where the #makeMeCreator click
                        // handler reads it with $(this).data("eventid") and sends it to the
                        // makemecreator action.
                        __w.Write(System.Web.HttpUtility.HtmlEncode(Request["id"]));
                        __w.Write("\">\r\n                    <img align=\"absbottom\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/agent_transfer.png\" alt=\"\" width=\"16\" height=\"16\" />&nbsp;");
                        __w.Write(LS.Tr.Do("Take ownership", LS.Tr.TranslationEncoding.HtmlEncode));
                        __w.Write("</a>\r\n                ");
                    }
                }
                // The owner cell keeps the id creatorCell, so the client code can replace its text
                // with the current user's display name after a successful take-ownership request.
                __w.Write("\r\n                \r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>\r\n                <label>\r\n                    ");
                __w.Write(LS.Tr.Do("Owner", LS.Tr.TranslationEncoding.HtmlEncode));
                __w.Write("</label>\r\n            </td>\r\n            <td id=\"creatorCell\">\r\n                ");
                // The creator name comes from a LEFT JOIN, so a missing agent or user yields
                // DBNull, whose ToString() is "". Any blank or whitespace-only name is shown as
                // "System". For example, a createdby value that matches no agent displays
                // "System".
                __w.Write(System.Web.HttpUtility.HtmlEncode(!string.IsNullOrWhiteSpace(dat.Rows[0]["name"].ToString()) ? dat.Rows[0]["name"] : "System"));
                __w.Write("\r\n            </td>\r\n        </tr>\r\n        ");
                // name2 is DBNull when alteredby matches no user, and DBNull.ToString() returns
                // "", so the Last altered by row only appears when a name was joined.
                if (dat.Rows[0]["name2"].ToString() != "") {
                    __w.Write("\r\n            <tr>\r\n            <td>\r\n                <label>\r\n                    ");
                    __w.Write(LS.Tr.Do("Last altered by", LS.Tr.TranslationEncoding.HtmlEncode));
                    __w.Write("</label>\r\n            </td>\r\n            <td>\r\n                ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(dat.Rows[0]["name2"]));
                    __w.Write("\r\n            </td>\r\n        </tr> \r\n        ");
                }
            }
            // From here on the rows are written for both new and existing events. Each branch
            // below chooses its initial value from the event row when present, or else from
            // request values.
            __w.Write("\r\n        <tr>\r\n            <td style=\"width: 170px;\">\r\n                <label for=\"title\">");
            __w.Write(LS.Tr.Do("Title", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</label>\r\n            </td>\r\n            <td>\r\n                ");
            // Title priority: the stored title of an existing event, then a title built from the
            // ticket given by "tid", then empty. For example, tid=42 with subject "Printer"
            // produces "#42: Printer".
            string title = "";
            if (dat.Rows.Count > 0) {
                title = (string)dat.Rows[0]["title"];
            } else if (Request["tid"] != null) {
                // int.Parse on tid throws for non-numeric input, and the ticket lookup runs
                // without the access check that the Ticket cell applies further down.
                title = "#" + Request["tid"] + ": " + LS.Controllers.Helpdesk.TicketController.GetTicket(int.Parse(Request["tid"])).Subject;
            }
            __w.Write("\r\n                <input id=\"title\" data-testid=\"input-title\" type=\"text\" name=\"title\" value=\"");
            // The title is HTML-encoded because it is placed inside a double-quoted value
            // attribute.
            __w.Write(System.Web.HttpUtility.HtmlEncode(title));
            __w.Write("\" style=\"width: 100%;\" class=\"required stylish\" ");
            if (!editable) {
                __w.Write("disabled");
            }
            __w.Write("/>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                <label for=\"description\">");
            __w.Write(LS.Tr.Do("Description", LS.Tr.TranslationEncoding.HtmlEncode));
            // The maxlength of 1000 matches the counter script, which shows the "Maximum 1000
            // characters" message once the remaining length reaches zero.
            __w.Write("</label>\r\n            </td>\r\n            <td>\r\n                <textarea id=\"description\" name=\"description\" rows=\"5\" cols=\"36\" maxlength=\"1000\" style=\"width: 100%;\"\r\n                        class=\"stylish\" ");
            if (!editable) {
                __w.Write("disabled");
            }
            __w.Write(">");
            // The description is HTML-encoded between the textarea tags. For a new event an empty
            // string is written, so the textarea starts blank.
            __w.Write(System.Web.HttpUtility.HtmlEncode(dat.Rows.Count > 0 ? dat.Rows[0]["description"] : ""));
            __w.Write("</textarea><span id=\"counter\" style=\"display: none;\"></span>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>\r\n                <label for=\"type\" style=\"margin-top: -6px;\">\r\n                    ");
            __w.Write(LS.Tr.Do("Type", LS.Tr.TranslationEncoding.HtmlEncode));
            // Fixed width so the LSSlimSelect plugin, applied to #type in the client ready
            // handler, lays out the same as the reminder select.
            __w.Write("</label>\r\n            </td>\r\n            <td>\r\n                <select id=\"type\" name=\"type\" class=\"stylish\" style=\"width: 248px\" ");
            if (!editable) {
                __w.Write("disabled");
            }
            __w.Write(">\r\n                    ");
            // Writes one option per event type, coloured with the type's Color and valued by
            // EventTypeID, which is what the form posts as "type".
            foreach (var type in types.Values) {
                __w.Write("\r\n                    <option value=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(type.EventTypeID));
                __w.Write("\" style=\"color: ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(type.Color));
                __w.Write("\" ");
                // Existing events select the type whose id equals typeid. New events select the
                // type flagged IsDefault. The empty catch swallows failures of the int cast, for
                // example a DBNull typeid, so that the option is written without a selection and
                // the browser falls back to the first option.
                try { if ((dat.Rows.Count > 0 && type.EventTypeID == (int)dat.Rows[0]["typeid"])
                        || (dat.Rows.Count == 0 && type.IsDefault)){
                    __w.Write("selected=\"selected\"\r\n                        ");
                }} catch {}
                __w.Write(">\r\n                        ");
                // The option text is the same GetNameTranslation value that decided the sort
                // order, so the visible order is alphabetical.
                __w.Write(System.Web.HttpUtility.HtmlEncode(type.GetNameTranslation()));
                __w.Write("</option>\r\n                    ");
            }
            // The Ticket cell has the id scheduletickettd, so the client change and remove
            // handlers can replace its whole content.
            __w.Write("\r\n                </select>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                <label for=\"changescheduleticket\">");
            __w.Write(LS.Tr.Do("Ticket", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</label>\r\n            </td>\r\n            <td id=\"scheduletickettd\">\r\n                ");
            // Three cases. A "tid" on the request (a new event started from a ticket) shows the
            // ticket number, with the subject only when the user has access, and no buttons. An
            // existing event with a linked ticket shows a link or the bare number, plus Remove and
            // Change when editable. Any other case shows a Select button.
            if (Request["tid"] != null) {
                // Without ticket access only the encoded number is shown, so the subject is not
                // revealed to users who may not open the ticket.
                if (LS.Controllers.Helpdesk.TicketController.HasTicketAccess(int.Parse(Request["tid"]))) {
                    __w.Write("\r\n                                    <div style=\"color: #00A1FF;width: 230px; overflow: hidden; white-space: normal; text-overflow: ellipsis\">#");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(Request["tid"]));
                    __w.Write(": ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Controllers.Helpdesk.TicketController.GetTicket(int.Parse(Request["tid"])).Subject));
                    __w.Write("</div>\r\n                            ");
                } else {
                    __w.Write("\r\n                                    <span style=\"color: #00A1FF;\">#");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(Request["tid"]));
                    __w.Write("</span>\r\n                            ");
                }
            } else if ((dat.Rows.Count > 0 ? dat.Rows[0]["subject"].ToString() : "") != "") {
                // This branch is entered only when the joined subject is non-empty, which implies
                // a linked ticket. The ticketid cast then applies to a non-null value.
                if (LS.Controllers.Helpdesk.TicketController.HasTicketAccess((int)dat.Rows[0]["ticketid"])) {
                    __w.Write("\r\n                                <a href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("helpdesk/Ticket.aspx?tid=");
                    // ticketid is written without encoding. It is the same column the surrounding
                    // code casts to int.
                    __w.Write(dat.Rows[0]["ticketid"]);
                    __w.Write("\" style=\"white-space: normal;\">#");
                    __w.Write(dat.Rows[0]["ticketid"]);
                    __w.Write(":&nbsp;");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(dat.Rows[0]["subject"]));
                    __w.Write("</a>\r\n                        ");
                } else {
                    // Users without access see only the ticket number and no link to the ticket
                    // page.
                    __w.Write("\r\n                                <span style=\"color: #00A1FF;\">#");
                    __w.Write(dat.Rows[0]["ticketid"]);
                    __w.Write("</span>\r\n                        ");
                }
                // Remove and Change are written only for editable events. Their ids are bound by
                // delegated document handlers in the page script, so they also work after the cell
                // has been rebuilt on the client.
                __w.Write("\r\n                        <br/>\r\n                        ");
                if (editable) {
                    __w.Write("\r\n                            <a href=\"#\" id=\"deletescheduleticket\" class=\"btn\" style=\"margin-top: 5px; margin-right: 5px;\"><img align=\"absbottom\" alt=\"\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/delete16.png\" width=\"16\" height=\"16\"/>&nbsp;");
                    __w.Write(LS.Tr.Do("Remove", LS.Tr.TranslationEncoding.HtmlEncode));
                    __w.Write("</a>\r\n                            <a href=\"#\" id=\"changescheduleticket\" class=\"btn\" style=\"margin-top: 5px;\"><img align=\"absbottom\" alt=\"\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/page_edit.png\" width=\"16\" height=\"16\"/>&nbsp;");
                    __w.Write(LS.Tr.Do("Change", LS.Tr.TranslationEncoding.HtmlEncode));
                    __w.Write("</a>\r\n                        ");
                }
            } else {
                // The Select button keeps its changescheduleticket id in every case. For a
                // non-editable event it only gets the disabled class, which the client enableEdit
                // function removes.
                __w.Write("\r\n                        <a href=\"#\" id=\"changescheduleticket\" class=\"btn ");
                if (!editable) {
                    __w.Write("disabled");
                }
                __w.Write("\"><img align=\"absbottom\" alt=\"\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/page_edit.png\" width=\"16\" height=\"16\"/>&nbsp;");
                __w.Write(LS.Tr.Do("Select", LS.Tr.TranslationEncoding.HtmlEncode));
                __w.Write("</a>\r\n                    ");
            }
            __w.Write("\r\n                <br class=\"clear\"/>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>\r\n            <td valign=\"top\">\r\n                ");
            // All-day checkbox: an existing event reads the allday column, a new event reads
            // allday=1 from the request. The client ready and change handlers disable both time
            // inputs while it is checked.
            if (Request["id"] != null) {
                // The id and name "alllday" must match the #alllday selectors in the client script
                // and the for attribute of the label below. Change them together.
                __w.Write("\r\n                <input id=\"alllday\" name=\"alllday\" type=\"checkbox\" style=\"margin-left: 0px;\" ");
                // The bool cast requires a non-null allday column. The row-count test keeps it
                // from running for new events.
                if (dat.Rows.Count > 0 && (bool)dat.Rows[0]["allday"]) {
                    __w.Write("checked=\"checked\"\r\n                    ");
                }
                if (!editable) {
                    __w.Write("disabled");
                }
                __w.Write("/>\r\n                ");
            } else { 
                __w.Write("\r\n                <input id=\"alllday\" style=\"margin-left: 0px;\" name=\"alllday\" type=\"checkbox\" ");
                try {
                    // Only the exact string "1" checks the box. A missing allday value is null, so
                    // the comparison is false.
                    if (Request["allday"] == "1"){
                        __w.Write("checked=\"checked\"\r\n                    ");
                    }
                } catch (Exception) {}
                if (!editable) {
                    __w.Write("disabled");
                }
                __w.Write("/>\r\n                ");
            }
            __w.Write("\r\n                <label style=\"white-space: nowrap;\" for=\"alllday\">\r\n                    ");
            // The label text is passed through UCaseFirst after encoding, so it starts with a
            // capital letter whatever case the string has.
            __w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("All day", LS.Tr.TranslationEncoding.HtmlEncode)));
            __w.Write("</label>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>\r\n                <label for=\"startdate\" style=\"margin-top: -6px;\">\r\n                    ");
            __w.Write(LS.Tr.Do("Start", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</label>\r\n            </td>\r\n            <td>\r\n                ");
            // Start date and time for an existing event come from the date column. The date uses
            // the current user's DateFormat and the time uses "HH:mm". Any failure falls to a
            // catch branch that writes the current moment through Response instead of __w.
            if (Request["id"] != null) {
                __w.Write("\r\n                <input class=\"datepicker stylish start\" style=\"width: 106px;\" type=\"text\" id=\"startdate\"\r\n                    value=\"");
                try {
                    // The DateTime cast throws for a DBNull date, and the catch then supplies
                    // today's date in the user format.
                    __w.Write(((DateTime)dat.Rows[0]["date"]).ToString(LS.User.Current().DateFormat));
                } catch (Exception) {
                    Response.Write(DateTime.Now.ToString(LS.User.Current().DateFormat));
                }
                __w.Write("\"\r\n                    name=\"startdate\" ");
                if (!editable) {
                    __w.Write("disabled");
                }
                __w.Write("/>\r\n                &nbsp;<input style=\"width: 107px; margin: 0 auto;\" id=\"txtStart\" name=\"txtStart\" class=\"time stylish start\"\r\n                    value=\"");
                try {
                    // The time is re-parsed from the column's string form rather than cast, so a
                    // value that fails to parse also lands in the catch.
                    __w.Write(DateTime.Parse(dat.Rows[0]["date"].ToString()).ToString("HH:mm"));
                } catch (Exception) {
                    Response.Write(DateTime.Now.ToString("HH:mm"));
                }
                __w.Write("\" ");
                if (!editable) {
                    __w.Write("disabled");
                }
                __w.Write("/>\r\n                ");
            } else { 
                // For a new event the start comes from the "date" request value. DateTime.Parse
                // throws when date is missing (null) or unparseable, and that leads to the
                // current-time fallback.
                __w.Write("\r\n                <input class=\"datepicker stylish start\" style=\"width: 106px;\" type=\"text\" id=\"startdate\"\r\n                    value=\"");
                try {
                    // The date is parsed with the current culture and written in the user's
                    // DateFormat, so the request value and the displayed value may use different
                    // formats.
                    __w.Write(DateTime.Parse(Request["date"]).ToString(LS.User.Current().DateFormat));
                } catch (Exception) {
                    Response.Write(DateTime.Now.ToString(LS.User.Current().DateFormat));
                }
                __w.Write("\"\r\n                    name=\"startdate\" ");
                if (!editable) {
                    __w.Write("disabled");
                }
                __w.Write("/>\r\n                &nbsp;<input style=\"width: 107px; margin: 0 auto;\" id=\"txtStart\" name=\"txtStart\" class=\"time stylish start\"\r\n                    value=\"");
                try {
                    // The start time uses the time part of the "date" value. For example, a date
                    // value carrying 09:00 gives a start field of 09:00.
                    __w.Write(DateTime.Parse(Request["date"]).ToString("HH:mm"));
                } catch (Exception) {
                    Response.Write(DateTime.Now.ToString("HH:mm"));
                }
                __w.Write("\" ");
                if (!editable) {
                    __w.Write("disabled");
                }
                __w.Write("/>\r\n                ");
            }
            __w.Write("\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>\r\n                <label for=\"enddate\" style=\"margin-top: -6px;\">\r\n                    ");
            __w.Write(LS.Tr.Do("End", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</label>\r\n            </td>\r\n            <td>\r\n                ");
            // The end fields follow the same pattern as the start fields but read the enddate
            // column. Their time uses InvariantCulture, and the fallback time is one hour after
            // now.
            if (Request["id"] != null) {
                __w.Write("\r\n                <input class=\"datepicker stylish end\" style=\"width: 106px;\" type=\"text\" id=\"enddate\"\r\n                    value=\"");
                try {
                    // The DateTime cast of enddate throws for DBNull, and the catch then writes
                    // today's date.
                    __w.Write(((DateTime)dat.Rows[0]["enddate"]).ToString(LS.User.Current().DateFormat));
                } catch (Exception) {
                    Response.Write(DateTime.Now.ToString(LS.User.Current().DateFormat));
                }
                __w.Write("\"\r\n                    name=\"enddate\" ");
                if (!editable) {
                    __w.Write("disabled");
                }
                __w.Write(" />\r\n                &nbsp;<input style=\"width: 107px; margin: 0 auto;\" id=\"txtEnd\" name=\"txtEnd\" class=\"time stylish end\"\r\n                    value=\"");
                try {
                    __w.Write(DateTime.Parse(dat.Rows[0]["enddate"].ToString()).ToString("HH:mm", System.Globalization.CultureInfo.InvariantCulture));
                } catch (Exception) {
                    Response.Write(DateTime.Now.AddHours(1).ToString("HH:mm"));
                }
                __w.Write("\" ");
                if (!editable) {
                    __w.Write("disabled");
                }
                __w.Write("/>\r\n                ");
            } else {
                // A new event's end date is the same day as its start. Only the end time differs,
                // depending on the all-day flag.
                __w.Write("\r\n                <input class=\"datepicker stylish end\" style=\"width: 106px;\" type=\"text\" id=\"enddate\"\r\n                    value=\"");
                try {
                    // The end date shows the parsed "date" value without adding the hour used for
                    // the end time.
                    __w.Write(DateTime.Parse(Request["date"]).ToString(LS.User.Current().DateFormat));
                } catch (Exception) {
                    Response.Write(DateTime.Now.ToString(LS.User.Current().DateFormat));
                }
                __w.Write("\"\r\n                    name=\"enddate\" />\r\n                &nbsp;<input style=\"width: 107px; margin: 0 auto;\" id=\"txtEnd\" name=\"txtEnd\" class=\"time stylish end\"\r\n                    value=\"");
                try {
                    // A timed new event ends one hour after its start, while an all-day event ends
                    // at the same time. For example, a date at 09:00 gives an end of 10:00, or
                    // 09:00 when allday=1.
                    __w.Write(((Request["allday"] != "1") ? DateTime.Parse(Request["date"]).AddHours(1) : DateTime.Parse(Request["date"])).ToString("HH:mm", System.Globalization.CultureInfo.InvariantCulture));
                } catch (Exception) {
                    Response.Write(DateTime.Now.AddHours(1).ToString("HH:mm"));
                }
                __w.Write("\" ");
                if (!editable) {
                    __w.Write("disabled");
                }
                __w.Write("/>\r\n                ");
            }
            __w.Write("\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>\r\n                <label for=\"reminder\" style=\"margin-top: -6px;\">\r\n                    ");
            __w.Write(LS.Tr.Do("Reminder", LS.Tr.TranslationEncoding.HtmlEncode));
            // Reminder options are valued in minutes, with -1 for none. Each option is selected by
            // comparing the reminder column's string with its value, so a stored value that is not
            // in the list selects nothing and the browser shows the first option, None.
            __w.Write("</label>\r\n            </td>\r\n            <td>\r\n                <select id=\"reminder\" name=\"reminder\" class=\"stylish\" style=\"width: 248px\" ");
            if (!editable) {
                __w.Write("disabled");
            }
            // Value -1 stands for no reminder. It is also what an existing event with a DBNull
            // reminder shows, since "" matches no option.
            __w.Write(">\r\n                    <option value=\"-1\">");
            __w.Write(LS.Tr.Do("None", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</option>\r\n                    <option ");
            if (dat.Rows.Count > 0 && dat.Rows[0]["reminder"].ToString() == "0") {
                __w.Write("selected=\"selected\"");
            }
            __w.Write(" value=\"0\">0 ");
            __w.Write(LS.Tr.Do("minutes", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</option>\r\n                    <option ");
            if (dat.Rows.Count > 0 && dat.Rows[0]["reminder"].ToString() == "5") {
                __w.Write("selected=\"selected\"");
            }
            __w.Write(" value=\"5\">5 ");
            __w.Write(LS.Tr.Do("minutes", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</option>\r\n                    <option ");
            if (dat.Rows.Count > 0 && dat.Rows[0]["reminder"].ToString() == "10") {
                __w.Write("selected=\"selected\"");
            }
            __w.Write(" value=\"10\">10 ");
            __w.Write(LS.Tr.Do("minutes", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</option>\r\n                    <option ");
            // A new event, with no row, pre-selects 15 minutes. This is the only option with a
            // default for that case.
            if ((dat.Rows.Count > 0 && dat.Rows[0]["reminder"].ToString() == "15")
                    || dat.Rows.Count == 0){
                __w.Write("selected=\"selected\"");
            }
            __w.Write(" value=\"15\">15 ");
            __w.Write(LS.Tr.Do("minutes", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</option>\r\n                    <option ");
            if (dat.Rows.Count > 0 && dat.Rows[0]["reminder"].ToString() == "30") {
                __w.Write("selected=\"selected\"");
            }
            __w.Write(" value=\"30\">30 ");
            __w.Write(LS.Tr.Do("minutes", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</option>\r\n                    <option ");
            if (dat.Rows.Count > 0 && dat.Rows[0]["reminder"].ToString() == "60") {
                __w.Write("selected=\"selected\"");
            }
            __w.Write(" value=\"60\">1 ");
            __w.Write(LS.Tr.Do("hour", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</option> \r\n                    ");
            // Writes the hourly options from 2 to 11 hours. For example, i=2 writes value 120
            // labelled "2 hours", and i=11 writes 660. The fixed options that follow continue at
            // 720.
            for (int i = 2; i < 12; i++) {
                __w.Write("\r\n                        <option ");
                if (dat.Rows.Count > 0 && dat.Rows[0]["reminder"].ToString() == (i * 60).ToString()) {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(" value=\"");
                // The value is minutes (i * 60). The label shows i hours, and the selection test
                // compares the same product as a string.
                __w.Write(i * 60);
                __w.Write("\">");
                __w.Write(i);
                __w.Write(" ");
                __w.Write(LS.Tr.Do("hours", LS.Tr.TranslationEncoding.HtmlEncode));
                __w.Write("</option>    \r\n                    ");
            }
            __w.Write("\r\n                    <option ");
            if (dat.Rows.Count > 0 && dat.Rows[0]["reminder"].ToString() == "720") {
                __w.Write("selected=\"selected\"");
            }
            // 720 minutes is twelve hours, shown as half a day. 1080 is then shown as 18 hours, in
            // ascending minute order.
            __w.Write(" value=\"720\">0.5 ");
            __w.Write(LS.Tr.Do("days", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</option>\r\n                    <option ");
            if (dat.Rows.Count > 0 && dat.Rows[0]["reminder"].ToString() == "1080") {
                __w.Write("selected=\"selected\"");
            }
            __w.Write(" value=\"1080\">18 ");
            __w.Write(LS.Tr.Do("hours", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</option>\r\n                    <option ");
            if (dat.Rows.Count > 0 && dat.Rows[0]["reminder"].ToString() == "1440") {
                __w.Write("selected=\"selected\"");
            }
            __w.Write(" value=\"1440\">1 ");
            __w.Write(LS.Tr.Do("day", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</option>\r\n                    <option ");
            if (dat.Rows.Count > 0 && dat.Rows[0]["reminder"].ToString() == "2880") {
                __w.Write("selected=\"selected\"");
            }
            __w.Write(" value=\"2880\">2 ");
            __w.Write(LS.Tr.Do("days", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</option>\r\n                    <option ");
            if (dat.Rows.Count > 0 && dat.Rows[0]["reminder"].ToString() == "4320") {
                __w.Write("selected=\"selected\"");
            }
            __w.Write(" value=\"4320\">3 ");
            __w.Write(LS.Tr.Do("days", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</option>\r\n                    <option ");
            if (dat.Rows.Count > 0 && dat.Rows[0]["reminder"].ToString() == "5760") {
                __w.Write("selected=\"selected\"");
            }
            __w.Write(" value=\"5760\">4 ");
            __w.Write(LS.Tr.Do("days", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</option>\r\n                    <option ");
            // 10080 minutes is seven days and 20160 is fourteen, the week and two-week options
            // that close the list.
            if (dat.Rows.Count > 0 && dat.Rows[0]["reminder"].ToString() == "10080") {
                __w.Write("selected=\"selected\"");
            }
            __w.Write(" value=\"10080\">1 ");
            __w.Write(LS.Tr.Do("week", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</option>\r\n                    <option ");
            if (dat.Rows.Count > 0 && dat.Rows[0]["reminder"].ToString() == "20160") {
                __w.Write("selected=\"selected\"");
            }
            __w.Write(" value=\"20160\">2 ");
            __w.Write(LS.Tr.Do("weeks", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</option>\r\n                </select>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td style=\"vertical-align: top\"><label for=\"repeat\">");
            __w.Write(LS.Tr.Do("Repeat", LS.Tr.TranslationEncoding.HtmlEncode));
            // Repeat is checked only when the LEFT JOIN found a repeat row (repeatid not ""). The
            // client repeatChange function shows or hides #repeatdiv from this box on load and on
            // change.
            __w.Write("</label></td>\r\n            <td>\r\n                <input type=\"checkbox\" id=\"repeat\" name=\"repeat\" style=\"margin-left: 0px\" ");
            if (dat.Rows.Count > 0 && dat.Rows[0]["repeatid"].ToString() != "") {
                __w.Write("checked=\"checked\" ");
            }
            if (!editable) {
                __w.Write("disabled");
            }
            // The repeat panel is always written, with every sub-row. Which rows appear is decided
            // only on the client by repeatChange, repeattypeChange and repeatbyChange.
            __w.Write("/>\r\n                <table style=\"border-collapse: collapse;\" id=\"repeatTbl\">\r\n                    <tr>\r\n                        <td valign=\"top\" style=\"padding-left: 0\">\r\n                            <div style=\"position: relative; width: 330px;z-index: 1000\" id=\"repeatdiv\">\r\n                                <table style=\"border-collapse: separate; display: block; background-color: #FBFBFB; border-radius: 3px; padding: 5px;border: 1px solid #D0D0D0; width: 396px;\">\r\n                                    <tr>\r\n                                        <td>\r\n                                            <label>\r\n                                                ");
            // #repeatsummary starts empty. setSummary fills it on ready and after each change of
            // any input or select in the form.
            __w.Write(LS.Tr.Do("Summary", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</label>\r\n                                        </td>\r\n                                        <td colspan=\"2\">\r\n                                            <div id=\"repeatsummary\" style=\"font-weight: bold;\">\r\n                                            </div>\r\n                                        </td>\r\n                                    </tr>\r\n                                    <tr>\r\n                                        <td>\r\n                                            <label for=\"repeattype\">\r\n                                                ");
            __w.Write(LS.Tr.Do("Type", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</label>\r\n                                        </td>\r\n                                        <td colspan=\"2\">\r\n                                            <select id=\"repeattype\" name=\"repeattype\" style=\"width: 180px;\" class=\"stylish\" ");
            if (!editable) {
                __w.Write("disabled");
            }
            // Repeat type values 1 to 4 (daily, weekly, monthly, yearly) are the same strings the
            // client switch statements test, where '2', '3' and '4' are handled and anything else
            // counts as daily.
            __w.Write(">\r\n                                                <option value=\"1\" ");
            if (dat.Rows.Count > 0 && dat.Rows[0]["repeattype"].ToString() == "1") {
                __w.Write("selected=\"selected\"\r\n                                                    ");
            }
            __w.Write(">\r\n                                                    ");
            __w.Write(LS.Tr.Do("Daily", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</option>\r\n                                                <option value=\"2\" ");
            if (dat.Rows.Count > 0 && dat.Rows[0]["repeattype"].ToString() == "2") {
                __w.Write("selected=\"selected\"\r\n                                                    ");
            }
            __w.Write(">\r\n                                                    ");
            __w.Write(LS.Tr.Do("Weekly", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</option>\r\n                                                <option value=\"3\" ");
            if (dat.Rows.Count > 0 && dat.Rows[0]["repeattype"].ToString() == "3") {
                __w.Write("selected=\"selected\"\r\n                                                    ");
            }
            __w.Write(">\r\n                                                    ");
            __w.Write(LS.Tr.Do("Monthly", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</option>\r\n                                                <option value=\"4\" ");
            if (dat.Rows.Count > 0 && dat.Rows[0]["repeattype"].ToString() == "4") {
                __w.Write("selected=\"selected\"\r\n                                                    ");
            }
            __w.Write(">\r\n                                                    ");
            __w.Write(LS.Tr.Do("Yearly", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</option>\r\n                                            </select>\r\n                                        </td>\r\n                                                    \r\n                                    </tr>\r\n                                    <tr id=\"repeatamounttr\">\r\n                                        <td>\r\n                                            <label for=\"amount\">");
            __w.Write(LS.Tr.Do("Every", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</label>\r\n                                        </td>\r\n                                        <td colspan=\"2\">\r\n                                            <select id=\"amount\" name=\"amount\" style=\"width: auto;\" class=\"stylish\" ");
            if (!editable) {
                __w.Write("disabled");
            }
            __w.Write(">\r\n                                                ");
            // The interval runs from 1 to 50. setSummary treats 1 specially and writes "Weekly
            // on", "Monthly" and so on instead of "Every N ...".
            for (int i = 1; i < 51; i++) {
                __w.Write("\r\n                                                <option value=\"");
                __w.Write(i);
                __w.Write("\" ");
                // Matches the stored amount as a string, so a DBNull amount on an event without
                // repeat selects nothing and the browser shows 1.
                if (dat.Rows.Count > 0 && dat.Rows[0]["amount"].ToString() == i.ToString()) {
                    __w.Write("selected=\"selected\"\r\n                                                    ");
                }
                __w.Write(">\r\n                                                    ");
                __w.Write(i);
                __w.Write("</option>\r\n                                                ");
            }
            // #repeatamount is replaced by repeattypeChange with days, weeks, months or years
            // according to the chosen type.
            __w.Write("\r\n                                            </select>\r\n                                            &nbsp; \r\n                                            <span id=\"repeatamount\">");
            __w.Write(LS.Tr.Do("days", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</span>\r\n                                        </td>\r\n                                    </tr>\r\n\r\n                                    <tr id=\"weekdayslist\">\r\n                                        <td valign=\"top\">\r\n                                            <label style=\"white-space: nowrap;\">");
            __w.Write(LS.Tr.Do("On these days", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</label>\r\n                                        </td>\r\n                                        <td colspan=\"2\">\r\n                                            <table>\r\n                                                <tr>\r\n                                                    <td>\r\n                                                        <input type=\"checkbox\" id=\"weekday1\" name=\"weekday1\" ");
            // weekdays is read by position, indexes 0 to 6 for Monday to Sunday, where '1' means
            // included. For example, "1010000" checks Monday and Wednesday. Any repeat row
            // therefore needs a weekdays string of at least seven characters, or the indexer
            // throws.
            if (dat.Rows.Count > 0 && dat.Rows[0]["repeatid"].ToString() != ""
                    && dat.Rows[0]["weekdays"].ToString()[0] == '1') {
                __w.Write("checked=\"checked\"");
            }
            if (!editable) {
                __w.Write("disabled");
            }
            __w.Write("/>\r\n                                                    </td>\r\n                                                    <td>\r\n                                                        <label for=\"weekday1\">");
            __w.Write(LS.Tr.Do("Mon", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</label>\r\n                                                    </td>\r\n                                                    <td>\r\n                                                        <input type=\"checkbox\" id=\"weekday2\" name=\"weekday2\" ");
            // Tuesday is index 1 of the same weekdays string. The repeatid test keeps the indexer
            // from running on events without repeat.
            if (dat.Rows.Count > 0 && dat.Rows[0]["repeatid"].ToString() != ""
                    && dat.Rows[0]["weekdays"].ToString()[1] == '1') {
                __w.Write("checked=\"checked\"");
            }
            if (!editable) {
                __w.Write("disabled");
            }
            __w.Write("/>\r\n                                                    </td>\r\n                                                    <td>\r\n                                                        <label for=\"weekday2\">\r\n                                                            ");
            __w.Write(LS.Tr.Do("Tue", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</label>\r\n                                                    </td>\r\n                                                    <td>\r\n                                                        <input type=\"checkbox\" id=\"weekday3\" name=\"weekday3\" ");
            if (dat.Rows.Count > 0 && dat.Rows[0]["repeatid"].ToString() != ""
                    && dat.Rows[0]["weekdays"].ToString()[2] == '1') {
                __w.Write("checked=\"checked\"");
            }
            if (!editable) {
                __w.Write("disabled");
            }
            __w.Write("/>\r\n                                                    </td>\r\n                                                    <td>\r\n                                                        <label for=\"weekday3\">\r\n                                                            ");
            __w.Write(LS.Tr.Do("Wed", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</label>\r\n                                                    </td>\r\n                                                </tr>\r\n                                                <tr>\r\n                                                    <td>\r\n                                                        <input type=\"checkbox\" id=\"weekday4\" name=\"weekday4\" ");
            if (dat.Rows.Count > 0 && dat.Rows[0]["repeatid"].ToString() != ""
                    && dat.Rows[0]["weekdays"].ToString()[3] == '1') {
                __w.Write("checked=\"checked\"");
            }
            if (!editable) {
                __w.Write("disabled");
            }
            __w.Write("/>\r\n                                                    </td>\r\n                                                    <td>\r\n                                                        <label for=\"weekday4\">\r\n                                                            ");
            __w.Write(LS.Tr.Do("Thu", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</label>\r\n                                                    </td>\r\n                                                    <td>\r\n                                                        <input type=\"checkbox\" id=\"weekday5\" name=\"weekday5\" ");
            if (dat.Rows.Count > 0 && dat.Rows[0]["repeatid"].ToString() != ""
                    && dat.Rows[0]["weekdays"].ToString()[4] == '1') {
                __w.Write("checked=\"checked\"");
            }
            if (!editable) {
                __w.Write("disabled");
            }
            __w.Write("/>\r\n                                                    </td>\r\n                                                    <td>\r\n                                                        <label for=\"weekday5\">\r\n                                                            ");
            __w.Write(LS.Tr.Do("Fri", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</label>\r\n                                                    </td>\r\n                                                    <td>\r\n                                                        <input type=\"checkbox\" id=\"weekday6\" name=\"weekday6\" ");
            if (dat.Rows.Count > 0 && dat.Rows[0]["repeatid"].ToString() != ""
                    && dat.Rows[0]["weekdays"].ToString()[5] == '1') {
                __w.Write("checked=\"checked\"");
            }
            if (!editable) {
                __w.Write("disabled");
            }
            __w.Write("/>\r\n                                                    </td>\r\n                                                    <td>\r\n                                                        <label for=\"weekday6\">\r\n                                                            ");
            __w.Write(LS.Tr.Do("Sat", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</label>\r\n                                                    </td>\r\n                                                </tr>\r\n                                                <tr>\r\n                                                    <td>\r\n                                                        <input type=\"checkbox\" id=\"weekday7\" name=\"weekday7\" ");
            if (dat.Rows.Count > 0 && dat.Rows[0]["repeatid"].ToString() != ""
                    && dat.Rows[0]["weekdays"].ToString()[6] == '1') {
                __w.Write("checked=\"checked\"");
            }
            if (!editable) {
                __w.Write("disabled");
            }
            // The weekday checkboxes sit inside #weekdayslist. setSummary reads their checked ids
            // weekday1 to weekday7 to build the day list.
            __w.Write("/>\r\n                                                    </td>\r\n                                                    <td>\r\n                                                        <label for=\"weekday7\">");
            __w.Write(LS.Tr.Do("Sun", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</label>\r\n                                                    </td>\r\n                                                </tr>\r\n                                            </table>\r\n                                        </td>\r\n                                    </tr>\r\n                                    <tr id=\"repeatbytr\">\r\n                                        <td valign=\"top\">\r\n                                            <label style=\"white-space: nowrap;\">");
            __w.Write(LS.Tr.Do("Repeat by", LS.Tr.TranslationEncoding.HtmlEncode));
            // The "Repeat by" radio group only shows for monthly repeats. repeatbyChange then
            // shows either the day-of-month row or the nth-weekday row.
            __w.Write("</label>\r\n                                        </td>\r\n                                        <td valign=\"top\">\r\n                                            <table>\r\n                                                <tr>\r\n                                                    <td><input type=\"radio\" id=\"repeatby1\" name=\"repeatby\" value=\"0\" ");
            // Day of the week (value 0) is the default: no row, no repeat, or dayofmonth false.
            // The bool cast only runs when a repeat row exists, thanks to short-circuit
            // evaluation.
            if (dat.Rows.Count == 0 || dat.Rows[0]["repeatid"].ToString() == "" || (bool)dat.Rows[0]["dayofmonth"] == false) {
                __w.Write("checked=\"checked\"");
            }
            if (!editable) {
                __w.Write("disabled");
            }
            __w.Write(" /></td>\r\n                                                    <td>\r\n                                                        <label for=\"repeatby1\">");
            __w.Write(LS.Tr.Do("Day of the week", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</label>\r\n                                                    </td>\r\n                                                </tr>\r\n                                                <tr>\r\n                                                    <td><input type=\"radio\" id=\"repeatby2\" name=\"repeatby\" value=\"1\" ");
            // Day of the month (value 1) is checked only for a repeat row whose dayofmonth is
            // true, the exact opposite of the test above, so exactly one radio starts checked.
            if (dat.Rows.Count > 0 && dat.Rows[0]["repeatid"].ToString() != "" && (bool)dat.Rows[0]["dayofmonth"]) {
                __w.Write("checked=\"checked\"");
            }
            if (!editable) {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                                    <td>\r\n                                                        <label for=\"repeatby2\"> ");
            __w.Write(LS.Tr.Do("Day of the month", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</label>\r\n                                                    </td>\r\n                                                </tr>\r\n                                            </table>\r\n                                        </td>\r\n                                    </tr>\r\n                                    <tr id=\"monthdaytr\">\r\n                                        <td valign=\"top\">\r\n                                            <label for=\"monthday\">\r\n                                                ");
            __w.Write(LS.Tr.Do("Day", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</label>\r\n                                        </td>\r\n                                        <td colspan=\"2\">\r\n                                            <select id=\"monthday\" name=\"monthday\" style=\"width: auto;\" class=\"stylish\" ");
            if (!editable) {
                __w.Write("disabled");
            }
            __w.Write(">\r\n                                                ");
            // The month day runs from 1 to 31 and is matched against the whole "day" column
            // string.
            for (int i = 1; i < 32; i++) {
                __w.Write("\r\n                                                <option value=\"");
                __w.Write(i);
                __w.Write("\" ");
                if (dat.Rows.Count > 0 && dat.Rows[0]["repeatid"].ToString() != "" && dat.Rows[0]["day"].ToString() == i.ToString()) {
                    __w.Write("selected=\"selected\"\r\n                                                    ");
                }
                __w.Write(">\r\n                                                    ");
                __w.Write(i);
                __w.Write("</option>\r\n                                                ");
            }
            __w.Write("\r\n                                            </select>\r\n                                        </td>\r\n                                    </tr>\r\n                                    <tr id=\"monthweekdaytr\">\r\n                                        <td>\r\n                                            <label for=\"monthweekday\">\r\n                                                ");
            __w.Write(LS.Tr.Do("Day", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</label>\r\n                                        </td>\r\n                                        <td colspan=\"2\" style=\"white-space: nowrap\">\r\n                                            <select id=\"monthweekday\" name=\"monthweekday\" style=\"width: auto;\" class=\"stylish\" ");
            if (!editable) {
                __w.Write("disabled");
            }
            // For a weekday-in-month rule, the first character of "day" is the ordinal (1 to 4, 5
            // for last) and the second is the weekday (0 Sunday to 6 Saturday). For example, "23"
            // selects Second and Wednesday. The ordinal test indexes [0] without a length check,
            // so a repeat row needs a non-empty day.
            __w.Write(">\r\n                                                <option value=\"1\" ");
            if (dat.Rows.Count > 0 && dat.Rows[0]["repeatid"].ToString() != "" && dat.Rows[0]["day"].ToString()[0] == '1') {
                __w.Write("selected=\"selected\"\r\n                                                    ");
            }
            __w.Write(">\r\n                                                    ");
            __w.Write(LS.Tr.Do("First", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</option>\r\n                                                <option value=\"2\" ");
            if (dat.Rows.Count > 0 && dat.Rows[0]["repeatid"].ToString() != "" && dat.Rows[0]["day"].ToString()[0] == '2') {
                __w.Write("selected=\"selected\"\r\n                                                    ");
            }
            __w.Write(">\r\n                                                    ");
            __w.Write(LS.Tr.Do("Second", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</option>\r\n                                                <option value=\"3\" ");
            if (dat.Rows.Count > 0 && dat.Rows[0]["repeatid"].ToString() != "" && dat.Rows[0]["day"].ToString()[0] == '3') {
                __w.Write("selected=\"selected\"\r\n                                                    ");
            }
            __w.Write(">\r\n                                                    ");
            __w.Write(LS.Tr.Do("Third", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</option>\r\n                                                <option value=\"4\" ");
            if (dat.Rows.Count > 0 && dat.Rows[0]["repeatid"].ToString() != "" && dat.Rows[0]["day"].ToString()[0] == '4') {
                __w.Write("selected=\"selected\"\r\n                                                    ");
            }
            __w.Write(">\r\n                                                    ");
            __w.Write(LS.Tr.Do("Fourth", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</option>\r\n                                                <option value=\"5\" ");
            if (dat.Rows.Count > 0 && dat.Rows[0]["repeatid"].ToString() != "" && dat.Rows[0]["day"].ToString()[0] == '5') {
                __w.Write("selected=\"selected\"\r\n                                                    ");
            }
            __w.Write(">\r\n                                                    ");
            __w.Write(LS.Tr.Do("Last", LS.Tr.TranslationEncoding.HtmlEncode));
            // The weekday select uses 1 for Monday up to 6 for Saturday and 0 for Sunday, listed
            // last. This is the code carried in the second character of "day".
            __w.Write("</option>\r\n                                            </select>\r\n                                            <select id=\"monthweekdayday\" name=\"monthweekdayday\" style=\"width: auto; margin-left: 2px;\" class=\"stylish\" ");
            if (!editable) {
                __w.Write("disabled");
            }
            __w.Write(">\r\n                                                <option value=\"1\" ");
            // The Length greater than 1 guard keeps the second-character lookup from throwing on a
            // one-digit day-of-month value such as "5".
            if (dat.Rows.Count > 0 && dat.Rows[0]["repeatid"].ToString() != "" && dat.Rows[0]["day"].ToString().Length > 1 && dat.Rows[0]["day"].ToString()[1] == '1') {
                __w.Write("selected=\"selected\"\r\n                                                    ");
            }
            __w.Write(">\r\n                                                    ");
            __w.Write(LS.Tr.Do("Monday", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</option>\r\n                                                <option value=\"2\" ");
            if (dat.Rows.Count > 0 && dat.Rows[0]["repeatid"].ToString() != "" && dat.Rows[0]["day"].ToString().Length > 1 && dat.Rows[0]["day"].ToString()[1] == '2') {
                __w.Write("selected=\"selected\"\r\n                                                    ");
            }
            __w.Write(">\r\n                                                    ");
            __w.Write(LS.Tr.Do("Tuesday", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</option>\r\n                                                <option value=\"3\" ");
            if (dat.Rows.Count > 0 && dat.Rows[0]["repeatid"].ToString() != "" && dat.Rows[0]["day"].ToString().Length > 1 && dat.Rows[0]["day"].ToString()[1] == '3') {
                __w.Write("selected=\"selected\"\r\n                                                    ");
            }
            __w.Write(">\r\n                                                    ");
            __w.Write(LS.Tr.Do("Wednesday", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</option>\r\n                                                <option value=\"4\" ");
            if (dat.Rows.Count > 0 && dat.Rows[0]["repeatid"].ToString() != "" && dat.Rows[0]["day"].ToString().Length > 1 && dat.Rows[0]["day"].ToString()[1] == '4') {
                __w.Write("selected=\"selected\"\r\n                                                    ");
            }
            __w.Write(">\r\n                                                    ");
            __w.Write(LS.Tr.Do("Thursday", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</option>\r\n                                                <option value=\"5\" ");
            if (dat.Rows.Count > 0 && dat.Rows[0]["repeatid"].ToString() != "" && dat.Rows[0]["day"].ToString().Length > 1 && dat.Rows[0]["day"].ToString()[1] == '5') {
                __w.Write("selected=\"selected\"\r\n                                                    ");
            }
            __w.Write(">\r\n                                                    ");
            __w.Write(LS.Tr.Do("Friday", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</option>\r\n                                                <option value=\"6\" ");
            if (dat.Rows.Count > 0 && dat.Rows[0]["repeatid"].ToString() != "" && dat.Rows[0]["day"].ToString().Length > 1 && dat.Rows[0]["day"].ToString()[1] == '6') {
                __w.Write("selected=\"selected\"\r\n                                                    ");
            }
            __w.Write(">\r\n                                                    ");
            __w.Write(LS.Tr.Do("Saturday", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</option>\r\n                                                <option value=\"0\" ");
            if (dat.Rows.Count > 0 && dat.Rows[0]["repeatid"].ToString() != "" && dat.Rows[0]["day"].ToString().Length > 1 && dat.Rows[0]["day"].ToString()[1] == '0') {
                __w.Write("selected=\"selected\"\r\n                                                    ");
            }
            __w.Write(">\r\n                                                    ");
            __w.Write(LS.Tr.Do("Sunday", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</option>\r\n                                            </select>\r\n                                        </td>\r\n                                    </tr>\r\n                                    <tr>\r\n                                        <td valign=\"top\">\r\n                                            <label>");
            __w.Write(LS.Tr.Do("Ends", LS.Tr.TranslationEncoding.HtmlEncode));
            // Ends values: 1 never, 2 after a number of occurrences, 3 on a date. Never is the
            // default when there is no row or no repeat.
            __w.Write("</label>\r\n                                        </td>\r\n                                        <td valign=\"top\">\r\n                                            <table>\r\n                                                <tr>\r\n                                                    <td>\r\n                                                        <input value=\"1\" type=\"radio\" id=\"ends1\" name=\"ends\" ");
            // Never is also checked when ends is exactly "1". A repeat row with a value outside 1
            // to 3 leaves all three radios unchecked.
            if (dat.Rows.Count == 0 || dat.Rows[0]["repeatid"].ToString() == "" || dat.Rows[0]["ends"].ToString() == "1") {
                __w.Write("checked=\"checked\"");
            }
            if (!editable) {
                __w.Write("disabled");
            }
            __w.Write("/>\r\n                                                    </td>\r\n                                                    <td>\r\n                                                        <label for=\"ends1\">");
            __w.Write(LS.Tr.Do("Never", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</label>\r\n                                                    </td>\r\n                                                </tr>\r\n                                                <tr>\r\n                                                    <td><input value=\"2\" type=\"radio\" id=\"ends2\" name=\"ends\" ");
            // setSummary appends ", N times" when this radio is checked.
            if (dat.Rows.Count > 0 && dat.Rows[0]["repeatid"].ToString() != "" && dat.Rows[0]["ends"].ToString() == "2") {
                __w.Write("checked=\"checked\"");
            }
            if (!editable) {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                                    <td style=\"white-space: nowrap\">\r\n                                                            <label id=\"ends2label\">\r\n                                                            <span>");
            __w.Write(LS.Tr.Do("After", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("&nbsp;</span>\r\n                                                            <input class=\"stylish\" value=\"");
            // Uses the stored occurrences for repeating events and 15 otherwise. The client
            // numeric() plugin and change handler keep the value at 1 or more.
            __w.Write(dat.Rows.Count > 0 && dat.Rows[0]["repeatid"].ToString() != "" ? dat.Rows[0]["occurrences"] : 15);
            __w.Write("\"\r\n                                                                type=\"text\" class=\"number\" id=\"occurrences\" name=\"occurrences\" style=\"width: 50px;float: none\" ");
            if (!editable) {
                __w.Write("disabled");
            }
            __w.Write(" /><span>&nbsp;");
            __w.Write(LS.Tr.Do("occurrences", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</span></label>\r\n                                                    </td>\r\n                                                </tr>\r\n                                                <tr>\r\n                                                    <td><input value=\"3\" type=\"radio\" id=\"ends3\" name=\"ends\" ");
            // setSummary appends ", until" followed by the date when this radio is checked.
            // Clicking #repeatenddate checks this radio.
            if (dat.Rows.Count > 0 && dat.Rows[0]["repeatid"].ToString() != "" && dat.Rows[0]["ends"].ToString() == "3") {
                __w.Write("checked=\"checked\"");
            }
            if (!editable) {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                                    <td style=\"white-space: nowrap\">\r\n                                                        <label for=\"ends3\">");
            __w.Write(LS.Tr.Do("On", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("&nbsp;</label>\r\n                                                        <input class=\"datepicker stylish\" style=\"width: 85px;\" type=\"text\" id=\"repeatenddate\"\r\n                                                            value=\"");
            // For a new event dat has no rows, so Rows[0] throws and the catch writes tomorrow in
            // the user's DateFormat. Any formatting failure for an existing event has the same
            // result.
            try { __w.Write(LS.CF.LicenseActions.FormatDateTime(dat.Rows[0]["repeatenddate"].ToString())); } catch (Exception) { __w.Write(DateTime.Now.AddDays(1).ToString(LS.User.Current().DateFormat)); }
            __w.Write("\"\r\n                                                            name=\"repeatenddate\" ");
            if (!editable) {
                __w.Write("disabled");
            }
            __w.Write("/>\r\n                                                    </td>\r\n                                                </tr>\r\n                                            </table>\r\n                                        </td>\r\n                                    </tr>\r\n                                </table>\r\n                            </div>\r\n                        </td>\r\n                        </tr>\r\n                </table>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td><label for=\"public\">");
            __w.Write(LS.Tr.Do("Visible to all agents", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</label></td>\r\n            <td>\r\n                <input id=\"public\" name=\"public\" style=\"margin-left: 0px;\" type=\"checkbox\" ");
            // Rows[0] is safe here because an id together with the row-count test above guarantees
            // a row. The DBNull check comes before the cast, so a null public column leaves the
            // box unchecked.
            if (Request["id"] != null && dat.Rows[0]["public"] != (object)DBNull.Value && (bool)dat.Rows[0]["public"]) {
                __w.Write("checked=\"checked\" ");
            }
            if (!editable) {
                __w.Write("disabled");
            }
            // Each picker has two tabs, "My Team Agents" (tabid 1) and "All Agents" (tabid 2).
            // switchTabs shows the scroll div whose data-tabid matches the clicked li, and these
            // tab ids are what data-source on a selected row refers to.
            __w.Write("/>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td colspan=\"2\">\r\n              <div>\r\n                <div class=\"agents\">\r\n                  <div class=\"tableMultiselect-wrapper\">\r\n                    <nav>\r\n                      <ul >\r\n                        <li class=\"selectedTab\" data-tabid=\"1\"><a>");
            __w.Write(LS.Tr.Do("My Team Agents", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</a></li>\r\n                        <li data-tabid=\"2\"><a>");
            __w.Write(LS.Tr.Do("All Agents", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</a></li>\r\n                        </ul>\r\n                      </nav>\r\n                    <div id=\"teamAgents\" class=\"tableMultiselect-scroll\" data-tabid=\"1\">\r\n                      <table class=\"selectable tableMultiselect\">\r\n                        <thead>\r\n                          <tr>\r\n                            <th>");
            __w.Write(LS.Tr.Do("Agent", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</th>\r\n                            </tr>\r\n                          </thead>\r\n                        <tbody>\r\n                          ");
            // isEdit repeats the id test and controls two things: whether the current user may
            // appear in the pickable lists, and whether the Selected tables are filled from the
            // database.
            bool isEdit = Request["id"] != null;
            // Agents sharing at least one team with the current user, including the user. Agents
            // with userid -1 are left out, and inactive agents only appear when already assigned
            // to this schedule. DISTINCT removes duplicates when two agents share several teams.
            System.Data.DataTable teamAgents = LS.DB.ExecuteDataset(@"SELECT DISTINCT htblagentteam_1.agentid, htblusers.name, htblagents.active 
                                                    FROM htblagentteam 
                                                    JOIN htblagentteam AS htblagentteam_1 ON htblagentteam.teamid = htblagentteam_1.teamid 
                                                    JOIN htblagents ON htblagentteam_1.agentid = htblagents.agentid
                                                    JOIN htblusers ON htblusers.userid = htblagents.userid
                                                    WHERE (htblagentteam.agentid = @agentid) and htblusers.userid <> -1 and (htblagents.active = 1 OR htblagents.agentid IN (SELECT htblscheduleagents.AgentID
                                                                                                                                                                            FROM htblscheduleagents 
                                                                                                                                                                            WHERE htblscheduleagents.scheduleid = @scheduleid))
                                                    ORDER BY htblusers.name",
                                                    LS.DB.NewDBParameter("@agentid", LS.User.Current().AgentId),
                                                    LS.DB.NewDBParameter("@scheduleid", Request["id"] ?? "0"));
            // The first tab lists team-mates who are not yet assigned. Assigned agents appear only
            // in the Selected table, so no id is shown on both sides.
            foreach (System.Data.DataRow agent in teamAgents.Rows) {
                // All returns true for an empty agents table, so for a new event every team-mate
                // passes this filter.
                if (agents.AsEnumerable().All(selectedAgent => (int)selectedAgent["agentid"] != (int)agent["agentid"])) {
                    // For a new event the current user is left out of both pickable lists, because
                    // they are pre-filled as the only selected agent.
                    if (isEdit || (int)agent["agentid"] != LS.User.Current().AgentId) {
                        __w.Write("\r\n                                        <tr data-id=\"");
                        __w.Write(agent["agentid"]);
                        __w.Write("\" class=\"");
                        if (!editable) {
                            __w.Write("disabled");
                        }
                        __w.Write("\">\r\n                                        <td class=\"name\">");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(agent["name"]));
                        __w.Write("</td>\r\n                                        </tr>\r\n                                        ");
                    }
                }
            }
            // The second tab, #allAgents, starts hidden with display: none until its nav tab is
            // clicked.
            __w.Write("\r\n                          </tbody>\r\n                        </table>\r\n                      </div>\r\n                    <div id=\"allAgents\" class=\"tableMultiselect-scroll\" data-tabid=\"2\"  style=\"display: none\">\r\n                      <table class=\"selectable tableMultiselect\">\r\n                        <thead>\r\n                          <tr>\r\n                            <th>");
            __w.Write(LS.Tr.Do("Agent", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</th>\r\n                            </tr>\r\n                          </thead>\r\n                        <tbody>\r\n                          ");
            // All active cached agents whose Client has a ClientID other than -1, copied into a
            // new dictionary. Unlike the team query, inactive agents never appear here, even when
            // assigned.
            var allAgents = LS.Controllers.Helpdesk.AgentController.GetClonedCachedAgents().Where(agent => agent.Value.Active && agent.Value.Client.ClientID != -1).ToDictionary(agent => agent.Key, agent => agent.Value);
            foreach (LS.Models.Helpdesk.Agent agent in allAgents.Values) {
                // The same exclusion as for team-mates: agents already on the event are only shown
                // in the Selected table.
                if (agents.AsEnumerable().All(selectedAgent => (int)selectedAgent["agentid"] != agent.AgentID)) {
                    if (isEdit || agent.AgentID != LS.User.Current().AgentId) {
                        __w.Write("\r\n                                        <tr data-id=\"");
                        __w.Write(agent.AgentID);
                        __w.Write("\" class=\"");
                        if (!editable) {
                            __w.Write("disabled");
                        }
                        __w.Write("\">\r\n                                            <td class=\"name\">");
                        // This tab shows the agent's Client.Name, while the team tab shows the
                        // joined user name. The client sort compares the name cell HTML.
                        __w.Write(System.Web.HttpUtility.HtmlEncode(agent.Client.Name));
                        __w.Write("</td>\r\n                                        </tr>\r\n                                    ");
                    }
                }
            }
            // The swap image only separates the pickable and Selected tables. Moving rows is done
            // by clicking a row.
            __w.Write("\r\n                          </tbody>\r\n                        </table>\r\n                      </div>\r\n                    </div>\r\n                  <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("img/switch.png\" class=\"swapImage\"/>\r\n                  <div class=\"tableMultiselect-wrapper\">\r\n                    <p class=\"selectTitle\" style=\"margin-top: 0\">\r\n                      ");
            __w.Write(LS.Tr.Do("Selected", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("\r\n                     </p>\r\n                    <div class=\"tableMultiselect-scroll\">\r\n                      <table class=\"selecteds tableMultiselect\">\r\n                        <thead>\r\n                          <tr>\r\n                            <th>");
            __w.Write(LS.Tr.Do("Name", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</th>\r\n                            <th>");
            __w.Write(LS.Tr.Do("Allow Edit", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</th>\r\n                            </tr>\r\n                          </thead>\r\n                        <tbody>\r\n                          ");
            // When editing, each assigned agent becomes a Selected row. data-source lists the tabs
            // the row can go back to when deselected: "1" if the agent is among the team-mates,
            // "2" if among all active agents.
            if (isEdit) {
                foreach (System.Data.DataRow agent in agents.Rows) {
                    // Example: an active team-mate gets "1,", then "1,2". An inactive assigned
                    // team-mate gets only "1,", trimmed to "1". An agent in neither list gets "",
                    // and the client then drops the row entirely when it is deselected.
                    string source = "";
                    if (teamAgents.AsEnumerable().Any(teamAgent => (int)teamAgent["agentid"] == (int)agent["agentid"])) {
                        source += "1,";
                    }
                    if (allAgents.Any(allAgent => allAgent.Value.AgentID == (int)agent["agentid"])) {
                        source += "2";
                    }
                    // TrimEnd removes the trailing comma left when only the first tab matched, for
                    // example "1," becomes "1".
                    source = source.TrimEnd(',');
                    __w.Write("\r\n                                    <tr data-id=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(agent["agentid"]));
                    __w.Write("\" data-source=\"");
                    __w.Write(source);
                    __w.Write("\" class=\"");
                    if (!editable) {
                        __w.Write("disabled");
                    }
                    // Inactive assigned agents get the nonActive class, which the page style block
                    // greys out with a grey background and 0.4 opacity.
                    if (!(bool)agent["active"]) {
                        __w.Write(" nonActive");
                    }
                    __w.Write("\">\r\n                                    <td class=\"name\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(agent["name"]));
                    __w.Write("</td>\r\n                                    <td><input type='checkbox' class='allowEdit' ");
                    // The stored editAllowed flag decides the initial state of the checkbox.
                    // setMemberValues later reads that state into selectedAgents.
                    if ((bool)agent["editAllowed"]) {
                        Response.Write("checked");
                    }
                    if (!editable) {
                        __w.Write(" disabled");
                    }
                    __w.Write("/></td>\r\n                                    </tr>\r\n                                ");
                }
            }
            else {
                // A new event pre-selects only the current user, with edit allowed and data-source
                // "1,2", so deselecting the user puts them back into both tabs.
                __w.Write("\r\n                                <tr data-id=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().AgentId));
                __w.Write("\" data-source=\"1,2\">\r\n                                    <td class=\"name\">");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().Displayname));
                __w.Write("</td>\r\n                                    <td><input type='checkbox' class='allowEdit' checked/></td>\r\n                                </tr>\r\n                          ");
            }
            // #agentsHdn is filled with JSON.stringify(selectedAgents) by addAgent, removeAgent
            // and allowAgentEdit, and posted under the name "agents".
            __w.Write("\r\n                          </tbody>\r\n                        </table>\r\n                     </div>\r\n                    </div>\r\n                  <input type=\"hidden\" id=\"agentsHdn\" name=\"agents\"/>\r\n                  </div>\r\n                \r\n                <div class=\"teams\" style=\"margin-top: 10px;\">\r\n                  <div class=\"tableMultiselect-wrapper teams\" style=\"vertical-align: top\">\r\n                    <nav class=\"tableMultiselect\">\r\n                      <ul >\r\n                        <li class=\"selectedTab\" data-tabid=\"1\"><a>");
            __w.Write(LS.Tr.Do("My Teams", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</a></li>\r\n                        <li data-tabid=\"2\"><a>");
            __w.Write(LS.Tr.Do("All Teams", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</a></li>\r\n                        </ul>\r\n                      </nav>\r\n                    <div class=\"tableMultiselect-scroll\" data-tabid=\"1\">\r\n                      <table class=\"selectable tableMultiselect\">\r\n                        <thead>\r\n                          <tr>\r\n                            <th>");
            __w.Write(LS.Tr.Do("Team", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</th>\r\n                            </tr>\r\n                          </thead>\r\n                        <tbody>\r\n                          ");
            // Teams of the current agent sorted by Name. The later ContainsKey check treats this
            // dictionary's keys as team ids.
            var myTeams = LS.Controllers.Helpdesk.AgentController.GetCachedAgent(LS.User.Current().AgentId).Teams.OrderBy(team => team.Value.Name).ToDictionary(team => team.Key, team => team.Value);
            foreach (LS.Models.Helpdesk.Team team in myTeams.Values) {
                // Teams already assigned to the event are left out, so they only appear in the
                // Selected teams table.
                if (teams.AsEnumerable().All(selectedTeam => (int)selectedTeam["teamid"] != team.TeamID)) {
                    __w.Write("\r\n                              <tr data-id=\"");
                    __w.Write(team.TeamID);
                    __w.Write("\" class=\"");
                    if (!editable) {
                        __w.Write("disabled");
                    }
                    __w.Write("\">\r\n                                <td style=\"color: ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(team.Color));
                    __w.Write("\" class=\"name\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(team.GetNameTranslation()));
                    __w.Write("</td>\r\n                                </tr>\r\n                              ");
                }
            }
            // The All Teams tab starts hidden like the All Agents tab, and switchTabs toggles both
            // by data-tabid.
            __w.Write("\r\n                          </tbody>\r\n                        </table>\r\n                      </div>\r\n                    <div class=\"tableMultiselect-scroll\" data-tabid=\"2\" style=\"display: none\">\r\n                      <table class=\"selectable tableMultiselect\">\r\n                        <thead>\r\n                          <tr>\r\n                            <th>");
            __w.Write(LS.Tr.Do("Team", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</th>\r\n                            </tr>\r\n                          </thead>\r\n                        <tbody>\r\n                          ");
            // All cached teams sorted by Name. Its entries are compared by TeamID when a selected
            // team's data-source is built.
            var allTeams = LS.Controllers.Helpdesk.TeamController.GetClonedCachedTeams().OrderBy(team => team.Value.Name).ToDictionary(team => team.Key, team => team.Value);
            foreach (LS.Models.Helpdesk.Team team in allTeams.Values) {
                if (teams.AsEnumerable().All(selectedTeam => (int)selectedTeam["teamid"] != team.TeamID)) {
                    __w.Write("\r\n                          <tr data-id=\"");
                    __w.Write(team.TeamID);
                    __w.Write("\" class=\"");
                    if (!editable) {
                        __w.Write("disabled");
                    }
                    __w.Write("\">\r\n                            <td style=\"color: ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(team.Color));
                    __w.Write("\" class=\"name\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(team.GetNameTranslation()));
                    __w.Write("</td>\r\n                            </tr>\r\n                          ");
                }
            }
            __w.Write("\r\n                          </tbody>\r\n                        </table>\r\n                      </div>\r\n                    </div>\r\n                  <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("img/switch.png\" class=\"swapImage\"/>\r\n                  <div class=\"tableMultiselect-wrapper\">\r\n                    <div class=\"tableMultiselect-scroll\">\r\n                      <table class=\"selecteds tableMultiselect\">\r\n                        <thead>\r\n                          <tr>\r\n                            <th>");
            __w.Write(LS.Tr.Do("Team", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</th>\r\n                            <th>");
            __w.Write(LS.Tr.Do("Allow Edit", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("</th>\r\n                            </tr>\r\n                          </thead>\r\n                        <tbody>\r\n                          ");
            // Selected team rows are written only for existing events. For a new event the teams
            // table queried schedule "0", so the loop body would have no assigned teams to show
            // anyway.
            foreach (System.Data.DataRow team in teams.Rows) {
                if (isEdit) {
                    string source = "";
                    // Team data-source follows the agent rule: "1" when the team is one of the
                    // user's teams, "2" when it exists among all teams. For example, one of the
                    // user's own teams gets "1,2".
                    if (myTeams.ContainsKey((int)team["teamid"])) {
                        source += "1,";
                    }
                    if (allTeams.Any(allTeam => allTeam.Value.TeamID == (int)team["teamid"])) {
                        source += "2";
                    }
                    source = source.TrimEnd(',');
                    __w.Write("\r\n                                <tr data-id=\"");
                    __w.Write(team["teamid"]);
                    __w.Write("\" data-source=\"");
                    __w.Write(source);
                    __w.Write("\" class=\"");
                    if (!editable) {
                        __w.Write("disabled");
                    }
                    __w.Write("\">\r\n                                <td style=\"color: ");
                    // The team colour and name come from the joined team row, not from the cache,
                    // and both are encoded before being written.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(team["color"]));
                    __w.Write("\" class=\"name\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(team["teamname"]));
                    __w.Write("</td>\r\n                                <td><input type='checkbox' class='allowEdit' ");
                    // As for agents, the stored editAllowed flag pre-checks the box. Teams picked
                    // on the client start unchecked, because addTeam defaults editAllowed to
                    // false.
                    if ((bool)team["editAllowed"]) {
                        Response.Write("checked");
                    }
                    if (!editable) {
                        __w.Write(" disabled");
                    }
                    __w.Write("/></td>\r\n                                </tr>\r\n                                ");
                } 
            }
            // Hidden fields for the post: #teamsHdn holds the teams JSON, #delete is set to "true"
            // by the delete confirmation, and #ticketid holds the linked ticket. The client sets
            // #ticketid to the chosen ticket id, or to -1 after Remove.
            __w.Write("\r\n                          </tbody>\r\n                        </table>\r\n                     </div>\r\n                    </div>\r\n                  <input type=\"hidden\" id=\"teamsHdn\" name=\"teams\"/>\r\n                  </div>\r\n                </div>            </td>\r\n        </tr>\r\n    </table>\r\n    <input type=\"hidden\" id=\"delete\" name=\"delete\" value=\"false\" />\r\n    <input type=\"hidden\" id=\"ticketid\" name=\"ticketid\" value=\"");
            // Only a "tid" request value pre-fills ticketid. For existing events the field starts
            // empty unless the ticket is changed or removed on the client.
            if (Request["tid"] != null) { Response.Write(System.Web.HttpUtility.HtmlEncode(Request["tid"])); }
            __w.Write("\" />\r\n");
        } else {
            // Reached only when an id was given and no row matched. The script alerts the user and
            // then destroys and removes #DialogLoader, so no empty dialog stays open.
            __w.Write("\r\n   <script>\r\n       $(document).ready(function () {\r\n           CustomAlert('");
            // JsEncode is used because the string sits inside a single-quoted JavaScript literal.
            __w.Write(LS.Tr.Do("This event seems to have been deleted", LS.Tr.TranslationEncoding.JsEncode));
            __w.Write(".', 'Error', 'error');\r\n           $('#DialogLoader').dialog(\"destroy\");\r\n           $('#DialogLoader').remove();\r\n       });\r\n   </script>\r\n");
        }
    }
    
    /// <summary>
    /// Configures the page before any lifecycle stage that depends on it. View state and event
    /// validation are turned off and the response encoding is UTF-8. InitializeCulture runs, the
    /// form is built and added, and the page's own output is routed to __Render__control1. The form
    /// must be added first, since that delegate renders parameterContainer.Controls[0].
    /// </summary>
    private void __BuildControlTree(calendar_calendaractions_aspx @__ctrl) {
        // With view state off, every field value comes from the markup rendered by the delegates
        // and from the posted form fields, not from saved control state.
        @__ctrl.EnableViewState = false;
        @__ctrl.ResponseEncoding = "utf-8";
        // Event validation is off. The form posts fields such as the agents and teams JSON and the
        // ticket id, whose values the client script sets at run time.
        @__ctrl.EnableEventValidation = false;
        // InitializeCulture runs here, inside FrameworkInitialize and before any rendering.
        // Culture-dependent calls such as DateTime.Parse and the date formats in the render
        // delegates run later, under the culture it sets.
        this.InitializeCulture();
        System.Web.UI.HtmlControls.HtmlForm frmScheduleEvent1;
        // The returned form also sits in frmScheduleEvent. Adding it as a parsed sub-object makes
        // it Controls[0] of the page.
        frmScheduleEvent1 = this.__BuildControlfrmScheduleEvent();
        ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(frmScheduleEvent1);
        // From now on the page's own rendering is this delegate, which decides whether the form is
        // written at all.
        @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
    }
    
    /// <summary>
    /// Writes the page body. Caching is turned off, and then output is produced only on a
    /// non-postback request whose action is "scheduleinfo" or "cloneevent". Any other request,
    /// including every postback, gets no markup from this method. Otherwise it writes either a
    /// deleted-event notice or the full dialog script, then a style block, then the form.
    /// </summary>
    private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
        // Buffering holds the whole response until the handler finishes.
        Response.BufferOutput = true;
        // no-cache together with an Expires value of -1 means each time the dialog loads the
        // markup it fetches fresh data, never a cached copy.
        Response.CacheControl = "no-cache";
        Response.Expires = -1;

        if (!IsPostBack) {

            // cloneevent renders the same form as scheduleinfo, prefilled from the event given by
            // "id". The deleted check below runs only for scheduleinfo.
            if (Request["action"] == "scheduleinfo" || Request["action"] == "cloneevent") {
                // editable is worked out again here, separately from the form delegate, because
                // this delegate needs it to decide whether the script hides the OK button.
                bool editable = true;
                if (Request["id"] != null) {
                    editable = LS.Controllers.Helpdesk.EventController.IsEventEditable(LS.Controllers.Helpdesk.EventController.GetCachedEvent(int.Parse(Request["id"])));
                }

                __w.Write("\r\n<script type=\"text/javascript\">\r\n    ");
                // For scheduleinfo on an event whose cached copy is flagged Deleted, the script
                // removes the event's element from the calendar view, shows an info alert and
                // closes the dialog. The form is still rendered after the script.
                if (!string.IsNullOrEmpty(Request["id"]) && Request["action"] == "scheduleinfo" && LS.Controllers.Helpdesk.EventController.GetCachedEvent(int.Parse(Request["id"])).Deleted) {
                    // The selector targets the calendar element whose data-id equals the event id
                    // and removes its parent.
                    __w.Write("\r\n        $(document).ready(function () {\r\n            $('.fc-event-inner[data-id=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(Request["id"]));
                    __w.Write("\"]').parent().remove();\r\n            CustomAlert('");
                    __w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("this event has been deleted", LS.Tr.TranslationEncoding.JsEncode)));
                    __w.Write(".', 'Info', 'info');\r\n            $(\"#DialogLoader\").dialog('close');\r\n            $(\"#DialogLoader\").remove();\r\n        });  \r\n    ");
                } else {
                    // The dialog script. selectedAgents and selectedTeams map id to {id,
                    // editAllowed} and are serialised to the hidden inputs on every change.
                    // starttime holds the last start time, so end times can be shifted by the
                    // difference. Every handler is delegated on document and registered with off
                    // before on, so reloading the dialog does not stack duplicate handlers.
                    __w.Write("\r\n\r\n        var selectedAgents = new Object();\r\n        var selectedTeams = new Object();\r\n        var starttime = '00:00';\r\n\r\n        $(document).off('click', '#deleteevent');\r\n        $(document).on('click', '#deleteevent', function (e) {\r\n            e.preventDefault();\r\n            CustomConfirmdialog(htmlEncode('");
                    __w.Write(LS.Tr.Do("Are you sure", LS.Tr.TranslationEncoding.JsEncode));
                    // When the user confirms a delete, the script sets #delete to true and clicks
                    // the first button of the surrounding jQuery UI dialog's button set, so the
                    // delete request goes through the same button as a normal save.
                    __w.Write("?'), function (data) {\r\n                if (data) {\r\n                    $('#delete').val('true');\r\n                    $('#DialogLoader').next().find('.ui-dialog-buttonset button:nth-child(1)').click();\r\n                }\r\n                else return false;\r\n            });\r\n        });\r\n\r\n        $(document).ready(function () {\r\n            $('#occurrences').numeric();\r\n            $(\".time\").LSTimePicker();\r\n            $(\"#frmScheduleEvent .datepicker\").datepicker({ dateFormat: '");
                    __w.Write(LS.User.Current().JDateFormat);
                    __w.Write("', firstDay: '");
                    __w.Write(LS.User.Current().Firstdayofweek);
                    // The ready handler applies the user's date format and first day of week to
                    // every datepicker in the form. It disables the time inputs for all-day
                    // events, sets up the repeat panel and summary, and records starttime from the
                    // rendered start time.
                    __w.Write("' });\r\n            if ($('#alllday').prop('checked')) {\r\n                $('#txtStart').attr('disabled', true);\r\n                $('#txtEnd').attr('disabled', true);\r\n            }\r\n        \r\n            repeatChange();\r\n            repeattypeChange();\r\n            setSummary();\r\n            $(\"#repeatenddate\").on('click', function () {\r\n                $(\"#ends3\").attr('checked', 'checked');\r\n            });\r\n\r\n            $('#reminder').LSSlimSelect(false);\r\n            $('#type').LSSlimSelect(false);\r\n\r\n            starttime = $('#txtStart').val();\r\n\r\n            ");
                    // For a non-editable event the OK button is hidden and Cancel is relabelled
                    // "Ok". enableEdit reverses both after a successful take-ownership request.
                    if (!editable) {
                        __w.Write(" \r\n                $(\"#dialogOK\").hide();\r\n                $(\"#dialogCancel\").find(\".ui-button-text\").text('");
                        __w.Write(LS.Tr.Do("Ok", LS.Tr.TranslationEncoding.JsEncode));
                        __w.Write("');\r\n            ");
                    }
                    // setMemberValues runs after the ready setup and copies the server-rendered
                    // Selected rows into selectedAgents and selectedTeams, so the hidden JSON
                    // fields are filled even if the user changes nothing.
                    __w.Write("\r\n\r\n            setMemberValues();\r\n        });\r\n\r\n        $(document).off('change', '#repeat');\r\n        $(document).on('change', '#repeat', function () {\r\n            repeatChange();\r\n        });\r\n\r\n        $(document).off('change', '#occurrences');\r\n        $(document).on('change', '#occurrences', function () {\r\n            if (parseInt($(this).val()) < 1) {\r\n                $(this).val(1);\r\n            }\r\n        });\r\n\r\n        $(document).off('change', '#alllday');\r\n        $(document).on('change', '#alllday', function () {\r\n            if ($(this).prop('checked')) {\r\n                $('#txtStart').attr('disabled', true);\r\n                $('#txtEnd').attr('disabled', true);\r\n            }\r\n            else {\r\n                $('#txtStart').attr('disabled', false);\r\n                $('#txtEnd').attr('disabled', false);\r\n            }\r\n        });\r\n\r\n        $(document).off('change', '#repeat');\r\n        $(document).on('change', '#repeat', function () {\r\n            repeatChange();\r\n        });\r\n\r\n        function repeatChange() {\r\n            if ($('#repeat').prop('checked')) {\r\n                $('#repeatdiv').show();\r\n            }\r\n            else {\r\n                $('#repeatdiv').hide();\r\n            }\r\n        }\r\n\r\n        $(document).off('change', '#repeattype');\r\n        $(document).on('change', '#repeattype', function () {\r\n            repeattypeChange();\r\n        });\r\n\r\n        function repeattypeChange() {\r\n            var rt = '");
                    __w.Write(LS.Tr.Do("days", LS.Tr.TranslationEncoding.JsEncode));
                    __w.Write("';\r\n            switch ($('#repeattype').val()) {\r\n            case '2': rt = '");
                    __w.Write(LS.Tr.Do("weeks", LS.Tr.TranslationEncoding.JsEncode));
                    __w.Write("'; $('#weekdayslist').show(); $('#repeatbytr').hide(); $('#repeatamounttr').show(); $('#monthdaytr').hide(); $('#monthweekdaytr').hide(); break;\r\n            case '3': rt = '");
                    __w.Write(LS.Tr.Do("months", LS.Tr.TranslationEncoding.JsEncode));
                    __w.Write("'; $('#weekdayslist').hide(); $('#repeatbytr').show(); $('#repeatamounttr').show(); repeatbyChange(); break;\r\n            case '4': rt = '");
                    __w.Write(LS.Tr.Do("years", LS.Tr.TranslationEncoding.JsEncode));
                    // repeattypeChange shows the weekday list only for weekly repeats and the
                    // Repeat-by row only for monthly ones, where it calls repeatbyChange to choose
                    // the day row. Every type shows the interval row, whose unit label is also set
                    // here.
                    __w.Write("'; $('#weekdayslist').hide(); $('#repeatbytr').hide(); $('#repeatamounttr').show(); $('#monthdaytr').hide(); $('#monthweekdaytr').hide(); break; \r\n            default: $('#weekdayslist').hide(); $('#repeatbytr').hide(); $('#repeatamounttr').show(); $('#monthdaytr').hide(); $('#monthweekdaytr').hide(); break;\r\n            }\r\n            $('#repeatamount').text(rt);\r\n        }\r\n\r\n        $(document).off('change', '#repeatby1, #repeatby2');\r\n        $(document).on('change', '#repeatby1, #repeatby2', function () {\r\n            repeatbyChange();\r\n        });\r\n\r\n        function repeatbyChange() {\r\n            if ($('#repeatby2').prop('checked')) {\r\n                $('#monthdaytr').show();\r\n                $('#monthweekdaytr').hide();\r\n            }\r\n            else {\r\n                $('#monthdaytr').hide();\r\n                $('#monthweekdaytr').show();\r\n            }\r\n        }\r\n\r\n        $(document).off('click', '#ends2label');\r\n        $(document).on('click', '#ends2label', function () { $('#ends2').trigger('click'); });\r\n\r\n        $(document).off('change', '#frmScheduleEvent input, #frmScheduleEvent select');\r\n        $(document).on('change', '#frmScheduleEvent input, #frmScheduleEvent select', function () {\r\n            setSummary();\r\n        });\r\n\r\n        function setSummary() {\r\n            var summary = '';\r\n            if ($('#amount').val() == '1') {\r\n                switch ($('#repeattype').val()) {\r\n                case '2': summary = '");
                    __w.Write(LS.Tr.Do("Weekly on", LS.Tr.TranslationEncoding.JsEncode));
                    __w.Write(" '; break;\r\n                case '3': summary = '");
                    __w.Write(LS.Tr.Do("Monthly", LS.Tr.TranslationEncoding.JsEncode));
                    __w.Write(" '; break;\r\n                case '4': summary = '");
                    __w.Write(LS.Tr.Do("Yearly", LS.Tr.TranslationEncoding.JsEncode));
                    __w.Write(" '; break;\r\n                default: summary = '");
                    __w.Write(LS.Tr.Do("Daily", LS.Tr.TranslationEncoding.JsEncode));
                    __w.Write(" '; break;\r\n                }\r\n            }\r\n            else {\r\n                summary = '");
                    __w.Write(LS.Tr.Do("Every", LS.Tr.TranslationEncoding.JsEncode));
                    __w.Write(" ' + $('#amount').val() + ' ';\r\n                switch ($('#repeattype').val()) {\r\n                case '2': summary += '");
                    __w.Write(LS.Tr.Do("weeks on", LS.Tr.TranslationEncoding.JsEncode));
                    __w.Write(" '; break;\r\n                case '3': summary += '");
                    __w.Write(LS.Tr.Do("months", LS.Tr.TranslationEncoding.JsEncode));
                    __w.Write(" '; break;\r\n                case '4': summary += '");
                    __w.Write(LS.Tr.Do("years", LS.Tr.TranslationEncoding.JsEncode));
                    __w.Write(" '; break;\r\n                default: summary += '");
                    __w.Write(LS.Tr.Do("days", LS.Tr.TranslationEncoding.JsEncode));
                    // For weekly repeats the checked weekday boxes are collected in
                    // Monday-to-Sunday order. No box checked, or all seven, is written as "all
                    // days".
                    __w.Write(" '; break;\r\n                }\r\n            }\r\n\r\n            if ($('#repeattype').val() == '2') {\r\n                var weekdays = '';\r\n                var dayscount = 0;\r\n                $('#weekdayslist input:checked').each(function () {\r\n                    if (weekdays != '') weekdays += ', ';\r\n                    switch ($(this).attr('id')) {\r\n                    case 'weekday1': weekdays += '");
                    __w.Write(LS.Tr.Do("Monday", LS.Tr.TranslationEncoding.JsEncode));
                    __w.Write("'; break;\r\n                    case 'weekday2': weekdays += '");
                    __w.Write(LS.Tr.Do("Tuesday", LS.Tr.TranslationEncoding.JsEncode));
                    __w.Write("'; break;\r\n                    case 'weekday3': weekdays += '");
                    __w.Write(LS.Tr.Do("Wednesday", LS.Tr.TranslationEncoding.JsEncode));
                    __w.Write("'; break;\r\n                    case 'weekday4': weekdays += '");
                    __w.Write(LS.Tr.Do("Thursday", LS.Tr.TranslationEncoding.JsEncode));
                    __w.Write("'; break;\r\n                    case 'weekday5': weekdays += '");
                    __w.Write(LS.Tr.Do("Friday", LS.Tr.TranslationEncoding.JsEncode));
                    __w.Write("'; break;\r\n                    case 'weekday6': weekdays += '");
                    __w.Write(LS.Tr.Do("Saturday", LS.Tr.TranslationEncoding.JsEncode));
                    __w.Write("'; break;\r\n                    case 'weekday7': weekdays += '");
                    __w.Write(LS.Tr.Do("Sunday", LS.Tr.TranslationEncoding.JsEncode));
                    // Example: weekly, interval 1, Monday and Friday checked, ends after 10 gives
                    // "Weekly on Monday, Friday, 10 times", with the label strings as given.
                    __w.Write("'; break;\r\n                    }\r\n                    dayscount++;\r\n                });\r\n                if (weekdays == '' || dayscount == 7) summary += '");
                    __w.Write(LS.Tr.Do("all days", LS.Tr.TranslationEncoding.JsEncode));
                    __w.Write(" ';\r\n                else summary += weekdays + ' ';\r\n            }\r\n            else if ($('#repeattype').val() == '3') {\r\n                if ($('#repeatby1').prop('checked')) {\r\n                    summary += '");
                    __w.Write(LS.Tr.Do("on the ", LS.Tr.TranslationEncoding.JsEncode));
                    // Monthly by weekday writes "on the" plus the ordinal and weekday option
                    // texts. By month day it writes "on day" plus the number. For example,
                    // interval 2 with month day 15 gives "Every 2 months on day 15".
                    __w.Write("' + $('#monthweekday option:selected').text() + ' ' + $('#monthweekdayday option:selected').text();\r\n                }\r\n                else {\r\n                    summary += '");
                    __w.Write(LS.Tr.Do("on day", LS.Tr.TranslationEncoding.JsEncode));
                    __w.Write(" ' + $('#monthday').val();\r\n                }\r\n            }\r\n\r\n            if ($('#ends2').prop('checked')) summary += ', ' + $('#occurrences').val() + ' ");
                    __w.Write(LS.Tr.Do("times", LS.Tr.TranslationEncoding.JsEncode));
                    __w.Write("';\r\n            else if ($('#ends3').prop('checked')) summary += ', ");
                    __w.Write(LS.Tr.Do("until", LS.Tr.TranslationEncoding.JsEncode));
                    // Change opens a ticket picker from the selectticketforevent action. A reply
                    // with Error set shows Emsg. Otherwise AddedRows[0][0] is taken as the ticket
                    // id and [1] as the subject, the cell is rebuilt with the link and buttons,
                    // and #ticketid is updated.
                    __w.Write(" ' + $('#repeatenddate').val();\r\n\r\n            $('#repeatsummary').text(summary);\r\n        }\r\n\r\n        $(document).off('click', '#changescheduleticket');\r\n        $(document).on('click', '#changescheduleticket', function (e) {\r\n            e.preventDefault();\r\n            StandardAppendDialog('");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("helpdesk/HelpdeskActions2.aspx?action=selectticketforevent', '");
                    __w.Write(LS.Tr.Do("Select ticket", LS.Tr.TranslationEncoding.JsEncode));
                    __w.Write("', function (data) {\r\n                data = JSON.parse(data);\r\n                if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');\r\n                else {\r\n                    var row = '<a href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("helpdesk/Ticket.aspx?tid=' + data.AddedRows[0][0] + '\" ");
                    // Only for a new event does the ticket link open in a new window, so following
                    // it does not leave the page.
                    if (Request["id"] == null) { Response.Write("target=\"_blank\""); }
                    __w.Write(" style=\"white-space: normal;\">#' + data.AddedRows[0][0] + ':&nbsp;' + data.AddedRows[0][1] + '</a><br/>';\r\n                    row += '<a href=\"#\" id=\"deletescheduleticket\" class=\"btn\" style=\"margin-top: 5px; margin-right: 5px;\"><img align=\"absbottom\" alt=\"\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/delete16.png\" width=\"16\" height=\"16\"/>&nbsp;Remove</a>';\r\n                    row += '<a href=\"#\" id=\"changescheduleticket\" class=\"btn\" style=\"margin-top: 5px;\"><img align=\"absbottom\" alt=\"\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    // Remove puts back the Select button and sets #ticketid to -1.
                    __w.Write("images/page_edit.png\" width=\"16\" height=\"16\"/>&nbsp;Change</a>';\r\n                    $('#scheduletickettd').html(row);\r\n                    $('#ticketid').val(data.AddedRows[0][0]);\r\n                }\r\n            });\r\n        });\r\n\r\n        $(document).off('click', '#deletescheduleticket');\r\n        $(document).on('click', '#deletescheduleticket', function (e) {\r\n            e.preventDefault();\r\n            $('#scheduletickettd').html('<a href=\"#\" id=\"changescheduleticket\" class=\"btn\"><img align=\"absbottom\" alt=\"\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    // When start and end are on the same date, changing the start time shifts the
                    // end time by the same difference. Example: starttime 09:00 and end 10:00,
                    // start changed to 09:30, gives 10 + 0 hours and 0 + 30 minutes, so 10:30.
                    // Minutes past 59 or below 0 carry into the hour, an end hour not after the
                    // start hour is pushed to start plus one, and anything past 23 is held at
                    // 23:59.
                    __w.Write("images/page_edit.png\" width=\"16\" height=\"16\"/>&nbsp;Select</a>');\r\n            $('#ticketid').val(-1);\r\n        });\r\n\r\n        $(document).off('change', '#txtStart');\r\n        $(document).on('change', '#txtStart', function () {\r\n            if ($('#startdate').val() == $('#enddate').val()) {\r\n                var diff1 = parseInt($('#txtEnd').val().split(':')[0]) + (parseInt($(this).val().split(':')[0]) - parseInt(starttime.split(':')[0]));\r\n                var diff2 = parseInt($('#txtEnd').val().split(':')[1]) + (parseInt($(this).val().split(':')[1]) - parseInt(starttime.split(':')[1]));\r\n                if (diff1 <= parseInt($('#txtStart').val().split(':')[0])) diff1 = parseInt($('#txtStart').val().split(':')[0]) + 1;\r\n                if (diff2 > 59) { diff1++; diff2 -= 60; }\r\n                if (diff2 < 0) { diff2 += 60; diff1 = diff1 == 0 ? 0 : diff1 - 1; }\r\n                if (diff1 > 23) { diff1 = 23; diff2 = 59; }\r\n                $('#txtEnd').val((diff1.toString().length == 1 ? '0' : '') + diff1 + ':' + (diff2.toString().length == 1 ? '0' : '') + diff2);\r\n                $(\"#txtEnd\").LSTimePicker();\r\n                starttime = $('#txtStart').val();\r\n            }\r\n        });\r\n\r\n        $(document).off('change', '#startdate');\r\n        $(document).on('change', '#startdate', function () {\r\n            if (jQuery.datepicker.parseDate('");
                    __w.Write(LS.User.Current().JDateFormat);
                    __w.Write("', $('#startdate').val()) > jQuery.datepicker.parseDate('");
                    __w.Write(LS.User.Current().JDateFormat);
                    // If the start date moves past the end date, the end date is set to the start
                    // date. Both are parsed with the user's JDateFormat for the comparison.
                    __w.Write("', $('#enddate').val())) {\r\n                $('#enddate').val($('#startdate').val());\r\n                $(\"#enddate\").datepicker({ dateFormat: '");
                    __w.Write(LS.User.Current().JDateFormat);
                    __w.Write("', firstDay: '");
                    __w.Write(LS.User.Current().Firstdayofweek);
                    // Clicking a pickable agent adds an allowEdit cell (checked), records in
                    // data-source which tabs held that id, moves the row to Selected, sorts it by
                    // name HTML, removes its copy from the other tab and calls addAgent. Clicking
                    // a Selected row reverses this by cloning it into each tab named in
                    // data-source. Clicks on the checkbox cell stop propagation, so toggling edit
                    // rights does not move the row. The teams handlers do the same, except that
                    // their new checkbox starts unchecked.
                    __w.Write("' });\r\n            }\r\n        });\r\n\r\n        $(document).off(\"click\",\".agents .selectable > tbody > tr\");\r\n        $(document).on(\"click\",\".agents .selectable > tbody > tr\", function() {\r\n            if(!$(this).is(\".disabled\")){\r\n                var selectedTable = $(\".agents .selecteds\");\r\n                var selectableTable = $(\".agents .selectable\");\r\n                var row = $(this);\r\n                var id = $(this).data(\"id\");\r\n\r\n                $(this).append(\"<td><input type='checkbox' class='allowEdit' checked/></td>\");\r\n\r\n                //remember from where the row came from\r\n                var sources=\"\";\r\n                $.each(selectableTable, function() {\r\n                    if($(this).find(\"tr[data-id='\"+id+\"']\").length != 0) {\r\n                        if(sources != \"\") sources += \",\";\r\n                        sources += $(this).parents(\".tableMultiselect-scroll\").data(\"tabid\");\r\n                    }\r\n                });\r\n                row.data(\"source\",sources);\r\n\r\n                selectedTable.find(\"tbody\").append($(this));\r\n\r\n                var agentRows = selectedTable.find(\"tbody tr\");\r\n                agentRows.sort(function(a,b){\r\n\t                var aName = $(a).find(\"td.name\").html(),\r\n\t\t                bName = $(b).find(\"td.name\").html();\r\n\r\n\t                if(aName > bName) {\r\n\t\t                return 1;\r\n\t                }\r\n\t                if(aName < bName) {\r\n\t\t                return -1;\r\n\t                }\r\n\t                return 0;\r\n                });\r\n                agentRows.detach().appendTo(selectedTable);\r\n\r\n                selectableTable.find(\"tr[data-id='\"+id+\"']\").remove();\r\n                addAgent(id);\r\n            }\r\n        });\r\n\r\n        $(document).off(\"click\",\".agents .selecteds > tbody > tr\");\r\n        $(document).on(\"click\",\".agents .selecteds > tbody > tr\", function() {\r\n            if(!$(this).is(\".disabled\")){\r\n                var selectableTable = $(\".agents .selectable\");\r\n                var row = $(this);\r\n                row.find(\"input\").parent().remove();\r\n\r\n                var source = row.data(\"source\").toString().split(\",\");\r\n                $.each(selectableTable, function() {\r\n                    var tabid = $(this).parents(\".tableMultiselect-scroll\").data(\"tabid\").toString();\r\n                    if($.inArray(tabid, source) != -1){\r\n                        $(this).append(row.clone().data(\"source\",\"\"));\r\n                        var agentRows = $(this).find(\"tbody tr\");\r\n                        agentRows.sort(function(a,b){\r\n\t                        var aName = $(a).find(\"td.name\").html(),\r\n\t\t                        bName = $(b).find(\"td.name\").html();\r\n\r\n\t                        if(aName > bName) {\r\n\t\t                        return 1;\r\n\t                        }\r\n\t                        if(aName < bName) {\r\n\t\t                        return -1;\r\n\t                        }\r\n\t                        return 0;\r\n                        });\r\n\r\n                        agentRows.detach().appendTo($(this));\r\n                    }\r\n                });\r\n\r\n                $(this).remove();\r\n                removeAgent($(this).data(\"id\"));\r\n            }\r\n        });\r\n\r\n        $(document).on(\"click\", \".agents .selecteds > tbody > tr td:last-child\", function (ev) {\r\n            ev.stopPropagation();\r\n        });\r\n\r\n        $(document).off(\"click\",\".agents .selecteds input.allowEdit\");\r\n        $(document).on(\"click\",\".agents .selecteds input.allowEdit\", function(e) {\r\n            e.stopPropagation();\r\n            var row = $(this).parents(\"tr\").first();\r\n            allowAgentEdit(row.data(\"id\"), $(this).is(\":checked\"));\r\n        });\r\n\r\n        function addAgent(id, editAllowed) {\r\n            if(editAllowed == undefined) editAllowed = true;\r\n            selectedAgents[id] = { id: parseInt(id), editAllowed: editAllowed };      \r\n            $(\"#agentsHdn\").val(JSON.stringify(selectedAgents));\r\n        }\r\n\r\n        function removeAgent(id) {\r\n            delete selectedAgents[id];      \r\n            $(\"#agentsHdn\").val(JSON.stringify(selectedAgents));\r\n        }\r\n\r\n        function allowAgentEdit(id, allowed) {\r\n            selectedAgents[id].editAllowed = allowed;    \r\n            $(\"#agentsHdn\").val(JSON.stringify(selectedAgents));\r\n        }\r\n\r\n        $(document).off(\"click\",\".teams .selectable > tbody > tr\");\r\n        $(document).on(\"click\",\".teams .selectable > tbody > tr\", function() {\r\n            if(!$(this).is(\".disabled\")){\r\n                var row = $(this);\r\n                var id = row.data(\"id\");\r\n                var selectedTable = $(\".teams .selecteds\");\r\n                var selectableTable = $(\".teams .selectable\");\r\n                $(this).append(\"<td><input type='checkbox' class='allowEdit'/></td>\");\r\n\r\n                //remember from where the row came from\r\n                var sources=\"\";\r\n                $.each(selectableTable, function() {\r\n                    if($(this).find(\"tr[data-id='\"+id+\"']\").length != 0) {\r\n                        if(sources != \"\") sources += \",\";\r\n                        sources += $(this).parents(\".tableMultiselect-scroll\").data(\"tabid\");\r\n                    }\r\n                });\r\n                row.data(\"source\",sources);\r\n\r\n                selectedTable.find(\"tbody\").append(row);\r\n\r\n                var teamRows = selectedTable.find(\"tbody tr\");\r\n\r\n                //sort\r\n                teamRows.sort(function(a,b){\r\n\t                var aName = $(a).find(\"td.name\").html(),\r\n\t\t                bName = $(b).find(\"td.name\").html();\r\n\r\n\t                if(aName > bName) {\r\n\t\t                return 1;\r\n\t                }\r\n\t                if(aName < bName) {\r\n\t\t                return -1;\r\n\t                }\r\n\t                return 0;\r\n                });\r\n                teamRows.detach().appendTo(selectedTable);\r\n\r\n                selectableTable.find(\"tr[data-id='\"+id+\"']\").remove();\r\n                addTeam(id);\r\n            }\r\n        });\r\n\r\n        $(document).off(\"click\",\".teams .selecteds > tbody > tr\");\r\n        $(document).on(\"click\",\".teams .selecteds > tbody > tr\", function() {\r\n            if(!$(this).is(\".disabled\")){\r\n                var row = $(this);\r\n                var selectableTable = $(\".teams .selectable\");\r\n                $(this).find(\"input\").parent().remove();\r\n                var source = row.data(\"source\").toString().split(\",\");\r\n                $.each(selectableTable, function() {\r\n                    var tabid = $(this).parents(\".tableMultiselect-scroll\").data(\"tabid\").toString();\r\n                    if($.inArray(tabid, source) != -1){\r\n                        $(this).append(row.clone().data(\"source\",\"\"));\r\n                        var teamRows = $(this).find(\"tbody tr\");\r\n\r\n                        //sort\r\n                        teamRows.sort(function(a,b){\r\n\t                        var aName = $(a).find(\"td.name\").html(),\r\n\t\t                        bName = $(b).find(\"td.name\").html();\r\n\r\n\t                        if(aName > bName) {\r\n\t\t                        return 1;\r\n\t                        }\r\n\t                        if(aName < bName) {\r\n\t\t                        return -1;\r\n\t                        }\r\n\t                        return 0;\r\n                        });\r\n                        teamRows.detach().appendTo($(this));\r\n                    }\r\n                });\r\n                $(this).remove();\r\n                removeTeam($(this).data(\"id\"));\r\n            }\r\n        });\r\n\r\n        $(document).on(\"click\", \".teams .selecteds > tbody > tr td:last-child\", function (ev) {\r\n            ev.stopPropagation();\r\n        });\r\n\r\n        $(document).off(\"click\",\".teams .selecteds input.allowEdit\");\r\n        $(document).on(\"click\",\".teams .selecteds input.allowEdit\", function(e) {\r\n            e.stopPropagation();\r\n            var row = $(this).parents(\"tr\").first();\r\n            allowTeamEdit(row.data(\"id\"), $(this).is(\":checked\"));\r\n        });\r\n\r\n        function addTeam(id, editAllowed) {\r\n            if(editAllowed == undefined) editAllowed = false;\r\n            selectedTeams[id] = { id: parseInt(id), editAllowed: editAllowed };      \r\n            $(\"#teamsHdn\").val(JSON.stringify(selectedTeams));\r\n        }\r\n\r\n        function removeTeam(id) {\r\n            delete selectedTeams[id];      \r\n            $(\"#teamsHdn\").val(JSON.stringify(selectedTeams));\r\n        }\r\n\r\n        function allowTeamEdit(id, allowed) {\r\n            selectedTeams[id].editAllowed = allowed;    \r\n            $(\"#teamsHdn\").val(JSON.stringify(selectedTeams));\r\n        }\r\n\r\n        $(document).off(\"click\", \"nav li\");\r\n        $(document).on(\"click\", \"nav li\", function() {\r\n            switchTabs($(this));\r\n        });\r\n\r\n        $(document).on(\"click\", \"#makeMeCreator\", function (e) {\r\n            e.preventDefault();\r\n            var eventid = $(this).data(\"eventid\");\r\n            var dit = $(this);\r\n            $.post(\"");
                    __w.Write(LS.General.PathPrefix());
                    // After the makemecreator POST succeeds, the script redraws the calendar and
                    // then, in its callback, removes the button, puts the current user's name in
                    // #creatorCell, unlocks the form through enableEdit and clears the event's
                    // notification.
                    __w.Write("Calendar/CalendarActions.aspx?action=makemecreator&eventid=\" + eventid, function () {\r\n                renderCalendar(undefined, function () {\r\n                    dit.remove();\r\n                    $(\"#creatorCell\").text(\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().Displayname));
                    // enableEdit shows OK again, restores the Cancel label and enables every
                    // input, textarea and select, re-running LSSlimSelect on the selects. It also
                    // removes the disabled class from the ticket button and all agent and team
                    // rows, and shows the delete link.
                    __w.Write("\");\r\n                    enableEdit();\r\n                    removeEventNotification(eventid);\r\n                });\r\n            });\r\n        });\r\n\r\n        function enableEdit() {\r\n            $(\"#dialogOK\").show();\r\n            $(\"#dialogCancel\").find(\".ui-button-text\").text('");
                    __w.Write(LS.Tr.Do("Cancel", LS.Tr.TranslationEncoding.JsEncode));
                    // The description counter shows its limit message only when the remaining
                    // length is exactly zero, which maxlength 1000 makes the highest possible
                    // input.
                    __w.Write("');\r\n            $(\"input, textarea\").prop(\"disabled\", false);\r\n            $(\"select\").attr('disabled', false).LSSlimSelect(false);\r\n            $(\"#changescheduleticket\").removeClass(\"disabled\");\r\n            $(\".agents table.selectable tr, .agents table.selecteds tr, .teams table.selectable tr, .teams table.selecteds tr\").removeClass(\"disabled\");\r\n            $(\"#deleteevent\").show();\r\n        }\r\n\r\n        function switchTabs(selected) {\r\n            selected.parent().find(\"li\").removeClass(\"selectedTab\");\r\n            selected.addClass(\"selectedTab\");\r\n            var views = selected.parents(\"nav\").siblings(\".tableMultiselect-scroll\");\r\n            views.hide();\r\n            views.filter(\"[data-tabid='\"+selected.data(\"tabid\")+\"']\").show();\r\n        }\r\n\r\n        function setMemberValues() {\r\n            var agentSelected = $(\".agents .selecteds\");\r\n            var teamSelected = $(\".teams .selecteds\");\r\n\r\n            $.each(agentSelected.find(\"tbody tr\"),function() {\r\n                var editAllowed = $(this).find(\"input.allowEdit\").is(\":checked\");\r\n                var id = $(this).data(\"id\");\r\n                addAgent(id,editAllowed);\r\n            });\r\n\r\n            $.each(teamSelected.find(\"tbody tr\"),function() {\r\n                var editAllowed = $(this).find(\"input.allowEdit\").is(\":checked\");\r\n                var id = $(this).data(\"id\");\r\n                addTeam(id,editAllowed);\r\n            });\r\n        }\r\n\r\n        $(document).ready(function () {\r\n            var length = $(\"#frmScheduleEvent #description\").attr('maxLength');\r\n            var counter = $(\"#frmScheduleEvent #counter\")[0];\r\n            counter.innerHTML = \"<span>");
                    __w.Write(LS.Tr.Do("Description has reached its limit. (Maximum 1000 characters)", LS.Tr.TranslationEncoding.HtmlEncode));
                    __w.Write("</span>\";\r\n            $(\"#frmScheduleEvent #description\")[0].onkeyup = function () {\r\n                  if ((length - this.value.length) == 0) {\r\n                        counter.style.display = \"\";\r\n                        counter.style.color = \"tomato\";\r\n                } else {\r\n                        counter.style.display = \"none\";\r\n                        counter.style.color = \"\";\r\n                }\r\n            };\r\n        });\r\n    ");
                }

                // The style block keeps datepickers above the dialog at z-index 9999 and defines
                // nonActive, which greys out inactive assigned agents.
                __w.Write("\r\n</script>\r\n<style type=\"text/css\">\r\n    .ui-spinner a\r\n    {\r\n        position: absolute;\r\n        margin: 0px;\r\n    }\r\n    #reminder option \r\n    {\r\n        color: #000000;   \r\n    }\r\n    #repeatTbl td\r\n    {\r\n        padding: 3px\r\n    }\r\n\r\n    .ui-datepicker{ z-index: 9999 !important;}\r\n\r\n    .nonActive {\r\n        background: #e8e8e8;\r\n        opacity: 0.4;\r\n    }\r\n</style>\r\n");
                // The form, Controls[0] added in __BuildControlTree, is rendered last, after the
                // script. Its content only appears inside this action check, since the page's own
                // render delegate replaces the normal rendering of child controls.
                parameterContainer.Controls[0].RenderControl(__w);

                __w.Write("\r\n");
            }
        } 
    }

    /// <summary>
    /// The page's framework initialisation: after the base initialises, __BuildControlTree applies
    /// the page settings and builds the form and render delegates, which must exist before the
    /// later lifecycle stages run.
    /// </summary>
    protected override void FrameworkInitialize() {
        base.FrameworkInitialize();
        this.__BuildControlTree(this);
        // (Mono has no Control.ValidateRequestMode: request validation is off in web.config)
    }
}
}
