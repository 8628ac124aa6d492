/*
 * Renders a dashboard widget that lists the event reminders in hdcache.EventReminders, together
 * with the jQuery script that drives it in the browser. The constructor fills static fields with
 * the page's file dependencies once, and FrameworkInitialize then builds the control tree,
 * registers those dependencies and validates the request input. The control tree sends all output
 * through a single render delegate. That delegate turns off client caching and writes click
 * handlers whose selectors carry TabControlID. It then writes one row per reminder, or a hidden
 * placeholder when the user lacks the Events permission.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// widgets_tasks_aspx class.
    /// </summary>
    /// <remarks>
    /// Generated class.
    /// </remarks>
    public class widgets_tasks_aspx : Widgets_Tasks, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Set by the first constructed instance so that the dependency list is built only once per
        /// type, not on every request.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list that all instances share; FrameworkInitialize reads
        /// it, so the constructor must have filled it first.
        /// </summary>
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public widgets_tasks_aspx() {
            string[] dependencies;
            // Set on every instance, unlike the static dependency data below, which the first
            // instance fills for all the others.
            this.AppRelativeVirtualPath = "~/Widgets/Tasks.aspx";
            if ((ASP.widgets_tasks_aspx.@__initialized == false)) {
                // Lists both the markup file and its code-behind, so a change to either one is
                // tracked as a dependency of this page.
                dependencies = new string[2];
                dependencies[0] = "~/Widgets/Tasks.aspx";
                dependencies[1] = "~/Widgets/Tasks.aspx.cs";
                ASP.widgets_tasks_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.widgets_tasks_aspx.@__initialized = true;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.widgets_tasks_aspx @__ctrl) {
            // View state is disabled because the widget is pure output with no postback controls
            // that need state across requests.
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;

            // Runs before the render delegate is registered, so culture settings are in place
            // before any text is written.
            this.InitializeCulture();
            // Replaces normal child-control rendering: all page output comes from
            // __Render__control1.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {

// These three headers are set before any markup is written. Together they mark the response as
// uncacheable and already expired (Expires -1), so each refresh fetches fresh reminders.
Response.CacheControl = "no-cache";
Response.AddHeader("Pragma", "no-cache");
Response.Expires = -1;

            // Sets the text of the element with id WTitle plus TabControlID. It looks that element
            // up in window.top.document, which is a different document from this one when the
            // widget is loaded in a frame.
            @__w.Write("\r\n\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $(\'#" +
                    "WTitle");
            @__w.Write(TabControlID);
            @__w.Write("\', window.top.document).text(\'");
            @__w.Write(LS.Tr.Do("Calendar events", LS.Tr.TranslationEncoding.Javascript));
            // Clicking a row in a nested table opens the event in edit mode. e.which 2 (middle
            // button) opens a new window and 1 (left button) navigates in place. Rows marked
            // removedevent are ignored.
            @__w.Write("\');\r\n    });\r\n\r\n    $(document).on(\'click\', \'#widgettasksdiv");
            @__w.Write(TabControlID);
            @__w.Write(" > div > table > tbody > tr\', function (e) {\r\n        if (!$(this).hasClass(\'remov" +
                    "edevent\')) {\r\n            if (e.which == 2) window.open(\'");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Calendar/Default.aspx?reid=\' + $(this).attr(\'data-id\') + \'&edit=1\');\r\n            " +
                    "else if (e.which == 1) window.location = \'");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Calendar/Default.aspx?reid=\' + $(this).attr(\'data-id\') + \'&edit=1\';\r\n        }\r\n    });\r\n" +
                    "    \r\n    $(document).on(\'click\', \'.taskstbl");
            @__w.Write(TabControlID);
            // Rows with a data-id open that event, and rows without one open the new-event form.
            // Both use the same middle-click and left-click split as above.
            @__w.Write(" tr td\', function (e) {\r\n        if ($(this).parent().attr(\'data-id\') != undefined" +
                    ") {\r\n            if (e.which == 2) window.open(\'");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Calendar/Default.aspx?reid=\' + $(this).parent().attr(\'data-id\'));\r\n            els" +
                    "e if (e.which == 1) window.location = \'");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Calendar/Default.aspx?reid=\' + $(this).parent().attr(\'data-id\');\r\n        }\r\n        e" +
                    "lse {\r\n            if (e.which == 2) window.open(\'");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Calendar/Default.aspx?new=1\');\r\n            else if (e.which == 1) window.location" +
                    " = \'");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Calendar/Default.aspx?new=1\';\r\n        }\r\n    });\r\n\r\n\r\n    $(document).on(\'click\', \'#w" +
                    "idgettasksdiv");
            @__w.Write(TabControlID);
            // The snooze value comes from the select just before the link (prev()). The row is
            // removed before the post is sent, so the list updates without waiting for the server.
            @__w.Write(" .snoozeevent\', function (e) {\r\n        e.preventDefault();\r\n        e.stopProper" +
                    "gation();\r\n        var id = $(this).attr(\'rel\');\r\n        var min = $(this).prev" +
                    "().val();\r\n        $(\'.snoozeevent[rel=\"\' + id + \'\"]\').closest(\'tr\').remove();" +
                    "\r\n        $(\'#load\').hide();              //remove hover info\r\n        setEventsAm" +
                    "ount();\r\n        $.post(\'");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("helpdesk/HelpdeskActions2.aspx?action=snoozeevent\', { eid: id, min: min });\r\n        " +
                    "return false;\r\n    });\r\n    $(document).on(\'click\', \'#widgettasksdiv");
            @__w.Write(TabControlID);
            // Dismiss also removes the row first. It posts only the event id, which is the rel
            // value of the link.
            @__w.Write(" .dismissevent\', function (e) {\r\n        e.preventDefault();\r\n        e.stopProp" +
                    "agation();\r\n        var id = $(this).attr(\'rel\');\r\n        $(\'.dismissevent[r" +
                    "el=\"\' + id + \'\"]\').closest(\'tr\').remove();\r\n        $(\'#load\').hide();              " +
                    "//remove hover info\r\n        $.post(\'");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("helpdesk/HelpdeskActions.aspx?action=dismissevent\', { eid: id });\r\n        setEv" +
                    "entsAmount();\r\n        return false;\r\n    });\r\n    $(document).on(\'click\', \'#wi" +
                    "dgettasksdiv");
            @__w.Write(TabControlID);
            // Stops clicks on selects and links inside the widget from reaching the row handlers.
            // Without this, choosing a snooze time or following a title link would also trigger
            // row navigation.
            @__w.Write(" select, #widgettasksdiv");
            @__w.Write(TabControlID);
            @__w.Write(" a\', function (e) {\r\n        e.stopPropagation();\r\n    });\r\n    $(document).on(" +
                    "\'click\', \'#widgettasksdiv");
            @__w.Write(TabControlID);
            // Posts both the event id (data-id) and the reminder id (data-info), then removes the
            // enclosing .eventRow and the hover element #hvr.
            @__w.Write(" .checkevent\', function (e) {\r\n        e.preventDefault();\r\n        e.stopPropag" +
                    "ation();\r\n        var id = $(this).attr(\'data-id\');\r\n        var info = $(this)" +
                    ".attr(\'data-info\');\r\n        $.post(\'");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("helpdesk/HelpdeskActions2.aspx?action=checkevent\', { eid: id, iid: info });\r\n       " +
                    " $(\'.checkevent[data-id=\"\' + id + \'\"]\').parents(\".eventRow\").remove();\r\n        " +
                    "$(\'#hvr\').remove();\r\n        $(\'#load\').hide();              //remove hover info\r\n" +
                    "        setEventsAmount();\r\n    });\r\n    $(document).on(\'click\', \'#widgettasksdi" +
                    "v");
            @__w.Write(TabControlID);
            // Handles rows of the widget's top-level table. The empty-list row has no data-id, so
            // clicking it opens Calendar/Default.aspx?new=1.
            @__w.Write(" > table > tbody > tr\', function (e) {\r\n        if (!$(this).hasClass(\'removedev" +
                    "ent\')) {\r\n            if ($(this).attr(\'data-id\') != undefined) {\r\n              " +
                    "  if (e.which == 2) window.open(\'");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Calendar/Default.aspx?reid=\' + $(this).attr(\'data-id\'));\r\n                else i" +
                    "f (e.which == 1) window.location = \'");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Calendar/Default.aspx?reid=\' + $(this).attr(\'data-id\');\r\n            }\r\n            els" +
                    "e {\r\n                if (e.which == 2) window.open(\'");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Calendar/Default.aspx?new=1\');\r\n                else if (e.which == 1) window.loc" +
                    "ation = \'");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Calendar/Default.aspx?new=1\';\r\n            }\r\n        }\r\n    });\r\n</script>\r\n\r\n<di" +
                    "v class=\"dragbox-content\">\r\n    <div class=\"widgettasksdiv\" id=\"widgettasksdiv");
            @__w.Write(TabControlID);
            @__w.Write("\">\r\n        ");
            // Without the Events permission, no reminders are listed; only an invisible
            // placeholder div is written.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.Events)) {
            @__w.Write("\r\n            <table cellpadding=\"0\" style=\"width: 100%;\">\r\n                <tbo" +
                    "dy>\r\n                    ");
                    // Each reminder becomes one row of the outer table. The row's class decides
                    // which of the script's handlers apply to it.
                    foreach(LS.Models.Helpdesk.EventNotification x in hdcache.EventReminders) {
            @__w.Write("\r\n\t                <tr title=\"");
            // The title attribute is attribute-encoded and the visible title is HTML-encoded,
            // since both come from event data.
            @__w.Write(System.Web.HttpUtility.HtmlAttributeEncode(x.Event.Title));
            @__w.Write("\" ");
            // Rows whose reminder types include neither Finish nor Afterstart get popup and a
            // data-id, so the row handlers can open them. Rows with Finish or Afterstart get
            // removedevent instead, which those handlers skip.
            if (!x.ReminderTypes.Contains(LS.Enums.EventInfoType.Finish) && !x.ReminderTypes.Contains(LS.Enums.EventInfoType.Afterstart)) { 
            @__w.Write("class=\"popup eventRow\" data-id=\"");
            @__w.Write(x.Event.EventID);
            @__w.Write("\" rel=\"cal||");
            @__w.Write(x.Event.EventID);
            @__w.Write("\"");
            } else { 
            @__w.Write("class=\"removedevent eventRow\" style=\"cursor: default; background-color: #ffffff;" +
                    "\"");
            }
            @__w.Write(">\r\n                        <td valign=\"top\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/date");
            // Picks the icon suffix. With EventStart it is _repeat for repeating events and empty
            // otherwise. Without EventStart it is _delete when Finish is present and _edit in all
            // other cases. For example, an Afterstart-only reminder gives images/date_edit.png.
            @__w.Write(x.ReminderTypes.Contains(LS.Enums.EventInfoType.EventStart) ? (x.Event.IsRepeating ? "_repeat" : "") : (x.ReminderTypes.Contains(LS.Enums.EventInfoType.Finish) ? "_delete" : "_edit"));
            @__w.Write(".png\" align=\"absbottom\" width=\"16\" height=\"16\" style=\"padding-top: 1px;\"/>" +
                    "</td>\r\n                        <td>\r\n                            ");
                            // Reminders without EventStart show a compact block with a tick button
                            // (checkevent). EventStart reminders take the else branch, which has
                            // the snooze and dismiss controls.
                            if (!x.ReminderTypes.Contains(LS.Enums.EventInfoType.EventStart)) { 
            @__w.Write("\r\n                                <table>\r\n                                    <tr " +
                    "");
                                    // Uses the same Finish or Afterstart test as the outer row, so
                                    // the inner row also gets the removedevent styling.
                                    if (x.ReminderTypes.Contains(LS.Enums.EventInfoType.Finish) || x.ReminderTypes.Contains(LS.Enums.EventInfoType.Afterstart)) { 
            @__w.Write("class=\"removedevent\" style=\"cursor: default; background-color: #ffffff;\"");
                                    }
            @__w.Write(">\r\n                                        <td style=\"padding: 0px; width: 10" +
                    "0%; border: none;max-width: 326px;\">\r\n                                            " +
                    "<div>\r\n                                                <b style=\"white-space: no" +
                    "wrap;text-overflow: ellipsis;max-width: 360px;overflow: hidden;display: inline-bloc" +
                    "k;\">");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(x.Event.Title));
            @__w.Write("</b>\r\n                                            </div>\r\n                    " +
                    "                        <div>\r\n                                                <" +
                    "b style=\"color: #334499; font-weight: normal;\">\r\n                                " +
                    "                    ");
            // Runs just before ReminderTypeString is read, so keep the call and the read together
            // in this order.
            x.TranslateReminderTypes(); 
            @__w.Write(System.Web.HttpUtility.HtmlEncode(x.ReminderTypeString));
            @__w.Write(" ");
            @__w.Write(LS.Tr.Do("by"));
            @__w.Write(" ");
            // Falls back to LS.Tr.Do("unknown") when the reminder has no User.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(x.User != null ? x.User.Name : LS.Tr.Do("unknown")));
            @__w.Write(".       \r\n                                                </b>\r\n            " +
                    "                                    <br/>\r\n                                       " +
                    "         <b style=\"color: #334499; font-weight: normal; font-size: 11px;\">\r\n       " +
                    "                                             @");
            // Formatted with the current user's date-time format, not the server culture.
            @__w.Write(x.Event.Start.ToString(LS.User.Current().DateTimeFormat));
            @__w.Write("\r\n                                                </b>\r\n                        " +
                    "                    </div>\r\n                                        </td>\r\n       " +
                    "                                 <td style=\"padding: 0px; width: 100px; border: no" +
                    "ne; vertical-align: middle\">\r\n                                                <b class=\"btn" +
                    " checkevent\" style=\"float: right; margin-right: 15px;\" data-id=\"");
            @__w.Write(x.Event.EventID);
            @__w.Write("\" data-info=\"");
            // ReminderID travels in data-info; the checkevent handler posts it as iid.
            @__w.Write(x.ReminderID);
            @__w.Write("\" title=\"clear\"><img alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/tick.png\"/></b>\r\n                                        </td>\r\n       " +
                    "                             </tr>\r\n                                </table>\r\n      " +
                    "                      ");
                            } else { 
            @__w.Write("\r\n                                <div>\r\n                                    <a cl" +
                    "ass=\"stoppropagation\" href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Calendar/Default.aspx?reid=");
            @__w.Write(x.Event.EventID);
            @__w.Write("&edit=1\"><b style=\"white-space: nowrap;text-overflow: ellipsis;max-width: 360px;ov" +
                    "erflow: hidden;display: inline-block;\">");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(x.Event.Title));
            @__w.Write("</b></a>\r\n                                </div>\r\n                               " +
                    " <div>");
            // All-day events show only the date plus "(all day)" text. Other events show date and
            // time. Repeating events then get ", " and the repeat summary, for example a formatted
            // date, then " (all day)", then ", " and the summary.
            @__w.Write((x.Event.IsAllDay ? x.Event.Start.ToString(LS.User.Current().DateFormat) + " (" + LS.Tr.Do("all day") + ")" : x.Event.Start.ToString(LS.User.Current().DateTimeFormat)) + (x.Event.IsRepeating ? ", " + x.Event.GetRepeatSummary() : ""));
            @__w.Write(" </div>\r\n                                    <div ");
                                    // Events whose start is already past System.DateTime.Now get
                                    // the danger text colour.
                                    if (x.Event.Start < System.DateTime.Now) { 
            @__w.Write("style=\"color: var(--text-danger);\"");
                                    }
            @__w.Write(">");
            @__w.Write(x.DueString);
            @__w.Write("</div>\r\n                                    <div>\r\n                                " +
                    "        <select class=\"snoozeselect stylish\" style=\"margin-top: -1px; width: 175p" +
                    "x;\">\r\n                                            ");
                                            // The negative "before start" options (-5 and -10)
                                            // appear only while the event has not started yet.
                                            if (x.Event.Start > System.DateTime.Now) { 
            @__w.Write("\r\n                                                <optgroup class=\"removableoptg" +
                    "roup\">\r\n                                                    <option value=\"-5\">5 ");
            @__w.Write(LS.Tr.Do("minutes").ToLower());
            @__w.Write(" ");
            @__w.Write(LS.Tr.Do("before start"));
            @__w.Write("</option>\r\n                                                    <option value=\"-10" +
                    "\">10 ");
            @__w.Write(LS.Tr.Do("minutes").ToLower());
            @__w.Write(" ");
            @__w.Write(LS.Tr.Do("before start"));
            @__w.Write("</option>\r\n                                                </optgroup>\r\n      " +
                    "                                      ");
                                            } 
            @__w.Write("\r\n                                            <optgroup label=\"--------------" +
                    "------\">\r\n                                                <option value=\"5\">5 ");
            @__w.Write(LS.Tr.Do("minutes").ToLower());
            @__w.Write("</option>\r\n                                                <option value=\"10\">" +
                    "10 ");
            @__w.Write(LS.Tr.Do("minutes").ToLower());
            @__w.Write("</option>\r\n                                                <option value=\"15\">" +
                    "15 ");
            @__w.Write(LS.Tr.Do("minutes").ToLower());
            @__w.Write("</option>\r\n                                                <option value=\"30\">" +
                    "30 ");
            @__w.Write(LS.Tr.Do("minutes").ToLower());
            @__w.Write("</option>\r\n                                            </optgroup>\r\n           " +
                    "                                 <optgroup label=\"--------------------\">\r\n       " +
                    "                                         ");
                                                // i doubles from 1, giving 1, 2, 4 and 8 hours with
                                                // values 60, 120, 240 and 480. The next step, 16,
                                                // fails i < 9.
                                                for (int i = 1; i < 9; i *= 2) { 
            @__w.Write("\r\n                                                    <option value=\"");
            @__w.Write(i * 60);
            @__w.Write("\">");
            @__w.Write(i);
            @__w.Write(" ");
            @__w.Write(LS.Tr.Do("hours").ToLower());
            @__w.Write("</option>    \r\n                                                ");
                                                } 
            // 720 minutes is 12 hours, shown as 0.5 days. The next group gives 1440, 2880, 4320
            // and 5760 for 1 to 4 days.
            @__w.Write("\r\n                                                <option value=\"720\">0.5 ");
            @__w.Write(LS.Tr.Do("days").ToLower());
            @__w.Write("</option>\r\n                                            </optgroup>\r\n            " +
                    "                                <optgroup label=\"--------------------\">\r\n         " +
                    "                                       <option value=\"1440\">1 ");
            @__w.Write(LS.Tr.Do("day").ToLower());
            @__w.Write("</option>\r\n                                                <option value=\"2880" +
                    "\">2 ");
            @__w.Write(LS.Tr.Do("days").ToLower());
            @__w.Write("</option>\r\n                                                <option value=\"4320" +
                    "\">3 ");
            @__w.Write(LS.Tr.Do("days").ToLower());
            @__w.Write("</option>\r\n                                                <option value=\"5760" +
                    "\">4 ");
            @__w.Write(LS.Tr.Do("days").ToLower());
            @__w.Write("</option>\r\n                                            </optgroup>\r\n            " +
                    "                                <optgroup label=\"--------------------\">\r\n         " +
                    "                                       <option value=\"10080\">1 ");
            @__w.Write(LS.Tr.Do("week").ToLower());
            @__w.Write("</option>\r\n                                                <option value=\"20160" +
                    "\">2 ");
            @__w.Write(LS.Tr.Do("weeks").ToLower());
            @__w.Write("</option>\r\n                                            </optgroup>\r\n            " +
                    "                            </select>\r\n                                        <" +
                    "a style=\"margin-left: 2px;\" href=\"#\" rel=\"");
            // The snooze and dismiss links carry the event id in rel, which their handlers read
            // and use to find the row to remove.
            @__w.Write(x.Event.EventID);
            @__w.Write("\" class=\"snoozeevent btn\"><b style=\"font-weight: normal;\">");
            @__w.Write(LS.Tr.Do("Snooze"));
            @__w.Write("</b></a>\r\n                                        <a style=\"margin: 0 2px;\" " +
                    "href=\"#\" rel=\"");
            @__w.Write(x.Event.EventID);
            @__w.Write("\" class=\"dismissevent btn\">\r\n                                            <" +
                    "b style=\"font-weight: normal;\">");
            @__w.Write(LS.Tr.Do("Dismiss"));
            @__w.Write("</b>\r\n                                        </a>\r\n                           " +
                    "         </div>\r\n                            ");
                            } 
                            // EventStart rows get extra blank space below the snooze controls.
                            if (x.ReminderTypes.Contains(LS.Enums.EventInfoType.EventStart)) { 
            @__w.Write("\r\n                                <br/><div>&nbsp;</div>\r\n                      " +
                    "      ");
                            } 
            @__w.Write("\r\n                            \r\n                        </td>\r\n                 " +
                    "   </tr>\r\n                ");
                    } 
                    // With no reminders, a single prompt row is written. It has no data-id, so
                    // clicking it leads to the new-event form.
                    if (hdcache.EventReminders.Count == 0) { 
            @__w.Write("\r\n                    <tr><td>");
            @__w.Write(LS.Tr.Do("No events"));
            @__w.Write(". ");
            @__w.Write(LS.Tr.Do("Click here to add a new event"));
            @__w.Write(".</td></tr>  \r\n                ");
                    } 
            @__w.Write("\r\n                </tbody>\r\n            </table>\r\n        ");
            } else { 
            @__w.Write("\r\n            <div style=\"display: inline-block;margin-top: 8px; margin-right: 1" +
                    "1px; width: 20px; visibility: hidden;\" id=\"eventreminders\"></div>\r\n        ");
            }
            @__w.Write("\r\n    </div>\r\n\r\n    ");
            // The output of AutoRefresh(50) closes the widget content, after the reminder list or
            // placeholder.
            @__w.Write(AutoRefresh(50));
            @__w.Write("\r\n</div>\r\n");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // Order matters: the base setup runs first, then the control tree installs the render
            // delegate, then the shared file dependencies are attached, and finally request input
            // validation runs.
            base.FrameworkInitialize();
            @__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.widgets_tasks_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Returns a fixed value for this page type.
            return -1398663629;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Passes the request unchanged to the base page pipeline, which ends in
            // FrameworkInitialize and the render delegate above.
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
