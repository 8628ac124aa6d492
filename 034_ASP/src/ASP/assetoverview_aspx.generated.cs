/*
 * Renders the asset-overview widget: one table row per asset type from a cached data set, each
 * with a 10-pixel icon, a link to the device-by-type report and the type's total. Users with
 * ConfigurationAdmin also get a config link. The render method turns off client caching and checks
 * the AddHelpdeskLog permission before it reads data or writes any markup. __BuildControlTree
 * installs __Render__control1 as the render delegate during FrameworkInitialize, so that method
 * writes everything. The static fields hold the wrapped dependency list computed by the first
 * instance.
 */
namespace ASP {
    using System;
    using System.Data;
    using System.Diagnostics;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;

    
    /// <summary>
    /// A plain Page; IRequiresSessionState gives each request read-write access to session state.
    /// </summary>
    public class widgets_assetoverview_aspx : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState {
        
        /// <summary>
        /// Set once the first instance has wrapped the dependency list, so later instances reuse
        /// __fileDependencies.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public widgets_assetoverview_aspx() {
            this.AppRelativeVirtualPath = "~/Widgets/AssetOverview.aspx";
            if ((global::ASP.widgets_assetoverview_aspx.@__initialized == false)) {
                string[] fileDependencies = new string[] {
                        "~/Widgets/AssetOverview.aspx"};
                global::ASP.widgets_assetoverview_aspx.@__fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                global::ASP.widgets_assetoverview_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Returns the request's profile cast to DefaultProfile; the cast fails if Context.Profile
        /// is of another type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false stops the framework from hooking up methods named like Page_Load
        /// automatically. The work is done in the render method.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        /// <summary>
        /// Returns the request's application object cast to global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.widgets_assetoverview_aspx @__ctrl) {
            @__ctrl.ContentType = "text/html";
            @__ctrl.ResponseEncoding = "utf-8";
            // View state and event validation are both off, so each render starts from fresh data
            // and carries nothing from earlier requests.
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            
            #line 3 "Widgets/AssetOverview.aspx"
this.Response.CacheControl = "no-cache";

#line default
#line hidden
            
            #line 4 "Widgets/AssetOverview.aspx"
this.Response.AddHeader("Pragma","no-cache");

#line default
#line hidden
            
            #line 5 "Widgets/AssetOverview.aspx"
this.Response.Expires = -1;

#line default
#line hidden
            
            #line 7 "Widgets/AssetOverview.aspx"

// The permission check runs before the data read, so a user without AddHelpdeskLog is dealt with
// before any query runs.
LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.AddHelpdeskLog);
// dt3 supplies the Assettypeicon10, AssetTypename, AssetType and Total columns read in the loop.
// The same name is passed as both string arguments.
DataTable dt3 = LS.DB.GetDataFromCache(true, 30, "web50assetoverview", "web50assetoverview");

#line default
#line hidden
            @__w.Write("\r\n<div class=\"dragbox-content\">\r\n    <table  class=\"widget2table\"  width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n        ");
            
            #line 11 "Widgets/AssetOverview.aspx"
    // Writes one row per asset type. An empty dt3 leaves an empty table, but the config link below
    // is still considered.
    foreach(DataRow row3 in dt3.Rows){ 

#line default
#line hidden
            @__w.Write("\r\n            <tr>\r\n                <td width=\"15\" align=\"left\" ><img src=\"");
            
            #line 13 "Widgets/AssetOverview.aspx"
              @__w.Write(LS.General.PathPrefix());

#line default
#line hidden
            @__w.Write("images/");
            
            #line 13 "Widgets/AssetOverview.aspx"
                             // The icon file name comes from the row and is placed under images/
                             // after PathPrefix, HTML-encoded for the src attribute.
                             @__w.Write(HttpUtility.HtmlEncode(row3["Assettypeicon10"]));

#line default
#line hidden
            @__w.Write("\" width=\"10\" height=\"10\" hspace=\"2\" /></td>\r\n                <td align=\"left\" ><a href=\"");
            
            #line 14 "Widgets/AssetOverview.aspx"
                               @__w.Write(LS.General.PathPrefix());

#line default
#line hidden
            @__w.Write("Report/report.aspx?det=Web50getdevicebytype&amp;title=All+");
            
            #line 14 "Widgets/AssetOverview.aspx"
                                                  // Spaces in the type name become +, so a type named
                                                  // Windows Server gives
                                                  // title=All+Windows+Server+items, which decodes to
                                                  // "All Windows Server items". HtmlEncode then
                                                  // escapes characters that would break the href
                                                  // attribute.
                                                  @__w.Write(HttpUtility.HtmlEncode(row3["AssetTypename"].ToString().Replace(' ', '+')));

#line default
#line hidden
            @__w.Write("+items&amp;@devicetype=");
            
            #line 14 "Widgets/AssetOverview.aspx"
                                                                                                               // AssetType fills the report's @devicetype
                                                                                                               // parameter, while the link text shows the readable
                                                                                                               // AssetTypename.
                                                                                                               @__w.Write(HttpUtility.HtmlEncode(row3["AssetType"]));

#line default
#line hidden
            @__w.Write("\">");
            
            #line 14 "Widgets/AssetOverview.aspx"
                                                                                                                                              @__w.Write(HttpUtility.HtmlEncode(row3["AssetTypename"]));

#line default
#line hidden
            @__w.Write("</a></td>\r\n                <td align=\"right\" width=\"50\" >");
            
            #line 15 "Widgets/AssetOverview.aspx"
                                           // The total for the type is written HTML-encoded in a
                                           // right-aligned 50-pixel cell.
                                           @__w.Write(HttpUtility.HtmlEncode(row3["Total"]));

#line default
#line hidden
            @__w.Write("</td>\r\n            </tr>\r\n        ");
            
            #line 17 "Widgets/AssetOverview.aspx"
    } 

#line default
#line hidden
            @__w.Write("\r\n    </table>\r\n    ");
            
            #line 19 "Widgets/AssetOverview.aspx"
// The config link is written only for users with ConfigurationAdmin. It appears after the table
// whether or not dt3 had rows.
if(LS.User.Current().IsInRole(LS.Enums.Permission.ConfigurationAdmin)){ 

#line default
#line hidden
            @__w.Write("<div style=\"float:right\"><a href=\"");
            
            #line 19 "Widgets/AssetOverview.aspx"
                                                                                                                                           @__w.Write(LS.General.PathPrefix());

#line default
#line hidden
            @__w.Write("Configuration/AssetMapping/\" class=\"sml\">config</a></div>");
            
            #line 19 "Widgets/AssetOverview.aspx"
                                                                                                                                                                         } 

#line default
#line hidden
            @__w.Write("\r\n</div>");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.widgets_assetoverview_aspx.@__fileDependencies);
            // Marks form, query-string and cookie values for validation when they are next read.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed constant; nothing here derives it at run time.
            return 1654595560;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
