/*
 * Serves a stylesheet for the website access groups table and for the separate header table that
 * sits above it. Each request sets a CSS content type and a seven-day client expiry, then writes
 * fixed CSS text with the site's path prefix inserted into two image URLs. The constructor records
 * the source file dependency once in static fields. FrameworkInitialize registers that dependency
 * and, through __BuildControlTree, installs __Render__control1 as the writer of the whole body,
 * which the page framework calls when it renders.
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
    /// Implements IReadOnlySessionState, so a request has session state available but only for
    /// reading.
    /// </summary>
    public class css_websiteaccessgroups_css_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by every instance of this class. The first instance built fills
        /// __fileDependencies and sets this flag, and later instances skip that work.
        /// </summary>
        private static bool __initialized;
        
        private static object __fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public css_websiteaccessgroups_css_aspx() {
            this.AppRelativeVirtualPath = "~/css/WebsiteAccessGroups.css.aspx";
            if ((__initialized == false)) {
                string[] dependencyFileNames;
                dependencyFileNames = new string[] {
                        "~/css/WebsiteAccessGroups.css.aspx"};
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
        /// Returning false means handlers are not wired up just by having names like Page_Load.
        /// This class defines none and does its work in the render delegate.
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
        private void __BuildControlTree(css_websiteaccessgroups_css_aspx __ctrl) {
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // The delegate takes over rendering, so __Render__control1 writes everything in the
            // response body.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        private void __Render__control1(HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            
            #line 2 "css/WebsiteAccessGroups.css.aspx"
             // Expires is counted in minutes, so 10080 lets clients cache the stylesheet for seven
             // days. The Content-Type header makes browsers treat the body as CSS rather than
             // HTML.
             HttpContext.Current.Response.AddHeader("Content-Type", "text/css; charset=utf-8"); Response.Expires=10080;

            
            #line default
            #line hidden
            // The table and the fake header use matching nth-child widths so their columns line
            // up: columns 1, 2 and 6 are 16px, column 4 is 160px, column 5 is 100px and column 3
            // is 350px, which adds up to 48+160+100+350 = 658px. A later rule with the same
            // specificity sets header column 5 to 103px, and that later rule wins.
            __w.Write("\r\n\r\n.websiteAccessGroupsTable, .fakeWebsiteAccessGroupsHeader {\r\n    margin-lef" +
                    "t: 5px;\r\n}\r\n\r\n.fakeWebsiteAccessGroupsHeader .filtercol {\r\n    width: 98%;\r\n}\r\n\r" +
                    "\n.fakeWebsiteAccessGroupsHeader, .websiteAccessGroupsTable {\r\n    table-layout: fix" +
                    "ed;\r\n}\r\n\r\n.fakeWebsiteAccessGroupsHeader th.sortableTh {\r\n    cursor: pointer;\r\n}" +
                    "\r\n\r\n.fakeWebsiteAccessGroupsHeader select, .websiteAccessGroupsTable select {\r\n  " +
                    "  width: 98%;\r\n}\r\n\r\n.websiteAccessGroupsTable tr td:first-child, .websiteAccessGrou" +
                    "psTable tr td:nth-child(2), .websiteAccessGroupsTable tr td:nth-child(6),\r\n.fakeWeb" +
                    "siteAccessGroupsHeader tr th:first-child, .fakeWebsiteAccessGroupsHeader tr th:nth" +
                    "-child(2), .fakeWebsiteAccessGroupsHeader tr th:nth-child(6) {\r\n    width: 16px;\r\n}" +
                    "\r\n\r\n.websiteAccessGroupsTable tr td:nth-child(4), .fakeWebsiteAccessGroupsHeader " +
                    "tr th:nth-child(4) {\r\n    width: 160px;\r\n}\r\n\r\n.websiteAccessGroupsTable tr td:nth-" +
                    "child(5), .fakeWebsiteAccessGroupsHeader tr th:nth-child(5) {\r\n    width: 100px;\r\n}\r" +
                    "\n\r\n.fakeWebsiteAccessGroupsHeader tr th:nth-child(5) {\r\n    width: 103px;\r\n}\r\n\r\n.we" +
                    "bsiteAccessGroupsTable tr td:nth-child(3), .fakeWebsiteAccessGroupsHeader tr th:nth" +
                    "-child(3) {\r\n    width: 350px;\r\n    max-width: 350px;\r\n    overflow: hidden;\r\n    t" +
                    "ext-overflow: ellipsis;\r\n    word-wrap: break-word;\r\n}\r\n\r\n.websiteAccessGroupsCon" +
                    "tainer {\r\n    overflow-x: hidden;\r\n    overflow-y: auto;\r\n    max-height: 500px;\r\n" +
                    "    min-height: 500px;\r\n    width: 710px;\r\n}\r\n\r\n.fakeWebsiteAccessGroupsHeader .so" +
                    "rting_desc {\r\n    background: url(\"");
            
            #line 68 "css/WebsiteAccessGroups.css.aspx"
            // The prefix is written unencoded, directly in front of images/sort_asc.png, and no
            // separator is added here.
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/sort_asc.png\") no-repeat scroll right center transparent;\r\n}\r\n\r\n.fakeWebsiteAcc" +
                    "essGroupsHeader .sorting_asc {\r\n    background: url(\"");
            
            #line 72 "css/WebsiteAccessGroups.css.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/sort_desc.png\") no-repeat scroll right center transparent;\r\n}\r\n\r\n.notshown {\r" +
                    "\n    visibility: hidden;\r\n}\r\n");
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            // Uses the static dependency set filled in by the constructor, which runs before any
            // instance method.
            this.AddWrappedFileDependencies(__fileDependencies);
            // (Mono has no Control.ValidateRequestMode; it validates request input only when ValidateInput is called)
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Returns a fixed value for this page class, the same on every call.
            return -1252864441;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
