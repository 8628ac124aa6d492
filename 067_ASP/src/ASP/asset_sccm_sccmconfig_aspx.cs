/*
 * Renders the SCCM configuration page by filling the SccmContent placeholder of Sccm.master with a
 * table. The constructor records the page's virtual path. The first instance also stores the
 * wrapped list of markup, master and code files the page depends on, in static fields that every
 * later instance shares. FrameworkInitialize builds the control tree, registers those dependencies
 * and turns on request validation. The render delegate writes the table's HTML around other pages
 * run with Server.Execute. It reads lastScanRowPath, imagePath, sectionName, sectionPath and
 * Licence from the base class, so Page_Load must fill them before rendering.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// asset_sccm_sccmconfig_aspx class.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public partial class asset_sccm_sccmconfig_aspx : global::Asset_SCCM_SccmConfig, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.SessionState.IReadOnlySessionState {
        /// <summary>
        /// Set once the first instance has stored the dependency list; later constructors skip the
        /// array build.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Wrapped dependency list shared by all instances and added to each page in
        /// FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public asset_sccm_sccmconfig_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Asset/SCCM/SccmConfig.aspx";
            // Only the first constructed instance builds the array; others reuse the stored
            // result.
            if ((global::ASP.asset_sccm_sccmconfig_aspx.@__initialized == false)) {
                dependencies = new string[8];
                dependencies[0] = "~/Asset/SCCM/SccmConfig.aspx";
                dependencies[1] = "~/asset.master";
                dependencies[2] = "~/asset.master.cs";
                dependencies[3] = "~/Asset/SCCM/Sccm.master";
                dependencies[4] = "~/Asset/SCCM/Sccm.master.cs";
                dependencies[5] = "~/main.master";
                dependencies[6] = "~/main.master.cs";
                dependencies[7] = "~/Asset/SCCM/SccmConfig.aspx.cs";
                global::ASP.asset_sccm_sccmconfig_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.asset_sccm_sccmconfig_aspx.@__initialized = true;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control2(global::System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__control2));
        }

        private void @__Render__control2(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n\r\n    <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n    " +
                    "    ");

            // Runs the last-scan row page for this asset and configuration and includes its output
            // at this point in the table.
            this.Server.Execute(this.lastScanRowPath);

            @__w.Write("\r\n        <tr>\r\n            <td width=\"50%\" valign=\"middle\" class=\"compmenu\" style=\"" +
                    "white-space: nowrap;\">\r\n                <img src=\"");

            @__w.Write(this.imagePath);

            @__w.Write("\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" />\r\n                <" +
                    "strong>");

            // sectionName is derived from the subdet query value, so it is HTML-encoded before
            // being written.
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.sectionName));

            @__w.Write("</strong>\r\n\r\n            </td>\r\n        </tr>\r\n        ");

            // Without SCCM feature access the feature error page is shown in place of the section.
            // The feature is passed as the enum's integer value.
            if ((this.Licence.HasAccessToFeatures() == false)) {
                @__w.Write("\r\n            <tr>\r\n                <td>\r\n                    <table width=\"" +
                        "100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n                        <" +
                        "tr>\r\n                            <td>\r\n                                ");

                this.Server.Execute((LS.General.PathPrefix() + ("FeatureError.aspx?assetpage=1&feature=" + ((int)LS.Enums.Features.SCCM).ToString())));

                @__w.Write("\r\n                            </td>\r\n                        </tr>\r\n              " +
                        "      </table>\r\n                </td>\r\n            </tr>\r\n        ");

            }
            else {
                // sectionPath is set in Page_Load only when subdet passes the file-name check and
                // any sccmsiteid parses as an integer; otherwise it stays unset.
                this.Server.Execute(this.sectionPath);
            }

            @__w.Write("\r\n    </table>\r\n    <br />\r\n");

        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.asset_sccm_sccmconfig_aspx @__ctrl) {
            this.Title = "";
            // Resolved relative to this page's folder, which puts the page inside the SCCM master.
            this.MasterPageFile = "Sccm.master";
            this.EnableViewState = false;
            this.InitializeCulture();
            // The template is built into the master's SccmContent placeholder, and its render
            // delegate produces the table above.
            base.AddContentTemplate("SccmContent", new global::System.Web.UI.CompiledTemplateBuilder(this.@__BuildControl__control2));
            @__ctrl.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.asset_sccm_sccmconfig_aspx.@__fileDependencies);
            // Makes later reads of request collections check for potentially dangerous content.
            this.Request.ValidateInput();
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 1969403225;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
