/*
 * Shows the OID keys for one asset inside the asset master page, or shows a feature error when the
 * license does not allow access. The class inherits the assetOIDs base page and fills two
 * placeholders: "assethead" gets only a line break, and "assetdetail" renders through
 * __RenderContent2. The rows come from the master page's ViewModel.OidKeys, so the master must
 * have filled that list before this content renders. Each key gets a report link whose label, key
 * and title travel as query parameters, next to its HTML-encoded data value.
 */
namespace ASP {
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using DD=System.Web.DynamicData;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Miletra;
    using LS;
    using DataAccess;
    using DataAccess.Attributes;
    using DataAccess.Enums;
    using DataAccess.Extensions;
    using DataAccess.Models;
    using DataAccess.Repositories;
    using DataAccess.Repositories.Interfaces;

    
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class assetoids_aspx : global::assetOIDs, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static flag so that only the first instance builds the dependency list, and every later
        /// instance reuses it.
        /// </summary>
        private static bool @__initialized;

        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public assetoids_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/assetOIDs.aspx";
            // Builds the dependency list once. It has six entries, one more than the sibling
            // pages, because this page has its own assetOIDs.aspx.cs code file.
            if ((assetoids_aspx.@__initialized == false)) {
                dependencies = new string[6];
                dependencies[0] = "~/assetOIDs.aspx";
                dependencies[1] = "~/asset.master";
                dependencies[2] = "~/asset.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                dependencies[5] = "~/assetOIDs.aspx.cs";
                ASP.assetoids_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                assetoids_aspx.@__initialized = true;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    \r\n    ");
            // When the license check fails, FeatureError.aspx is executed with assetpage=1 and the
            // integer value of OidImportExportAgentFeature, inside a div. The early return then
            // skips the table completely.
            if (!LS.License.HasAccessToFeatures()) {
                @__w.Write("\r\n        <div>\r\n            ");
                this.Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + ((int)(LS.Enums.FeatureToggle.OidImportExportAgentFeature)));
                @__w.Write("\r\n        </div>\r\n    ");
                return;
            }
            @__w.Write("\r\n        <table width=\"100%\" cellspacing=\"0\" cellpadding=\"2\" border=\"0\">\r\n   " +
                     "         <tbody>\r\n                ");
            // The master is cast to assetmaster to reach its ViewModel, so the page only works
            // under that master. An empty OidKeys list produces the single "No information found."
            // row.
            if ((((global::assetmaster)(this.Master)).ViewModel.OidKeys.Count > 0)) {
                System.Collections.IEnumerator enumerator = ((global::assetmaster)(this.Master)).ViewModel.OidKeys.GetEnumerator();
                try {
                    for (
                    ; enumerator.MoveNext(); ) {
                        LS.Models.Oid.OIDKey oidProperty = ((LS.Models.Oid.OIDKey)(enumerator.Current));
                        @__w.Write("\r\n                        <tr title=\"");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(oidProperty.Key));
                        @__w.Write("\">\r\n                            <td class=\"stippel\" style=\"white-space: nowrap\" w" +
                                "idth=\"24\" valign=\"top\" align=\"right\">&nbsp;&nbsp;&nbsp;</td>\r\n       " +
                                "                     <td class=\"stippel\" style=\"white-space: nowrap\" val" +
                                "ign=\"top\" align=\"right\">\r\n                                ");
                        // The description falls back to the bare key when Label is null or empty,
                        // and otherwise combines the two. Example: Label "Uptime" with Key "k1"
                        // gives "Uptime (k1)", while an empty Label gives just "k1".
                        string description = (string.IsNullOrEmpty(oidProperty.Label) ? oidProperty.Key : (oidProperty.Label + (" (" + (oidProperty.Key + ")"))));
                        @__w.Write("\r\n                                <a href=\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("Report/report.aspx?det=web50OIDAssets&@label=");
                        // Label and key are URL-encoded separately as the @label and @key
                        // parameters of the report link. A null Label becomes an empty @label
                        // value.
                        @__w.Write(System.Web.HttpUtility.UrlEncode(oidProperty.Label));
                        @__w.Write("&@key=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(oidProperty.Key));
                        @__w.Write("&title=OID%20Data%20of:%20");
                        // The description goes into the URL's title parameter, URL-encoded, and
                        // into the tooltip, HTML-encoded, so each context gets the encoding it
                        // needs.
                        @__w.Write(System.Web.HttpUtility.UrlEncode(description));
                        @__w.Write("\" title=\"OID Data of: ");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(description));
                        @__w.Write("\">\r\n                                    ");
                        // The link text shows the label alone when there is one, with no key. The
                        // full "label (key)" form appears only in the tooltip and in the title
                        // parameter.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(string.IsNullOrEmpty(oidProperty.Label) ? oidProperty.Key : oidProperty.Label));
                        @__w.Write("\r\n                                </a>\r\n                                :" +
                                "&nbsp;\r\n                            </td>\r\n                            <t" +
                                "d class=\"stippel\" style=\"white-space: nowrap\" valign=\"top\">");
                        // The data value is HTML-encoded, so any markup in the value is displayed
                        // as text.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(oidProperty.Data));
                        @__w.Write("</td>\r\n                            <td class=\"stippel\" width=\"100%\" v" +
                                "align=\"top\">&nbsp;</td>\r\n                        </tr>\r\n                " +
                                "    ");
                    }
                }
                finally {
                    IDisposable disposable = (enumerator as System.IDisposable);
                    if ((disposable != null)) {
                        disposable.Dispose();
                    }
                }
            }
            else {
                @__w.Write("\r\n                        <tr><td><div style=\"margin-top: 10px;\">No information f" +
                        "ound.</div></td></tr>\r\n                    ");
            }
            @__w.Write("\r\n            </tbody>\r\n        </table>\r\n    ");
        }

        #line hidden
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(assetoids_aspx @__ctrl) {
            // An empty Title is set here, together with asset.master as the master page and view
            // state switched off.
            @__ctrl.Title = "";
            @__ctrl.MasterPageFile = "~/asset.master";
            @__ctrl.EnableViewState = false;
            this.InitializeCulture();
            this.AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent1));
            // The two content keys, "assethead" and "assetdetail", must match placeholder ids in
            // asset.master.
            this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent2));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        #line default
        #line hidden
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(assetoids_aspx.@__fileDependencies);
            // Enables request validation before any rendering code reads request values.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 1074737872;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
