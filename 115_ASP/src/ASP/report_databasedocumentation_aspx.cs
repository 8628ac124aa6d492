/*
 * Serves the database documentation report inside the reports master page. The constructor builds
 * one shared list of the page, master and code files this page depends on, using static fields.
 * FrameworkInitialize then builds the control tree, attaches that list and turns on request input
 * validation. The head placeholder gets a title and a scroll-adjusting script. The main
 * placeholder renders a config bar, then a div into which the data dictionary page is executed.
 * ProcessRequest hands straight to the base page.
 */
namespace ASP {
    using LS;
    using LS.CustomControls;
    using System;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.Configuration;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Hosting;
    using System.Web.Mail;
    using System.Web.Management;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.Security.Cryptography;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.MobileControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.Adapters;
    using System.Web.UI.WebControls.WebParts;
    
    
    public class report_databasedocumentation_aspx : global::Reports_DatabaseDocumentation, System.Web.IHttpHandler {
        
        /// <summary>
        /// Becomes true once the dependency list exists, so later instances skip rebuilding it.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Stays null until the first constructor runs; after that it is read by every instance in
        /// FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public report_databasedocumentation_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Report/DatabaseDocumentation.aspx";
            if ((global::ASP.report_databasedocumentation_aspx.@__initialized == false)) {
                // Six entries: this page, both master pages with their code files, and this page's
                // code file.
                dependencies = new string[6];
                dependencies[0] = "~/Report/DatabaseDocumentation.aspx";
                dependencies[1] = "~/main.master";
                dependencies[2] = "~/main.master.cs";
                dependencies[3] = "~/Report/Reports.master";
                dependencies[4] = "~/Report/Reports.master.cs";
                dependencies[5] = "~/Report/DatabaseDocumentation.aspx.cs";
                global::ASP.report_databasedocumentation_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.report_databasedocumentation_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Line endings are first reduced to LF and then expanded to CRLF, so the literal emits
            // CRLF however it was stored. The script runs on load and on each hash change, and
            // when a hash other than #toc is present it scrolls up by 75 pixels.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
    <title>Database Documentation</title>
    <script type=""text/javascript"">
        $(window).on('hashchange', function () {
            if (window.location.hash != undefined && window.location.hash != '' && window.location.hash != '#toc') $(window).scrollTop($(window).scrollTop() - 75);
        });

        $(document).ready(function () {
            if (window.location.hash != undefined && window.location.hash != '' && window.location.hash != '#toc') $(window).scrollTop($(window).scrollTop() - 75);
        });
    </script>
".Replace("\r\n", "\n").Replace("\n", "\r\n")));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            // The main content renders through this delegate instead of through child controls, so
            // the writes below happen at render time.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    ");
            // The bar's left margin is the navigation width plus 10; for example, a width of 200
            // gives "margin-left: 210px".
            @__w.Write(new LS.CustomControls.LsConfigBarControl() {
                        Title = "Database Documentation",
                        CustomStyle = (("margin-left: " 
                                    + (LS.General.GetNavigationLeftWidth() + 10).ToString()) 
                                    + "px; height: 22px;"),
                        Top = true,
                    });
            // Hidden anchor with id toc, lifted 120 pixels, which is the target of #toc links; the
            // script skips its offset for this hash.
            @__w.Write("\r\n    <a style=\"display: block; position: relative;top: -120px; visi" +
                    "bility: hidden;\" id=\"toc\">&nbsp;</a>\r\n    <div style=\"margin-lef" +
                    "t: ");
            // The content div sits 20 pixels past the navigation, 10 more than the bar; for
            // example, a width of 200 gives 220px.
            @__w.Write(System.Web.HttpUtility.HtmlEncode((LS.General.GetNavigationLeftWidth() + 20)));
            @__w.Write("px; margin-top: -5px;\">\r\n        ");
            // Server.Execute runs the data dictionary page, found under the path prefix, and
            // writes its output to the current response.
            base.Server.Execute((LS.General.PathPrefix() + "DataDictionary/Default.aspx"));
            @__w.Write("\r\n    </div>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.report_databasedocumentation_aspx @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__ctrl.Title = "";
            // The content template names added below must match placeholders in this master page.
            @__ctrl.MasterPageFile = "~/Report/Reports.master";
            @__ctrl.EnableViewState = false;
            // Culture is set before the content templates are attached.
            this.InitializeCulture();
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(@__BuildControlContent1));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(@__BuildControlContent2));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Order matters: base setup first, then the tree, then the shared dependency list,
            // then validation of request collections.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.report_databasedocumentation_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed constant, the same for every instance.
            return 693870670;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
