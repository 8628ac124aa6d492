/*
 * Renders the IP-location widget from two grouped queries over assets with tblAssetCustom.State =
 * 1 and a non-empty IP address. One query covers assets whose location is unset, meaning
 * LocationID -1 or an empty IPLocation; the other covers named locations. The unset groups are
 * listed first, each labelled Undefined and followed by a divider. Then come the named locations,
 * each linking to the same report with its name, plus a config link for configuration admins.
 * No-cache headers and the AddHelpdeskLog check come before both queries, and the render delegate
 * installed during FrameworkInitialize produces all output.
 */
namespace ASP {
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
    public class widgets_iplocations_aspx : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState {
        
        /// <summary>
        /// The first instance sets this flag after wrapping the dependency list; later instances
        /// reuse the stored value.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public widgets_iplocations_aspx() {
            this.AppRelativeVirtualPath = "~/Widgets/IPLocations.aspx";
            if ((global::ASP.widgets_iplocations_aspx.@__initialized == false)) {
                string[] fileDependencies = new string[] {
                        "~/Widgets/IPLocations.aspx"};
                global::ASP.widgets_iplocations_aspx.@__fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                global::ASP.widgets_iplocations_aspx.@__initialized = true;
            }
        }

        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false stops methods named like Page_Load from being hooked up automatically.
        /// The work is done in the render method.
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
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.widgets_iplocations_aspx @__ctrl) {
            @__ctrl.ContentType = "text/html";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            
            #line 3 "Widgets/IPLocations.aspx"
this.Response.CacheControl = "no-cache";

#line default
#line hidden
            
            #line 4 "Widgets/IPLocations.aspx"
this.Response.AddHeader("Pragma","no-cache");

#line default
#line hidden
            
            #line 5 "Widgets/IPLocations.aspx"
this.Response.Expires = -1;

#line default
#line hidden
            
            #line 7 "Widgets/IPLocations.aspx"
 
// The permission check runs before either query, so no asset data is read for a user without
// AddHelpdeskLog.
LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.AddHelpdeskLog);
// Counts assets per named location. Because the JOINs are inner, assets with no tblAssetCustom row
// or no matching tsysIPLocations row are not counted, and locations with LocationID -1 or an empty
// name are excluded. The result has one row per IPLocation, in name order, with columns IPLocation
// and Total.
DataTable dt3 = LS.DB.ExecuteDataset(@"SELECT tsysIPLocations.IPLocation, COUNT(tblAssets.AssetID) AS Total FROM tblAssets JOIN
                                                tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID JOIN
                                                tsysIPLocations ON tblAssets.LocationID = tsysIPLocations.LocationID
                                                WHERE (tblAssetCustom.State = 1) AND (tblAssets.IPAddress <> '') AND (tblAssets.IPAddress IS NOT NULL) AND tsysIPLocations.LocationID <> -1 AND tsysIPLocations.IPLocation <> ''
                                                GROUP BY tsysIPLocations.IPLocation
                                                ORDER BY tsysIPLocations.IPLocation");
// Mirrors the query above on the location side: the same asset filters, but only LocationID -1 or
// an empty IPLocation. It still groups by IPLocation. For example, assets at LocationID -1 named X
// and assets with an empty name form two separate rows, and each is shown as Undefined.
DataTable dt4 = LS.DB.ExecuteDataset(@"SELECT tsysIPLocations.IPLocation, COUNT(tblAssets.AssetID) AS Total FROM tblAssets JOIN
                                                tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID JOIN
                                                tsysIPLocations ON tblAssets.LocationID = tsysIPLocations.LocationID
                                                WHERE (tblAssetCustom.State = 1) AND (tblAssets.IPAddress <> '') AND (tblAssets.IPAddress IS NOT NULL) AND (tsysIPLocations.LocationID = -1 OR tsysIPLocations.IPLocation = '')
                                                GROUP BY tsysIPLocations.IPLocation
                                                ORDER BY tsysIPLocations.IPLocation");

#line default
#line hidden
            @__w.Write("\r\n    <div class=\"dragbox-content\">\r\n        ");
            
            #line 18 "Widgets/IPLocations.aspx"
        // The undefined block, with its divider, is written only when dt4 has rows; otherwise the
        // widget starts directly with the named locations.
        if(dt4.Rows.Count > 0){ 

#line default
#line hidden
            @__w.Write("\r\n            <table class=\"iploctable\" width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\" >\r\n                ");
            
            #line 20 "Widgets/IPLocations.aspx"
            foreach(DataRow row4 in dt4.Rows){ 

#line default
#line hidden
            @__w.Write("\r\n                    <tr>\r\n                        <td width=\"10\" align=\"left\" ><img src=\"images/iplocation10.png\" width=\"10\" height=\"10\" /></td>\r\n                        <td align=\"left\" >\r\n                            <a href=\"");
            
            #line 23 "Widgets/IPLocations.aspx"
                               @__w.Write(LS.General.PathPrefix());

#line default
#line hidden
            @__w.Write("Report/report.aspx?det=web50get1IPlocation&amp;title=IP Location Undefined&amp;@iplocation=");
            
            #line 23 "Widgets/IPLocations.aspx"
                                                                                                                                                // row4["iplocation"] finds the IPLocation column
                                                                                                                                                // because DataRow column lookup ignores case unless
                                                                                                                                                // two column names differ only by case. The link
                                                                                                                                                // title is fixed, but @iplocation still carries the
                                                                                                                                                // group's actual value, which may be empty.
                                                                                                                                                @__w.Write(HttpUtility.UrlEncode(row4["iplocation"].ToString()));

#line default
#line hidden
            @__w.Write("\">Undefined</a>\r\n                        </td>\r\n                        <td align=\"right\" width=\"50\" >");
            
            #line 25 "Widgets/IPLocations.aspx"
                                                   // The group's asset count is HTML-encoded into the
                                                   // right-aligned cell.
                                                   @__w.Write(HttpUtility.HtmlEncode(row4["Total"]));

#line default
#line hidden
            @__w.Write(" </td>\r\n                    </tr> \r\n                ");
            
            #line 27 "Widgets/IPLocations.aspx"
            } 

#line default
#line hidden
            @__w.Write("\r\n            </table>\r\n            <div class=\"lijntje\" style=\"margin: 5px 0px;\"></div>\r\n        ");
            
            #line 30 "Widgets/IPLocations.aspx"
        } 

#line default
#line hidden
            
            #line 32 "Widgets/IPLocations.aspx"
    // The named-location table is written only when dt3 has rows. The config link below sits
    // inside this branch as well, so it appears only when at least one named location exists.
    if(dt3.Rows.Count > 0){ 

#line default
#line hidden
            @__w.Write("\r\n\r\n        <table class=\"iploctable\" width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\" >\r\n            \r\n            ");
            
            #line 35 "Widgets/IPLocations.aspx"
            foreach(DataRow row3 in dt3.Rows){ 

#line default
#line hidden
            @__w.Write("\r\n                <tr>\r\n                    <td width=\"10\" align=\"left\" ><img src=\"images/iplocation10.png\" width=\"10\" height=\"10\" /></td>\r\n                    <td align=\"left\" >\r\n                        <a href=\"");
            
            #line 38 "Widgets/IPLocations.aspx"
                           @__w.Write(LS.General.PathPrefix());

#line default
#line hidden
            @__w.Write("Report/report.aspx?det=web50get1IPlocation&amp;title=IP Location ");
            
            #line 38 "Widgets/IPLocations.aspx"
                                                                                                                            // Named rows put the URL-encoded location into both
                                                                                                                            // the report title and @iplocation, and show the
                                                                                                                            // HTML-encoded name as the link text.
                                                                                                                            @__w.Write(HttpUtility.UrlEncode(row3["iplocation"].ToString()));

#line default
#line hidden
            @__w.Write("&amp;@iplocation=");
            
            #line 38 "Widgets/IPLocations.aspx"
                                                                                                                                                                  @__w.Write(HttpUtility.UrlEncode(row3["iplocation"].ToString()));

#line default
#line hidden
            @__w.Write("\">");
            
            #line 38 "Widgets/IPLocations.aspx"
                                                                                                                                                                                                        @__w.Write(HttpUtility.HtmlEncode(row3["iplocation"]));

#line default
#line hidden
            @__w.Write("</a>\r\n                    </td>\r\n                    <td align=\"right\" width=\"50\" >");
            
            #line 40 "Widgets/IPLocations.aspx"
                                                   // The location's asset count is HTML-encoded into
                                                   // the right-aligned cell.
                                                   @__w.Write(HttpUtility.HtmlEncode(row3["Total"]));

#line default
#line hidden
            @__w.Write(" </td>\r\n                </tr>\r\n            ");
            
            #line 42 "Widgets/IPLocations.aspx"
            } 

#line default
#line hidden
            @__w.Write("\r\n        </table>\r\n       ");
            
            #line 44 "Widgets/IPLocations.aspx"
// Within the named-location branch, the config link to configuration/AssetGroups/ is written only
// for users with ConfigurationAdmin.
if(LS.User.Current().IsInRole(LS.Enums.Permission.ConfigurationAdmin)){ 

#line default
#line hidden
            @__w.Write("<div style=\"float:right\"><a href=\"");
            
            #line 44 "Widgets/IPLocations.aspx"
                                                                                                                                        @__w.Write(LS.General.PathPrefix());

#line default
#line hidden
            @__w.Write("configuration/AssetGroups/\" class=\"sml\">config</a></div>");
            
            #line 44 "Widgets/IPLocations.aspx"
                                                                                                                                                                                 } 

#line default
#line hidden
            @__w.Write("\r\n    </div>\r\n");
            
            #line 46 "Widgets/IPLocations.aspx"
    } 

#line default
#line hidden
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.widgets_iplocations_aspx.@__fileDependencies);
            // Marks form, query-string and cookie values for validation when they are next read.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed constant; nothing here derives it at run time.
            return -1665821364;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
