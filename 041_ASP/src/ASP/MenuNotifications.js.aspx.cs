/*
 * Serves a JavaScript file of jQuery click handlers for the notification, unassigned ticket, scan
 * server, event reminder and license warning menus. On rendering it writes fixed script text and
 * splices the value of LS.General.PathPrefix() in front of each helpdesk action URL the script
 * posts to. The constructor records the page's virtual path and, on the first instance only, fills
 * the shared static dependency list. FrameworkInitialize must then build the control tree, which
 * sets the JavaScript content type and installs the render delegate, before it attaches those
 * dependencies and turns on input validation.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// A page that also serves as the HTTP handler; its only output is script text, so it keeps no
    /// view state and does no event validation.
    /// </summary>
    public class js_menunotifications_js_aspx : global::System.Web.UI.Page, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set once the shared dependency list below has been filled, so that later instances skip
        /// rebuilding it.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list made from this page's own virtual path; every instance
        /// adds this one list in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;

        /// <summary>
        /// The virtual path is set on each instance, but the dependency array is built only while
        /// __initialized is false, so it is computed once per loaded type.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public js_menunotifications_js_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/js/MenuNotifications.js.aspx";
            if ((global::ASP.js_menunotifications_js_aspx.@__initialized == false)) {
                dependencies = new string[1];
                dependencies[0] = "~/js/MenuNotifications.js.aspx";
                global::ASP.js_menunotifications_js_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.js_menunotifications_js_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Casts the context profile to DefaultProfile; the cast fails at run time if the
        /// configured profile is of another type.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false stops page event methods from being wired up by name; no such methods
        /// are needed, since output comes only from the render delegate.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        /// <summary>
        /// Gives typed access to the application object; the cast holds only while the running
        /// application instance is a global_asax.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Sets the response up as UTF-8 JavaScript and makes __Render__control1 the only source of
        /// output.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(js_menunotifications_js_aspx @__ctrl) {
            @__ctrl.ContentType = "text/javascript";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the script in one pass; the four PathPrefix() inserts make sure each post goes to
        /// a helpdesk URL under the same prefix.
        /// </summary>
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            // Response.Expires counts minutes, so 10080 lets clients cache the script for 7 days
            // (10080 / 60 / 24).
            Response.Expires = 10080;
            // The max-height is clamped to the window: at a window height of 800 the popup gets
            // 500 - 10 = 490px and its inner div 470 - 40 = 430px; at 400 they get 390px and
            // 360px.
            @__w.Write("\r\n\r\n$(document).on(\'click\', \'#notifications > a, #scanservernotifications > a, #unassig" +
                    "nedtickets > a, #eventreminders > a, #licensewarnings > a\', function(e) {\r\n    e." +
                    "preventDefault();\r\n    var id = \'#\' + $(this).parent().attr(\'id\') + \'div\';\r\n  " +
                    "  if($(id).css(\'display\') == \'none\') {\r\n        eventsOpen = true;\r\n      " +
                    "  $(id).show();\r\n        $(id).css(\'max-height\', ($(window).height() > 500 ? 5" +
                    "00 : $(window).height()) - 10 + \'px\');\r\n        $(id + \' > div\').css(\'max-height\'" +
                    ", ($(window).height() > 470 ? 470 : $(window).height()) - 40 + \'px\');\r\n        i" +
                    "f(id == \'#notificationsdiv\') $.post(\'");
            @__w.Write(global::LS.General.PathPrefix());
            // A click anywhere outside a menu, and outside any .stoppropagation element, hides
            // that menu's popup; for event reminders it also resets eventsOpen.
            @__w.Write("helpdesk/helpdeskactions.aspx?action=notificationschecked\');\r\n    }\r\n    else {\r" +
                    "\n        eventsOpen = false;\r\n        $(this).parent().find(id).hide();\r\n   " +
                    " }\r\n});\r\n    \r\n$(document).on(\'click\', function(e) {\r\n    if ($(e.target).par" +
                    "ents(\"#notifications\").length == 0 && $(e.target).parents(\".stoppropagation\").len" +
                    "gth == 0) $(\'#notificationsdiv\').hide();\r\n    if ($(e.target).parents(\"#unassigne" +
                    "dtickets\").length == 0 && $(e.target).parents(\".stoppropagation\").length == 0) $(" +
                    "\'#unassignedticketsdiv\').hide();\r\n    if ($(e.target).parents(\"#eventreminders\")" +
                    ".length == 0 && $(e.target).parents(\".stoppropagation\").length == 0) {\r\n        " +
                    "eventsOpen = false;\r\n        $(\'#eventremindersdiv\').hide();\r\n    }\r\n    if ($" +
                    "(e.target).parents(\"#scanservernotifications\").length == 0 && $(e.target).parents" +
                    "(\".stoppropagation\").length == 0) $(\'#scanservernotificationsdiv\').hide();\r\n    if" +
                    " ($(e.target).parents(\"#licensewarnings\").length == 0 && $(e.target).parents(\".stop" +
                    "propagation\").length == 0) $(\'#licensewarnings > div\').hide();\r\n});\r\n\r\n$(documen" +
                    "t).on(\'click\', \'#notificationsdiv table tr td:nth-child(1)\', function(e) {\r\n    e" +
                    ".stopPropagation();\r\n});\r\n\r\n$(document).on(\'click\', \'.notificationcheck\', functi" +
                    "on(e) {\r\n    e.preventDefault();\r\n    e.stopPropagation();\r\n    var element = $(t" +
                    "his);\r\n    var id = \'\';\r\n    element.parent().parent().find(\'.notificationhistory" +
                    "id\').each(function() {\r\n        id += $(this).html();\r\n    });\r\n    element.parent" +
                    "().parent().remove();\r\n    $(\'#hvr\').remove();\r\n    $(\'#load\').hide();          //" +
                    "remove hover info\r\n        \r\n    $.post(\'");
            @__w.Write(global::LS.General.PathPrefix());
            // The checked row is removed before the post, and the badge is then set from
            // data.AddedRows[0]; a count of zero or less clears the badge text and calls
            // disableNotifications.
            @__w.Write("helpdesk/HelpdeskActions2.aspx?action=checknotification\', { id: id }, function(d" +
                    "ata) {\r\n        data = JSON.parse(data);\r\n        if (!data.Error) {\r\n            va" +
                    "r notificationCount  = data.AddedRows[0];\r\n            $(\'#notifications span\').ht" +
                    "ml(notificationCount > 0 ? notificationCount : \'\');\r\n            if(notification" +
                    "Count <= 0){\r\n                disableNotifications();\r\n            }\r\n            $" +
                    "(\'#notificationsdiv\').prev().find(\'span\').html(notificationCount);\r\n        }\r\n\r\n" +
                    "    });\r\n});\r\n\r\n$(document).on(\'click\', \'.snoozeevent\', function(e) {\r\n    e.pre" +
                    "ventDefault();\r\n    e.stopPropagation();\r\n    var id = $(this).attr(\'rel\');\r\n    v" +
                    "ar min = $(this).parent().find(\'.snoozeselect\').val();\r\n    $(\'.snoozeevent[rel=\"\'" +
                    " + id + \'\"]\').closest(\'tr\').remove();\r\n    $(\'#load\').hide();\r\n    setEventsAmo" +
                    "unt();\r\n    $.post(\'");
            @__w.Write(global::LS.General.PathPrefix());
            // Snooze and dismiss remove every row carrying the same rel id before the post, so
            // duplicate listings of one event disappear together; setEventsAmount then recounts
            // the remaining rows.
            @__w.Write("helpdesk/HelpdeskActions2.aspx?action=snoozeevent\', {eid:id, min:min});\r\n    retu" +
                    "rn false;\r\n});\r\n\r\n$(document).on(\'click\', \'.dismissevent\', function(e) {\r\n    e." +
                    "preventDefault();\r\n    e.stopPropagation();\r\n    var id = $(this).attr(\'rel\');\r\n  " +
                    "  $(\'.dismissevent[rel=\"\' + id + \'\"]\').closest(\'tr\').remove();\r\n    $(\'#load\').h" +
                    "ide();\r\n    $.post(\'");
            @__w.Write(global::LS.General.PathPrefix());
            // setEventsAmount shows the row count in the badge and hides the menu when only
            // #noEventsRow is left; notificationsListDisplay puts each arrow 17px in from the
            // popup's left edge, measured from the window's right side.
            @__w.Write("helpdesk/HelpdeskActions.aspx?action=dismissevent\', {eid:id});\r\n    setEventsAmo" +
                    "unt();\r\n    return false;\r\n});\r\n\r\n$(document).on(\'click\', \'#eventremindersdiv s" +
                    "elect\', function(e) {\r\n    e.stopPropagation();\r\n    e.preventDefault();\r\n});\r\n\r\nfu" +
                    "nction setEventsAmount() {\r\n    $(\'#eventreminders span\').html($(\'#eventremindersdiv" +
                    " > div > table > tbody > tr\').length > 0 ? $(\'#eventremindersdiv > div > table > tb" +
                    "ody > tr\').length : \'\');\r\n    if($(\'#eventremindersdiv > div > table > tbody > tr:no" +
                    "t(#noEventsRow)\').length > 0) $(\'#eventreminders\').css(\'visibility\', \'\');\r\n    els" +
                    "e {\r\n        $(\'#eventreminders span\').css(\'display\', \'none\');\r\n        $(\'#noEve" +
                    "ntsRow\').show();\r\n        $(\'#eventremindersdiv\').hide();\r\n        notificationsL" +
                    "istDisplay();\r\n    }\r\n}\r\n\r\nfunction notificationsListDisplay() {\r\n    $(\'#menunoti" +
                    "fications > div\').each(function() {\r\n        $(this).find(\'.rightmenuitemarrow\').cs" +
                    "s({\'right\' : (parseInt($(window).width()) - parseInt($(this).offset().left)) - 17 + " +
                    "\'px\'});\r\n        $(this).find(\'> div\').css({\'right\' : \'60px\'});\r\n    });\r\n}\r\n     " +
                    "\r\n$(document).on(\'click\', \'#clearallnotifications\', function(e) {\r\n    e.preventD" +
                    "efault();\r\n    var ids = new Array();       \r\n    $(\"#notificationsdiv table tr:not" +
                    "(#noNotificationsRow)\").each(function(){ids.push($(this).find(\".notificationhistory" +
                    "id\").text());});\r\n    $.post(\'");
            @__w.Write(global::LS.General.PathPrefix());
            // After the post the badge is cut by the number of ids sent: with a count of 5 and 3
            // ids it shows 2, while 3 and 3 give 0, which calls disableNotifications; heartbeat()
            // then runs.
            @__w.Write("helpdesk/HelpdeskActions2.aspx?action=clearallnotifications\', {ids: ids.join()}," +
                    " function(){\r\n            $(\'#notificationsdiv tr:not(#noNotificationsRow)\').remo" +
                    "ve();\r\n            var count = parseInt($(\'#notifications span\').text());\r\n      " +
                    "      if(count - ids.length <= 0){\r\n                disableNotifications();\r\n    " +
                    "        }else{\r\n                $(\'#notifications span\').text(count - ids.length)" +
                    ";\r\n            }\r\n            heartbeat();                            \r\n    });\r\n}" +
                    ");\r\n\r\nfunction disableNotifications() {\r\n    $(\'#notifications span\').hide();\r\n  " +
                    "  $(\'#noNotificationsRow\').show();\r\n    notificationsListDisplay();\r\n    $(\'#notificat" +
                    "ionsdiv\').hide();\r\n    $(\'#clearallnotifications\').hide();\r\n}\r\n     \r\n$(document)" +
                    ".on(\'click\', \'.checkevent\', function(e) {\r\n    e.preventDefault();\r\n    e.stopPro" +
                    "pagation();\r\n    var id = $(this).attr(\'data-id\');\r\n    var info = $(this).attr(\'da" +
                    "ta-info\'); \r\n    $.post(\'");
            @__w.Write(global::LS.General.PathPrefix());
            // The event row is removed at once without waiting for the post's reply, and the
            // reminder count is refreshed afterwards.
            @__w.Write("helpdesk/HelpdeskActions2.aspx?action=checkevent\', {eid:id, iid:info});\r\n    $(\'." +
                    "checkevent[data-id=\"\' + id + \'\"]\').parents(\".eventRow\").remove();\r\n    $(\'#hvr\').r" +
                    "emove();\r\n    $(\'#load\').hide();\r\n    setEventsAmount();\r\n});\r\n");
        }
        
        /// <summary>
        /// The control tree must be built first so that the content type and render delegate exist
        /// before dependencies are added and input validation is switched on.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.js_menunotifications_js_aspx.@__fileDependencies);
            // Turns on validation of form, query string and cookie values, which takes effect when
            // those collections are read.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed hash code for this page type; it takes no part in building the script.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -842442179;
        }
        
        /// <summary>
        /// Passes straight to the base page pipeline, which runs FrameworkInitialize and then the
        /// render delegate.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
