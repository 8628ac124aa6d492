/*
 * Serves the report page stylesheet. It sets a CSS content type and a seven-day expiry, then
 * writes CSS for the fixed left menu, the fixed title bar, the report table with its fixed header
 * copy, the sort indicators, paging buttons and a spinner control. The title's left margin is
 * computed from LS.General.GetNavigationLeftWidth, and the two sort icon URLs start with
 * LS.General.PathPrefix. The constructor caches the file dependency in static fields,
 * FrameworkInitialize registers it and hooks up __Render__control1, and the framework calls that
 * delegate to write the body.
 */
#pragma warning disable 1591

namespace ASP {
    using LS;
    using System;
    using System.Data.Linq;
    using System.Diagnostics;
    using System.Net.Mail;
    using System.Security.Cryptography.X509Certificates;
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Xml.Serialization;
    using HtmlAgilityPack;
    using Miletra;
    using LS.HtmlToPdf;
    using LSCore.Interfaces;
    using LSCore.Managers;
    using Microsoft.SqlServer.Server;
    using Microsoft.VisualBasic;
    using OfficeOpenXml;
    using OfficeOpenXml.Drawing;
    using OfficeOpenXml.Style;
    using RestSharp;
    
    
    /// <summary>
    /// Implements IReadOnlySessionState, so requests for this stylesheet can read session state but
    /// not change it.
    /// </summary>
    public class css_report_css_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by all instances. Only the first instance gathers the file dependencies, and
        /// later instances reuse the stored result.
        /// </summary>
        private static bool __initialized;
        
        private static object __fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public css_report_css_aspx() {
            this.AppRelativeVirtualPath = "~/css/report.css.aspx";
            if ((__initialized == false)) {
                string[] dependencyFileNames;
                dependencyFileNames = new string[] {
                        "~/css/report.css.aspx"};
                __fileDependencies = this.GetWrappedFileDependencies(dependencyFileNames);
                __initialized = true;
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false stops handlers from being matched to page events by name. Output comes
        /// only from the render delegate.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(css_report_css_aspx __ctrl) {
            // Sets UTF-8 output to match the charset declared in the Content-Type header. View
            // state and event validation are turned off because the response is plain CSS with no
            // form.
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // From here on, rendering the page means running __Render__control1, which writes the
            // whole stylesheet.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        private void __Render__control1(HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            
            #line 2 "css/report.css.aspx"
             // Response.Expires is in minutes, so 10080 allows seven days of client caching. The
             // explicit header marks the output as CSS.
             HttpContext.Current.Response.AddHeader("Content-Type", "text/css; charset=utf-8"); Response.Expires=10080;

            
            #line default
            #line hidden
            // .menuleft is a fixed column 170px wide. #reptitle is fixed and floated left, and its
            // left margin, filled in next, moves it past the navigation.
            __w.Write("\r\n\r\n#prevp, #nextp\r\n{\r\n    margin-top: 1px;\r\n}\r\n\r\n.menuleft\r\n{\r\n    width: 170px;" +
                    "\r\n    position: fixed;\r\n    height: 100%;\r\n    border-right: 1px solid #B6B6B6;" +
                    "\r\n    background-color: white;\r\n}\r\n\r\na.active {\r\n    color: #FF6600;\r\n}\r\n\r\n#rept" +
                    "itle\r\n{\r\n    width: 100%;\r\n    position: fixed;\r\n    font-size: 12px;\r\n    font-we" +
                    "ight: bold;\r\n    height: 16px;\r\n    padding: 6px 5px;\r\n    text-align: left;\r\n   " +
                    " margin: 0px;\r\n    margin-left: ");
            
            #line 40 "css/report.css.aspx"
            // The margin is the navigation width plus 10, HTML-encoded before writing, with px
            // following in the next literal. For a numeric width of 170, the rule becomes
            // margin-left: 180px.
            __w.Write(HttpUtility.HtmlEncode(LS.General.GetNavigationLeftWidth()+10));
            
            #line default
            #line hidden
            // #reptablefixedhead and #reptable share header cell sizing and capitalise the first
            // letter of header text, so the separate fixed head matches the table body. Odd rows
            // of #reptable and any .uneven element get the same muted background. The table's 28px
            // top margin leaves room for the fixed title.
            __w.Write("px;\r\n    float: left;\r\n}\r\n\r\n#reptablewrapper\r\n{\r\n    float: left;\r\n    margin-top: 2" +
                    "8px;\r\n    width: 100%;\r\n}\r\n\r\n#reptablefixedhead {\r\n    background: var(--bg-table" +
                    "-header);\r\n}\r\n\r\n#reptablefixedhead th\r\n{\r\n    text-align: left;\r\n    white-space" +
                    ": nowrap;\r\n}\r\n\r\n#reptablefixedhead th:first-letter\r\n{\r\n    text-transform: upperc" +
                    "ase;\r\n}\r\n\r\n#reptable th:first-letter\r\n{\r\n    text-transform: uppercase;\r\n}   \r\n\r" +
                    "\n#reptable th, #reptablefixedhead th\r\n{\r\n    font-size: 11px;\r\n    padding-right:" +
                    " 2px;\r\n    text-align: left;\r\n    cursor: pointer;\r\n    height: 18px;\r\n    paddin" +
                    "g-right: 3px;\r\n    padding-left: 3px;\r\n    padding-top: 2px;\r\n    padding-bottom: " +
                    "2px;\r\n}\r\n\r\n#reptable\r\n{\r\n    white-space: nowrap;\r\n    empty-cells: show;\r\n    flo" +
                    "at: left;\r\n    border-left: 1px solid #B6B6B6;\r\n    border-color: var(--border-div" +
                    "ider);\r\n}\r\n\r\n#reptable td\r\n{\r\n    padding-right: 5px;\r\n    padding-left: 5px;\r\n    " +
                    "padding-top: 2px;\r\n    padding-bottom: 2px;\r\n    border-bottom: 1px dotted #E1E1E1;" +
                    "\r\n    border-color: var(--border-muted);\r\n}\r\n\r\n#reptable tr:nth-child(odd)\r\n{\r\n " +
                    "   background-color: var(--surface-muted);\r\n}\r\n\r\n.sorting_asc\r\n{\r\n    background: u" +
                    "rl(\"");
            
            #line 141 "css/report.css.aspx"
            // The .sorting_asc class gets images/sort_desc.png. The prefix is written unencoded,
            // with no separator added here.
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/sort_desc.png\") no-repeat scroll right center transparent;\r\n}\r\n\r\n.sorting_de" +
                    "sc\r\n{\r\n    background: url(\"");
            
            #line 145 "css/report.css.aspx"
            // The .sorting_desc class gets images/sort_asc.png, with the prefix written directly
            // in front of it.
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Rows with class lgr, and links inside them, use the disabled text colour; links in
            // rred rows use the danger colour. The spinner rules split the 16px button column into
            // top and bottom halves with top 0 and bottom 0. #pagingButtonsDiv stays fixed at the
            // top, starting at the page's horizontal midpoint.
            __w.Write("images/sort_asc.png\") no-repeat scroll right center transparent;\r\n}\r\n   \r\ntr.lgr a\r\n" +
                    "{\r\n    color: var(--text-disabled);\r\n}\r\n\r\ntr.lgr\r\n{\r\n    color: var(--text-disab" +
                    "led);\r\n}\r\n\r\ntr.rred a\r\n{\r\n    color: var(--text-danger);\r\n}\r\n\r\n#titletext\r\n{\r\n   " +
                    " overflow: hidden;\r\n    text-overflow: ellipsis;\r\n}\r\n\r\n.uneven\r\n{\r\n    background-" +
                    "color: var(--surface-muted);\r\n}\r\n\r\n.ui-spinner {\r\n    display: inline-block;\r\n  " +
                    "  overflow: hidden;\r\n    padding: 0;\r\n    position: relative;\r\n    vertical-align" +
                    ": middle;\r\n}\r\n\r\n.ui-spinner-input {\r\n    background: none repeat scroll 0 0 transp" +
                    "arent;\r\n    border: medium none;\r\n    margin: 0.2em 22px 0.2em 0.4em;\r\n    padding:" +
                    " 0;\r\n    vertical-align: middle;\r\n}\r\n\r\n.ui-spinner-button {\r\n    cursor: default;\r\n" +
                    "    display: block;\r\n    font-size: 0.5em;\r\n    height: 50%;\r\n    margin: 0;\r\n    ov" +
                    "erflow: hidden;\r\n    padding: 0;\r\n    position: absolute;\r\n    right: 0;\r\n    text" +
                    "-align: center;\r\n    width: 16px;\r\n    z-index: 100;\r\n}\r\n\r\n.ui-spinner a.ui-spinn" +
                    "er-button {\r\n    border-bottom: medium none;\r\n    border-right: medium none;\r\n    " +
                    "border-top: medium none;\r\n}\r\n\r\n.ui-spinner .ui-icon {\r\n    left: 0;\r\n    margin-top" +
                    ": -8px;\r\n    position: absolute;\r\n    top: 50%;\r\n}\r\n\r\n.ui-spinner-up {\r\n    top: 0;" +
                    "\r\n}\r\n\r\n.ui-spinner-down {\r\n    bottom: 0;\r\n}\r\n\r\n.ui-spinner .ui-icon-triangle-1-s {" +
                    "\r\n    background-position: -65px -16px;\r\n}\r\n\r\n#contentSite {\r\n    padding-left:" +
                    " 0px!important;\r\n}\r\n\r\n#pagingButtonsDiv {\r\n    position: fixed;\r\n    left: 50%;\r\n" +
                    "    height: 20px;\r\n    padding-top: 2px;\r\n    top: 0px;\r\n    background: var(--bg-" +
                    "topbar);\r\n}\r\n\r\n#newheadwrap {\r\n    border-color: var(--border-divider) !important;\r" +
                    "\n}\r\n");
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            // Registers the dependency set that the constructor stored, which is always filled
            // before this runs.
            this.AddWrappedFileDependencies(__fileDependencies);
            // (Mono has no Control.ValidateRequestMode; it validates request input only when ValidateInput is called)
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Returns a fixed value for this page class, the same on every call.
            return 369184611;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Adds no work of its own; the base Page pipeline runs and calls the render delegate.
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
