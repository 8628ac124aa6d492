/*
 * Four web pages that ASP.NET runs per request: a "License required" box that embeds the output of
 * incfreeware.aspx, a short scan status fragment, a table of scan items for one asset, and a page
 * that replies OK. Each class follows the same sequence. Its constructor sets the virtual path
 * and, on the first instance in the process, builds a static dependency list. FrameworkInitialize
 * then configures the page, attaches those dependencies and turns on request validation, and
 * ProcessRequest passes the request to the base page. Three pages write their HTML through one
 * render delegate; the OK page adds a single literal child instead.
 */
namespace ASP {
    #line 1 "/var/www/html/freeware.aspx" 
    using System;
    
    #line default
    #line hidden
    using System.Web;
    
    #line 1 "/var/www/html/freeware.aspx" 
    using System.Web.Caching;
    
    #line default
    #line hidden
    
    #line 1 "/var/www/html/freeware.aspx" 
    using System.Web.SessionState;
    
    #line default
    #line hidden
    using System.Web.UI;
    
    #line 1 "/var/www/html/freeware.aspx" 
    using System.Web.UI.HtmlControls;
    
    #line default
    #line hidden
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    #line 1 "/var/www/html/freeware.aspx" 
    using System.Web.Profile;
    
    #line default
    #line hidden
    
    #line 1 "/var/www/html/freeware.aspx" 
    
    #line default
    #line hidden
    using System.Data;
    using System.Data.Odbc;
    using Newtonsoft.Json;
    using System.Web.Routing;
    
    #line 2 "/var/www/html/freeware.aspx" 
    
    #line default
    #line hidden
    
    #line 3 "/var/www/html/freeware.aspx" 
    
    #line default
    #line hidden
    
    #line 1 "/var/www/html/freeware.aspx" 
    using Miletra;
    
    #line default
    #line hidden
    
    #line 6 "/var/www/html/freeware.aspx" 
    
    #line default
    #line hidden
    
    #line 4 "/var/www/html/freeware.aspx" 
    using System.Security.Cryptography;
    
    #line default
    #line hidden
    
    #line 12 "/var/www/html/freeware.aspx" 
    
    #line default
    #line hidden
    
    #line 14 "/var/www/html/freeware.aspx" 
    
    #line default
    #line hidden
    
    #line 18 "/var/www/html/freeware.aspx" 
    
    #line default
    #line hidden
    
    #line 25 "/var/www/html/freeware.aspx" 
    using LS;
    
    #line default
    #line hidden
    
    #line 7 "/var/www/html/freeware.aspx" 
    using System.Diagnostics;
    
    #line default
    #line hidden
    
    #line 20 "/var/www/html/freeware.aspx" 
    
    #line default
    #line hidden
    using System.Web.Security;
    
    #line 21 "/var/www/html/freeware.aspx"
    using LS.DataSetTableAdapters;
    
    #line default
    #line hidden
    using System.Data.SqlClient;
    

    
    #line 1 "/var/www/html/freeware.aspx"
    /// <summary>
    /// Page with no code-behind class: it derives from Page directly and produces everything in its
    /// render delegate. Implementing IReadOnlySessionState loads session data read-only, without
    /// the exclusive session lock that a writable session would take.
    /// </summary>
    public class freeware_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState {
        
        #line hidden
        /// <summary>
        /// Static, so it is shared by all instances. It stays false until the first constructor
        /// finishes the dependency set-up, and every later instance skips that work.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Wrapped dependency list built once in the constructor. FrameworkInitialize attaches it
        /// to every instance of this page type.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Sets the path on every instance, but computes the dependency list only once. Here that
        /// list names just freeware.aspx, so changing that file is what ties back to this type.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public freeware_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/freeware.aspx";
            if ((ASP.freeware_aspx.@__initialized == false)) {
                dependencies = new string[1];
                dependencies[0] = "~/freeware.aspx";
                ASP.freeware_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.freeware_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Typed view of the current request's profile. If Context.Profile is not a DefaultProfile,
        /// the cast throws InvalidCastException.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false stops the page from binding handlers such as Page_Load by name, so only
        /// the render delegate produces output.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        /// <summary>
        /// Typed access to the application object. The cast throws InvalidCastException if the
        /// running application instance is not global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Sets response and page options and then installs the render delegate. Because no child
        /// controls are added, rendering this page means calling __Render__control1 and nothing
        /// else.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(ASP.freeware_aspx @__ctrl) {
            this.ContentType = "text/html";
            this.ResponseEncoding = "utf-8";
            // Neither view state nor event validation is needed, because the page writes plain
            // markup and has no postback controls.
            this.EnableViewState = false;
            this.EnableEventValidation = false;
            // Runs any culture set-up before rendering, so formatting during render uses that
            // culture.
            this.InitializeCulture();
            // From here on, the page's render step calls __Render__control1 with the output writer
            // instead of rendering child controls.
            @__ctrl.SetRenderMethodDelegate(this.@__Render__control1);
        }
        
        /// <summary>
        /// Writes the outer box, the heading and an inner table cell, runs incfreeware.aspx for the
        /// cell's content, and then closes the markup. parameterContainer is not used.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            
            #line 1 "/var/www/html/freeware.aspx"
            
            #line default
            #line hidden
            @__w.Write("\r\n<table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" class=\"boxg\">\r\n  <" +
                    "tr>\r\n    <td class=\"mhead\" ><img src=\"");
            
            #line 5 "/var/www/html/freeware.aspx"
            // The returned string goes unencoded directly before "images/premium.png" in the src
            // attribute. For example, a prefix of "../" gives "../images/premium.png".
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/premium.png\" width=\"16\" height=\"16\" align=\"absbottom\" /> License required" +
                    "</td>\r\n  </tr>\r\n  <tr>\r\n    <td><div class=\"mcontent0\">\r\n        <table width=\"100%" +
                    "\" border=\"0\" cellspacing=\"8\" cellpadding=\"2\">\r\n          <tr>\r\n            <td>");
            
            #line 15 "/var/www/html/freeware.aspx"
            // Server.Execute runs incfreeware.aspx within this same request. That page writes to
            // the current Response output, not to __w.
            Server.Execute("incfreeware.aspx");
            
            #line default
            #line hidden
            // Closes the cell, the inner table, the div, the outer row and the outer table opened
            // above.
            @__w.Write("</td>\r\n          </tr>\r\n        </table>\r\n    </div></td>\r\n  </tr>\r\n</table>\r\n");
        }
        
        #line 1 "/var/www/html/freeware.aspx"
        /// <summary>
        /// The order matters: the base set-up runs first, the page is configured and gets its
        /// render delegate next, then the dependencies are attached, and validation is enabled
        /// last.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.freeware_aspx.@__fileDependencies);
            // Turns on request validation. Form, query string and cookie values are checked for
            // potentially dangerous markup when read, and a failing value raises
            // HttpRequestValidationException at that point.
            this.Request.ValidateInput();
        }
        
        #line 1 "/var/www/html/freeware.aspx"
        /// <summary>
        /// Returns a fixed number, so every instance of this page type reports the same hash code.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -1252864441;
        }
        
        #line 1 "/var/www/html/freeware.aspx"
        /// <summary>
        /// Passes straight to Page.ProcessRequest, which drives the page life cycle, including
        /// FrameworkInitialize and the render delegate.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

namespace ASP {
    #line 1 "/var/www/html/scanstatus.aspx" 
    using System;
    
    #line default
    #line hidden
    using System.Web;
    
    #line 1 "/var/www/html/scanstatus.aspx" 
    using System.Web.Caching;
    
    #line default
    #line hidden
    
    #line 1 "/var/www/html/scanstatus.aspx" 
    using System.Web.SessionState;
    
    #line default
    #line hidden
    using System.Web.UI;
    
    #line 1 "/var/www/html/scanstatus.aspx" 
    using System.Web.UI.HtmlControls;
    
    #line default
    #line hidden
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    #line 1 "/var/www/html/scanstatus.aspx" 
    using System.Web.Profile;
    
    #line default
    #line hidden
    
    #line 1 "/var/www/html/scanstatus.aspx" 
    
    #line default
    #line hidden
    using System.Data;
    using System.Data.Odbc;
    using Newtonsoft.Json;
    using System.Web.Routing;
    
    #line 2 "/var/www/html/scanstatus.aspx" 
    
    #line default
    #line hidden
    
    #line 3 "/var/www/html/scanstatus.aspx" 
    
    #line default
    #line hidden
    
    #line 1 "/var/www/html/scanstatus.aspx" 
    using Miletra;
    
    #line default
    #line hidden
    
    #line 6 "/var/www/html/scanstatus.aspx" 
    
    #line default
    #line hidden
    
    #line 4 "/var/www/html/scanstatus.aspx" 
    using System.Security.Cryptography;
    
    #line default
    #line hidden
    
    #line 12 "/var/www/html/scanstatus.aspx" 
    
    #line default
    #line hidden
    
    #line 14 "/var/www/html/scanstatus.aspx" 
    
    #line default
    #line hidden
    
    #line 18 "/var/www/html/scanstatus.aspx" 
    
    #line default
    #line hidden
    
    #line 25 "/var/www/html/scanstatus.aspx" 
    using LS;
    
    #line default
    #line hidden
    
    #line 7 "/var/www/html/scanstatus.aspx" 
    using System.Diagnostics;
    
    #line default
    #line hidden
    
    #line 20 "/var/www/html/scanstatus.aspx" 
    
    #line default
    #line hidden
    using System.Web.Security;
    
    #line 21 "/var/www/html/scanstatus.aspx"
    using LS.DataSetTableAdapters;
    
    #line default
    #line hidden
    using System.Data.SqlClient;
    

    
    #line 1 "/var/www/html/scanstatus.aspx"
    /// <summary>
    /// Status fragment that takes Serverdown, Inprogress and Placeinqueue from its base class
    /// scanstatus. It writes exactly one of four outputs: scanning, queued, idle, or scan server
    /// unavailable.
    /// </summary>
    public class scanstatus_aspx : global::scanstatus {
        
        #line hidden
        /// <summary>
        /// Same one-time guard as in the other pages: it is false only until the first constructor
        /// has stored __fileDependencies.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped form of both dependency paths. FrameworkInitialize attaches it to each
        /// instance.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// The dependency list has two entries, the markup file and its code file
        /// scanstatus.aspx.cs, so both are tracked for this type.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public scanstatus_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/scanstatus.aspx";
            if ((ASP.scanstatus_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/scanstatus.aspx";
                dependencies[1] = "~/scanstatus.aspx.cs";
                ASP.scanstatus_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.scanstatus_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Unlike the freeware and scannedpc pages, this one sets no ContentType, so the response
        /// keeps its default content type.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(ASP.scanstatus_aspx @__ctrl) {
            this.ResponseEncoding = "utf-8";
            this.EnableViewState = false;
            this.EnableEventValidation = false;
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(this.@__Render__control1);
        }
        
        /// <summary>
        /// Emits a fragment rather than a full document. Every branch writes an element whose rel
        /// attribute is "1" while a scan runs and "0" in all other cases.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            
            #line 22 "/var/www/html/scanstatus.aspx"
            // Runs before any header is set or markup is written, so anything it does to the
            // response happens before the fragment starts.
            LS.General.CheckWebsiteAccess();
            
            #line default
            #line hidden
            
            #line 23 "/var/www/html/scanstatus.aspx"
            
            #line default
            #line hidden
            
            #line 1 "/var/www/html/scanstatus.aspx"
            
            #line default
            #line hidden
            
            #line 24 "/var/www/html/scanstatus.aspx"
            // These three settings stop clients and proxies from caching the status.
            // Response.Expires = -1 places the expiry one minute in the past, so each request gets
            // a fresh result.
            Response.CacheControl = "no-cache";
            
            #line default
            #line hidden
            
            #line 25 "/var/www/html/scanstatus.aspx"
            Response.AddHeader("Pragma", "no-cache");
            
            #line default
            #line hidden
            
            #line 26 "/var/www/html/scanstatus.aspx"
            Response.Expires = -1;
            
            #line default
            #line hidden
            
            #line 28 "/var/www/html/scanstatus.aspx"
            // When Serverdown is true, all the scan checks below are skipped and only the
            // "Scanserver unavailable" span is written.
            if (!Serverdown) {
                
                #line default
                #line hidden
                
                #line 30 "/var/www/html/scanstatus.aspx"
                // A running scan takes priority over the queue. Because the branch returns, the
                // queued and idle markup is never written in the same response.
                if (Inprogress) {
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n<img src=\"");
                    
                    #line 31 "/var/www/html/scanstatus.aspx"
                    @__w.Write(LS.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    @__w.Write("images/scanning.gif\" width=\"16\" height=\"11\" id=\"scanimage\" rel=\"1\"/> Scan in progres" +
                            "s\r\n  \r\n   ");
                    
                    #line 34 "/var/www/html/scanstatus.aspx"
                    // Ends the render method early. The rest of the fragment, including the idle
                    // image, is skipped.
                    return;
                    
                    #line default
                    #line hidden
                    
                    #line 35 "/var/www/html/scanstatus.aspx"
                }
                
                #line default
                #line hidden
                
                #line 36 "/var/www/html/scanstatus.aspx"
                // The queue position is compared as text. For example, a value of 0 gives "0",
                // which falls through to idle, while 3 gives "Queued: 3".
                if ((this.Placeinqueue.ToString() != "0")) {
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n  <img src=\"");
                    
                    #line 37 "/var/www/html/scanstatus.aspx"
                    @__w.Write(LS.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    @__w.Write("images/scanning.gif\" width=\"16\" height=\"11\" id=\"scanimage\" rel=\"1\"/> Queued: ");
                    
                    #line 37 "/var/www/html/scanstatus.aspx"
                    // The queue position is HTML-encoded before it is written. The image path
                    // prefix in the src attribute is not encoded.
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(this.Placeinqueue));
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n      ");
                    
                    #line 38 "/var/www/html/scanstatus.aspx"
                    return;
                    
                    #line default
                    #line hidden
                    
                    #line 39 "/var/www/html/scanstatus.aspx"
                }
                
                #line default
                #line hidden
                // Reached only when the server is up, no scan is running, and the queue position
                // text is "0".
                @__w.Write("\r\n      <img src=\"");
                
                #line 40 "/var/www/html/scanstatus.aspx"
                @__w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                @__w.Write("images/idle.png\" width=\"16\" height=\"11\" id=\"scanimage\" rel=\"0\"/>");
                
                #line 40 "/var/www/html/scanstatus.aspx"
                
                #line default
                #line hidden
                
                #line 41 "/var/www/html/scanstatus.aspx"
            }
            else {
                
                #line default
                #line hidden
                // Uses rel="0", the same marker as the idle state, so rel alone does not tell
                // "unavailable" apart from "idle".
                @__w.Write("<span class=\"rred\" rel=\"0\">Scanserver unavailable</span>");
                
                #line 43 "/var/www/html/scanstatus.aspx"
            }
            
            #line default
            #line hidden
        }
        
        #line 1 "/var/www/html/scanstatus.aspx"
        /// <summary>
        /// Same initialization order as the other pages: base set-up, then configuration and the
        /// render delegate, then dependencies, then request validation.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.scanstatus_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        #line 1 "/var/www/html/scanstatus.aspx"
        /// <summary>
        /// Returns a fixed number that is the same for every instance of this page type.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 2103191765;
        }
        
        #line 1 "/var/www/html/scanstatus.aspx"
        /// <summary>
        /// Passes the request to the base class's ProcessRequest, which runs the page life cycle.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

namespace ASP {
    #line 1 "/var/www/html/scannedpc.aspx" 
    using System;
    
    #line default
    #line hidden
    using System.Web;
    
    #line 1 "/var/www/html/scannedpc.aspx" 
    using System.Web.Caching;
    
    #line default
    #line hidden
    
    #line 1 "/var/www/html/scannedpc.aspx" 
    using System.Web.SessionState;
    
    #line default
    #line hidden
    using System.Web.UI;
    
    #line 1 "/var/www/html/scannedpc.aspx" 
    using System.Web.UI.HtmlControls;
    
    #line default
    #line hidden
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    #line 1 "/var/www/html/scannedpc.aspx" 
    using System.Web.Profile;
    
    #line default
    #line hidden
    
    #line 1 "/var/www/html/scannedpc.aspx" 
    
    #line default
    #line hidden
    using System.Data;
    using System.Data.Odbc;
    using Newtonsoft.Json;
    using System.Web.Routing;
    
    #line 2 "/var/www/html/scannedpc.aspx" 
    
    #line default
    #line hidden
    
    #line 3 "/var/www/html/scannedpc.aspx" 
    
    #line default
    #line hidden
    
    #line 1 "/var/www/html/scannedpc.aspx" 
    using Miletra;
    
    #line default
    #line hidden
    
    #line 6 "/var/www/html/scannedpc.aspx" 
    
    #line default
    #line hidden
    
    #line 4 "/var/www/html/scannedpc.aspx" 
    using System.Security.Cryptography;
    
    #line default
    #line hidden
    
    #line 12 "/var/www/html/scannedpc.aspx" 
    
    #line default
    #line hidden
    
    #line 14 "/var/www/html/scannedpc.aspx" 
    
    #line default
    #line hidden
    
    #line 18 "/var/www/html/scannedpc.aspx" 
    
    #line default
    #line hidden
    
    #line 25 "/var/www/html/scannedpc.aspx" 
    using LS;
    
    #line default
    #line hidden
    
    #line 7 "/var/www/html/scannedpc.aspx" 
    using System.Diagnostics;
    
    #line default
    #line hidden
    
    #line 20 "/var/www/html/scannedpc.aspx" 
    
    #line default
    #line hidden
    using System.Web.Security;
    
    #line 21 "/var/www/html/scannedpc.aspx"
    using LS.DataSetTableAdapters;
    
    #line default
    #line hidden
    using System.Data.SqlClient;
    

    
    #line 1 "/var/www/html/scannedpc.aspx"
    /// <summary>
    /// Page without a code-behind class that lists the scan items for the asset given by the
    /// AssetID request value. For each item it shows the wait time in days, the last scan and the
    /// scan duration.
    /// </summary>
    public class scannedpc_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState {
        
        #line hidden
        /// <summary>
        /// Guard that lets only the first constructor in the process build the dependency list.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Shared wrapped dependency list, attached to each instance in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Sets the virtual path on each instance. Only the first instance builds the one-entry
        /// dependency list for scannedpc.aspx.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public scannedpc_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/scannedpc.aspx";
            if ((ASP.scannedpc_aspx.@__initialized == false)) {
                dependencies = new string[1];
                dependencies[0] = "~/scannedpc.aspx";
                ASP.scannedpc_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.scannedpc_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Typed view of the request's profile. The cast throws InvalidCastException if the
        /// configured profile is not a DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Turns off name-based binding of handlers such as Page_Load, so rendering comes only from
        /// the delegate.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        /// <summary>
        /// Typed access to the application object. The cast throws if the running application is
        /// not global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Configures the page as plain UTF-8 HTML with no view state or event validation. The
        /// render delegate set on the last line produces the whole table.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(ASP.scannedpc_aspx @__ctrl) {
            this.ContentType = "text/html";
            this.ResponseEncoding = "utf-8";
            this.EnableViewState = false;
            this.EnableEventValidation = false;
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(this.@__Render__control1);
        }
        
        /// <summary>
        /// The order is fixed: first the permission call, then one data fetch, then a header row,
        /// and then one table row per returned DataRow.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            
            #line 22 "/var/www/html/scannedpc.aspx"
            // Called with the scanning configuration permission before anything is written, so any
            // effect it has on the response comes ahead of the table.
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Scanning_Allow_configandscan);
            
            #line default
            #line hidden
            @__w.Write("\r\n<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"sml\">\r\n    ");
            
            #line 25 "/var/www/html/scannedpc.aspx"
            // Request["AssetID"] looks through the query string, form, cookies and server
            // variables in that order. Because validation is on, reading it is also where request
            // validation checks that value. It is sent as the @comp parameter, not joined into
            // text.
            System.Data.DataTable sqldt = LS.DB.ExecuteObject("web50lastscancomp", true, LS.DB.NewDBParameter("@comp", Request["AssetID"]));
            int ctr = 0;
            
            #line default
            #line hidden
            // Header row with five cells: an empty icon column, scan item, wait time in days, last
            // scanned, and time in minutes.
            @__w.Write("\r\n    <tr>\r\n        <td class=\"tblcell\">&nbsp;\r\n            \r\n        </td>\r\n  " +
                    "      <td align=\"left\" class=\"tblcell\">\r\n            <b>Scan item</b>\r\n        <" +
                    "/td>\r\n        <td align=\"left\" class=\"tblcell\">\r\n            <b>Wait time (day" +
                    "s)</b>\r\n        </td>\r\n        <td align=\"left\" class=\"tblcell\">\r\n            <" +
                    "b>Last scanned</b>\r\n        </td>\r\n        <td align=\"left\" class=\"tblcell\">\r\n   " +
                    "         <b>Time (min.)</b>\r\n        </td>\r\n    </tr>\r\n    ");
            
            #line 53 "/var/www/html/scannedpc.aspx"
            // When no rows come back, only the header row and the closing table tag are written.
            foreach (DataRow row in sqldt.Rows) {
                
                #line default
                #line hidden
                @__w.Write("\r\n    <tr>\r\n        <td width=\"16\" align=\"center\" valign=\"middle\">\r\n        " +
                        "    ");
                
                #line 56 "/var/www/html/scannedpc.aspx"
                // A database null in Lasttime turns into "" through ToString, so items never
                // scanned get nok.png and all others get clock.png.
                if ((row["Lasttime"].ToString() == "")) {
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n            <img src=\"");
                    
                    #line 57 "/var/www/html/scannedpc.aspx"
                    @__w.Write(LS.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    @__w.Write("images/nok.png\" />\r\n            ");
                    
                    #line 58 "/var/www/html/scannedpc.aspx"
                }
                else {
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n            <img src=\"");
                    
                    #line 59 "/var/www/html/scannedpc.aspx"
                    @__w.Write(LS.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    @__w.Write("images/clock.png\" />\r\n            ");
                    
                    #line 60 "/var/www/html/scannedpc.aspx"
                }
                
                #line default
                #line hidden
                @__w.Write("\r\n        </td>\r\n        <td align=\"left\">\r\n            ");
                
                #line 63 "/var/www/html/scannedpc.aspx"
                // The item name is first passed through MakeTextok and then HTML-encoded.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.MakeTextok(row["CFGname"])));
                
                #line default
                #line hidden
                @__w.Write("&nbsp;\r\n        </td>\r\n        <td align=\"right\">\r\n            ");
                
                #line 66 "/var/www/html/scannedpc.aspx"
                // The wait time in days is HTML-encoded as it stands. A null value turns into
                // empty text, and the cell then shows only the trailing &nbsp;.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Waitdays"]));
                
                #line default
                #line hidden
                @__w.Write("&nbsp;\r\n        </td>\r\n        <td align=\"right\">\r\n            ");
                
                #line 69 "/var/www/html/scannedpc.aspx"
                // If reading or encoding the last-scan value throws, the catch writes a
                // non-breaking space, so the cell stays present and the row layout holds.
                try {
                    
                    #line default
                    #line hidden
                    
                    #line 70 "/var/www/html/scannedpc.aspx"
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(row["lasttime"]));
                    
                    #line default
                    #line hidden
                    @__w.Write("&nbsp;\r\n            ");
                    
                    #line 71 "/var/www/html/scannedpc.aspx"
                }
                catch {
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n            &nbsp;\r\n            ");
                    
                    #line 74 "/var/www/html/scannedpc.aspx"
                }
                
                #line default
                #line hidden
                @__w.Write("\r\n        </td>\r\n        <td align=\"right\">\r\n            ");
                
                #line 77 "/var/www/html/scannedpc.aspx"
                try {
                    
                    #line default
                    #line hidden
                    
                    #line 78 "/var/www/html/scannedpc.aspx"
                    // "N2" gives two decimals with group separators in the current culture. For
                    // example, 3.456 becomes "3.46" and 1234.5 becomes "1,234.50" under an English
                    // culture.
                    @__w.Write(System.Convert.ToDouble(row["Scantime"]).ToString("N2"));
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n            ");
                    
                    #line 79 "/var/www/html/scannedpc.aspx"
                }
                catch {
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n            &nbsp;\r\n            ");
                    
                    #line 82 "/var/www/html/scannedpc.aspx"
                }
                
                #line default
                #line hidden
                @__w.Write("\r\n        </td>\r\n    </tr>\r\n    ");
                
                #line 85 "/var/www/html/scannedpc.aspx"
                ctr++;
                
                #line default
                #line hidden
                
                #line 86 "/var/www/html/scannedpc.aspx"
            }
            
            #line default
            #line hidden
            // Closes the table opened before the header row.
            @__w.Write("\r\n</table>\r\n");
        }
        
        #line 1 "/var/www/html/scannedpc.aspx"
        /// <summary>
        /// Same sequence as the other pages: base set-up, build and render delegate, dependencies,
        /// then request validation before the render step reads AssetID.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.scannedpc_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        #line 1 "/var/www/html/scannedpc.aspx"
        /// <summary>
        /// Returns a fixed number that is the same for every instance of this page type.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -950543551;
        }
        
        #line 1 "/var/www/html/scannedpc.aspx"
        /// <summary>
        /// Passes the request to Page.ProcessRequest, which runs the life cycle that ends in the
        /// render delegate.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

namespace ASP {
    #line 1 "/var/www/html/Compilecheck.aspx" 
    using System;
    
    #line default
    #line hidden
    using System.Web;
    
    #line 1 "/var/www/html/Compilecheck.aspx" 
    using System.Web.Caching;
    
    #line default
    #line hidden
    
    #line 1 "/var/www/html/Compilecheck.aspx" 
    using System.Web.SessionState;
    
    #line default
    #line hidden
    using System.Web.UI;
    
    #line 1 "/var/www/html/Compilecheck.aspx" 
    using System.Web.UI.HtmlControls;
    
    #line default
    #line hidden
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    #line 1 "/var/www/html/Compilecheck.aspx" 
    using System.Web.Profile;
    
    #line default
    #line hidden
    
    #line 1 "/var/www/html/Compilecheck.aspx" 
    
    #line default
    #line hidden
    using System.Data;
    using System.Data.Odbc;
    using Newtonsoft.Json;
    using System.Web.Routing;
    
    #line 2 "/var/www/html/Compilecheck.aspx" 
    
    #line default
    #line hidden
    
    #line 3 "/var/www/html/Compilecheck.aspx" 
    
    #line default
    #line hidden
    
    #line 1 "/var/www/html/Compilecheck.aspx" 
    using Miletra;
    
    #line default
    #line hidden
    
    #line 6 "/var/www/html/Compilecheck.aspx" 
    
    #line default
    #line hidden
    
    #line 4 "/var/www/html/Compilecheck.aspx" 
    using System.Security.Cryptography;
    
    #line default
    #line hidden
    
    #line 12 "/var/www/html/Compilecheck.aspx" 
    
    #line default
    #line hidden
    
    #line 14 "/var/www/html/Compilecheck.aspx" 
    
    #line default
    #line hidden
    
    #line 18 "/var/www/html/Compilecheck.aspx" 
    
    #line default
    #line hidden
    
    #line 25 "/var/www/html/Compilecheck.aspx" 
    using LS;
    
    #line default
    #line hidden
    
    #line 7 "/var/www/html/Compilecheck.aspx" 
    using System.Diagnostics;
    
    #line default
    #line hidden
    
    #line 20 "/var/www/html/Compilecheck.aspx" 
    
    #line default
    #line hidden
    using System.Web.Security;
    
    #line 21 "/var/www/html/Compilecheck.aspx"
    using LS.DataSetTableAdapters;
    
    #line default
    #line hidden
    using System.Data.SqlClient;
    

    
    #line 1 "/var/www/html/Compilecheck.aspx"
    /// <summary>
    /// Page whose entire output is the text OK. It derives from the Compilecheck class, and the
    /// markup adds nothing beyond that text.
    /// </summary>
    public class compilecheck_aspx : global::Compilecheck {
        
        #line hidden
        /// <summary>
        /// One-time guard for building the dependency list, shared by all instances.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Shared wrapped list that covers both Compilecheck.aspx and Compilecheck.aspx.cs.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Only the first instance builds the two-entry dependency list. Later instances only set
        /// their virtual path.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public compilecheck_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Compilecheck.aspx";
            if ((ASP.compilecheck_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/Compilecheck.aspx";
                dependencies[1] = "~/Compilecheck.aspx.cs";
                ASP.compilecheck_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.compilecheck_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Instead of a render delegate, it adds a single LiteralControl, so normal child rendering
        /// writes its text.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(ASP.compilecheck_aspx @__ctrl) {
            // Only view state is turned off here. Encoding, content type and event validation keep
            // their defaults.
            this.EnableViewState = false;
            this.InitializeCulture();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\nOK\r\n"));
        }
        
        #line 1 "/var/www/html/Compilecheck.aspx"
        /// <summary>
        /// Attaches the dependencies and enables request validation after the literal child has
        /// been added.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.compilecheck_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        #line 1 "/var/www/html/Compilecheck.aspx"
        /// <summary>
        /// Returns a fixed number that is the same for every instance of this page type.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 1236230536;
        }
        
        #line 1 "/var/www/html/Compilecheck.aspx"
        /// <summary>
        /// Passes the request to the base page, whose life cycle writes the literal OK text.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
