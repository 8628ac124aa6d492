/*
 * Serves two JavaScript files as ASP.NET pages whose script text is mixed with values worked out
 * on the server for each request. One is a jQuery UI datepicker regional setup whose labels and
 * date format come from server calls; the other is the client script for the master layout, with
 * URL prefixes, a dialog title and a heartbeat routine that differs by user. Both classes follow
 * the same path: the constructor records the virtual path and, once per type, the wrapped file
 * dependencies in static fields. FrameworkInitialize then builds the control tree, which sets
 * response settings and registers the render method, and ProcessRequest runs the page framework,
 * which finally streams the script through that render method.
 */
namespace ASP
{
    using System.Web;
    
    
    /// <summary>
    /// Page that answers with a script registering the datepicker regional settings under the key
    /// "variable" and making them the default. Session state is marked read-only through
    /// IReadOnlySessionState, which is enough because LS.User.Current() is only read here.
    /// </summary>
    public class js_jquery_ui_datepicker_variable_js_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState, System.Web.IHttpHandler
    {
        /// <summary>
        /// Set by the first constructor call of this type so the dependency list is built only once
        /// per application domain.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Wrapped dependency list shared by every instance. It is filled in the constructor and
        /// read in FrameworkInitialize, so a constructor must always run before FrameworkInitialize
        /// uses it.
        /// </summary>
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public js_jquery_ui_datepicker_variable_js_aspx()
        {
            // The path must be set before GetWrappedFileDependencies and the framework use it, so
            // it comes first in the constructor.
            this.AppRelativeVirtualPath = "~/js/jquery.ui.datepicker-variable.js.aspx";
            // Later constructions skip the block and reuse the static list. Both fields are
            // written without a lock.
            if ((global::ASP.js_jquery_ui_datepicker_variable_js_aspx.@__initialized == false))
            {
                string[] fileDependencies = new string[1];
                fileDependencies[0] = "~/js/jquery.ui.datepicker-variable.js.aspx";
                // The page's own .aspx file is its only dependency, so a change to that file
                // invalidates the page.
                global::ASP.js_jquery_ui_datepicker_variable_js_aspx.@__fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                global::ASP.js_jquery_ui_datepicker_variable_js_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Typed view of the current context's profile; the cast throws if the profile object is
        /// not a DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Returning false stops the framework from wiring up Page_* handler methods by name, which
        /// this page does not need because all output comes from the render delegate.
        /// </summary>
        protected override bool SupportAutoEvents
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Typed access to the application object; the cast throws if the running application
        /// instance is not global_asax.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Called only from FrameworkInitialize with the page itself as argument, so settings are
        /// applied to the same instance that renders.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(js_jquery_ui_datepicker_variable_js_aspx @__ctrl)
        {
            // The response is script, not HTML, so the browser must receive a JavaScript content
            // type for the file to run when loaded by a script tag.
            @__ctrl.ContentType = "text/javascript";
            @__ctrl.ResponseEncoding = "utf-8";
            // View state and event validation are turned off because the output holds no form or
            // postback data to protect or restore.
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // Runs before the render delegate is registered and well before rendering, so any
            // culture set here is in force when the translated labels are written.
            this.InitializeCulture();
            // Rendering calls __Render__control1 instead of rendering child controls; that method
            // writes the whole response body.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        /// <summary>
        /// Streams the script in order: fixed text, then a server value, then the closing quote and
        /// next property, repeating until the object literal is closed. Each server value lands
        /// between single quotes inside a client-side htmlEncode('...') call.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer)
        {
            
            #line 1 "js/jquery.ui.datepicker-variable.js.aspx"
// Response.Expires counts minutes, so 10080 minutes lets the browser keep the script for 10080 /
// 60 / 24 = 7 days.
Response.Expires = 10080; 

            #line default
            #line hidden
            // Opens a module wrapper: with an AMD loader it registers through define against the
            // datepicker widget, otherwise it calls the factory with the global jQuery.datepicker.
            // The object literal for regional "variable" starts here.
            @__w.Write(@"
/* English/UK initialisation for the jQuery UI date picker plugin. */
/* Written by Jordan. */
( function( factory ) {
	if ( typeof define === ""function"" && define.amd ) {

		// AMD. Register as an anonymous module.
		define( [ ""../widgets/datepicker"" ], factory );
	} else {

		// Browser globals
		factory( jQuery.datepicker );
	}
}( function( datepicker ) {

datepicker.regional[ ""variable"" ] = {
	closeText: htmlEncode('");

            #line 14 "js/jquery.ui.datepicker-variable.js.aspx"
// The result of LS.Tr.Do for the key "Done" is written raw between the quotes that the preceding
// literal opened and the next literal closes.
@__w.Write(LS.Tr.Do("Done"));

            #line default
            #line hidden
            // Each literal like this closes the previous quoted value, ends the property and opens
            // the next htmlEncode call, so keys and literals must stay paired in exactly this
            // order.
            @__w.Write("\'),\r\n\tprevText: htmlEncode(\'");

            #line 15 "js/jquery.ui.datepicker-variable.js.aspx"
     @__w.Write(LS.Tr.Do("Prev"));

            #line default
            #line hidden
            @__w.Write("\'),\r\n\tnextText: htmlEncode(\'");

            #line 16 "js/jquery.ui.datepicker-variable.js.aspx"
     @__w.Write(LS.Tr.Do("Next"));

            #line default
            #line hidden
            @__w.Write("\'),\r\n\tcurrentText: htmlEncode(\'");

            #line 17 "js/jquery.ui.datepicker-variable.js.aspx"
        @__w.Write(LS.Tr.Do("Today"));

            #line default
            #line hidden
            // monthNames must hold twelve entries in calendar order, January first, because jQuery
            // UI indexes this array by month number 0 to 11.
            @__w.Write("\'),\r\n\tmonthNames: [ htmlEncode(\'");

            #line 18 "js/jquery.ui.datepicker-variable.js.aspx"
                @__w.Write(LS.Tr.Do("January"));

            #line default
            #line hidden
            @__w.Write("\'), htmlEncode(\'");

            #line 18 "js/jquery.ui.datepicker-variable.js.aspx"
                                     @__w.Write(LS.Tr.Do("February"));

            #line default
            #line hidden
            @__w.Write("\'), htmlEncode(\'");

            #line 18 "js/jquery.ui.datepicker-variable.js.aspx"
                                                                          @__w.Write(LS.Tr.Do("March"));

            #line default
            #line hidden
            @__w.Write("\'), htmlEncode(\'");

            #line 18 "js/jquery.ui.datepicker-variable.js.aspx"
                                                                                                   @__w.Write(LS.Tr.Do("April"));

            #line default
            #line hidden
            @__w.Write("\'), htmlEncode(\'");

            #line 18 "js/jquery.ui.datepicker-variable.js.aspx"
                                                                                                                             @__w.Write(LS.Tr.Do("May"));

            #line default
            #line hidden
            @__w.Write("\'), htmlEncode(\'");

            #line 18 "js/jquery.ui.datepicker-variable.js.aspx"
                                                                                                                                                      @__w.Write(LS.Tr.Do("June"));

            #line default
            #line hidden
            // Only a line break splits the month list after June; the array continues with July.
            @__w.Write("\'),\r\n\thtmlEncode(\'");

            #line 19 "js/jquery.ui.datepicker-variable.js.aspx"
     @__w.Write(LS.Tr.Do("July"));

            #line default
            #line hidden
            @__w.Write("\'), htmlEncode(\'");

            #line 19 "js/jquery.ui.datepicker-variable.js.aspx"
                              @__w.Write(LS.Tr.Do("August"));

            #line default
            #line hidden
            @__w.Write("\'), htmlEncode(\'");

            #line 19 "js/jquery.ui.datepicker-variable.js.aspx"
                                                   @__w.Write(LS.Tr.Do("September"));

            #line default
            #line hidden
            @__w.Write("\'), htmlEncode(\'");

            #line 19 "js/jquery.ui.datepicker-variable.js.aspx"
                                                                             @__w.Write(LS.Tr.Do("October"));

            #line default
            #line hidden
            @__w.Write("\'), htmlEncode(\'");

            #line 19 "js/jquery.ui.datepicker-variable.js.aspx"
                                                                                                    @__w.Write(LS.Tr.Do("November"));

            #line default
            #line hidden
            @__w.Write("\'), htmlEncode(\'");

            #line 19 "js/jquery.ui.datepicker-variable.js.aspx"
                                                                                                                         @__w.Write(LS.Tr.Do("December"));

            #line default
            #line hidden
            // Closes the twelve-entry month array and opens monthNamesShort, which follows the
            // same January-first order.
            @__w.Write("\') ],\r\n\tmonthNamesShort: [ htmlEncode(\'");

            #line 20 "js/jquery.ui.datepicker-variable.js.aspx"
             @__w.Write(LS.Tr.Do("Jan"));

            #line default
            #line hidden
            @__w.Write("\'), htmlEncode(\'");

            #line 20 "js/jquery.ui.datepicker-variable.js.aspx"
                                @__w.Write(LS.Tr.Do("Feb"));

            #line default
            #line hidden
            @__w.Write("\'), htmlEncode(\'");

            #line 20 "js/jquery.ui.datepicker-variable.js.aspx"
                                                  @__w.Write(LS.Tr.Do("Mar"));

            #line default
            #line hidden
            @__w.Write("\'), htmlEncode(\'");

            #line 20 "js/jquery.ui.datepicker-variable.js.aspx"
                                                                       @__w.Write(LS.Tr.Do("Apr"));

            #line default
            #line hidden
            @__w.Write("\'), htmlEncode(\'");

            #line 20 "js/jquery.ui.datepicker-variable.js.aspx"
                                                                                            // The key "May" is reused for the short name;
                                                                                            // LS.Tr.Do is called with the same key for both
                                                                                            // arrays.
                                                                                            @__w.Write(LS.Tr.Do("May"));

            #line default
            #line hidden
            @__w.Write("\'), htmlEncode(\'");

            #line 20 "js/jquery.ui.datepicker-variable.js.aspx"
                                                                                                                @__w.Write(LS.Tr.Do("Jun"));

            #line default
            #line hidden
            @__w.Write("\'),\r\n\thtmlEncode(\'");

            #line 21 "js/jquery.ui.datepicker-variable.js.aspx"
     @__w.Write(LS.Tr.Do("Jul"));

            #line default
            #line hidden
            @__w.Write("\'), htmlEncode(\'");

            #line 21 "js/jquery.ui.datepicker-variable.js.aspx"
                              @__w.Write(LS.Tr.Do("Aug"));

            #line default
            #line hidden
            @__w.Write("\'), htmlEncode(\'");

            #line 21 "js/jquery.ui.datepicker-variable.js.aspx"
                                                   @__w.Write(LS.Tr.Do("Sep"));

            #line default
            #line hidden
            @__w.Write("\'), htmlEncode(\'");

            #line 21 "js/jquery.ui.datepicker-variable.js.aspx"
                                                                        @__w.Write(LS.Tr.Do("Oct"));

            #line default
            #line hidden
            @__w.Write("\'), htmlEncode(\'");

            #line 21 "js/jquery.ui.datepicker-variable.js.aspx"
                                                                                             @__w.Write(LS.Tr.Do("Nov"));

            #line default
            #line hidden
            @__w.Write("\'), htmlEncode(\'");

            #line 21 "js/jquery.ui.datepicker-variable.js.aspx"
                                                                                                                  @__w.Write(LS.Tr.Do("Dec"));

            #line default
            #line hidden
            // dayNames must start with Sunday, because jQuery UI treats index 0 as Sunday whatever
            // firstDay says.
            @__w.Write("\') ],\r\n\tdayNames: [ htmlEncode(\'");

            #line 22 "js/jquery.ui.datepicker-variable.js.aspx"
           @__w.Write(LS.Tr.Do("Sunday"));

            #line default
            #line hidden
            @__w.Write("\'), htmlEncode(\'");

            #line 22 "js/jquery.ui.datepicker-variable.js.aspx"
                                @__w.Write(LS.Tr.Do("Monday"));

            #line default
            #line hidden
            @__w.Write("\'), htmlEncode(\'");

            #line 22 "js/jquery.ui.datepicker-variable.js.aspx"
                                                   @__w.Write(LS.Tr.Do("Tuesday"));

            #line default
            #line hidden
            @__w.Write("\'), htmlEncode(\'");

            #line 22 "js/jquery.ui.datepicker-variable.js.aspx"
                                                                          @__w.Write(LS.Tr.Do("Wednesday"));

            #line default
            #line hidden
            @__w.Write("\'), htmlEncode(\'");

            #line 22 "js/jquery.ui.datepicker-variable.js.aspx"
                                                                                                 @__w.Write(LS.Tr.Do("Thursday"));

            #line default
            #line hidden
            @__w.Write("\'), htmlEncode(\'");

            #line 22 "js/jquery.ui.datepicker-variable.js.aspx"
                                                                                                                         @__w.Write(LS.Tr.Do("Friday"));

            #line default
            #line hidden
            @__w.Write("\'), htmlEncode(\'");

            #line 22 "js/jquery.ui.datepicker-variable.js.aspx"
                                                                                                                                             @__w.Write(LS.Tr.Do("Saturday"));

            #line default
            #line hidden
            @__w.Write("\') ],\r\n\tdayNamesShort: [ htmlEncode(\'");

            #line 23 "js/jquery.ui.datepicker-variable.js.aspx"
                @__w.Write(LS.Tr.Do("Sun"));

            #line default
            #line hidden
            @__w.Write("\'), htmlEncode(\'");

            #line 23 "js/jquery.ui.datepicker-variable.js.aspx"
                                 @__w.Write(LS.Tr.Do("Mon"));

            #line default
            #line hidden
            @__w.Write("\'), htmlEncode(\'");

            #line 23 "js/jquery.ui.datepicker-variable.js.aspx"
                                                      @__w.Write(LS.Tr.Do("Tue"));

            #line default
            #line hidden
            @__w.Write("\'), htmlEncode(\'");

            #line 23 "js/jquery.ui.datepicker-variable.js.aspx"
                                                                           @__w.Write(LS.Tr.Do("Wed"));

            #line default
            #line hidden
            @__w.Write("\'), htmlEncode(\'");

            #line 23 "js/jquery.ui.datepicker-variable.js.aspx"
                                                                                                @__w.Write(LS.Tr.Do("Thu"));

            #line default
            #line hidden
            @__w.Write("\'), htmlEncode(\'");

            #line 23 "js/jquery.ui.datepicker-variable.js.aspx"
                                                                                                                     @__w.Write(LS.Tr.Do("Fri"));

            #line default
            #line hidden
            @__w.Write("\'), htmlEncode(\'");

            #line 23 "js/jquery.ui.datepicker-variable.js.aspx"
                                                                                                                                          @__w.Write(LS.Tr.Do("Sat"));

            #line default
            #line hidden
            // dayNamesMin holds the shortest labels used in the calendar's column headers, again
            // in Sunday-first order.
            @__w.Write("\') ],\r\n\tdayNamesMin: [ htmlEncode(\'");

            #line 24 "js/jquery.ui.datepicker-variable.js.aspx"
               @__w.Write(LS.Tr.Do("Su"));

            #line default
            #line hidden
            @__w.Write("\'), htmlEncode(\'");

            #line 24 "js/jquery.ui.datepicker-variable.js.aspx"
                                @__w.Write(LS.Tr.Do("Mo"));

            #line default
            #line hidden
            @__w.Write("\'), htmlEncode(\'");

            #line 24 "js/jquery.ui.datepicker-variable.js.aspx"
                                                     @__w.Write(LS.Tr.Do("Tu"));

            #line default
            #line hidden
            @__w.Write("\'), htmlEncode(\'");

            #line 24 "js/jquery.ui.datepicker-variable.js.aspx"
                                                                         @__w.Write(LS.Tr.Do("We"));

            #line default
            #line hidden
            @__w.Write("\'), htmlEncode(\'");

            #line 24 "js/jquery.ui.datepicker-variable.js.aspx"
                                                                                             @__w.Write(LS.Tr.Do("Th"));

            #line default
            #line hidden
            @__w.Write("\'), htmlEncode(\'");

            #line 24 "js/jquery.ui.datepicker-variable.js.aspx"
                                                                                                                  @__w.Write(LS.Tr.Do("Fr"));

            #line default
            #line hidden
            @__w.Write("\'), htmlEncode(\'");

            #line 24 "js/jquery.ui.datepicker-variable.js.aspx"
                                                                                                                                        @__w.Write(LS.Tr.Do("Sa"));

            #line default
            #line hidden
            // weekHeader is the label shown above the week-number column when week numbers are
            // displayed.
            @__w.Write("\') ],\r\n\tweekHeader: htmlEncode(\'");

            #line 25 "js/jquery.ui.datepicker-variable.js.aspx"
         @__w.Write(LS.Tr.Do("Wk"));

            #line default
            #line hidden
            @__w.Write("\'),\r\n\tdateFormat: htmlEncode(\'");

            #line 26 "js/jquery.ui.datepicker-variable.js.aspx"
           // Unlike the labels, the user's JDateFormat is HTML-encoded on the server and then
           // passed through htmlEncode again in the browser.
           @__w.Write(HttpUtility.HtmlEncode(LS.User.Current().JDateFormat));

            #line default
            #line hidden
            // firstDay 1 makes Monday the first column, since jQuery UI counts 0 as Sunday.
            // setDefaults applies the settings to every datepicker created later, and the factory
            // returns the same object so AMD callers receive it.
            @__w.Write("\'),\r\n\tfirstDay: 1,\r\n\tisRTL: false,\r\n\tshowMonthAfterYear: false,\r\n\tyearSuffix" +
                    ": \"\" };\r\ndatepicker.setDefaults( datepicker.regional[ \"variable\" ] );\r\n\r\nretu" +
                    "rn datepicker.regional[ \"variable\" ];\r\n\r\n} ) );");
        }

        /// <summary>
        /// Page hook run once per request before processing: the control tree is built first, then
        /// dependencies are attached, then input validation is switched on.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            // Uses the static list made in the constructor; each request re-attaches it to its own
            // page instance.
            this.AddWrappedFileDependencies(global::ASP.js_jquery_ui_datepicker_variable_js_aspx.@__fileDependencies);
            // Turns on request validation, which checks form, query string and cookie values for
            // dangerous markup when they are read.
            this.Request.ValidateInput();
        }

        /// <summary>
        /// Returns a fixed value that identifies this page type to the page framework; it must not
        /// change between builds of the same page.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode()
        {
            return 1804913107;
        }

        /// <summary>
        /// Hands the context to Page.ProcessRequest, which runs the full page lifecycle and ends by
        /// calling the render delegate.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
    
    /// <summary>
    /// Page that answers with the shared client script for the master layout: user menu popup,
    /// notification popups, a periodic heartbeat, ticket-jump dialog and inactive-agent notice. Its
    /// setup members mirror the datepicker page; only the path, the script and the hash differ.
    /// </summary>
    public class js_client_master_js_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState, System.Web.IHttpHandler
    {
        /// <summary>
        /// Once-per-type flag with the same role as in the datepicker page.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Shared wrapped dependency list, filled by the first constructor and read in
        /// FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public js_client_master_js_aspx()
        {
            // Set before the dependency list is built because the list is resolved against this
            // path.
            this.AppRelativeVirtualPath = "~/js/Client.master.js.aspx";
            if ((global::ASP.js_client_master_js_aspx.@__initialized == false))
            {
                string[] fileDependencies = new string[1];
                fileDependencies[0] = "~/js/Client.master.js.aspx";
                // The page depends only on its own .aspx file.
                global::ASP.js_client_master_js_aspx.@__fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                global::ASP.js_client_master_js_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Cast view of the context profile; throws if it is not a DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// No Page_* methods are wired by name; output comes only from the render delegate.
        /// </summary>
        protected override bool SupportAutoEvents
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Cast view of the application object; throws if it is not global_asax.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(js_client_master_js_aspx @__ctrl)
        {
            // Content type, encoding and the disabled view state and event validation match the
            // datepicker page, since this response is also plain script.
            @__ctrl.ContentType = "text/javascript";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // The whole body comes from __Render__control1.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        /// <summary>
        /// Writes the master script, inserting the value of LS.General.PathPrefix() before each
        /// relative URL. The server-side if on LS.User.Current().IsAgent() decides which heartbeat
        /// body is emitted, so each user receives one of two different scripts.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer)
        {
            
            #line 1 "js/Client.master.js.aspx"
// 10080 minutes is 7 days of browser caching, the same as the datepicker script.
Response.Expires = 10080; 

            #line default
            #line hidden
            // Declares the page-wide flags; window.isActive starts true and is later kept in step
            // with tab visibility. A click on a#userdetails loads the settings page into
            // #userdetailsdiv and shows it, or hides it if already shown; the load URL is split
            // here so the prefix can be inserted.
            @__w.Write(@"

var shorcutignore = false;
window.isActive = true;
var eventsOpen = false;

$(document).on(""click"", ""a#userdetails"", function (event) {
    event.preventDefault();

    if ($(""#userdetailsdiv"").css(""display"") == ""none"") {
        $(""#userdetailsdiv"").load(""");

            #line 11 "js/Client.master.js.aspx"
                              @__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            // A mouseup outside #userdetailsdiv hides it. On ready, the three popups are placed
            // right of the user link with offsets 70, 110 and 150 px, so a link width of 100 gives
            // 170, 210 and 250 px. The heartbeat runs when the tab becomes visible and every 80000
            // ms, which is 80 seconds, and the popups are moved under #minwidth.
            @__w.Write(@"usersettings.aspx"", function (data) {
            $(""#userdetailsdiv"").css('right', '5px');
            $(""#userdetailsdiv"").show();
        });
    } else {
        $(""#userdetailsdiv"").hide();
    }
});
        
//hide userdetailspopup
    $(document).mouseup(function (e) {
        var container = $(""#userdetailsdiv"");

        if (container.has(e.target).length === 0) {
            container.hide();
        }
    });

$(document).ready(function() {

    $('.grtop').css('z-index', '60');
    var userwidth = $('#userdetails').prev().width();
    setPositionRightMenuItemArrow();

    $('#eventremindersdiv').css({'right': userwidth + 70 + 'px'});
    $('#notificationsdiv').css({'right': userwidth + 110 + 'px'});
    $('#unassignedticketsdiv').css({'right' : userwidth + 150 + 'px'});

    Visibility.change(function (e, state) {
        window.isActive = 'visible' == Visibility.state();
        if(window.isActive) {
            heartbeat();
        }
    });
            
    setInterval(function () {
        heartbeat();
    }, 80000);

    notificationsInit();

    //datepicker translated
    $.datepicker.setDefaults($.datepicker.regional[""variable""]);

    notificationsListDisplay();
    if($('#unassignedticketsdiv').length > 0) {
        $('#unassignedticketsdiv').appendTo('#minwidth');
    }
    if($('#eventremindersdiv').length > 0) {
        $('#eventremindersdiv').appendTo('#minwidth');
    }
    if($('#notificationsdiv').length > 0) {
        $('#notificationsdiv').appendTo('#minwidth');
    }
}); 

        

function heartbeat() {
        if(window.isActive) {
            ");

            #line 64 "js/Client.master.js.aspx"
             // The branch is decided while rendering, so agents get the notification and tab-count
             // refresh and other users only a session ping.
             if (LS.User.Current().IsAgent()) {

            #line default
            #line hidden
            // The notification bar is reloaded only when none of the three popups is open, so a
            // popup the user is reading is not replaced mid-view.
            @__w.Write("\r\n                if(!$(\'#unassignedticketsdiv\').is(\":visible\") && !$(\'#even" +
                        "tremindersdiv\').is(\":visible\") && !$(\'#notificationsdiv\').is(\":visible\")) {\r\n   " +
                        "                 $(\'#BarTool\').load(\'");

            #line 66 "js/Client.master.js.aspx"
                                     @__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            // After the bar reloads, each popup's old copy under #minwidth is removed before the
            // new one is moved there, which keeps one copy of each id on the page.
            @__w.Write("MainMaster/MenuNotifications.aspx\', function() {\r\n                        notificati" +
                        "onsListDisplay();\r\n                        if($(\'#unassignedticketsdiv\').lengt" +
                        "h > 0) {\r\n                            $(\'#minwidth > #unassignedticketsdiv\').re" +
                        "move();\r\n                            $(\'#unassignedticketsdiv\').appendTo(\'#minw" +
                        "idth\');\r\n                        }\r\n                        if($(\'#eventreminder" +
                        "sdiv\').length > 0) {\r\n                            $(\'#minwidth > #eventreminders" +
                        "div\').remove();\r\n                            $(\'#eventremindersdiv\').appendTo(\'" +
                        "#minwidth\');\r\n                        }\r\n                        if($(\'#notifica" +
                        "tionsdiv\').length > 0) {\r\n                            $(\'#minwidth > #notificati" +
                        "onsdiv\').remove();\r\n                            $(\'#notificationsdiv\').appendTo(" +
                        "\'#minwidth\');\r\n                        }\r\n                    });\r\n             " +
                        "   }\r\n                \r\n                $.getJSON(\'");

            #line 85 "js/Client.master.js.aspx"
                      @__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            // TabTicketCount is flattened by string work: an object such as {"5":3,"7":12} becomes
            // 5:3,7:12, then [["5","3"],["7","12"]]. For each pair whose #filtertab element
            // exists, a " (3)" count span is appended unless the tab's parent is selected, or an
            // existing count span is rewritten. BuildingIndex toggles the .buildingindex elements.
            @__w.Write("helpdesk/RefreshCache.aspx\', function(data) {\r\n                    /* filtertabs " +
                        "*/\r\n                    data.TabTicketCount = JSON.stringify(data.TabTicketCount" +
                        ").replace(/\\\"/g,\'\').replace(\'{\',\'\').replace(\'}\',\'\').split(\',\');\r\n           " +
                        "         for(var i = 0; i < data.TabTicketCount.length; i++) {\r\n                 " +
                        "       data.TabTicketCount[i] = data.TabTicketCount[i].split(\':\');\r\n            " +
                        "            if($(\'#filtertab\' + data.TabTicketCount[i][0]).length > 0) {\r\n       " +
                        "                     if ($(\'#filtertab\' + data.TabTicketCount[i][0] + \' .otherfil" +
                        "teramount\').length == 0) {\r\n                                    if (!$(\'#filtertab" +
                        "\' + data.TabTicketCount[i][0]).parent().hasClass(\'selectedtab\')) $(\'#filtertab\' + " +
                        "data.TabTicketCount[i][0]).append(\'<span class=\"otherfilteramount\"> (\' + data.Tab" +
                        "TicketCount[i][1] + \')</span>\');\r\n                                }\r\n           " +
                        "                     else {\r\n                                    $(\'#filtertab\' + " +
                        "data.TabTicketCount[i][0] + \' .otherfilteramount\').html(\'(\' + data.TabTicketCount" +
                        "[i][1] + \')\');\r\n                                }\r\n                            }\r\n " +
                        "                   }\r\n\r\n                    if (data.BuildingIndex) \r\n             " +
                        "       {\r\n                        $(\'.buildingindex\').show();\r\n                    " +
                        "}\r\n                    else \r\n                    {\r\n                        $(\'.bui" +
                        "ldingindex\').hide();\r\n                    }\r\n                });\r\n            ");

            #line 112 "js/Client.master.js.aspx"
 } else { 

            #line default
            #line hidden
            // Non-agent branch: the active heartbeat only calls the session heartbeat handler.
            @__w.Write("\r\n                $.get(\'");

            #line 113 "js/Client.master.js.aspx"
                  @__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            @__w.Write("helpdesk/SessionHeartbeat.ashx\'); \r\n            ");

            #line 114 "js/Client.master.js.aspx"
 } 

            #line default
            #line hidden
            // When the tab is hidden, every user still pings the session heartbeat, so the session
            // stays alive without refreshing any display.
            @__w.Write("\r\n        }\r\n        else $.get(\'");

            #line 117 "js/Client.master.js.aspx"
              @__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            // Blocks native dragging of buttons and images unless they are jQuery UI draggables.
            // The #gototicket click opens StandardDialog on the jump-to-ticket action.
            @__w.Write("helpdesk/SessionHeartbeat.ashx\'); \r\n    }\r\n\r\n$(document).on(\'dragstart\', \'.btn, im" +
                    "g:not(.ui-draggable):not(.draggable), .nextbtn, .prevbtn\', function() {\r\n        r" +
                    "eturn false;\r\n    });\r\n    \r\n$(document).on(\'click\', \'#gototicket\', function(e) {" +
                    "\r\n    e.preventDefault();\r\n    StandardDialog(\'");

            #line 125 "js/Client.master.js.aspx"
                        @__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            @__w.Write("helpdesk/HelpdeskActions.aspx?action=jumptoticket\', \'");

            #line 125 "js/Client.master.js.aspx"
                                                                                // The dialog title is the result of LS.Tr.Do for "Go
                                                                                // to ticket nr", written raw inside single quotes.
                                                                                @__w.Write(LS.Tr.Do("Go to ticket nr"));

            #line default
            #line hidden
            // The dialog response is parsed as JSON; when Error is falsy, Emsg carries the ticket
            // id used in the redirect URL.
            @__w.Write("\', function (data) {\r\n        var dat = JSON.parse(data);\r\n        if (!dat.Error" +
                    ") {\r\n            window.location = \'");

            #line 127 "js/Client.master.js.aspx"
                               @__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            // On error, Emsg is shown in the dialog's button pane: added to an existing .verror
            // block, or prepended as a new one, and the callback returns false.
            @__w.Write("helpdesk/ticket.aspx?tid=\' + dat.Emsg;\r\n        }  \r\n        else {\r\n            $(\'." +
                    "verror\').html(\'\');\r\n            if ($(\'#DialogLoader\').parent().find(\'.ui-dialog-but" +
                    "tonpane .verror\').length > 0) $(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpa" +
                    "ne .verror\').html($(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane .verror\')" +
                    ".html() + \'<span class=\"rred\">\' + dat.Emsg + \'</span>\');\r\n            else $(\'#Di" +
                    "alogLoader\').parent().find(\'.ui-dialog-buttonpane\').prepend(\'<div class=\"verror\" da" +
                    "ta-cy=\"errormessage\"  style=\"float: left;\"><span class=\"rred\">\' + dat.Emsg + \'</spa" +
                    "n><br></div>\');\r\n            return false;\r\n        }\r\n    });\r\n});\r\n\r\n$(documen" +
                    "t).on(\'click\', \'#inactiveagenterror a.btn\', function(e) {\r\n    e.preventDefault();" +
                    "\r\n    $.post(\'");

            #line 137 "js/Client.master.js.aspx"
       // Clicking the inactive-agent notice button posts the action to the server and removes the
       // notice without waiting for the response.
       @__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            @__w.Write("helpdesk/HelpdeskActions2.aspx?action=inactiveagenterror\');\r\n    $(this).paren" +
                    "t().remove();\r\n});\r\n");
        }

        /// <summary>
        /// Builds the tree, attaches the shared dependency list and enables request validation, in
        /// the same order as the datepicker page.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.js_client_master_js_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }

        /// <summary>
        /// Fixed identifier for this page type used by the page framework.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode()
        {
            return 1654595560;
        }

        /// <summary>
        /// Delegates to Page.ProcessRequest, which runs the lifecycle and ends with the render
        /// delegate.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
}
