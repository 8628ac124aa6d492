/*
 * Renders the last performance scan results for one target, one row per scan server. The
 * code-behind base class supplies Scans. When that list is empty, only a "Not scanned yet" note is
 * written and rendering stops. Otherwise each row shows the scan server in upper case, the last
 * scan time in the current user's date format, and the error text. The time is styled red when the
 * row has an error.
 */
namespace ASP {
    using System;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using LS;
    using LS.Enums;
    using LS.Extensions;
    using LS.Models;
    using LS.Models.Assets;
    using LS.Models.PerformanceCounters;
    using Newtonsoft.Json;
    
    
    /// <summary>
    /// Scans comes from the LastScans code-behind and must be set before rendering, since Count is
    /// read with no null check.
    /// </summary>
    public class scanning_performancescanning_performancelastscans_aspx : global::Scanning_PerformanceScanning_PerformanceLastScans, System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by all instances; once set, later constructors reuse the cached dependency list.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public scanning_performancescanning_performancelastscans_aspx() {
            this.AppRelativeVirtualPath = "~/Scanning/PerformanceScanning/PerformanceLastScans.aspx";
            if ((scanning_performancescanning_performancelastscans_aspx.@__initialized == false)) {
                string[] dependencies;
                dependencies = new string[2];
                dependencies[0] = "~/Scanning/PerformanceScanning/PerformanceLastScans.aspx";
                dependencies[1] = "~/Scanning/PerformanceScanning/PerformanceLastScans.aspx.cs";
                scanning_performancescanning_performancelastscans_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                scanning_performancescanning_performancelastscans_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(scanning_performancescanning_performancelastscans_aspx @__ctrl) {
            // Unlike the actions page, no form is built. The page renders straight through
            // __Render__control1, with view state off.
            @__ctrl.EnableViewState = false;
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            
            #line 3 "Scanning/PerformanceScanning/PerformanceLastScans.aspx"
            // An empty scan list writes only the note. The return skips the table entirely.
            if (Scans.Count == 0) {
            
            #line default
            #line hidden
            
            #line 5 "Scanning/PerformanceScanning/PerformanceLastScans.aspx"
            __w.Write("\r\n    <div style=\"margin-left: 5px; margin-top: 5px; margin-bottom: 5px;\">Not sc" +
                    "anned yet.</div>\r\n");
            
            #line 7 "Scanning/PerformanceScanning/PerformanceLastScans.aspx"
                return;
            }
            
            #line default
            #line hidden
            
            #line 8 "Scanning/PerformanceScanning/PerformanceLastScans.aspx"
            __w.Write("\r\n    <table class=\"targetLastScansTable configtable\" style=\"box-shadow: none" +
                    ";\" id=\"targetLastScansTable");
            
            #line 9 "Scanning/PerformanceScanning/PerformanceLastScans.aspx"
            // The id query value is HTML-encoded into the table id, so several targets' tables can
            // sit on one page with distinct ids.
            __w.Write(HttpUtility.HtmlEncode(Request["id"]));
            
            #line 9 "Scanning/PerformanceScanning/PerformanceLastScans.aspx"
            __w.Write("\">\r\n        <thead>\r\n            <tr class=\"sml\">\r\n                <th valign" +
                    "=\"middle\" class=\"tblcell lock\" style=\"white-space: nowrap; min-width: 100px;\">" +
                    "Scan server</th>\r\n                <th valign=\"middle\" class=\"tblcell lock\" style" +
                    "=\"white-space: nowrap\" width=\"100\">Last scan</th>\r\n                <th valign=\"mi" +
                    "ddle\" class=\"tblcell lock\" style=\"white-space: nowrap; min-width: 50px;\" width=" +
                    "\"100%\">Error</th>\r\n            </tr>\r\n        </thead>\r\n        <tbody>\r\n    " +
                    "        ");
            
            #line 18 "Scanning/PerformanceScanning/PerformanceLastScans.aspx"
             foreach (var scan in Scans) { 
            
            #line default
            #line hidden
            
            #line 18 "Scanning/PerformanceScanning/PerformanceLastScans.aspx"
            __w.Write("\r\n                <tr class=\"sml\">\r\n                    <td class=\"lef lock\" st" +
                    "yle=\"white-space: nowrap; border-right: #E1E1E1 1px solid\">");
            
            #line 20 "Scanning/PerformanceScanning/PerformanceLastScans.aspx"
            __w.Write(HttpUtility.HtmlEncode(scan.ScanServer.ToUpperInvariant()));
            
            #line 20 "Scanning/PerformanceScanning/PerformanceLastScans.aspx"
            __w.Write("</td>\r\n                    <td class=\"lef lock\" style=\"white-space: nowrap; bo" +
                    "rder-right: #E1E1E1 1px solid\">\r\n                        <span class=\"lastScan\" " +
                    "");
            
            #line 22 "Scanning/PerformanceScanning/PerformanceLastScans.aspx"
                        // A non-empty ErrorText gives the last-scan span an inline red style. With
                        // a null or empty error text the span is left unstyled.
                        if (!string.IsNullOrEmpty(scan.ErrorText))
                        {
                        
            
            #line default
            #line hidden
            
            #line 24 "Scanning/PerformanceScanning/PerformanceLastScans.aspx"
            __w.Write("style=\"background-color:#ffffff;color:red;\"");
            
            #line 24 "Scanning/PerformanceScanning/PerformanceLastScans.aspx"
                        }
                        
            
            #line default
            #line hidden
            
            #line 24 "Scanning/PerformanceScanning/PerformanceLastScans.aspx"
            __w.Write(">\r\n                            ");
            
            #line 25 "Scanning/PerformanceScanning/PerformanceLastScans.aspx"
                             // When Lastscanned has no value, the span stays empty.
                             if (scan.Lastscanned != null)
                            {
                                
            
            #line default
            #line hidden
            
            #line 27 "Scanning/PerformanceScanning/PerformanceLastScans.aspx"
            // Appends " HH:mm" to the user's DateFormat, so the time is always 24-hour. For
            // example, a DateFormat of "dd/MM/yyyy" yields "25/03/2024 14:05".
            __w.Write(HttpUtility.HtmlEncode(scan.Lastscanned.Value.ToString(LS.User.Current().DateFormat + " HH:mm")));
            
            #line 27 "Scanning/PerformanceScanning/PerformanceLastScans.aspx"
            __w.Write("\r\n                            ");
            
            #line 28 "Scanning/PerformanceScanning/PerformanceLastScans.aspx"
                            }
                        
            
            #line default
            #line hidden
            
            #line 29 "Scanning/PerformanceScanning/PerformanceLastScans.aspx"
            __w.Write("\r\n                        </span>\r\n                    </td>\r\n                 " +
                    "   <td class=\"lef lock rred\" style=\"white-space: nowrap; padding: 0;\">");
            
            #line 31 "Scanning/PerformanceScanning/PerformanceLastScans.aspx"
            // A null or empty ErrorText leaves this cell blank.
            __w.Write(HttpUtility.HtmlEncode(scan.ErrorText));
            
            #line 31 "Scanning/PerformanceScanning/PerformanceLastScans.aspx"
            __w.Write("</td>\r\n                </tr>\r\n            ");
            
            #line 33 "Scanning/PerformanceScanning/PerformanceLastScans.aspx"
             } 
            
            #line default
            #line hidden
            
            #line 33 "Scanning/PerformanceScanning/PerformanceLastScans.aspx"
            __w.Write("\r\n        </tbody>\r\n    </table>\r\n");
            
            #line 35 "Scanning/PerformanceScanning/PerformanceLastScans.aspx"
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(scanning_performancescanning_performancelastscans_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 1074487369;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
