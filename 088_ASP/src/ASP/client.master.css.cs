/*
 * Serves a stylesheet for the client master layout as a page whose output is plain CSS text rather
 * than HTML controls. The constructor records the page's own .aspx file as a shared dependency
 * once per type, and FrameworkInitialize builds the control tree, which hands all rendering to
 * __Render__control1. That render method sets a CSS content type and a seven-day expiry and writes
 * fixed rules. It then picks one of two blocks of header rules from the request's customheader
 * value; the custom block sizes .grtop from LS.General.GetMenuHeight().
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ASP {
    /// <summary>
    /// Implementing IReadOnlySessionState gives requests for this page read-only access to session
    /// state, so they can read session values but not store changes to them.
    /// </summary>
    public class css_client_master_css_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set by the first constructor call so later instances reuse the list in
        /// __fileDependencies instead of building it again.
        /// </summary>
        private static bool __initialized;
        
        private static object __fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public css_client_master_css_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/css/Client.master.css.aspx";
            if ((css_client_master_css_aspx.__initialized == false)) {
                dependencies = new string[1];
                dependencies[0] = "~/css/Client.master.css.aspx";
                // Wraps the page's own virtual path so the framework can watch that file as a
                // dependency of this page.
                css_client_master_css_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                css_client_master_css_aspx.__initialized = true;
            }
        }
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Returning false stops the framework from wiring handlers such as Page_Load by name, so
        /// any such method added here would not run on its own.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException if the running application object is not a
        /// global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(css_client_master_css_aspx __ctrl) {
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            #line 1 "..\..\css\Client.master.css.aspx"
            this.InitializeCulture();
            #line default
            #line hidden
            // Replaces child-control rendering with __Render__control1, so the whole response body
            // comes from that method's writes.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            System.Web.HttpContext.Current.Response.AddHeader("Content-Type", "text/css; charset=utf-8");
            #line 1 "..\..\css\Client.master.css.aspx"
 
// Response.Expires is in minutes, so 10080 lets a browser reuse its copy for seven days; edits to
// these rules may not show until a cached copy expires.
Response.Expires = 10080;

            #line default
            #line hidden
            __w.Write("\r\n\r\n#Maincontent {margin-top: 71px;}\r\n#navLeft {top:78px;}\r\n#userdetailsdiv {top" +
                    ": 43px;}\r\n.navmenu .stippel {white-space: nowrap;}\r\n.lb-close img {display: non" +
                    "e;}\r\n\r\n#userdetails \r\n{\r\n    margin-left: 5px; \r\n    margin-top: -5px; \r\n    " +
                    "float: left; \r\n    padding: 2px 7px; \r\n    background: #535353;\r\n    border-co" +
                    "lor: #333333;\r\n    text-shadow: none;         \r\n}\r\n#userdetails span \r\n{\r\n    c" +
                    "olor: #98BCDA;   \r\n}\r\n.notificationhistoryid \r\n{\r\n    display: none;   \r\n}\r\n\r\n" +
                    "#MainContent_hdmenubar {\r\n    z-index: 100;\r\n    background-color: var(--surfa" +
                    "ce-modal);\r\n}\r\n\r\n");
            #line 69 "..\..\css\Client.master.css.aspx"

// The request indexer searches the query string, form, cookies and server variables. Only the
// exact string "1" picks the custom header rules; a missing key yields null and falls to the else
// block.
if (Request["customheader"] == "1")
{

            #line default
            #line hidden
            __w.Write("\r\n    .grtop {height: ");
            #line 72 "..\..\css\Client.master.css.aspx"
            // The integer sum is HTML-encoded, which leaves its digits unchanged; for example, a
            // menu height of 43 gives .grtop {height: 70px;}.
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetMenuHeight() + 27));
            #line default
            #line hidden
            __w.Write("px;} \r\n\r\n    #hdlogo \r\n    {\r\n        float: left;   \r\n    }\r\n        \r\n    #" +
                    "hdlogo img \r\n    {\r\n        max-height: 70px; \r\n        padding-left: 3px; " +
                    "\r\n        padding-top: 3px;   \r\n    }\r\n        \r\n    #hdtitle \r\n    {\r\n     " +
                    "   font-size: 24px;\r\n        float: left;\r\n        margin-left: 10px;\r\n    " +
                    "    margin-top: 20px;  \r\n    }\r\n");
            #line 93 "..\..\css\Client.master.css.aspx"
}
else
{

            #line default
            #line hidden
            // Default block: a fixed 40px .grtop height, plus a hover color for #userdetails and
            // spacing for .snoozeselect options.
            __w.Write("\r\n    .grtop {height: 40px;} \r\n    #userdetails:hover \r\n    {\r\n        background" +
                    ": #575757;\r\n    }\r\n    .snoozeselect option {\r\n        margin-left: 3px;\r\n" +
                    "        padding: 0px;\r\n    }\r\n");
            #line 109 "..\..\css\Client.master.css.aspx"
}

            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(css_client_master_css_aspx.__fileDependencies);
            // ASP.NET request validation is disabled, so the customheader value reaches the
            // comparison above without that check.
            // (Mono has no Control.ValidateRequestMode; it validates request input only when ValidateInput is called)
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Returns a fixed value for this page type on every call rather than one computed at
            // run time.
            return 369184611;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
