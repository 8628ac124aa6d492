/*
 * Renders the helpdesk calendar page by filling two content placeholders of the helpdesk master
 * page from data prepared by the calendar_calendar base class. FrameworkInitialize builds the
 * control tree, which registers two template builders; each builder only installs a render
 * delegate that writes markup straight to the HtmlTextWriter. The head delegate emits asset links,
 * styles and an inline script that configures a fullCalendar widget from the current user's
 * settings, translated labels and request values, and fetches events through CalendarActions.aspx.
 * The content delegate emits the action bar, the left filter menu and the calendar container. Two
 * static fields share the page's file dependency list across all instances.
 */
namespace ASP {
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Data;
    using System.Data.SqlClient;
    using System.Data.Odbc;
    using System.Linq;
    using System.Data.OleDb;
    using LS;
    using LS.Controllers.Helpdesk;
    using LS.Enums;
    
    
    /// <summary>
    /// Inherits calendar_calendar, so the render methods below read its members (currentEvent,
    /// currentReminder, deletedEvent, defview, hasdemotickets, eventtypes, SelectedView) directly;
    /// Page_Load in the base class must have run before rendering for these to hold
    /// request-specific values.
    /// </summary>
    public class calendar_default_aspx : global::calendar_calendar, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so it is shared by every instance in the application domain: the first
        /// constructor to run fills __fileDependencies and sets this flag, and later instances skip
        /// that work.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the object returned by GetWrappedFileDependencies in the constructor;
        /// FrameworkInitialize hands it to AddWrappedFileDependencies on every request, so it must
        /// already be set when that runs.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public calendar_default_aspx() {
            string[] dependencies;
            // Set on every instance, not only the first, because the virtual path is per-instance
            // state of the page object.
            base.AppRelativeVirtualPath = "~/Calendar/Default.aspx";
            if ((calendar_default_aspx.@__initialized == false)) {
                // Six paths: this page, the helpdesk master page and the main master page with
                // their code files, and this page's code-behind; all are registered as
                // dependencies of the compiled page.
                dependencies = new string[6];
                dependencies[0] = "~/Calendar/Default.aspx";
                dependencies[1] = "~/helpdesk/helpdesk.master";
                dependencies[2] = "~/helpdesk/helpdesk.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                dependencies[5] = "~/Calendar/Default.aspx.cs";
                calendar_default_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Set only after __fileDependencies has been assigned, so an instance that sees
                // the flag as true also sees the stored dependency object.
                calendar_default_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent1));
        }
        
        /// <summary>
        /// Writes everything placed in the master page's head placeholder: the title, asset
        /// references, the whole client script and the page's style block. Server values are
        /// spliced between literal fragments, so each Write must stay in its position inside the
        /// surrounding JavaScript or CSS string.
        /// </summary>
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {



            
            // The title text goes through LS.Tr.Do with TranslationEncoding.None, unlike the
            // script strings below, which use HtmlStripped.
            @__w.Write("\r\n    <title>");

            
            @__w.Write(LS.Tr.Do("Calendar", LS.Tr.TranslationEncoding.None));

            
            @__w.Write("</title>\r\n    <link rel=\"shortcut icon\" href=\"");

            
            // Every script, style and image URL in this method starts with the string returned by
            // LS.General.PathPrefix(), so all references share one base and change together if
            // that prefix changes.
            @__w.Write(LS.General.PathPrefix());

            
            @__w.Write("images/cal.png\" type=\"image/png\" />\r\n    <script src=\"");

            
            @__w.Write(LS.General.PathPrefix());

            
            @__w.Write("js/jquery.textarea-expander.js\" type=\"text/javascript\"></script>\r\n    <script src=\"");

            
            @__w.Write(LS.General.PathPrefix());

            
            @__w.Write("js/globalize.js\" type=\"text/javascript\"></script>\r\n    <link href=\"");

            
            @__w.Write(LS.General.PathPrefix());

            
            @__w.Write("fullcalendar/fullcalendar.print.css\" rel=\"stylesheet\" media=\"print\" />\r\n    <script type=\"text/javascript\" src=\"");

            
            @__w.Write(LS.General.PathPrefix());

            
            @__w.Write("fullcalendar/fullcalendar.js.aspx?");

            
            // The value of GetWebversion(false) is appended as the query string; a different value
            // produces a different URL, so a browser will not reuse a copy cached under the
            // previous one. HtmlEncode is used because the value lands inside a double-quoted src
            // attribute.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));

            
            @__w.Write("\"></script>\r\n    <script src=\"");

            
            @__w.Write(LS.General.PathPrefix());

            
            @__w.Write("js/JSON2.js\" type=\"text/javascript\" language=\"javascript\"></script>\r\n    \r\n    <script type=\"text/javascript\" src=\"");

            
            @__w.Write(LS.General.PathPrefix());

            
            @__w.Write("js/select2.js\"></script>\r\n    <link rel=\"stylesheet\" type=\"text/css\" href=\"");

            
            @__w.Write(LS.General.PathPrefix());

            
            @__w.Write("css/select2.css\" />\r\n    <script type=\"text/javascript\" src=\"");

            
            @__w.Write(LS.General.PathPrefix());

            
            @__w.Write("js/jquery.ui.datepicker-variable.js.aspx?");

            
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));

            
            // Page-wide client state. isResizingEvent and isDragEvent make renderCalendar and the
            // window resize handler do nothing while an event is being resized or dragged; first
            // lets viewDisplay tell its first call from later ones when resetting the timeline
            // interval.
            @__w.Write("\"></script>\r\n    <script type=\"text/javascript\">\r\n        var isResizingEvent = false; // disable window resize on event resize\r\n        var isDragEvent = false;\r\n        var first = true;\r\n        var monthnames = [htmlEncode(\'");

            
            // Month names are emitted January to December so array index 0 is January, matching
            // the zero-based month numbering of JavaScript Date and of fullCalendar's monthNames
            // option.
            @__w.Write(LS.Tr.Do("January", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\'), htmlEncode(\'");

            
            @__w.Write(LS.Tr.Do("February", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\'), htmlEncode(\'");

            
            @__w.Write(LS.Tr.Do("March", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\'), htmlEncode(\'");

            
            @__w.Write(LS.Tr.Do("April", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\'), htmlEncode(\'");

            
            @__w.Write(LS.Tr.Do("May", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\'), htmlEncode(\'");

            
            @__w.Write(LS.Tr.Do("June", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\'), htmlEncode(\'");

            
            @__w.Write(LS.Tr.Do("July", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\'), htmlEncode(\'");

            
            @__w.Write(LS.Tr.Do("August", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\'), htmlEncode(\'");

            
            @__w.Write(LS.Tr.Do("September", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\'), htmlEncode(\'");

            
            @__w.Write(LS.Tr.Do("October", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\'), htmlEncode(\'");

            
            @__w.Write(LS.Tr.Do("November", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\'), htmlEncode(\'");

            
            @__w.Write(LS.Tr.Do("December", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\')];\r\n        var monthnamesshort = [htmlEncode(\'");

            
            // Short month names in the same January-first order, fed to fullCalendar's
            // monthNamesShort option.
            @__w.Write(LS.Tr.Do("Jan", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\'), htmlEncode(\'");

            
            @__w.Write(LS.Tr.Do("Feb", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\'), htmlEncode(\'");

            
            @__w.Write(LS.Tr.Do("Mar", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\'), htmlEncode(\'");

            
            @__w.Write(LS.Tr.Do("Apr", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\'), htmlEncode(\'");

            
            @__w.Write(LS.Tr.Do("May", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\'), htmlEncode(\'");

            
            @__w.Write(LS.Tr.Do("Jun", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\'), htmlEncode(\'");

            
            @__w.Write(LS.Tr.Do("Jul", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\'), htmlEncode(\'");

            
            @__w.Write(LS.Tr.Do("Aug", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\'), htmlEncode(\'");

            
            @__w.Write(LS.Tr.Do("Sep", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\'), htmlEncode(\'");

            
            @__w.Write(LS.Tr.Do("Oct", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\'), htmlEncode(\'");

            
            @__w.Write(LS.Tr.Do("Nov", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\'), htmlEncode(\'");

            
            @__w.Write(LS.Tr.Do("Dec", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\')];\r\n        var daynames = [htmlEncode(\'");

            
            // Day names start with Sunday so index 0 matches Date.getDay() and fullCalendar's
            // dayNames option; the user's first day of week is applied separately through
            // firstDay.
            @__w.Write(LS.Tr.Do("Sunday", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\'), htmlEncode(\'");

            
            @__w.Write(LS.Tr.Do("Monday", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\'), htmlEncode(\'");

            
            @__w.Write(LS.Tr.Do("Tuesday", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\'), htmlEncode(\'");

            
            @__w.Write(LS.Tr.Do("Wednesday", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\'), htmlEncode(\'");

            
            @__w.Write(LS.Tr.Do("Thursday", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\'), htmlEncode(\'");

            
            @__w.Write(LS.Tr.Do("Friday", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\'), htmlEncode(\'");

            
            @__w.Write(LS.Tr.Do("Saturday", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\')];\r\n        var daynamesshort = [\'");

            
            // Short day names fed to dayNamesShort, again Sunday first; these are written into the
            // array as plain single-quoted literals.
            @__w.Write(LS.Tr.Do("Sun", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\', \'");

            
            @__w.Write(LS.Tr.Do("Mon", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\', \'");

            
            @__w.Write(LS.Tr.Do("Tue", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\', \'");

            
            @__w.Write(LS.Tr.Do("Wed", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\', \'");

            
            @__w.Write(LS.Tr.Do("Thu", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\', \'");

            
            @__w.Write(LS.Tr.Do("Fri", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\', \'");

            
            @__w.Write(LS.Tr.Do("Sat", LS.Tr.TranslationEncoding.HtmlStripped));

            
            // Translated labels stored in globals for use by other client code; none of the
            // functions in this script read them.
            @__w.Write("\'];\r\n        var agendaStart = htmlEncode(\'");

            
            @__w.Write(LS.Tr.Do("Start", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\');\r\n        var agendaEnd = htmlEncode(\'");

            
            @__w.Write(LS.Tr.Do("End", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\');\r\n        var agendaEditevent = htmlEncode(\'");

            
            @__w.Write(LS.Tr.Do("Edit", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\');\r\n        var agendaAgents = htmlEncode(\'");

            
            @__w.Write(LS.Tr.Do("Agents", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\');\r\n        var agendaDescription = htmlEncode(\'");

            
            @__w.Write(LS.Tr.Do("Description", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\');\r\n        var agendaRepeats = htmlEncode(\'");

            
            @__w.Write(LS.Tr.Do("Repeats", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\');\r\n        var agendaDate = htmlEncode(\'");

            
            @__w.Write(LS.Tr.Do("Date", LS.Tr.TranslationEncoding.HtmlStripped));

            
            // eventsloading keeps the pending schedule request so a new fetch can abort it;
            // editOpened stops the init callback from opening the edit dialog twice; ctrlclicked
            // is toggled by the Ctrl keydown/keyup handlers and switches click and drag between
            // edit/move and copy; scrolled gates the events fetch.
            @__w.Write("\');\r\n        var wenttoevent = false;\r\n        var ctrlclicked = false;\r\n        var initstate = true;\r\n        var scrolled = false;\r\n        var timedout;\r\n        var eventsloading = undefined;\r\n        var editOpened = false;\r\n        var filteredAgents = \"");

            
            // The user's saved agent filter is joined with commas on the server and split again in
            // the browser. Example: saved ids 3 and 7 become "3,7", then ["3","7"]; an empty list
            // becomes [""], which checkAgentFilter treats as no filter because it skips empty
            // values.
            @__w.Write(string.Join(",", LS.User.Current().CalendarSettings.FilteredAgents));

            
            @__w.Write("\".split(\",\");\r\n        var filteredTeams = \"");

            
            // Team filter, serialised the same way as the agent filter; an empty list likewise
            // becomes [""] and is ignored by checkTeamFilter.
            @__w.Write(string.Join(",", LS.User.Current().CalendarSettings.FilteredTeams));

            
            @__w.Write("\".split(\",\");\r\n        var filteredTypes = \"");

            
            // Event type ids the user has disabled; checkTypesFilter hides an event whose typeid,
            // converted to a string, is in this array, and clicking a type row in the left menu
            // rebuilds it.
            @__w.Write(string.Join(",", LS.User.Current().CalendarSettings.DisabledEventTypes));

            
            // On document ready the two multi-selects become select2 widgets, the title filter box
            // is emptied and the showoverdate box unchecked, so a reloaded page starts without a
            // text search. The local date stays undefined unless a branch below assigns it, in
            // which case renderCalendar falls back to the widget's date or today.
            @__w.Write("\".split(\",\");\r\n        var search = \"\";\r\n        var view;\r\n        var scroll = undefined;\r\n        $(document).ready(function () {\r\n            $(\"#agentFilter\").select2({\r\n\t\t\t\t\t\tdelimiter: \',\',\r\n\t\t\t\t\t\tpersist: false,\r\n\t\t\t\t\t\topenOnFocus: true\r\n\t\t\t\t\t});\r\n            \r\n            $(\"#teamFilter\").select2({\r\n\t\t\t\t\t\tdelimiter: \',\',\r\n\t\t\t\t\t\tpersist: false,\r\n\t\t\t\t\t\topenOnFocus: true\r\n\t\t\t\t\t});\r\n            $(\'#infoBalloon\').addClass(\'prevclosing\'); \r\n            $(\'#eventfilter\').val(\'\');\r\n            $(\'#showoverdate\').prop(\'checked\', false);\r\n            var date;\r\n            ");

            
            // A reminder takes precedence over an event when both are loaded. The month is reduced
            // by one because JavaScript Date months are zero-based: an event starting on 15 March
            // is written as month "2" and day "15".
            if (currentReminder != null)
            {
                
                @__w.Write("\r\n                    date = new Date(\"");

                
                @__w.Write(currentReminder.Event.Start.Year);

                
                @__w.Write("\", \"");

                
                @__w.Write(currentReminder.Event.Start.Date.Month - 1);

                
                @__w.Write("\", \"");

                
                @__w.Write(currentReminder.Event.Start.Date.Day);

                
                @__w.Write("\");\r\n            ");
 
            }
            else if (currentEvent != null)
            {
                
                // Event branch, used only when no reminder is loaded; it applies the same
                // minus-one month conversion as the reminder branch.
                @__w.Write("\r\n                  date = new Date(\"");

                
                @__w.Write(currentEvent.Start.Year);

                
                @__w.Write("\",\"");

                
                @__w.Write(currentEvent.Start.Month - 1);

                
                @__w.Write("\",\"");

                
                @__w.Write(currentEvent.Start.Day);

                
                @__w.Write("\");\r\n            ");
 
            }
            
            @__w.Write(" \r\n\r\n            if (\"");

            
            // Explicit day, month and year request parameters override any date chosen above, but
            // only when all three are non-empty. Each is passed through JavaScriptStringEncode
            // because it lands inside a JavaScript string; a missing parameter encodes to an empty
            // string, so the comparison with "" in the browser fails and date is left unchanged.
            @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(Request["day"]));

            
            @__w.Write("\" != \"\" && \"");

            
            @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(Request["month"]));

            
            @__w.Write("\" != \"\" && \"");

            
            @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(Request["year"]));

            
            @__w.Write("\" != \"\") {\r\n                date = new Date(\"");

            
            @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(Request["year"]));

            
            @__w.Write("\",\"");

            
            @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(Request["month"]));

            
            @__w.Write("\",\"");

            
            @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(Request["day"]));

            
            @__w.Write("\"); \r\n            }\r\n            \r\n            if(\"");

            
            // When the page was opened with a view parameter, that view is posted to saveview
            // straight away. mode then takes the requested view; otherwise it takes the widget's
            // current view name or, failing that, the default view. SelectedView is read from the
            // same view parameter in Page_Load.
            @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(SelectedView));

            
            @__w.Write("\" != \"\") $.post(\'");

            
            @__w.Write(LS.General.PathPrefix());

            
            @__w.Write("Calendar/CalendarActions.aspx?action=saveview&view=");

            
            // UrlEncode rather than JavaScriptStringEncode, since the view name becomes part of a
            // query string inside the posted URL.
            @__w.Write(System.Web.HttpUtility.UrlEncode(SelectedView));

            
            @__w.Write("\');\r\n            mode = \"");

            
            @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(SelectedView));

            
            @__w.Write("\" != \"\" ? \"");

            
            @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(Request["view"]));

            
            @__w.Write("\" : ($(\"#calendar\").fullCalendar(\'getView\').name != undefined && $(\"#calendar\").fullCalendar(\'getView\').name != \'\' ? $(\"#calendar\").fullCalendar(\'getView\').name : \'");

            
            // defview is written without encoding into a single-quoted script literal, so it has
            // to be a plain fullCalendar view name.
            @__w.Write(defview);

            
            // renderCalendar receives the chosen date and a callback. The callback is captured by
            // the events function and runs after every successful fetch of that widget instance,
            // which is why editOpened guards the dialog below.
            @__w.Write("\');\r\n            renderCalendar(date, function() {\r\n                ");

            
            if (currentReminder != null)
            {
                
                @__w.Write("  \r\n                    if(!editOpened) {\r\n                            editEvent(");

                
                // The reid parameter is written unquoted as the first argument to editEvent, so it
                // must be a bare number; the title is quoted and JavaScript-encoded because event
                // titles can hold any text.
                @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(Request["reid"]));

                
                @__w.Write(",\"");

                
                @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(currentReminder.Event.Title));

                
                @__w.Write("\");\r\n                            editOpened = true;\r\n                    }\r\n                ");

            }
            else if (currentEvent != null)
            {
                
                @__w.Write("\r\n                    if(!editOpened) {\r\n                            editEvent(");

                
                // Same as the reminder branch, using the eid parameter and the event's own title.
                @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(Request["eid"]));

                
                @__w.Write(",\"");

                
                @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(currentEvent.Title));

                
                @__w.Write("\");\r\n                            editOpened = true;\r\n                    }\r\n                ");

            }
            
            // initstate drops to false right after the first renderCalendar call is issued, not
            // after its data arrives, since the fetch is asynchronous.
            @__w.Write(" \r\n            });\r\n\r\n            initstate = false;\r\n            \r\n            ");

            
            // With new=1 in the query string the page clicks its own New event button on load. The
            // #addschedule handler sets the hash to "added", so a reload of that URL, which keeps
            // the hash, does not reopen the dialog.
            if (Request["new"] != null && Request["new"] == "1")
            {
                
                @__w.Write("\r\n            if (window.location.hash != \"added\" && window.location.hash != \"#added\") {\r\n                    $(\'#addschedule\').trigger(\'click\');\r\n                }\r\n            ");

            }
            
            // Every 120000 ms (two minutes) the calendar re-renders, but only while
            // window.isActive is true; the window and agenda scroll positions are saved first so
            // calculateCalendarSize can restore them. The timeline is refreshed every second, and
            // an initial resize event sizes the calendar to the window.
            @__w.Write("\r\n\r\n            setInterval(function() {\r\n                if (window.isActive) {\r\n                    scroll = new Array($(window).scrollTop(), $(\'.fc-agenda-divider\').next().scrollTop());\r\n                    renderCalendar();\r\n                }\r\n            }, 120000);\r\n            setInterval(function() { setTimeline();}, 1000);\r\n           \r\n           $(window).trigger(\'resize\');\r\n\r\n           ");

            
            // deletedEvent is set in Page_Load when the requested event could not be loaded; the
            // info alert explains why no event dialog appears.
            if (deletedEvent)
            {
                
                @__w.Write("\r\n                CustomAlert(\'");

                
                @__w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("this event has been deleted", LS.Tr.TranslationEncoding.HtmlStripped)));

                
                @__w.Write(".\', \'Info\', \'info\');\r\n            ");

            }
            
            // renderCalendar rebuilds the widget from scratch: it destroys the current
            // fullCalendar and creates a new one, which is why it re-runs the filter queries. It
            // does nothing while a drag or resize is in progress. The start date is the given
            // date, else the widget's current date when that is a Date, else today. endwhenlist is
            // 1 February of next year (month index 1), the fixed end of the list view's range.
            @__w.Write("\r\n        });\r\n\r\n        $(document).on(\'click\', \'.fc-button\', function () {\r\n            renderCalendar();\r\n        });\r\n\r\n        function renderCalendar(date, initCallback) {\r\n            if (!isDragEvent && !isResizingEvent) {\r\n                var currentdate = date != undefined ? new moment(date) : $(\"#calendar\").fullCalendar(\'getDate\') instanceof Date ? new moment($(\"#calendar\").fullCalendar(\'getDate\')) : new moment(new Date());\r\n                var endwhenlist = new Date(new Date().getFullYear() + 1, 1, 1, 0, 0, 0, 0);\r\n                $(\'#calendar\').fullCalendar(\'destroy\');\r\n                $(\'#calendar\').fullCalendar(\r\n                    {\r\n                        timeFormat: \'H:mm{ - H:mm}\',\r\n                        year: currentdate.year(),\r\n                        month: currentdate.month(),\r\n                        date: currentdate.date(),\r\n                        theme: true,\r\n                        defaultView: mode != undefined && mode != \'\' ? mode : \'");

            
            @__w.Write(defview);

            
            // fullCalendar calls this with the visible range; start and end go to the server as
            // millisecond timestamps. In list view the end becomes endwhenlist. A pending request
            // is aborted before a new one starts, so only the latest range can deliver events.
            @__w.Write("\',\r\n                        events: function(start, end, callback) {\r\n                            if (!scrolled) {\r\n                                var startdate = start.getTime();\r\n                                var enddate = end.getTime();\r\n\r\n                                if ($(\"#calendar\").fullCalendar(\'getView\').name == \"list\") {\r\n                                    startdate = Date.now;\r\n                                    enddate = endwhenlist.getTime();\r\n                                }\r\n                                if (eventsloading != undefined) {\r\n                                    eventsloading.abort();\r\n                                }\r\n\r\n                                eventsloading = $.ajax({\r\n                                    url: \'");

            
            @__w.Write(LS.General.PathPrefix());

            
            // The search text and the three filter arrays travel in the query string; the arrays
            // turn into comma-separated lists when concatenated. On success the JSON text is
            // parsed and handed to fullCalendar, the init callback runs, and the loading overlay
            // is hidden.
            @__w.Write("Calendar/CalendarActions.aspx?action=schedule&search=\' +\r\n                                        search +\r\n                                        \'&types=\' +\r\n                                        filteredTypes +\r\n                                        \'&agents=\' +\r\n                                        filteredAgents +\r\n                                        \'&teams=\' +\r\n                                        filteredTeams,\r\n                                    type: \'POST\',\r\n                                    data: {\r\n                                        start: startdate,\r\n                                        end: enddate,\r\n                                        mode: $(\"#calendar\").fullCalendar(\'getView\').name\r\n                                    },\r\n                                    success: function(data) {\r\n                                        data = JSON.parse(data);\r\n                                        callback(data);\r\n                                        if (initCallback) initCallback();\r\n                                        $(\'#calendarloading\').hide();\r\n                                    }\r\n                                });\r\n                            }\r\n                        },\r\n\r\n                        loading: function(bool) {\r\n                            if (bool) {\r\n                                $(\'#calendarloading\').fadeIn(\'fast\');\r\n                            } else {\r\n                                $(\'#calendarloading\').hide();\r\n                                setTimeout(function() {\r\n                                        $(\'#calendarloading\').hide();\r\n                                    },\r\n                                    200);\r\n                            }\r\n                        },\r\n                        header: {\r\n                            left: \'prev, next, today\',\r\n                            center: \'title\',\r\n                            right: \'list, month, agendaWeek, agendaDay\'\r\n                        },\r\n                        editable: true,\r\n                        firstDay: \'");

            
            // The user's first-day-of-week setting is passed to fullCalendar as a quoted value.
            @__w.Write(LS.User.Current().Firstdayofweek);

            
            @__w.Write("\',\r\n                        columnFormat: {\r\n                            month: \'ddd\',\r\n                            week: \'ddd \' + \'");

            
            // Column headers follow the user's date order: the "dd/mm/yy" format gives day-first
            // "d/M", and any other format gives month-first "M/d". The header click handler
            // further down parses these labels in the same order.
            @__w.Write(LS.User.Current().JDateFormat == "dd/mm/yy" ? "d/M" : "M/d");

            
            @__w.Write("\',\r\n                            day: \'dddd \' + \'");

            
            @__w.Write(LS.User.Current().JDateFormat == "dd/mm/yy" ? "d/M" : "M/d");

            
            @__w.Write("\'\r\n                        },\r\n                        monthNames: monthnames,\r\n                        monthNamesShort: monthnamesshort,\r\n                        dayNames: daynames,\r\n                        dayNamesShort: daynamesshort,\r\n                        buttonText: {\r\n                            today: htmlEncode(\'");

            
            // Button captions are translated and then capitalised by UCaseFirst before being
            // htmlEncoded in the browser.
            @__w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("today", LS.Tr.TranslationEncoding.HtmlStripped)));

            
            @__w.Write("\'),\r\n                            month: htmlEncode(\'");

            
            @__w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("month", LS.Tr.TranslationEncoding.HtmlStripped)));

            
            @__w.Write("\'),\r\n                            week: htmlEncode(\'");

            
            @__w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("week", LS.Tr.TranslationEncoding.HtmlStripped)));

            
            @__w.Write("\'),\r\n                            day: htmlEncode(\'");

            
            @__w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("day", LS.Tr.TranslationEncoding.HtmlStripped)));

            
            @__w.Write("\')\r\n                        },\r\n                        minTime: \'00:00\',\r\n                        maxTime: \'24:00\',\r\n                        contentHeight: $(window).height() - parseInt(\'");

            
            // Initial content height is the window height minus the menu height plus 14; with a
            // menu height of 50 the script reads parseInt('64'). calculateCalendarSize later
            // replaces this with a role-dependent offset.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetMenuHeight() + 14));

            
            @__w.Write("\'),\r\n                        eventRender: function(event, element) {\r\n                            if (");

            
            // The EditPlanner permission is baked into the script as 1 or 0; without it each
            // rendered event gets disableDragging set. Titles are inserted as HTML inside a span,
            // repeating events (repeat not 0) get the repeat icon, and non-editable events get the
            // "locked" class that the Ctrl handler uses to leave them out of copy mode.
            @__w.Write(LS.User.Current().IsInRole(LS.Enums.Permission.EditPlanner) ? 1 : 0);

            
            @__w.Write(" == 0) {\r\n                                event.disableDragging = true;\r\n                            }\r\n                            element.find(\'.fc-event-title\').html(\"<span>\" +  event.title + \"</span>\");\r\n                            if(event.repeat != 0) {\r\n                                element.find(\'.fc-event-inner\').prepend(\'<img align=\"absbottom\" src=\"");

            
            @__w.Write(LS.General.PathPrefix());

            
            @__w.Write("images/126.png\" style=\"margin-right:3px; float: left; padding-top: 2px;\"/>\');\r\n                            }\r\n                            if (!event.editable) {\r\n                                //element.find(\'.fc-event-title\').prepend(\'<img align=\"absmiddle\" src=\"");

            
            @__w.Write(LS.General.PathPrefix());

            
            // Clicks are ignored in list view; otherwise a Ctrl-click copies and a plain click
            // opens the edit dialog. Leaving an event hides the info balloon after 300 ms unless
            // the pointer is over it. viewDisplay posts the view name when it differs from mode,
            // replaces the 300000 ms (five minute) timeline interval with a fresh one, and shows
            // the expand controls only in list view before updating mode.
            @__w.Write("images/lock.png\" style=\"margin-right:3px\"/>\');\r\n                                element.addClass(\"locked\");\r\n                            }  \r\n                        },\r\n                        eventClick: function(calEvent, jsEvent, view) {\r\n                            if (view.name != \'list\') {\r\n                                if (ctrlclicked && event.editable) copyEvent(calEvent.id);\r\n                                else editEvent(calEvent.id);\r\n                            }\r\n                            return false;\r\n                        },\r\n                        eventMouseover: function(calEvent, jsEvent, view) {\r\n                            return false;\r\n                        },\r\n                        eventMouseout: function(calEvent, jsEvent, view) {\r\n                            clearTimeout(window.timeout);\r\n                            window.timeout = setTimeout(function() {\r\n                                    if (!($(\'#infoBalloon:hover\').length == 1)) {\r\n                                        $(\'#infoBalloon p\').html(\'\');\r\n                                        $(\'#infoBalloon\').css(\'display\', \'none\');\r\n                                    }\r\n                                },\r\n                                300);\r\n                        },\r\n                        viewDisplay: function(view) {\r\n                            if(mode != view.name) $.post(\'");

            
            @__w.Write(LS.General.PathPrefix());

            
            @__w.Write("Calendar/CalendarActions.aspx?action=saveview&view=\' + view.name);\r\n                            if (first) {\r\n                                first = false;\r\n                            } else {\r\n                                window.clearInterval(timelineInterval);\r\n                            }\r\n                            timelineInterval = window.setInterval(setTimeline, 300000);\r\n                            try {\r\n                                setTimeline();\r\n                            } catch (err) {\r\n                            }\r\n                            if (view.name == \"list\") {\r\n                                $(\'#expanddays\').parent().removeClass(\'hidden\');\r\n                                $(\'#expandevents\').parent().removeClass(\'hidden\');\r\n                                $(\'.agenda-eventdata\').css(\'display\', \'none\');\r\n                            } else {\r\n                                $(\'#expanddays\').parent().addClass(\'hidden\');\r\n                                $(\'#expandevents\').parent().addClass(\'hidden\');\r\n                            }\r\n                            mode = $(\"#calendar\").fullCalendar(\'getView\').name != undefined &&\r\n                                $(\"#calendar\").fullCalendar(\'getView\').name != \'\'\r\n                                ? $(\"#calendar\").fullCalendar(\'getView\').name\r\n                                : \'");

            
            @__w.Write(defview);

            
            @__w.Write("\';\r\n                        },\r\n                        dayClick: function(date, allDay, jsEvent, view) {\r\n                            ");

            
            // Whether day clicks can create events is decided on the server: without EditPlanner
            // this block is not written and the handler only returns false.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.EditPlanner))
            {
                
                @__w.Write("\r\n                            StandardDialog(\'");

                
                @__w.Write(LS.General.PathPrefix());

                
                // The clicked slot is sent as year-month-day, a space (%20), hours, a colon (%3A)
                // and minutes, with the month incremented from the zero-based getMonth and no zero
                // padding; a click at 9:05 on 4 March sends month 3, day 4, and time 9%3A5.
                @__w.Write("Calendar/CalendarActions.aspx?action=scheduleinfo&allday=\' + (allDay ? \'1\' : \'0\') + \'&date=\' + date.getFullYear() + \'-\' + (date.getMonth() + 1) + \'-\' + date.getDate() + \'%20\' + date.getHours() + \'%3A\' + date.getMinutes(),\r\n                                \'");

                
                @__w.Write(LS.Tr.Do("New scheduled event", LS.Tr.TranslationEncoding.HtmlStripped));

                
                // On success the new event is rebuilt from fixed positions in AddedRows: 0 title,
                // 1 description, 2 id, 3 start, 4 end, 5 color, 6 all-day flag ('1' means all
                // day), 7 agents, 8 agent ids, 9 team ids, 10 creator, 11 creator id, 12 type id,
                // 13 a flag that removes the event's notification when it is "False". The
                // positions must match what the scheduleinfo action returns.
                @__w.Write("\',\r\n                                function(dat) {\r\n                                    dat = JSON.parse(dat);\r\n                                    if (dat.Error == false) {\r\n                                        var eventobject = new Object();\r\n                                        eventobject.id = dat.AddedRows[2][0];\r\n                                        eventobject.title = dat.AddedRows[0][0];\r\n                                        eventobject.start = new Date(dat.AddedRows[3][0]);\r\n                                        eventobject.description = dat.AddedRows[1][0];\r\n                                        eventobject.end = new Date(dat.AddedRows[4][0]);\r\n                                        eventobject.allDay = dat.AddedRows[6][0] == \'1\' ? true : false;\r\n                                        eventobject.color = dat.AddedRows[5][0];\r\n                                        eventobject.ticketid = \'0\';\r\n                                        eventobject.agents = dat.AddedRows[7][0];\r\n                                        eventobject.agentids = dat.AddedRows[8][0];\r\n                                        eventobject.teamids = dat.AddedRows[9][0];\r\n                                        eventobject.creator = dat.AddedRows[10][0];\r\n                                        eventobject.creatorid = dat.AddedRows[11][0];\r\n                                        eventobject.typeid = dat.AddedRows[12][0];\r\n                                        eventobject.df = \'");

                
                @__w.Write(LS.User.Current().JDateFormat);

                
                // On error the previous message in .verror is cleared and the server's Emsg is put
                // into the dialog's button pane, appended to an existing .verror element or inside
                // a newly prepended one; returning false signals the failure to StandardDialog.
                @__w.Write("\';\r\n\r\n                                        $(\'#calendar\').fullCalendar(\'renderEvent\', eventobject, true);\r\n                                        renderCalendar();\r\n                                        if (dat.AddedRows[13][0] == \"False\") removeEventNotification(eventobject.id);\r\n                                    } else {\r\n                                        $(\'.verror\').html(\'\');\r\n                                        if ($(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane .verror\').length > 0\r\n                                        )\r\n                                            $(\'#DialogLoader\')\r\n                                                .parent()\r\n                                                .find(\'.ui-dialog-buttonpane .verror\')\r\n                                                .html($(\'#DialogLoader\')\r\n                                                    .parent()\r\n                                                    .find(\'.ui-dialog-buttonpane .verror\')\r\n                                                    .html() +\r\n                                                    \'<span class=\"rred\">\' +\r\n                                                    dat.Emsg +\r\n                                                    \'</span>\');\r\n                                        else\r\n                                            $(\'#DialogLoader\')\r\n                                                .parent()\r\n                                                .find(\'.ui-dialog-buttonpane\')\r\n                                                .prepend(\'<div class=\"verror\" style=\"float: left;\" data-cy=\"errormessage\"><span class=\"rred\">\' +\r\n                                                    dat.Emsg +\r\n                                                    \'</span><br></div>\');\r\n                                        return false;\r\n                                    }\r\n                                },\r\n                                undefined,\r\n                                undefined,\r\n                                undefined,\r\n                                {\r\n                                    confirmCheck: function(form) {\r\n                                        var message = \"\";\r\n                                        var start = new moment($(\"#startdate\").val() + \" \" + $(\"#txtStart\").val(),\r\n                                            \"");

                
                // confirmCheck parses the start and end fields with the user's moment format. When
                // the all-day box is unchecked and the span exceeds one day it returns a
                // confirmation message; an empty string means no confirmation. Example: 09:00 one
                // day to 10:00 the next is about 1.04 days and asks; exactly 24 hours is 1 and
                // does not.
                @__w.Write(LS.User.Current().GetJMoment(LS.Enums.DateTimeFormats.DateTimeHoursMinutes));

                
                @__w.Write("\");\r\n                                        var end = new moment($(\"#enddate\").val() + \" \" + $(\"#txtEnd\").val(),\r\n                                            \"");

                
                @__w.Write(LS.User.Current().GetJMoment(LS.Enums.DateTimeFormats.DateTimeHoursMinutes));

                
                @__w.Write("\");\r\n                                        if (!form\r\n                                            .find(\"#alllday\")\r\n                                            .is(\":checked\") &&\r\n                                            moment.duration(end.diff(start)).asDays() > 1) {\r\n                                            message =\r\n                                                \"");

                
                @__w.Write(LS.Tr.Do("The event's duration is larger than a day. Are you sure this is correct?", LS.Tr.TranslationEncoding.HtmlStripped));

                
                @__w.Write("\";\r\n                                        }\r\n                                        return message;\r\n                                    }\r\n                                });\r\n                            ");

            }
            
            // Resizing is sent to the server only for non-repeating events (repeat '0') that the
            // user can edit; anything else snaps back through revertFunc and shows a message.
            @__w.Write("\r\n                            return false;\r\n                        },\r\n                        eventResize: function (event, dayDelta, minuteDelta, revertFunc, jsEvent, ui, view) {\r\n                            if(event.repeat == \'0\' && event.canedit) {\r\n                                resizeDrop(event, dayDelta, minuteDelta, false, revertFunc, \'eventresize\');\r\n                            }\r\n                            else {\r\n                                revertFunc();\r\n                                CustomAlert(htmlEncode(\'");

            
            @__w.Write(LS.Tr.Do("Repeating events need to be adjusted manually", LS.Tr.TranslationEncoding.HtmlStripped));

            
            // At drag start any leftover clone is removed. With Ctrl held, a copy of the event
            // element is appended next to it so the original stays visible while the copy moves;
            // otherwise the element gets the move cursor. The info popup is suppressed and
            // cleared, and isDragEvent blocks re-renders until drag stop resets it.
            @__w.Write("\'));\r\n                            }\r\n                        },\r\n                        eventDragStart: function(event, jsEvent, ui) {\r\n                            $(\'.tempclone\').remove();\r\n                            if (ctrlclicked) {\r\n                                var clone = $(\'.fc-event .fc-event-inner[data-id=\"\' + event.id + \'\"]\').parent().clone();\r\n                                clone.addClass(\'tempclone\');\r\n                                $(\'.fc-event .fc-event-inner[data-id=\"\' + event.id + \'\"]\').parent().parent().append(clone);\r\n                            }\r\n                            else $(\'.fc-event .fc-event-inner[data-id=\"\' + event.id + \'\"]\').addClass(\'movingevent\');\r\n                            popup_dont_show = true;     //make sure popup stay away until drop\r\n                            dclear();                   //remove popup\r\n                            isDragEvent = true;\r\n                        },\r\n                        eventDragStop: function(event) {\r\n                            $(\'.tempclone\').remove(); \r\n                            $(\'.fc-event .fc-event-inner[data-id=\"\' + event.id + \'\"]\').removeClass(\'movingevent\');\r\n                            isDragEvent = false;\r\n                            popup_dont_show = false;\r\n                        },   \r\n                        eventDrop: function (event, dayDelta, minuteDelta, allDay, revertFunc, jsEvent, ui, view) {\r\n                            if(event.repeat == \'0\' && event.canedit) {\r\n                                $(\'.tempclone\').remove();\r\n                                $(\'.fc-event .fc-event-inner[data-id=\"\' + event.id + \'\"]\').removeClass(\'movingevent\');\r\n                                if(ctrlclicked) dragCopy(event, dayDelta, minuteDelta, allDay, revertFunc);\r\n                                else resizeDrop(event, dayDelta, minuteDelta, allDay, revertFunc, \'eventdrop\');\r\n                            }\r\n                            else {\r\n                                revertFunc();\r\n                                CustomAlert(htmlEncode(\'");

            
            // A drop follows the same repeat/canedit rule as resizing; with Ctrl held it creates a
            // copy through dragCopy, otherwise it moves the event through resizeDrop with the
            // eventdrop action and the drop's all-day value.
            @__w.Write(LS.Tr.Do("Repeating events need to be adjusted manually", LS.Tr.TranslationEncoding.HtmlStripped));

            
            // The resize start and stop hooks bracket isResizingEvent, so the periodic refresh and
            // the window resize handler leave the widget alone during a resize. The complete hook
            // relabels the list button and matches the fixed header's width to the calendar.
            @__w.Write("\'));\r\n                            }\r\n                        },\r\n                        eventResizeStart: function (event) {\r\n                            isResizingEvent = true;\r\n                        },\r\n                        eventResizeStop: function () {\r\n                            isResizingEvent = false; \r\n                        },\r\n                        complete: function() {\r\n                            $(\'.fc-button-list\').text(\'");

            
            @__w.Write(LS.Tr.Do("agenda", LS.Tr.TranslationEncoding.HtmlStripped));

            
            // Runs after each rebuild: a hidden date input and a refresh button are appended to
            // the header's left side; the refresh button is handled by the .fc-button-refresh
            // click handler.
            @__w.Write("\');\r\n                            $(\'.fc-header\').css(\'width\', $(\'#calendar\').width());\r\n                            calculateCalendarSize();\r\n                        }\r\n                    });\r\n\r\n                    $(\'.fc-header-left\').append(\'<span class=\"fc-header-space\"></span></span><input type=\"hidden\" id=\"calendardate\"/></span><span class=\"fc-button fc-button-refresh ui-state-default ui-corner-left ui-corner-right\" data-cy=\"calendar-refresh\" unselectable=\"on\" style=\"-moz-user-select: none;\">\' + htmlEncode(\'");

            
            @__w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("refresh", LS.Tr.TranslationEncoding.HtmlStripped)));

            
            @__w.Write("\') + \'</span>\');\r\n                    $(\"#calendardate\").datepicker({\r\n                        buttonImage: \'");

            
            @__w.Write(LS.General.PathPrefix());

            
            @__w.Write("images/cal.png\',\r\n                        buttonImageOnly: true,\r\n                        showOn: \'both\',\r\n                        buttonText: \'");

            
            @__w.Write(LS.Tr.Do("Select a date", LS.Tr.TranslationEncoding.HtmlStripped));

            
            // A picked date first switches the list view to agendaDay, then is parsed by the
            // user's format: "dd/mm/yy" reads parts 2, 1, 0 as year, month, day; "yy-mm-dd" reads
            // parts 0, 1, 2; anything else is taken as month/day/year. Example: "04/03/…" in
            // dd/mm/yy gives month index 2 and day 4.
            @__w.Write("...\',\r\n                        onSelect: function (dateText, inst) {\r\n                            if ($(\"#calendar\").fullCalendar(\'getView\').name === \'list\') $(\'#calendar\').fullCalendar(\'changeView\', \'agendaDay\');\r\n                            \r\n                            if(\'");

            
            @__w.Write(LS.User.Current().JDateFormat);

            
            @__w.Write("\' === \'dd/mm/yy\') $(\'#calendar\').fullCalendar(\'gotoDate\', dateText.split(\'/\')[2], parseInt(dateText.split(\'/\')[1]) - 1,   parseInt(dateText.split(\'/\')[0]));\r\n                            else if(\'");

            
            @__w.Write(LS.User.Current().JDateFormat);

            
            @__w.Write("\' === \'yy-mm-dd\') $(\'#calendar\').fullCalendar(\'gotoDate\', dateText.split(\'-\')[0], parseInt(dateText.split(\'-\')[1]) - 1,   parseInt(dateText.split(\'-\')[2]));\r\n                            else $(\'#calendar\').fullCalendar(\'gotoDate\', dateText.split(\'/\')[2], parseInt(dateText.split(\'/\')[0]) - 1,   parseInt(dateText.split(\'/\')[1]));\r\n                        },\r\n                        firstDay: \'");

            
            @__w.Write(LS.User.Current().Firstdayofweek);

            
            // The one-millisecond timeout moves the datepicker popup to a fixed position after the
            // datepicker has placed it. The old expand controls are removed before new ones are
            // prepended, so repeated rebuilds do not leave duplicates.
            @__w.Write("\',\r\n                        beforeShow: function() {\r\n                            setTimeout(function() {$(\"#ui-datepicker-div\").css({\'top\':\'100px\',\'right\':\'100px\'});}, 1);\r\n                        }\r\n                    });\r\n            \r\n                    $(\"#calendardate\").next().css({ \'margin-top\': \'5px\', \'margin-right\': \'10px\', \'cursor\': \'pointer\' });\r\n                    $(\'#expanddays\').parent().remove();\r\n                    $(\'#expandevents\').parent().remove();\r\n                    $(\'.fc-content\').prepend(\'<span id=\"daysexpandparent\" class=\"hidden\"><a href=\"#\" id=\"expanddays\" data-expanded=\"1\"><img src=\"");

            
            @__w.Write(LS.General.PathPrefix());

            
            @__w.Write("images/collapse.gif\" style=\"margin-right:5px\"><span>\' + htmlEncode(\'");

            
            @__w.Write(LS.Tr.Do("Collapse days", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\') + \'</span></a></span>\');\r\n\r\n                    $(window).on(\'resize\', function () {\r\n                        if (!isResizingEvent) {\r\n                            calculateCalendarSize();\r\n                        }\r\n                    });\r\n\r\n                    if ($(\"#calendar\").fullCalendar(\'getView\').name == \'list\') {\r\n                        $(\'#expanddays\').parent().removeClass(\'hidden\');\r\n                        $(\'#expandevents\').parent().removeClass(\'hidden\');\r\n                    }\r\n                    else {\r\n                        $(\'#expanddays\').parent().addClass(\'hidden\');\r\n                        $(\'#expandevents\').parent().addClass(\'hidden\');\r\n                    }\r\n\r\n                    $(\'.fc-header-left .fc-button-next, .fc-header-left .fc-button-prev\').addClass(\'ui-state-hover\').css(\'opacity\', \'0.75\'); \r\n        }\r\n        }\r\n        \r\n        function calculateCalendarSize()\r\n        {\r\n            $(\'#calendar\').fullCalendar(\'option\', \'contentHeight\', $(window).height() - parseInt(\'");

            
            // Sets content height to window height minus the menu height plus 40 for
            // administrators or 70 for others, minus a further 56. Example: window 900, menu 50,
            // administrator: 900 − 90 − 56 = 754. After 100 ms the left menu is sized to the
            // window minus the menu height plus 31, and any saved scroll positions are restored.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetMenuHeight() + (LS.User.Current().IsInRole(LS.Enums.Permission.Administrator) ? 40 : 70)));

            
            @__w.Write("\') - 56);\r\n            $(\'.fc-header\').css(\'width\', $(\'#calendar\').width());\r\n            \r\n            setTimeout(function() {\r\n                $(\'#calendarMenuLeft\').css(\'height\', parseInt($(window).height()) - parseInt(\'");

            
            @__w.Write(LS.General.GetMenuHeight() + 31);

            
            // setTimeline adds one timeline rule to the visible agenda slots if none is there, and
            // shows it only when now lies within the view's visible range. Its top is the fraction
            // of the day elapsed times the area height: at 12:00, 43200/86400 = 0.5, so a 1000 px
            // area puts it at 500 px. In agendaWeek it is narrowed to today's column.
            @__w.Write("\') + \'px\');\r\n                if(scroll != undefined) {\r\n                    $(window).scrollTop(scroll[0]);\r\n                    $(\'.fc-agenda-divider\').next().scrollTop(scroll[1]);\r\n                }\r\n            }, 100);\r\n        }\r\n        \r\n        function setTimeline(view) {\r\n            var parentDiv = jQuery(\".fc-agenda-slots:visible\").parent();\r\n            var timeline = parentDiv.children(\".timeline\");\r\n            if (timeline.length == 0) { //if timeline isn\'t there, add it\r\n                timeline = jQuery(\"<hr>\").addClass(\"timeline\");\r\n                parentDiv.prepend(timeline);\r\n            }\r\n\r\n            var curTime = new Date();\r\n\r\n            var curCalView = jQuery(\"#calendar\").fullCalendar(\'getView\');\r\n            if (curCalView.visStart < curTime && curCalView.visEnd > curTime) {\r\n                timeline.show();\r\n            } else {\r\n                timeline.hide();\r\n                return;\r\n            }\r\n\r\n            var curSeconds = (curTime.getHours() * 60 * 60) + (curTime.getMinutes() * 60) + curTime.getSeconds();\r\n            var percentOfDay = curSeconds / 86400; //24 * 60 * 60 = 86400, # of seconds in a day\r\n            var topLoc = Math.floor(parentDiv.height() * percentOfDay);\r\n\r\n            timeline.css(\"top\", topLoc + \"px\");\r\n\r\n            if (curCalView.name == \"agendaWeek\") { //week view, don\'t want the timeline to go the whole way across\r\n                var dayCol = jQuery(\".fc-today:visible\");\r\n                var left = dayCol.position().left + 1;\r\n                var width = dayCol.width()-2;\r\n                timeline.css({\r\n                    left: left + \"px\",\r\n                    width: width + \"px\"\r\n                });\r\n            }\r\n        }\r\n\r\n        // end calendar rendering\r\n\r\n\r\n        $(document).on(\'click\', \'.delevent\', function (e) {\r\n            e.preventDefault();\r\n            var element = $(this).parent().prev().find(\'a\');\r\n            CustomConfirmdialog(\'Are you sure you want to delete this scheduled event?\', function (data) {\r\n                if (data) {\r\n                    $.post(\'");

            
            @__w.Write(LS.General.PathPrefix());

            
            // Deleting asks for confirmation, posts the id read from the row's link, and only
            // after the server succeeds removes the event from the widget, drops its row and
            // clears its notification; a failure shows the response text.
            @__w.Write("Calendar/CalendarActions.aspx?action=deleteevent&id=\' + element.attr(\'data-id\')).fail(function (xhr, textStatus, errorThrown) {\r\n                        CustomAlert(xhr.responseText, \"Error\", \"error\");\r\n                    }).done(function () {\r\n                        $(\'#calendar\').fullCalendar(\'removeEvents\', element.attr(\'data-id\'));\r\n                        element.parent().parent().remove();\r\n                        removeEventNotification(element.attr(\'data-id\'));\r\n                    });\r\n                }\r\n                else return false;\r\n            });\r\n        });\r\n\r\n        //filters\r\n\r\n        $(document).on(\'keyup\', \'#eventfilter\', function () {\r\n            clearTimeout(window.timeout);\r\n            window.timeout = setTimeout(function () {\r\n                search = $(\'#eventfilter\').val().toLowerCase();\r\n                renderCalendar();\r\n            }, 500);\r\n        });\r\n\r\n        $(document).on(\'keydown\', \'#eventfilter\', function (e) {\r\n            if (e.which === 13) e.preventDefault();\r\n        });\r\n\r\n        function checkSearchFilter(event) {\r\n            var show = true; \r\n            var search = $(\'#eventfilter\').val().toLowerCase();\r\n            if (search != \'\') {\r\n                if(event.title.toLowerCase().indexOf(search) == -1) show = false;\r\n            }\r\n            return show;\r\n        }\r\n\r\n        $(document).on(\'click\', \'#eventtypes tr\', function () {\r\n            $(this).toggleClass(\'inactive\');\r\n            $(this).find(\".eventTypeCheck\").toggle();\r\n            var ids = \"\";\r\n            $.each($(\"#eventtypes tr.inactive\"), function() {\r\n                if(ids != \"\") ids += \",\";\r\n                ids += $(this).data(\"typeid\");\r\n            });\r\n            filteredTypes = ids.split(\",\");;\r\n            $.post(\'");

            
            @__w.Write(LS.General.PathPrefix());

            
            // Typing in the title filter waits 500 ms after the last key before storing the
            // lowercased text and re-rendering; Enter (key 13) is suppressed. Clicking a type row
            // toggles it and rebuilds filteredTypes from all inactive rows: rows for types 2 and 5
            // inactive give "2,5", then ["2","5"]. The list is posted to the server and the
            // calendar re-rendered.
            @__w.Write("Calendar/CalendarActions.aspx?action=changeEventTypeFilter&ids=\'+ids);\r\n            renderCalendar();\r\n        });\r\n\r\n        function checkTypesFilter(event) {\r\n            var show = true;\r\n            if(filteredTypes.indexOf(event.typeid.toString()) != -1) {\r\n                show = false;\r\n            }\r\n            return show;\r\n        }\r\n\r\n        $(document).on(\'change\', \'#agentFilter\', function () {\r\n            var ids = $(this).val() != null ? $(this).val() : \"\";\r\n            $.post(\'");

            
            @__w.Write(LS.General.PathPrefix());

            
            // select2 yields an array of selected ids or null; null becomes an empty string.
            // checkAgentFilter hides an event when any non-empty selected id is missing from its
            // comma-separated agentids: with selection ["3","7"], an event with "3,9" is hidden
            // because 7 is absent.
            @__w.Write("Calendar/CalendarActions.aspx?action=changeAgentFilter&ids=\'+ids);\r\n            filteredAgents = ids;\r\n            renderCalendar();\r\n        });\r\n\r\n        function checkAgentFilter(event) {\r\n            var show = true;\r\n            if(filteredAgents.length > 0) {\r\n                $.each(filteredAgents, function(index, value) {\r\n                    if(value != \"\" && event.agentids.split(\",\").indexOf(value) == -1) {\r\n                        show = false;\r\n                    }\r\n                });\r\n            }\r\n            return show;\r\n        }\r\n        \r\n        $(document).on(\'change\', \'#teamFilter\', function () {\r\n            var ids = $(this).val() != null ? $(this).val() : \"\";\r\n            $.post(\'");

            
            @__w.Write(LS.General.PathPrefix());

            
            // Team filter change and check, handled exactly like the agent filter but against the
            // event's teamids.
            @__w.Write("Calendar/CalendarActions.aspx?action=changeTeamFilter&ids=\'+ids);\r\n            filteredTeams = ids;\r\n            renderCalendar();\r\n        });\r\n\r\n        function checkTeamFilter(event) {\r\n            var show = true;\r\n            if(filteredTeams.length > 0){\r\n                $.each(filteredTeams, function(index, value) {\r\n                    if(value != \"\" && event.teamids.split(\",\").indexOf(value) == -1) {\r\n                        show = false;\r\n                    }\r\n                });\r\n            }\r\n            return show;\r\n        }\r\n\r\n\r\n        $(document).on(\'click\', \'#alleventtypes\', function () {\r\n            $(\'#eventtypes\').toggle();\r\n            if ($(this).find(\'span\').hasClass(\'active\')) {\r\n                $(this).find(\'span\').html(\'&#x25B4;\');\r\n                $(this).find(\'span\').removeClass(\'active\');\r\n            }\r\n            else {\r\n                $(this).find(\'span\').html(\'&#x25BE;\');\r\n                $(this).find(\'span\').addClass(\'active\');\r\n            }\r\n        });\r\n\r\n        function strTimeToMinutes(str_time) {\r\n            var arr_time = str_time.split(\":\");\r\n            var hour = parseInt(arr_time[0]);\r\n            var minutes = parseInt(arr_time[1]);\r\n            return ((hour * 60) + minutes);\r\n        }\r\n\r\n        jQuery.expr[\':\'].Contains = function (a, i, m) {\r\n            return (a.textContent || a.innerText || \"\").toUpperCase().indexOf(m[3].toUpperCase()) >= 0;\r\n        };\r\n        \r\n\r\n        $(document).on(\'click\', \'.fc-agenda-days .fc-mon, .fc-agenda-days .fc-tue, .fc-agenda-days .fc-wed, .fc-agenda-days .fc-thu, .fc-agenda-days .fc-fri, .fc-agenda-days .fc-sat, .fc-agenda-days .fc-sun\', function () {\r\n            var thedate = $(this).html();\r\n            if (thedate.length > 3) {\r\n                thedate = thedate.substr(4, thedate.length - 4);\r\n                var calDate = new Date($(\'#calendar\').fullCalendar(\'getDate\'));\r\n                var year = parseInt(calDate.getFullYear());\r\n                var day = thedate.split(\'/\')[1];\r\n                var month = thedate.split(\'/\')[0];\r\n                ");

            
            // Clicking an agenda day header reads its text, drops the first four characters (day
            // abbreviation and space) and splits the rest on '/'. Month comes first by default;
            // for "dd/mm/yy" users the server writes the swap below.
            if (LS.User.Current().JDateFormat == "dd/mm/yy")
            {
                
                @__w.Write("\r\n                    day = thedate.split(\'/\')[0];\r\n                    month = thedate.split(\'/\')[1]; \r\n                ");

            }
            
            // Weeks that cross a year boundary are corrected: header month 12 while the calendar
            // is in January means the previous year, header month 1 while it is in December means
            // the next year. The view then switches to agendaDay on that date.
            @__w.Write("\r\n                if (parseInt(month) == 12 && (calDate.getMonth() == 0)) year -= 1;\r\n                if (parseInt(month) == 1 && (calDate.getMonth() == 11)) year += 1;\r\n                $(\'#calendar\').fullCalendar(\'changeView\', \'agendaDay\');\r\n                $(\'#calendar\').fullCalendar(\'gotoDate\', year, parseInt(month) - 1, day);\r\n            }\r\n        });\r\n\r\n        $(document).on(\'click\', \'.fc-button-refresh\', function () {\r\n            renderCalendar();\r\n        });\r\n\r\n        $(document).on(\'click\', \'.editevent\', function (e) {\r\n            e.preventDefault();\r\n            ");

            
            // Edit links in the list only open the dialog for users with EditPlanner; for others
            // the handler just cancels the link.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.EditPlanner))
            {
                
                @__w.Write("\r\n            editEvent($(this).attr(\'rel\'));\r\n            ");

            }
            
            // editEvent looks up the loaded client event only to get a title when none is passed,
            // so callers without a title need the event present in the widget. On success it calls
            // heartbeat, re-renders, and removes the notification unless AddedRows[13][0] is
            // "False".
            @__w.Write("\r\n        });\r\n\r\n        function editEvent(id, title) {\r\n            var eventobject = $(\'#calendar\').fullCalendar(\'clientEvents\', id)[0];\r\n            title = title == undefined ? eventobject.title : title;\r\n            StandardDialog(\'");

            
            @__w.Write(LS.General.PathPrefix());

            
            @__w.Write("Calendar/CalendarActions.aspx?action=scheduleinfo&id=\' + id, \'");

            
            @__w.Write(LS.Tr.Do("Schedule event", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write(": \' + title, function (data) {\r\n                data = JSON.parse(data);\r\n                if (data.Error == false) {\r\n                    heartbeat();\r\n                    renderCalendar();\r\n                    if (data.AddedRows[13][0] != \"False\") removeEventNotification(id);\r\n                }\r\n                else {\r\n                $(\'.verror\').html(\'\');\r\n                    if ($(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane .verror\').length > 0) $(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane .verror\').html($(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane .verror\').html() + \'<span class=\"rred\">\' + data.Emsg + \'</span>\');\r\n                    else $(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane\').prepend(\'<div class=\"verror\" style=\"float: left;\" data-cy=\"errormessage\"><span class=\"rred\">\' + data.Emsg + \'</span><br></div>\');\r\n                    return false;\r\n                }\r\n            }, undefined, undefined, undefined,\r\n                {\r\n                    confirmCheck : function(form) {\r\n                        var message = \"\";\r\n                        var start = new moment($(\"#startdate\").val() + \" \" + $(\"#txtStart\").val(), \"");

            
            @__w.Write(LS.User.Current().GetJMoment(LS.Enums.DateTimeFormats.DateTimeHoursMinutes));

            
            @__w.Write("\");\r\n                        var end = new moment($(\"#enddate\").val()  + \" \" + $(\"#txtEnd\").val(), \"");

            
            @__w.Write(LS.User.Current().GetJMoment(LS.Enums.DateTimeFormats.DateTimeHoursMinutes));

            
            @__w.Write("\");\r\n                        if (!form.find(\"#alllday\").is(\":checked\") && moment.duration(end.diff(start)).asDays() > 1) {\r\n                            message = \"");

            
            @__w.Write(LS.Tr.Do("The event's duration is larger than a day. Are you sure this is correct?", LS.Tr.TranslationEncoding.None));

            
            @__w.Write("\";\r\n                        }\r\n                        return message;\r\n                    }\r\n                });\r\n        }\r\n\r\n        function resizeDrop(event, dayDelta, minuteDelta, allDay, revertFunc, action) {\r\n            $.post(\'");

            
            @__w.Write(LS.General.PathPrefix());

            
            // resizeDrop posts the event id, day and minute deltas, and the all-day flag as "1" or
            // "0". A reply of '0' marks the event overdate (class on the event, grey text on its
            // left menu link); any other reply clears that state. The event is updated in the
            // widget and its notification removed; on failure the change is reverted.
            @__w.Write("Calendar/CalendarActions.aspx?action=\' + action, { \"id\": event.id, \"days\": dayDelta, \"minutes\": minuteDelta, \"allday\": allDay ? \"1\" : \"0\" })\r\n                .done(function (data) {\r\n                    var menuelement = $(\'#calendarMenuLeft table a[rel=\"\' + event.id + \'\"]\');\r\n                    if (data == \'0\') {\r\n                        event.className = \'overdate\';\r\n                        menuelement.css(\'color\', \'grey\');\r\n                        menuelement.addClass(\'overdate\');\r\n                    }\r\n                    else {\r\n                        menuelement.css(\'color\', \'\');\r\n                        menuelement.removeClass(\'overdate\');\r\n                        event.className = \'\';\r\n                    }\r\n                    $(\'#calendar\').fullCalendar(\'updateEvent\', event);\r\n                    removeEventNotification(event.id);\r\n                })\r\n                .fail(function (xhr, textStatus, errorThrown) {\r\n                    revertFunc();\r\n                    CustomAlert(xhr.responseText, \"Error\", \"error\");\r\n            });\r\n        }\r\n\r\n        $(document).on(\'click\', \'.agenda-header\', function () {\r\n            var hide = true;\r\n            if ($(this).find(\'span\').hasClass(\'active\')) {\r\n                $(this).find(\'span\').html(\'&#x25B4;\');\r\n                $(this).find(\'span\').removeClass(\'active\');\r\n            }\r\n            else {\r\n                $(this).find(\'span\').html(\'&#x25BE;\');\r\n                $(this).find(\'span\').addClass(\'active\');\r\n                hide = false;\r\n            }\r\n            var cont = true;\r\n            var element = $(this);\r\n            while (cont) {\r\n                if (element.next().hasClass(\'agenda-event\')) {\r\n                    if (hide) element.next().hide();\r\n                    else element.next().show();\r\n                    element = element.next();\r\n                }\r\n                else cont = false;\r\n            }\r\n        });\r\n\r\n        $(document).on(\'click\', \'#expanddays\', function (e) {\r\n            e.preventDefault();\r\n            if ($(this).attr(\'data-expanded\') == \'0\') {\r\n                $(\'.agenda-event\').show();\r\n                $(this).find(\"span\").text(\'");

            
            // An agenda header toggles its arrow and then shows or hides each following sibling
            // with the agenda-event class, stopping at the first sibling without it. The
            // expand-days link toggles every agenda event at once and records its state in
            // data-expanded ('1' expanded, '0' collapsed).
            @__w.Write(LS.Tr.Do("Collapse days", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\');\r\n                $(this).find(\"img\").attr(\"src\", \"");

            
            @__w.Write(LS.General.PathPrefix());

            
            @__w.Write("images/collapse.gif\");\r\n                $(\'.agenda-header span\').html(\'&#x25BE;\');\r\n                $(\'.agenda-header span\').addClass(\'active\');\r\n                $(this).attr(\'data-expanded\', \'1\');\r\n            }\r\n            else {\r\n                $(\'.agenda-event\').hide();\r\n                $(this).find(\"span\").text(\'");

            
            @__w.Write(LS.Tr.Do("Expand days", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\');\r\n                $(this).find(\"img\").attr(\"src\", \"");

            
            @__w.Write(LS.General.PathPrefix());

            
            @__w.Write("images/expand.gif\");\r\n                $(\'.agenda-header span\').html(\'&#x25B4;\');\r\n                $(\'.agenda-header span\').removeClass(\'active\');\r\n                $(this).attr(\'data-expanded\', \'0\');\r\n            }\r\n        });\r\n\r\n        $(document).on(\'click\', \'#expandevents\', function (e) {\r\n            e.preventDefault();\r\n            if ($(this).attr(\'data-expanded\') == \'0\') {\r\n                $(\'.agenda-eventdata\').show();\r\n                $(this).text(\'");

            
            // The expand-events link works the same way for event details, swapping its label and
            // the arrows next to each agenda event title.
            @__w.Write(LS.Tr.Do("Collapse events", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\');\r\n                $(\'.agenda-event-title\').next().html(\'&#x25BE;\');\r\n                $(\'.agenda-event-title\').next().addClass(\'active\');\r\n                $(this).attr(\'data-expanded\', \'1\');\r\n            }\r\n            else {\r\n                $(\'.agenda-eventdata\').hide();\r\n                $(this).text(\'");

            
            @__w.Write(LS.Tr.Do("Expand events", LS.Tr.TranslationEncoding.HtmlStripped));

            
            // The New event button sets the hash to "added", the value the new=1 check above looks
            // for, then opens the create dialog for the current date and time formatted like the
            // day-click URL.
            @__w.Write("\');\r\n                $(\'.agenda-event-title\').next().html(\'&#x25B4;\');\r\n                $(\'.agenda-event-title\').next().removeClass(\'active\');\r\n                $(this).attr(\'data-expanded\', \'0\');\r\n            }\r\n        });\r\n\r\n        $(document).on(\'click\', \'#addschedule\', function(e) {\r\n            e.preventDefault();\r\n            var date = new Date($.now());\r\n            window.location.hash = \"added\";\r\n            StandardDialog(\'");

            
            @__w.Write(LS.General.PathPrefix());

            
            @__w.Write("Calendar/CalendarActions.aspx?action=scheduleinfo&allday=0&date=\' + date.getFullYear() + \'-\' + (date.getMonth() + 1) + \'-\' + date.getDate() + \'%20\' + date.getHours() + \'%3A\' + date.getMinutes(), \'");

            
            @__w.Write(LS.Tr.Do("New scheduled event", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\', function (dat) {\r\n                dat = JSON.parse(dat);\r\n                if (dat.Error == false) {\r\n                    renderCalendar();\r\n                }\r\n                else {\r\n                $(\'.verror\').html(\'\');\r\n                    if ($(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane .verror\').length > 0) $(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane .verror\').html($(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane .verror\').html() + \'<span class=\"rred\">\' + dat.Emsg + \'</span>\');\r\n                    else $(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane\').prepend(\'<div class=\"verror\" style=\"float: left;\" data-cy=\"errormessage\"><span class=\"rred\">\' + dat.Emsg + \'</span><br></div>\');\r\n                    return false;\r\n                }\r\n            }, undefined, undefined, undefined,\r\n                            {\r\n                                confirmCheck : function(form) {\r\n                                    var message = \"\";\r\n                                    var start = new moment($(\"#startdate\").val() + \" \" + $(\"#txtStart\").val(), \"");

            
            @__w.Write(LS.User.Current().GetJMoment(LS.Enums.DateTimeFormats.DateTimeHoursMinutes));

            
            @__w.Write("\");\r\n                                    var end = new moment($(\"#enddate\").val()  + \" \" + $(\"#txtEnd\").val(), \"");

            
            @__w.Write(LS.User.Current().GetJMoment(LS.Enums.DateTimeFormats.DateTimeHoursMinutes));

            
            @__w.Write("\");\r\n                                    if (!form.find(\"#alllday\").is(\":checked\") && moment.duration(end.diff(start)).asDays() > 1) {\r\n                                        message = \"");

            
            @__w.Write(LS.Tr.Do("The event's duration is larger than a day. Are you sure this is correct?", LS.Tr.TranslationEncoding.None));

            
            @__w.Write("\";\r\n                                    }\r\n                                    return message;\r\n                                }\r\n                            });\r\n        });\r\n\r\n        $(document).on(\'click\', \'.fc-button-list\', function() {\r\n            $(\'#agendaTitle\').text((\'");

            
            // The agenda button sets the list title. The prev and next buttons stay dimmed at 0.75
            // opacity except while hovered. Pressing Ctrl (key 17) switches on copy mode once and
            // marks every event not locked as copyable; releasing it clears both.
            @__w.Write(LS.Tr.Do("All upcoming / running events", LS.Tr.TranslationEncoding.HtmlStripped));

            
            @__w.Write("\'));\r\n        });\r\n        \r\n        $(document).on(\'mouseover\', \'.fc-header-left .fc-button-next, .fc-header-left .fc-button-prev\', function () {\r\n            $(this).css(\'opacity\', \'1\');   \r\n        });\r\n        \r\n        $(document).on(\'mouseout\', \'.fc-header-left .fc-button-next, .fc-header-left .fc-button-prev\', function () {\r\n            $(this).addClass(\'ui-state-hover\');\r\n            $(this).css(\'opacity\', \'0.75\'); \r\n        });\r\n        \r\n        $(document).on(\'keydown\', function(e){\r\n            if(!ctrlclicked && e.which == 17) {\r\n                ctrlclicked = true;\r\n                $.each($(\'.fc-event\'), function() {\r\n                    if (!$(this).is(\".locked\")) {\r\n                        $(this).addClass(\'copyable\');\r\n                    }\r\n                });\r\n            }\r\n        });\r\n        $(document).on(\'keyup\', function(e){\r\n            if(e.keyCode == 17) {\r\n                $(\'.fc-event\').removeClass(\'copyable\');\r\n                ctrlclicked = false;\r\n            }\r\n        });\r\n        \r\n        function copyEvent(eventid) {\r\n            StandardDialog(\'");

            
            @__w.Write(LS.General.PathPrefix());

            
            // copyEvent opens the clone dialog for the event and re-renders on success; server
            // errors are shown in a separate alert instead of the dialog's button pane.
            @__w.Write("Calendar/CalendarActions.aspx?action=cloneevent&id=\' + eventid, \'Clone event\', function (dat) {\r\n                dat = JSON.parse(dat);\r\n                if (dat.Error == false) {\r\n                    renderCalendar();\r\n                }\r\n                else {\r\n                    CustomAlert(dat.Emsg, \"Error\", \"error\");\r\n                    return false;\r\n                }\r\n            }, undefined, undefined, undefined,\r\n                            {\r\n                                confirmCheck : function(form) {\r\n                                    var message = \"\";\r\n                                    var start = new moment($(\"#startdate\").val() + \" \" + $(\"#txtStart\").val(), \"");

            
            @__w.Write(LS.User.Current().GetJMoment(LS.Enums.DateTimeFormats.DateTimeHoursMinutes));

            
            @__w.Write("\");\r\n                                    var end = new moment($(\"#enddate\").val()  + \" \" + $(\"#txtEnd\").val(), \"");

            
            @__w.Write(LS.User.Current().GetJMoment(LS.Enums.DateTimeFormats.DateTimeHoursMinutes));

            
            @__w.Write("\");\r\n                                    if (!form.find(\"#alllday\").is(\":checked\") && moment.duration(end.diff(start)).asDays() > 1) {\r\n                                        message = \"");

            
            @__w.Write(LS.Tr.Do("The event's duration is larger than a day. Are you sure this is correct?", LS.Tr.TranslationEncoding.None));

            
            @__w.Write("\";\r\n                                    }\r\n                                    return message;\r\n                                }\r\n                            });\r\n        }\r\n        \r\n        function dragCopy(event, dayDelta, minuteDelta, allDay, revertFunc) {\r\n            revertFunc();\r\n            $.post(\'");

            
            @__w.Write(LS.General.PathPrefix());

            
            // dragCopy first reverts the drag so the original stays where it was, then asks the
            // server to create the copy at the offset; the re-render on success brings the new
            // event in. The today button triggers a refresh click 50 ms later.
            @__w.Write("Calendar/CalendarActions.aspx?action=dragcopy\', { \"id\": event.id, \"days\": dayDelta, \"minutes\": minuteDelta, \"allday\": allDay ? \"1\" : \"0\" })\r\n                .done(function (data) {\r\n                    renderCalendar();\r\n                    removeEventNotification(event.id);\r\n                })\r\n                .fail(function (xhr, textStatus, errorThrown) {\r\n                    CustomAlert(xhr.responseText, \"Error\", \"error\");\r\n            });\r\n        }\r\n\r\n        $(document).on(\'click\', \'.fc-button-today\', function() {\r\n            setTimeout(function() { $(\'.fc-button-refresh\').trigger(\'click\'); }, 50);\r\n        });\r\n       \r\n    </script>\r\n\r\n    <style type=\"text/css\">\r\n        #minwidth {\r\n            overflow-y: hidden;\r\n        }\r\n\r\n        #Maincontent {\r\n            margin-top: ");

            
            // The style offsets depend on the menu height and, except for #Maincontent, on role:
            // administrators get 30 px less in every case (28 vs 58, 0 vs 30, 35 vs 65, 5 vs 35),
            // matching the 40 vs 70 offsets in calculateCalendarSize.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetMenuHeight() + 30));

            
            @__w.Write("px;\r\n        }\r\n       \r\n        #hdcontent {\r\n            overflow: visible;\r\n            margin-top: ");

            
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetMenuHeight() + (LS.User.Current().IsInRole(LS.Enums.Permission.Administrator) ? 28 : 58)));

            
            @__w.Write("px;\r\n        }\r\n\r\n        #fastactionsbar \r\n        {\r\n            height: 35px; \r\n            width: 100%; \r\n            position: fixed;\r\n            top: ");

            
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetMenuHeight() + (LS.User.Current().IsInRole(LS.Enums.Permission.Administrator) ? 0 : 30)));

            
            @__w.Write("px;\r\n            left: 0px;\r\n            background-color: var(--surface-secondary);\r\n            border-bottom: 1px solid #CCCCCC;\r\n            border-color: var(--border-contrast);\r\n            box-shadow: none;\r\n        }\r\n        #underactionsbar \r\n        {\r\n            height: 2px;\r\n            margin-bottom: 4px;\r\n            width: 100%;\r\n        }\r\n        #calendarMenuLeft \r\n        {\r\n            border-right: 1px solid #B6B6B6;\r\n            left: 0;\r\n            position: fixed;\r\n            top: ");

            
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetMenuHeight() + (LS.User.Current().IsInRole(LS.Enums.Permission.Administrator) ? 35 : 65)));

            
            @__w.Write("px;\r\n            width: 200px;\r\n            background-color: var(--surface-page);\r\n            z-index: 80;\r\n            overflow-x: hidden;\r\n            overflow-y: auto;  \r\n            height: 100%;\r\n        }\r\n            \r\n        #calendar {\r\n            width: 100%;\r\n            overflow: auto;\r\n        }\r\n\t\t\r\n        a.fc-event \r\n        {\r\n            color: white;  \r\n        }\r\n\t\t\r\n        div.fc-event \r\n        {\r\n            box-shadow: 3px 3px 6px #333333;\r\n        }\r\n\t\t\r\n        a.fc-event:hover\r\n        {\r\n            color: #ddf;   \r\n        }\r\n\t\t\r\n        #calendarMenuLeft table table \r\n        {\r\n            table-layout: fixed;   \r\n        }\r\n\t\t\r\n        #calendarMenuLeft table table tr td, #eventtypes tr td\r\n        {\r\n            text-overflow: ellipsis; \r\n            overflow: hidden;\r\n        }\r\n\r\n        #eventtypes {\r\n            background-color: var(--surface-contrast);\r\n        }\r\n\t\t\r\n        #eventtypes tr td \r\n        {\r\n            height: 25px;   \r\n        }\r\n\t\t\r\n        #calendarMenuLeft table table tr td a, #eventtypes tr td div\r\n        {\r\n            text-overflow: \"...\"; \r\n            white-space: nowrap;\r\n            margin-top: 4px;\t    \r\n            word-wrap: break-word;\r\n        }\r\n\t\t\r\n        .scheduletypecolor \r\n        {\r\n            display: inline-block; \r\n            position: relative; \r\n            height: 11px; \r\n            width: 11px; \r\n            border-radius: 2px 2px 2px 2px;  \r\n            margin-left: 5px; \r\n            line-height: 12px; \r\n            margin-bottom: 5px;\r\n        }\r\n\t\t\r\n        #eventtypes tr:hover\r\n        {\r\n            color: #000;\r\n            cursor: pointer;\r\n            background-color: whitesmoke;\r\n        }\r\n\t\t\r\n        #eventtypes tr.inactive\r\n        {\r\n            opacity:0.4;\r\n        }\r\n        \r\n        .hidden \r\n        {\r\n            display: none;   \r\n        }\r\n        \r\n        .hidden2\r\n        {\r\n            display: none;   \r\n        }\r\n        \r\n        .filterhidden \r\n        {\r\n            display: none;   \r\n        }\r\n\t\t\r\n        .fc-header \r\n        {\r\n            z-index: 95;   \r\n            position: fixed;\r\n            top: ");

            
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetMenuHeight() + (LS.User.Current().IsInRole(LS.Enums.Permission.Administrator) ? 5 : 35)));

            
            @__w.Write("px\r\n        }\r\n\t\t\r\n        .fc-content \r\n        {\r\n            margin-top: 7px;\r\n        }\r\n\t\t\r\n        .fc-header-title\r\n        {\r\n            margin-top: 4px;  \r\n            position: relative;\r\n        }\r\n\t\t\r\n        td.fc-header-right {\r\n            padding-right: 25px\r\n        }\r\n\t\t\r\n        .timeline {\r\n            position: absolute;\r\n            border: none;\r\n            border-top: 2px solid #ff5555;\r\n            width: 100%;\r\n            margin: 0;\r\n            padding: 0;\r\n            z-index: 999;\r\n        }\r\n        \r\n        .ui-widget-content.fc-today \r\n        {\r\n            background: var(--surface-info-light);  \r\n            border: solid 1px lightskyblue;\r\n            border-color: var(--text-info-alt);\r\n        }\r\n        \r\n        .fc-header-title h2\r\n        {\r\n            font-weight: bold;  \r\n        }\r\n        \r\n        .fc-agenda-days .fc-mon:hover, .fc-agenda-days .fc-tue:hover, .fc-agenda-days .fc-wed:hover, .fc-agenda-days .fc-thu:hover, .fc-agenda-days .fc-fri:hover, .fc-agenda-days .fc-sat:hover, .fc-agenda-days .fc-sun:hover \r\n        {\r\n            cursor: pointer;\r\n            text-decoration: underline;\r\n        }\r\n\r\n        .fc-button-refresh:hover, .agendabtn:hover \r\n        {\r\n            background: url(\"");

            
            @__w.Write(LS.General.PathPrefix());

            
            @__w.Write("css/miletra/images/ui-bg_glass_75_d0e5f5_1x400.png\") repeat-x scroll 50% 50% #D0E5F5;\r\n            border: 1px solid #79B7E7;\r\n            color: #1D5987;\r\n            font-weight: bold;\r\n            z-index: 2;\r\n        }\r\n        \r\n        .fc-header .fc-button {\r\n            margin-bottom: 0; \r\n            vertical-align: top;\r\n        }\r\n        \r\n        .fc-header-title h2 {\r\n            margin-bottom: 0px;\r\n        }\r\n        \r\n        #agendalist \r\n        {\r\n            position: absolute;\r\n            top: 130px;\r\n            left: 150px;   \r\n        }\r\n        \r\n        .fc-view-list \r\n        {\r\n            margin: auto;   \r\n        }\r\n        .copyable \r\n        {\r\n            cursor: copy;\r\n        }\r\n        .movingevent \r\n        {\r\n            cursor: move!important;   \r\n        }\r\n        .editevent \r\n        {\r\n            color: #0084b4;\r\n        }\r\n        .editevent:hover\r\n        {\r\n            color: #ff6600;\r\n            text-decoration: underline;\r\n        }\r\n        .agenda-header \r\n        {\r\n            float: left;\r\n            width: 98%; \r\n        }\r\n        .agenda-event \r\n        {\r\n            display: inline-block;\r\n            width: 550px;\r\n            margin-left: 25px;\r\n            position: relative;\r\n            padding-bottom: 20px;\r\n        }\r\n        \r\n        #daysexpandparent \r\n        {\r\n            margin: 18px;\r\n            display: block;\r\n        }\r\n        \r\n        .configcategory {\r\n            border-bottom: 1px solid #b6b6b6;\r\n            border-top: 1px solid #b6b6b6;\r\n            cursor: pointer;\r\n            padding-bottom: 0;\r\n            padding: 5px 0 5px 5px;\r\n            font-weight: bold;\r\n            background: var(--surface-dimmed);\r\n            border-color: var(--border-accent-alt);\r\n        }\r\n\r\n        #expanddays {\r\n            border:1px solid rgb(197, 197, 197);\r\n            border-color: var(--border-medium);\r\n            padding: 5px;\r\n            border-radius: 3px;\r\n            background: var(--surface-sunken);\r\n            display: inline-block;\r\n            text-decoration: none;\r\n        }\r\n    </style>\r\n");

        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            // Like the head builder, installs only a render delegate, here __RenderContent2 for
            // the content placeholder.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        /// <summary>
        /// Writes the visible page body: the fixed action bar, the left filter menu with event
        /// types, teams and agents, and the #calendar element that renderCalendar builds the widget
        /// in.
        /// </summary>
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {

            
            @__w.Write("\r\n    <div id=\"fastactionsbar\">\r\n        <div id=\"underactionsbar\">&nbsp;</div>\r\n        <div style=\"width: 200px; margin-left: 10px; float: left;\">\r\n            ");

            
            // The New event button is rendered only for agents with EditPlanner; it carries the
            // addschedule id used by both the click handler and the new=1 auto-click.
            if (LS.User.Current().IsAgent() && LS.User.Current().IsInRole(LS.Enums.Permission.EditPlanner))
            {
                
                @__w.Write("\r\n                <a href=\"#\" class=\"btn\" id=\"addschedule\"><img src=\"");

                
                @__w.Write(LS.General.PathPrefix());

                
                @__w.Write("images/cal_add.png\" width=\"16\" height=\"16\" align=\"absbottom\" alt=\"\"/>&nbsp;");

                
                @__w.Write(LS.Tr.Do("New event", LS.Tr.TranslationEncoding.None));

                
                @__w.Write("</a> \r\n            ");

            }
            
            @__w.Write("\r\n            <span style=\"color: #ffffff;\">.</span>\r\n        </div>\r\n    </div>\r\n    <div id=\"calendarMenuLeft\">\r\n                ");

            
            // When demo data exists, a header is written and another page is run with
            // Server.Execute; its output becomes part of the response at this point.
            if (hasdemotickets) {
                
                @__w.Write("\r\n                    <div class=\"configcategory\" id=\"demodata\" style=\"border-top: none;\">\r\n                        ");

                
                @__w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("Demo data", LS.Tr.TranslationEncoding.None)));

                
                @__w.Write("\r\n                        &nbsp;\r\n                        <img style=\"width: 16px; height: 16px;\" alt=\"\" align=\"absbottom\" src=\"");

                
                @__w.Write(LS.General.PathPrefix());

                
                @__w.Write("images/lightbulb.png\" />\r\n                        <span style=\"float: right; margin-right: 10px;\" class=\"active unicodefont\">&#x25BE;</span>\r\n                    </div>\r\n                    ");

                
                this.Server.Execute((LS.General.PathPrefix() + "configuration/HelpdeskSetup/HelpdeskSetupActions.aspx?action=deletedemodatadisplay&config=0"));
                
            }
            
            @__w.Write("\r\n                <div class=\"configcategory\">\r\n                    ");

            
            @__w.Write(LS.Tr.Do("Event filter", LS.Tr.TranslationEncoding.None));

            
            @__w.Write("\r\n                    <img class=\"infoImageBalloon\" style=\"cursor: help;margin-left: 3px; height: 14px; width: 14px;\" src=\"");

            
            @__w.Write(LS.General.PathPrefix());

            
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1");

            
            // Help texts for the info icons go into the rel attribute after a leading "1";
            // HtmlEncode keeps quotes in the translated text from ending the attribute.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Tr.Do("Enter a part of the title of the event you want to filter on. The system will show all events containing this text.", LS.Tr.TranslationEncoding.None)));

            
            @__w.Write("\">\r\n                </div>\r\n                <div style=\"box-sizing: border-box;padding: 2px;\">\r\n                    <input class=\"stylish\" type=\"text\" id=\"eventfilter\" style=\"width: 100%;\"/>\r\n                </div>\r\n                <div class=\"configcategory\"  id=\"alleventtypes\">\r\n                    ");

            
            @__w.Write(LS.Tr.Do("Event Types", LS.Tr.TranslationEncoding.None));

            
            @__w.Write("\r\n                    <img class=\"infoImageBalloon\" style=\"cursor: help;margin-left: 3px; height: 14px; width: 14px;\" src=\"");

            
            @__w.Write(LS.General.PathPrefix());

            
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1");

            
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Tr.Do("Disable the event types you don\'t want to see. These types will be hidden.", LS.Tr.TranslationEncoding.None)));

            
            @__w.Write("\">\r\n                    <span style=\"float: right; margin-right: 10px;\" class=\"active unicodefont\">&#x25BE;</span>\r\n                </div>\r\n                <div>\r\n                    <div style=\"overflow-y: auto; overflow-x: hidden;\">\r\n                        <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"1\" id=\"eventtypes\">\r\n                            ");

            
            // One row per event type, with data-typeid read by the type click handler. Types
            // already disabled in the user's settings start with the inactive class and a hidden
            // check image, matching the filteredTypes array written into the script from the same
            // settings.
            foreach (LS.Models.Helpdesk.EventType eventtype in this.eventtypes.Values) {
                
                @__w.Write("\r\n                                <tr data-typeid=\"");

                
                @__w.Write(System.Web.HttpUtility.HtmlEncode(eventtype.EventTypeID));

                
                @__w.Write("\" title=\"");

                
                @__w.Write(System.Web.HttpUtility.HtmlEncode(eventtype.Name));

                
                @__w.Write("\" class=\"");

                
                if (LS.User.Current().CalendarSettings.DisabledEventTypes.Contains(eventtype.EventTypeID))
                {
                    
                    this.Response.Write("inactive");
                    
                }
                
                @__w.Write("\">\r\n                                    <td style=\"width: 12px;padding-left: 10px\"><img class=\"eventTypeCheck\" src=\"");

                
                @__w.Write(LS.General.PathPrefix());

                
                @__w.Write("images/check.png\" style=\"width: 12px; ");

                
                if (LS.User.Current().CalendarSettings.DisabledEventTypes.Contains(eventtype.EventTypeID))
                {
                    
                    @__w.Write("display: none;");
                    
                }
                
                @__w.Write(" vertical-align: top\"/></td>\r\n                                    <td><div style=\"color: ");

                
                @__w.Write(System.Web.HttpUtility.HtmlEncode(eventtype.Color));

                
                @__w.Write("\">");

                
                @__w.Write(System.Web.HttpUtility.HtmlEncode(eventtype.GetNameTranslation()));

                
                @__w.Write("</div></td>\r\n                                </tr>\r\n                            ");

            }
            
            @__w.Write("\r\n                        </table>\r\n                    </div>\r\n                </div>\r\n                <div class=\"configcategory\">");

            
            @__w.Write(LS.Tr.Do("Teams", LS.Tr.TranslationEncoding.None));

            
            @__w.Write(" \r\n                    <span style=\"float: right; margin-right: 10px;\" class=\"active unicodefont\">&#x25BE;</span>\r\n                    <img class=\"infoImageBalloon\" style=\"cursor: help;margin-left: 3px; height: 14px; width: 14px;\" src=\"");

            
            @__w.Write(LS.General.PathPrefix());

            
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1");

            
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Tr.Do("Selecting teams underneath will show only the events which contain one of the selected teams or contain an agent which is member of one of the selected teams.", LS.Tr.TranslationEncoding.None)));

            
            @__w.Write("\">\r\n                </div>\r\n                <div>\r\n                    <div>\r\n                        <select id=\"teamFilter\" multiple=\"multiple\" data-placeholder=\"");

            
            @__w.Write(LS.Tr.Do("Select Teams", LS.Tr.TranslationEncoding.None));

            
            @__w.Write("\" style=\"width: 100%;margin: 2px;\">\r\n                            ");

            
            // Teams come from TeamController's cloned cache; each option is preselected when its
            // id is in the user's saved team filter, the same list that initialises filteredTeams.
            foreach (LS.Models.Helpdesk.Team team in TeamController.GetClonedCachedTeams().Values.ToList()) {
                
                @__w.Write("\r\n                                <option style=\"color: ");

                
                @__w.Write(System.Web.HttpUtility.HtmlEncode(team.Color));

                
                @__w.Write("\" value=\"");

                
                @__w.Write(System.Web.HttpUtility.HtmlEncode(team.TeamID));

                
                @__w.Write("\" ");

                
                if (LS.User.Current().CalendarSettings.FilteredTeams.Contains(team.TeamID))
                {
                    
                    this.Response.Write("selected");
                    
                }
                
                @__w.Write(">");

                
                @__w.Write(System.Web.HttpUtility.HtmlEncode(team.GetNameTranslation()));

                
                @__w.Write("</option>\r\n                            ");

            }
            
            @__w.Write("\r\n                        </select>\r\n                    </div>\r\n                </div>\r\n                <div class=\"configcategory\">\r\n                    ");

            
            @__w.Write(LS.Tr.Do("Agents", LS.Tr.TranslationEncoding.None));

            
            @__w.Write("\r\n                    <img class=\"infoImageBalloon\" style=\"cursor: help;margin-left: 3px; height: 14px; width: 14px;\" src=\"");

            
            @__w.Write(LS.General.PathPrefix());

            
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1");

            
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Tr.Do("Selecting agents underneath will show only the events which contain one of the selected agents or contain a team which has one of the selected agents as member.", LS.Tr.TranslationEncoding.None)));

            
            @__w.Write("\">\r\n                    <span style=\"float: right; margin-right: 10px;\" class=\"active unicodefont\">&#x25BE;</span>\r\n                </div>\r\n                <div>\r\n                    <div>\r\n                        <select id=\"agentFilter\" multiple=\"multiple\" data-placeholder=\"");

            
            @__w.Write(LS.Tr.Do("Select Agents", LS.Tr.TranslationEncoding.None));

            
            @__w.Write("\" style=\"width: 100%;margin: 2px;\">\r\n                            ");

            
            // Only active agents are listed, labelled with agent.Client.Name and preselected from
            // the saved agent filter, the same list that initialises filteredAgents.
            foreach (LS.Models.Helpdesk.Agent agent in AgentController.GetClonedCachedAgents().Where(agent => agent.Value.Active).Select(agent => agent.Value).ToList()) {
                
                @__w.Write("\r\n                                <option value=\"");

                
                @__w.Write(System.Web.HttpUtility.HtmlEncode(agent.AgentID));

                
                @__w.Write("\" ");

                
                if (LS.User.Current().CalendarSettings.FilteredAgents.Contains(agent.AgentID))
                {
                    
                    this.Response.Write("selected");
                    
                }
                
                @__w.Write(">");

                
                @__w.Write(System.Web.HttpUtility.HtmlEncode(agent.Client.Name));

                
                @__w.Write("</option>\r\n                            ");

            }
            
            @__w.Write("\r\n                        </select>\r\n                    </div>\r\n                </div>\r\n    </div>\r\n    <div id=\"calendarContent\">\r\n        <div id=\"calendar\">\r\n        <div id=\"calendarloading\" style=\"z-index:50; position:absolute; top:0px; width:100%; height:100%;background-color:white; opacity: 0.7; \"><img alt=\"Loading...\" src=\"");

            
            // The loading overlay covers the calendar area; the events and loading callbacks fade
            // it in and hide it around each fetch.
            @__w.Write(LS.General.PathPrefix());

            
            @__w.Write("img/spinnerLarge.gif\" width=\"60\" height=\"60\" style=\"margin-left:45%;\"/></div>\r\n        </div>\r\n    </div>\r\n");

        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(calendar_default_aspx @__ctrl) {
            // Sets the helpdesk master page and disables view state, calls InitializeCulture, and
            // maps the two builders to the master's helpdeskhead and helpdeskcontent placeholders.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__ctrl.Title = "";
            @__ctrl.MasterPageFile = "~/helpdesk/helpdesk.master";
            @__ctrl.EnableViewState = false;
            this.InitializeCulture();
            base.AddContentTemplate("helpdeskhead", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            base.AddContentTemplate("helpdeskcontent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // The order matters: the base class initialises first, the control tree and master
            // page are set up next, the shared dependencies from the constructor are attached, and
            // request input validation is enabled last.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(calendar_default_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Returns a fixed constant for this page type.
            return -1518946162;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Passes the request straight to the base page.
            base.ProcessRequest(context);
        }
    }
}
