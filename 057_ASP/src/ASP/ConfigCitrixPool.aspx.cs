/*
 * Renders one Citrix pool's configuration inside the assetdetail area of the asset master page, as
 * a menu of four tabs (Patch, Restriction, Other configuration, Templates) above a table.
 * __RenderContent2 looks up the pool for the requested asset and picks a stored procedure by
 * appending the letters-only subdet value to Web50configcitrixPool. It then writes one header cell
 * per result column and a row per result row. If the master page's license lacks feature access,
 * FeatureError.aspx is executed in place of the table. The constructor prepares the dependencies,
 * and FrameworkInitialize builds the master page and templates before attaching them.
 */
namespace ASP
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI.HtmlControls;
    using System.Data.SqlClient;
    using LS;
    using ASP;
    using System.Web.Caching;
    using System.IO.Compression;
    using Microsoft.SqlServer.Server;

    /// <summary>
    /// Serves as the HTTP handler for ~/configcitrixpool.aspx, with read-only access to session
    /// state.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class configcitrixpool_aspx : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.SessionState.IReadOnlySessionState, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Turns true after the first instance has built the dependency list, so the work is not
        /// repeated.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// The wrapped dependency list, shared by all instances and attached in
        /// FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configcitrixpool_aspx() {
            this.AppRelativeVirtualPath = "~/configcitrixpool.aspx";
            // Only the first instance builds and stores the wrapped list.
            if ((global::ASP.configcitrixpool_aspx.@__initialized == false)) {
                string[] fileDependencies = new string[] {
                        "~/configcitrixpool.aspx",
                        "~/asset.master",
                        "~/asset.master.cs",
                        "~/main.master",
                        "~/main.master.cs"};
                global::ASP.configcitrixpool_aspx.@__fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                global::ASP.configcitrixpool_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Typed view of the request's profile; the cast assumes the default profile type.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// False disables wiring handlers such as Page_Load by name.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        /// <summary>
        /// Typed view of the application instance as global_asax.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Hides Page.Master with a cast to asset_master; the license check during rendering casts
        /// Master to assetmaster instead.
        /// </summary>
        public new global::ASP.asset_master Master {
            get {
                return ((global::ASP.asset_master)(base.Master));
            }
        }

        /// <summary>
        /// Builder for the assethead placeholder; it adds nothing, so that area stays empty on this
        /// page.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(global::System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));

        }
        
        /// <summary>
        /// Builder for the assetdetail placeholder; it makes the container call __RenderContent2
        /// when it renders.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(global::System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));

            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        /// <summary>
        /// Produces all assetdetail markup at render time, so the permission check, both database
        /// calls and the license check run during rendering.
        /// </summary>
        private void @__RenderContent2(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            #line hidden
            @__w.Write("\r\n    ");
            #line 71 "..\..\..\ConfigCitrixPool.aspx"
// Called before either database call, so a user lacking ShowAssets is handled before any pool data
// is read.
LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ShowAssets);

            // i numbers the rows written, for shading, and column carries a caption from the
            // header loop into the row loop.
            int i;
            string column = "";
            // Maps the requested asset to its pool; the pool id is the only parameter passed to
            // the procedure below.
            int poolId = Convert.ToInt32(LS.DB.ExecuteScalar("SELECT PoolId FROM tblCitrixPool WHERE AssetId = @assetId", LS.DB.NewDBParameter("@assetId", Request["assetid"])));
            string subdetName = Request["subdet"];
            // Only letters may reach the procedure name, and any other value, such as Patch;x,
            // becomes empty. A missing subdet stays null, and concatenating null adds nothing, so
            // both cases call Web50configcitrixPool itself, while Patch calls
            // Web50configcitrixPoolPatch.
            if (subdetName != null && !System.Text.RegularExpressions.Regex.IsMatch(subdetName, "^[A-Za-z]*$")) {
                subdetName = "";
            }
            // The procedure's result columns decide the table's columns, so a column added to its
            // result shows up here without code changes.
            DataTable dt = LS.DB.ExecuteObject("Web50configcitrixPool" + subdetName, true, LS.DB.NewDBParameter("@poolId", poolId));
            global::LS.License license = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.license);

            #line default
            #line hidden
            @__w.Write("\r\n    <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n        <tr>\r\n            <td>\r\n                <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"compmenu\">\r\n                    <tr>\r\n                        <td>\r\n                            <table border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n                                <tr>\r\n                                    <td valign=\"middle\"><span class=\"small\">\r\n                                        <img src=\"");
            #line 90 "..\..\..\ConfigCitrixPool.aspx"
@__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            @__w.Write("images/patch.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" class=\"dark-invert\"/></span><a href=\"");
            #line 90 "..\..\..\ConfigCitrixPool.aspx"
@__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            @__w.Write("configcitrixpool.aspx?AssetID=");
            #line 90 "..\..\..\ConfigCitrixPool.aspx"
// assetid is URL-encoded into each tab link; all four links point back to this page and differ
// only in subdet.
@__w.Write(HttpUtility.UrlEncode(Request["assetid"]));

            #line default
            #line hidden
            @__w.Write("&amp;subdet=Patch\" class=\"");
            #line 90 "..\..\..\ConfigCitrixPool.aspx"
@__w.Write(LS.General.getSubclass("Patch"));

            #line default
            #line hidden
            @__w.Write("\">Patch</a></td>\r\n                                    <td valign=\"middle\">\r\n                                        <img src=\"");
            #line 92 "..\..\..\ConfigCitrixPool.aspx"
@__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            @__w.Write("images/restriction.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            #line 92 "..\..\..\ConfigCitrixPool.aspx"
@__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            @__w.Write("configcitrixpool.aspx?AssetID=");
            #line 92 "..\..\..\ConfigCitrixPool.aspx"
@__w.Write(HttpUtility.UrlEncode(Request["assetid"]));

            #line default
            #line hidden
            @__w.Write("&amp;subdet=Restriction\" class=\"");
            #line 92 "..\..\..\ConfigCitrixPool.aspx"
@__w.Write(LS.General.getSubclass("Restriction"));

            #line default
            #line hidden
            @__w.Write("\">Restriction</a></td>\r\n                                    <td valign=\"middle\">\r\n                                        <img src=\"");
            #line 94 "..\..\..\ConfigCitrixPool.aspx"
@__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            @__w.Write("images/otherconfiguration.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            #line 94 "..\..\..\ConfigCitrixPool.aspx"
@__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            @__w.Write("configcitrixpool.aspx?AssetID=");
            #line 94 "..\..\..\ConfigCitrixPool.aspx"
@__w.Write(HttpUtility.UrlEncode(Request["assetid"]));

            #line default
            #line hidden
            @__w.Write("&amp;subdet=OtherConfiguration\" class=\"");
            #line 94 "..\..\..\ConfigCitrixPool.aspx"
@__w.Write(LS.General.getSubclass("OtherConfiguration"));

            #line default
            #line hidden
            @__w.Write("\">Other configuration</a></td>\r\n                                    \r\n                                    <td valign=\"middle\">\r\n                                        <img src=\"");
            #line 97 "..\..\..\ConfigCitrixPool.aspx"
@__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            @__w.Write("images/template.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            #line 97 "..\..\..\ConfigCitrixPool.aspx"
@__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            @__w.Write("configcitrixpool.aspx?AssetID=");
            #line 97 "..\..\..\ConfigCitrixPool.aspx"
@__w.Write(HttpUtility.UrlEncode(Request["assetid"]));

            #line default
            #line hidden
            @__w.Write("&amp;subdet=Template\" class=\"");
            #line 97 "..\..\..\ConfigCitrixPool.aspx"
@__w.Write(LS.General.getSubclass("Template"));

            #line default
            #line hidden
            @__w.Write("\">Templates</a></td>\r\n                                     </tr>\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n                ");
            #line 103 "..\..\..\ConfigCitrixPool.aspx"
                    // subdetail keeps the raw subdet value, unlike the filtered subdetName, and is
                    // what the yes/no column test compares against.
                    string subdetail = Request["subdet"];

            #line default
            #line hidden
            @__w.Write("\r\n            </td>\r\n        </tr>\r\n        ");
            #line 106 "..\..\..\ConfigCitrixPool.aspx"
            // The license is checked only after the query has run. Without feature access, the
            // FeatureError page is written here and no table follows; an empty result also writes
            // no table.
            if (!((global::assetmaster)Master).license.HasAccessToFeatures()) {
                
            #line default
            #line hidden
            @__w.Write("\r\n            <tr>\r\n                <td>\r\n                    ");
            #line 109 "..\..\..\ConfigCitrixPool.aspx"
 // Server.Execute runs FeatureError.aspx with assetpage=1 and the Citrix feature number, and
 // writes its output at this point in the response.
 Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + (int)LS.Enums.PremiumFeature.Citrix); 

            #line default
            #line hidden
            @__w.Write("\r\n                </td>\r\n            </tr>\r\n        ");
            #line 111 "..\..\..\ConfigCitrixPool.aspx"
            }
            else if (dt.Rows.Count > 0) {

            #line default
            #line hidden
            @__w.Write("\r\n                    \r\n                <tr>\r\n                    <td>");
            #line 116 "..\..\..\ConfigCitrixPool.aspx"
  // Shading counts from 1, so rows 2, 4 and so on get class ne.
  i = 1; 
                            
            #line default
            #line hidden
            @__w.Write("\r\n                        <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" style=\"border-top:1px solid #CCCCCC;\">\r\n                            <tr>\r\n                                <td width=\"10\" class=\"tblcell\">&nbsp;</td>\r\n\r\n                                ");
            #line 120 "..\..\..\ConfigCitrixPool.aspx"
                                 // Writes one header cell per result column; after the loop,
                                 // column holds the caption of the last column.
                                 foreach (DataColumn dcol in dt.Columns)
                                {
                                    column = dcol.Caption;
                                
            #line default
            #line hidden
            @__w.Write("\r\n                            \r\n                                <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">");
            #line 124 "..\..\..\ConfigCitrixPool.aspx"
 @__w.Write(HttpUtility.HtmlEncode(dcol.Caption)); 

            #line default
            #line hidden
            @__w.Write("</td>\r\n                            \r\n                                ");
            #line 126 "..\..\..\ConfigCitrixPool.aspx"
 } 

            #line default
            #line hidden
            @__w.Write("\r\n                                <td class=\"tblcell\" width=\"100%\">&nbsp;</td>\r\n                            </tr>\r\n\r\n                            ");
            #line 130 "..\..\..\ConfigCitrixPool.aspx"
 foreach (DataRow row in dt.Rows) {
                                    if (LS.Strings.LCase(column) != "notscanned")
                                    {
                                
            #line default
            #line hidden
            @__w.Write("\r\n                            <tr ");
            #line 133 "..\..\..\ConfigCitrixPool.aspx"
 // Even row numbers get class ne for alternate shading.
 if (i%2 == 0) { 

            #line default
            #line hidden
            @__w.Write("class=\"ne\"");
            #line 133 "..\..\..\ConfigCitrixPool.aspx"
 }

            #line default
            #line hidden
            @__w.Write(">\r\n                                <td width=\"16\" valign=\"top\" class=\"stippel\">\r\n                                    <img src=\"");
            #line 135 "..\..\..\ConfigCitrixPool.aspx"
@__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            @__w.Write("images/");
            #line 135 "..\..\..\ConfigCitrixPool.aspx"
// The row icon's file name is the HTML-encoded subdet value; for example, subdet=Patch gives
// images/Patch.png.
@__w.Write(HttpUtility.HtmlEncode(Request["subdet"]));

            #line default
            #line hidden
            @__w.Write(".png\" width=\"16\" height=\"16\" ");
            #line 135 "..\..\..\ConfigCitrixPool.aspx"
 // Patch icons get dark-invert, the same class the Patch tab icon in the menu uses.
 if (Request["subdet"].ToLowerInvariant().Contains("patch")) { 

            #line default
            #line hidden
            @__w.Write("class=\"dark-invert\"");
            #line 135 "..\..\..\ConfigCitrixPool.aspx"
 }

            #line default
            #line hidden
            @__w.Write("/> ");
            #line 135 "..\..\..\ConfigCitrixPool.aspx"
 // k counts the cells written in this row, so the first shown column gets the stippel class and
 // the rest get lef.
 int k = 0; 

            #line default
            #line hidden
            @__w.Write("                  \r\n                                </td>\r\n                                ");
            #line 137 "..\..\..\ConfigCitrixPool.aspx"
                                     foreach (DataColumn dcol in dt.Columns) {
                                        string strValue;
                                        float val;
                                        string column1 = LS.Strings.LCase(dcol.Caption);
                                        // The lower-cased caption is compared with six spellings
                                        // of last seen, last scanned and last changed; matching
                                        // columns get no cell. For example, Last Seen becomes last
                                        // seen and is skipped.
                                        if (column1 != "lastseen" &&
                                            column1 != "last scanned" &&
                                            column1 != "last changed" &&
                                            column1 != "lastchanged" &&
                                            column1 != "last seen" &&
                                            column1 != "lastscanned") {
                                            k++;
                                
            #line default
            #line hidden
            @__w.Write("\r\n                                <td valign=\"top\" ");
            #line 147 "..\..\..\ConfigCitrixPool.aspx"
 if (k != 1) { 

            #line default
            #line hidden
            @__w.Write("class=\"lef\"");
            #line 147 "..\..\..\ConfigCitrixPool.aspx"
 } else { 

            #line default
            #line hidden
            @__w.Write("class=\"stippel\"");
            #line 147 "..\..\..\ConfigCitrixPool.aspx"
 }

            #line default
            #line hidden
            @__w.Write(" style=\"white-space: nowrap\">\r\n                                    ");
            #line 148 "..\..\..\ConfigCitrixPool.aspx"
                                     // The cell is read through the column's caption, and its
                                     // ToString text drives every branch below.
                                     strValue = row[dcol.Caption].ToString();
                                        val = 0;
                                        // Size, used and available cells that parse as a float are
                                        // multiplied by 1024 and passed to
                                        // ConvertSizeToHumanReadableFormat as an invariant-culture
                                        // string; for example, 2.5 becomes 2560. The parse itself
                                        // uses the current culture.
                                        if ((dcol.Caption.ToLower() == "size" || dcol.Caption.ToLower() == "used" ||
                                            dcol.Caption.ToLower() == "available") && float.TryParse(strValue, out val)) {

            #line default
            #line hidden
            #line 152 "..\..\..\ConfigCitrixPool.aspx"
 @__w.Write(LS.General.ConvertSizeToHumanReadableFormat((val*1024).ToString(System.Globalization.CultureInfo.InvariantCulture),
                                                                                                                      true));

            #line default
            #line hidden
            @__w.Write("\r\n                                    ");
            #line 154 "..\..\..\ConfigCitrixPool.aspx"
                                        }
                                        else if ((subdetail.ToLower() == "patch" && dcol.Caption.ToLower() == "applied") || (subdetail.ToLower() == "restriction" && dcol.Caption.ToLower() == "value") || (subdetail.ToLower() == "otherconfiguration" && dcol.Caption.ToLower() == "iscustomfield")) {
                                            // Patch.applied, Restriction.value and
                                            // OtherConfiguration.iscustomfield are shown as yes or
                                            // no. The answer is yes only when FixDbNull returns
                                            // false and the text parses as true; because &&
                                            // short-circuits, bool.Parse runs only when FixDbNull
                                            // returns false.
                                            if(!LS.Utils.FixDbNull<bool>(strValue) && bool.Parse(strValue)){ 

            #line default
            #line hidden
            @__w.Write("yes");
            #line 157 "..\..\..\ConfigCitrixPool.aspx"
 }
                                            else{ 

            #line default
            #line hidden
            @__w.Write("no");
            #line 158 "..\..\..\ConfigCitrixPool.aspx"
}
                                        }else{
                                        
            #line default
            #line hidden
            #line 160 "..\..\..\ConfigCitrixPool.aspx"
 // Every other cell is HTML-encoded and written as plain text.
 @__w.Write(HttpUtility.HtmlEncode(strValue)); 

            #line default
            #line hidden
            @__w.Write("\r\n                                    ");
            #line 161 "..\..\..\ConfigCitrixPool.aspx"
} 

            #line default
            #line hidden
            @__w.Write(" \r\n                                </td>\r\n                                ");
            #line 163 "..\..\..\ConfigCitrixPool.aspx"
 } } 
                                
            #line default
            #line hidden
            @__w.Write("<td class=\"lef\" width=\"100%\">&nbsp;</td>\r\n                            </tr>\r\n                            ");
            #line 165 "..\..\..\ConfigCitrixPool.aspx"
 // i advances only for rows that are written, so shading alternates across the visible rows.
 i++; } } 

            #line default
            #line hidden
            @__w.Write("\r\n                        </table></td>\r\n                </tr>\r\n            ");
            #line 169 "..\..\..\ConfigCitrixPool.aspx"
 } 

            #line default
            #line hidden
            @__w.Write("\r\n    </table>\r\n");
        }
        
        /// <summary>
        /// Sets asset.master as the master page, UTF-8 responses, and no view state or event
        /// validation. It then registers one template for each of the master's two placeholders.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.configcitrixpool_aspx @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));

            @__ctrl.MasterPageFile = "~/asset.master";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;

            this.InitializeCulture();
            // assethead gets the empty builder; assetdetail gets the builder that renders the menu
            // and table.
            this.AddContentTemplate("assethead", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            this.AddContentTemplate("assetdetail", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            // These two line breaks around the content blocks become literal children of the page.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Builds the control tree, attaches the dependency list prepared in the constructor, and
        /// turns on validation of the request collections read during rendering.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configcitrixpool_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed value instead of one computed at run time.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1915922968;
        }
        
        /// <summary>
        /// Hands the request straight to Page.ProcessRequest.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
