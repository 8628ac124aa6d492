/*
 * Renders a widget that counts active assets per IP location, listing locations with the id -1 or
 * an empty name first under the label "Undefined". The first constructor call records the markup
 * file as a dependency. FrameworkInitialize sets the response options and routes rendering to
 * __Render__control1, which runs two grouped SQL queries before writing any markup. Each count
 * links to a report filtered by location name, and users with the Edit permission also get a
 * configuration link.
 */
namespace ASP
{
    using System.Diagnostics;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;

    #line 8 "..\..\..\Widgets\IPLocations.aspx"
    
    /// <summary>
    /// A plain Page rather than a widget base class. Implementing both session interfaces gives it
    /// read-only session access, so its requests do not take the exclusive session lock.
    /// </summary>
    public class widgets_iplocations_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState, System.Web.IHttpHandler {
        
        #line hidden
        
        /// <summary>
        /// Filled by the first constructor call and shared by every instance of this page type.
        /// </summary>
        static object __fileDependencies;
        /// <summary>
        /// Guards the one-time fill of __fileDependencies.
        /// </summary>
        static bool __initialized;
        
        [DebuggerNonUserCode()]
        public widgets_iplocations_aspx() {
            this.AppRelativeVirtualPath = "~/Widgets/IPLocations.aspx";
            if ((widgets_iplocations_aspx.__initialized == false)) {
                string[] dependencies;
                dependencies = new string[] {
                        "~/Widgets/IPLocations.aspx"};
                widgets_iplocations_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                widgets_iplocations_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Gives typed access to the current request's profile, cast to DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false stops the page from wiring handlers such as Page_Load by their names;
        /// the code here defines none.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        /// <summary>
        /// Gives typed access to the current application object, cast to global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Sets the response options on the page itself. No child controls are added, so everything
        /// visible comes from __Render__control1.
        /// </summary>
        [DebuggerNonUserCode()]
        private void __BuildControlTree(widgets_iplocations_aspx __ctrl) {
            
            #line 8 "..\..\..\Widgets\IPLocations.aspx"
            // The body is sent as HTML; the next setting makes it UTF-8.
            __ctrl.ContentType = "text/html";
            
            #line default
            #line hidden
            
            #line 8 "..\..\..\Widgets\IPLocations.aspx"
            __ctrl.ResponseEncoding = "utf-8";
            
            #line default
            #line hidden
            
            #line 8 "..\..\..\Widgets\IPLocations.aspx"
            __ctrl.EnableViewState = false;
            
            #line default
            #line hidden
            
            #line 8 "..\..\..\Widgets\IPLocations.aspx"
            // Event validation is switched off; the rendered markup contains no form or input
            // controls.
            __ctrl.EnableEventValidation = false;
            
            #line default
            #line hidden
            this.InitializeCulture();
            this.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Runs both queries first, then writes up to two tables: the undefined locations, a
        /// divider, and then the named locations.
        /// </summary>
        [DebuggerNonUserCode()]
        private void __Render__control1(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
            
            #line 8 "..\..\..\Widgets\IPLocations.aspx"
            Response.CacheControl = "no-cache"; Response.AddHeader("Pragma", "no-cache"); Response.Expires = -1;
            
            #line default
            #line hidden
            
            #line 8 "..\..\..\Widgets\IPLocations.aspx"
            // The View permission check runs before the database is queried or any markup is
            // written.
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.View);
            
            #line default
            #line hidden
            
            #line 7 "..\..\..\Widgets\IPLocations.aspx"
            // dtips holds the named locations. It counts active assets (custom State 1) that have
            // a non-empty IP address and whose location has an id other than -1 and a non-empty
            // name, grouped and sorted by name with one Total per name.
            System.Data.DataTable dtips = LS.DB.ExecuteDataset("SELECT tsysIPLocations.IPLocation, COUNT(tblAssets.AssetID) AS Total FROM tblAssets JOIN\r\n   " +
                    "                                             tblAssetCustom ON tblAssetCustom.Asset" +
                    "ID = tblAssets.AssetID JOIN\r\n                                                tsysIPLo" +
                    "cations ON tblAssets.LocationID = tsysIPLocations.LocationID\r\n                       " +
                    "                         WHERE (tblAssetCustom.State = 1) AND (tblAssets.IPAddress <> \'" +
                    "\') AND (tblAssets.IPAddress IS NOT NULL) AND tsysIPLocations.LocationID <> -1 AND tsy" +
                    "sIPLocations.IPLocation <> \'\'\r\n                                                GROUP B" +
                    "Y tsysIPLocations.IPLocation\r\n                                                ORDER B" +
                    "Y tsysIPLocations.IPLocation");
            
            #line default
            #line hidden
            
            #line 18 "..\..\..\Widgets\IPLocations.aspx"
            // dt uses the same asset filter, but keeps locations with the id -1 or an empty name.
            // Because it groups by name it can return several rows. Example: an id -1 location
            // named "Unknown" and an unnamed location give two "Undefined" rows, each linked with
            // its own name.
            System.Data.DataTable dt = LS.DB.ExecuteDataset("SELECT tsysIPLocations.IPLocation, COUNT(tblAssets.AssetID) AS Total FROM tblAssets JOIN\r\n   " +
                    "                                             tblAssetCustom ON tblAssetCustom.Asset" +
                    "ID = tblAssets.AssetID JOIN\r\n                                                tsysIPLo" +
                    "cations ON tblAssets.LocationID = tsysIPLocations.LocationID\r\n                       " +
                    "                         WHERE (tblAssetCustom.State = 1) AND (tblAssets.IPAddress <> \'" +
                    "\') AND (tblAssets.IPAddress IS NOT NULL) AND (tsysIPLocations.LocationID = -1 OR tsy" +
                    "sIPLocations.IPLocation = \'\')\r\n                                                GROUP " +
                    "BY tsysIPLocations.IPLocation\r\n                                                ORDER" +
                    " BY tsysIPLocations.IPLocation");
            
            #line default
            #line hidden
            __w.Write("\r\n    <div class=\"dragbox-content\">\r\n        ");
            
            #line 29 "..\..\..\Widgets\IPLocations.aspx"
            // The undefined table and its divider are written only when dt has rows. With no such
            // locations, the widget starts directly with the named list.
            if (dt.Rows.Count > 0) {
                
                #line default
                #line hidden
                __w.Write("\r\n            <table class=\"iploctable\" width=\"100%\" border=\"0\" cellpadding=\"" +
                        "1\" cellspacing=\"0\" >\r\n                ");
                
                #line 31 "..\..\..\Widgets\IPLocations.aspx"
                // dr["iplocation"] finds the IPLocation column because DataTable looks up a column
                // name without regard to case when no exact match exists.
                foreach (System.Data.DataRow dr in dt.Rows) {
                    
                    #line default
                    #line hidden
                    __w.Write("\r\n                    <tr>\r\n                        <td width=\"10\" ali" +
                            "gn=\"left\" ><img src=\"images/iplocation10.png\" width=\"10\" height=\"10\" /></td" +
                            ">\r\n                        <td align=\"left\" >\r\n                            <" +
                            "a href=\"");
                    
                    #line 34 "..\..\..\Widgets\IPLocations.aspx"
                    __w.Write(LS.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    // Every row in this table is labelled "Undefined" and titled "IP Location
                    // Undefined", but the @iplocation value still carries the real name, which may
                    // be empty.
                    __w.Write("Report/report.aspx?det=web50get1IPlocation&amp;title=IP Location Undefined&amp;" +
                            "@iplocation=");
                    
                    #line 34 "..\..\..\Widgets\IPLocations.aspx"
                    // The name is URL-encoded as the query value; an empty name gives an empty
                    // @iplocation.
                    __w.Write(System.Web.HttpUtility.UrlEncode(dr["iplocation"].ToString()));
                    
                    #line default
                    #line hidden
                    __w.Write("\">Undefined</a>\r\n                        </td>\r\n                        <" +
                            "td align=\"right\" width=\"50\" >");
                    
                    #line 37 "..\..\..\Widgets\IPLocations.aspx"
                    // Total is the asset count for this group, HTML-encoded through the object
                    // overload.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(dr["Total"]));
                    
                    #line default
                    #line hidden
                    __w.Write(" </td>\r\n                    </tr> \r\n                ");
                    
                    #line 39 "..\..\..\Widgets\IPLocations.aspx"
                }
                
                #line default
                #line hidden
                // The divider separates the undefined block from the named list below it.
                __w.Write("\r\n            </table>\r\n            <div class=\"lijntje\" style=\"margin: 5" +
                        "px 0px;\"></div>\r\n        ");
                
                #line 42 "..\..\..\Widgets\IPLocations.aspx"
            }
            
            #line default
            #line hidden
            
            #line 43 "..\..\..\Widgets\IPLocations.aspx"
            // Writes the named locations. When this query returns no rows, nothing more is
            // written, including the config link.
            if (dtips.Rows.Count > 0) {
                
                #line default
                #line hidden
                __w.Write("\r\n\r\n        <table class=\"iploctable\" width=\"100%\" border=\"0\" cellpadding=\"1\"" +
                        " cellspacing=\"0\" >\r\n            \r\n            ");
                
                #line 47 "..\..\..\Widgets\IPLocations.aspx"
                foreach (System.Data.DataRow dr in dtips.Rows) {
                    
                    #line default
                    #line hidden
                    __w.Write("\r\n                <tr>\r\n                    <td width=\"10\" align=\"le" +
                            "ft\" ><img src=\"images/iplocation10.png\" width=\"10\" height=\"10\" /></td>\r\n   " +
                            "                 <td align=\"left\" >\r\n                        <a href=\"");
                    
                    #line 50 "..\..\..\Widgets\IPLocations.aspx"
                    __w.Write(LS.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    // The title is "IP Location " followed by the URL-encoded name. Example: "Head
                    // Office" is written as "Head+Office", which decodes back to "Head Office".
                    __w.Write("Report/report.aspx?det=web50get1IPlocation&amp;title=IP Location ");
                    
                    #line 50 "..\..\..\Widgets\IPLocations.aspx"
                    __w.Write(System.Web.HttpUtility.UrlEncode(dr["iplocation"].ToString()));
                    
                    #line default
                    #line hidden
                    __w.Write("&amp;@iplocation=");
                    
                    #line 50 "..\..\..\Widgets\IPLocations.aspx"
                    // The same encoded name is used as the @iplocation filter value.
                    __w.Write(System.Web.HttpUtility.UrlEncode(dr["iplocation"].ToString()));
                    
                    #line default
                    #line hidden
                    __w.Write("\">");
                    
                    #line 50 "..\..\..\Widgets\IPLocations.aspx"
                    // The link text is the name itself, HTML-encoded for display.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(dr["iplocation"]));
                    
                    #line default
                    #line hidden
                    __w.Write("</a>\r\n                    </td>\r\n                    <td align=\"right\" w" +
                            "idth=\"50\" >");
                    
                    #line 53 "..\..\..\Widgets\IPLocations.aspx"
                    __w.Write(System.Web.HttpUtility.HtmlEncode(dr["Total"]));
                    
                    #line default
                    #line hidden
                    __w.Write(" </td>\r\n                </tr>\r\n            ");
                    
                    #line 55 "..\..\..\Widgets\IPLocations.aspx"
                }
                
                #line default
                #line hidden
                __w.Write("\r\n        </table>\r\n       ");
                
                #line 57 "..\..\..\Widgets\IPLocations.aspx"
                // The configuration link appears only for users with Edit, and only inside the
                // named-locations block after its table.
                if (LS.User.Current().IsInRole(LS.Enums.Permission.Edit)) { __w.Write("<div style=\"float:right\"><a href=\""); __w.Write(LS.General.PathPrefix()); __w.Write("configuration/AssetGroups/\" class=\"sml\">config</a></div>"); }
                
                #line default
                #line hidden
                
                #line 59 "..\..\..\Widgets\IPLocations.aspx"
            }
            
            #line default
            #line hidden
            // Closes the content div, which is written whether or not either table was.
            __w.Write("\r\n    </div>\r\n");
        }
        
        /// <summary>
        /// Builds the control tree, attaches the shared dependency list, and then enables request
        /// validation for later reads of form, query string and cookie values.
        /// </summary>
        [DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(widgets_iplocations_aspx.__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a constant for this page type instead of computing a hash at run time.
        /// </summary>
        [DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -1665821364;
        }
        
        /// <summary>
        /// Passes the request to the base page pipeline, which calls FrameworkInitialize and then
        /// renders through the delegate set in __BuildControlTree.
        /// </summary>
        [DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
