/*
 * Renders the deployment schedules page inside Deployment.master. HeadContent gets the title,
 * stylesheet and script references, and MainContent gets two config bar sections.
 * FrameworkInitialize builds the control tree, and its template builders only attach render
 * delegates, so the markup is written at render time. The schedule list and the configuration
 * servers come from executing ScheduleActions.aspx with the actions loadSchedules and
 * loadConfigServers. The first instance builds a static dependency list, and each instance
 * attaches it.
 */
namespace ASP {
    
    
    /// <summary>
    /// deployment_deploymentschedules_aspx 的类
    /// </summary>
    /// <remarks>
    /// 由预生成虚拟路径提供程序自动生成。
    /// </remarks>
    public class deployment_deploymentschedules_aspx : global::deployment_DeploymentSchedules, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set once the dependency list exists, so later instances skip rebuilding it.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Wrapped form of the six paths from the constructor, shared by all instances.
        /// </summary>
        private static object __fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public deployment_deploymentschedules_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/deployment/DeploymentSchedules.aspx";
            // Only the first instance builds the list: this page, its code file, and both master
            // pages with their code files.
            if ((ASP.deployment_deploymentschedules_aspx.__initialized == false)) {
                dependencies = new string[6];
                dependencies[0] = "~/deployment/DeploymentSchedules.aspx";
                dependencies[1] = "~/deployment/DeploymentSchedules.aspx.cs";
                dependencies[2] = "~/deployment/Deployment.master";
                dependencies[3] = "~/deployment/Deployment.master.cs";
                dependencies[4] = "~/main.master";
                dependencies[5] = "~/main.master.cs";
                ASP.deployment_deploymentschedules_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.deployment_deploymentschedules_aspx.__initialized = true;
            }
        }

        /// <summary>
        /// Runs when the HeadContent template is instantiated and only sets __RenderContent1 as the
        /// render method.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent1(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent1));
        }
        
        /// <summary>
        /// Writes the head links with the PathPrefix result in front of each path. The
        /// multidatespicker files also get the HTML-encoded result of GetWebversion(false) as their
        /// query string, so a changed value gives a new URL and browsers fetch the file again
        /// instead of using a cached copy.
        /// </summary>
        private void __RenderContent1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    <title>Deployment | Schedules</title>\r\n    <link rel=\"stylesheet\" hre" +
                    "f=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("css/jquery-ui-timepicker-addon-1.6.3.css\"/>\r\n    <script type=\"text/javascript" +
                    "\">\r\n        $(document).ready(function () {\r\n            window.tables = new " +
                    "Array();\r\n        });\r\n    </script>\r\n    <link rel=\"stylesheet\" type=\"text/c" +
                    "ss\" href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("css/jquery-ui.multidatespicker.css?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" />\r\n    <script type=\"text/javascript\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/jquery-ui.multidatespicker.js?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\"></script>\r\n");
        }
        
        /// <summary>
        /// Same pattern for MainContent, attaching __RenderContent2.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent2(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent2));
        }
        
        /// <summary>
        /// Each section is a config bar followed by a div whose content comes from Server.Execute,
        /// which runs the other page within this request and writes its output to the response.
        /// </summary>
        private void __RenderContent2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    ");
            __w.Write(new LS.CustomControls.LsConfigBarControl() {Title = "Schedules", Top = true});
            __w.Write("\r\n    <div id=\"scheduleContent\" class=\"smallGeneralMargin\">");
            // The path is relative and has no PathPrefix, so it is resolved against this page's
            // own folder.
            Server.Execute("ScheduleActions.aspx?action=loadSchedules");
            __w.Write("</div>\r\n    ");
            // Unlike the first bar, this one has no Top setting but carries an OnlineHelp link.
            __w.Write(new LS.CustomControls.LsConfigBarControl() {
                    Title = "Configurations",
                    OnlineHelp = "https://community.miletra.com/t5/deploying-software-other-changes/deploying-a-package" +
                        "-manually-or-based-on-a-schedule/ta-p/64329"});
            __w.Write("\r\n    <div id=\"configContent\" class=\"smallGeneralMargin\">");
            Server.Execute("ScheduleActions.aspx?action=loadConfigServers");
            __w.Write("</div>\r\n");
        }
        
        /// <summary>
        /// Same page options as the packages page, except that no Title is set. The template names
        /// HeadContent and MainContent must match the master's placeholder IDs.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(deployment_deploymentschedules_aspx __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __ctrl.MasterPageFile = "Deployment.master";
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        /// <summary>
        /// Base initialization runs first, then the tree is built, the shared dependencies are
        /// added, and request validation is turned on.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.deployment_deploymentschedules_aspx.__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed constant for this page type.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 1212474528;
        }
        
        /// <summary>
        /// Hands request handling to the base page unchanged.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
