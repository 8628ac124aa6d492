/*
 * Renders the deployment packages page inside the Deployment.master layout, filling its
 * HeadContent and MainContent regions. FrameworkInitialize builds the control tree, which sets
 * page options and registers two template builders. Each builder only attaches a render delegate,
 * so the markup is written at render time by the matching __RenderContent method. The main region
 * gets the package list and the selected package's steps by executing DeploymentActions.aspx with
 * query actions, taking the package from the packageID request value or else from firstPackage.
 * The first instance builds a static dependency list, and every instance attaches it.
 */
namespace ASP {
    
    
    /// <summary>
    /// deployment_default_aspx 的类
    /// </summary>
    /// <remarks>
    /// 由预生成虚拟路径提供程序自动生成。
    /// </remarks>
    public class deployment_default_aspx : global::Deployment_Default, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set once the static dependency list has been built, so later instances skip rebuilding
        /// it.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Wrapped form of the eight paths from the constructor, shared by all instances and added
        /// to each page in FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public deployment_default_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/deployment/Default.aspx";
            // Only the first instance fills the list. Every listed file becomes a dependency of
            // this page, including both master pages and the DeploymentActions page that this page
            // executes.
            if ((ASP.deployment_default_aspx.__initialized == false)) {
                dependencies = new string[8];
                dependencies[0] = "~/deployment/Default.aspx";
                dependencies[1] = "~/deployment/Deployment.master";
                dependencies[2] = "~/deployment/Deployment.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                dependencies[5] = "~/deployment/Default.aspx.cs";
                dependencies[6] = "~/deployment/DeploymentActions.aspx";
                dependencies[7] = "~/deployment/DeploymentActions.aspx.cs";
                ASP.deployment_default_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.deployment_default_aspx.__initialized = true;
            }
        }

        /// <summary>
        /// Runs when the HeadContent template is instantiated. It adds no child controls and only
        /// sets __RenderContent1 as the container's render method, so the head markup is produced
        /// during rendering.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent1(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent1));
        }
        
        /// <summary>
        /// Writes the page title and a checkLength script. The script reads an element's maxLength
        /// and the length of its current value, and shows the sibling .limitMessage in tomato only
        /// when the two are equal. For example, with maxLength 1000 and 1000 characters typed, the
        /// difference is 0 and the message shows; at 999 characters it is hidden.
        /// </summary>
        private void __RenderContent1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    \r\n    <title>Deployment | Install Packages</title>\r\n    <script type=\"text/jav" +
                    "ascript\">\r\n        var currentPackageID = 0;\r\n        \r\n        $(document)." +
                    "ready(function () {\r\n            window.tables = new Array();\r\n        });\r\n\r\n   " +
                    "     function checkLength(element) {\r\n            var length = element.attr(\"maxL" +
                    "ength\");\r\n            var currLength = element.val().length;\r\n            var l" +
                    "imitMessage = element.siblings(\'.limitMessage\');\r\n            limitMessage.tex" +
                    "t(\'");
            // The text from LS.Tr.Do goes through HttpUtility.HtmlEncode before it is placed
            // inside the script's quoted text(...) argument.
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Tr.Do("Maximum size of the command has been reached. (Maximum 1000 characters)", LS.Tr.TranslationEncoding.HTMLEncode)));
            __w.Write("\');\r\n                if (length - currLength == 0) {\r\n                    limitMe" +
                    "ssage.css(\'display\', \"\");\r\n                    limitMessage.css(\'color\', \"toma" +
                    "to\");\r\n                } else {\r\n                    limitMessage.css(\'display\'" +
                    ", \"none\");\r\n                    limitMessage.css(\'color\', \"\");\r\n              " +
                    "  }\r\n        };  \r\n    </script>\r\n");
        }
        
        /// <summary>
        /// Same pattern for the MainContent template, attaching __RenderContent2.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent2(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent2));
        }
        
        /// <summary>
        /// Writes the main region: a Deployment packages config bar, a left panel with the package
        /// list, and a right block with an optional share warning followed by the package steps.
        /// </summary>
        private void __RenderContent2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    <div>\n        ");
            // A new config bar control is created on each render and written straight to the
            // writer, with Top set to true.
            __w.Write(new LS.CustomControls.LsConfigBarControl() {
                    Title = "Deployment packages",
                    OnlineHelp = "https://community.miletra.com/t5/deploying-software-other-changes/creating-a-deploy" +
                        "ment-package/ta-p/64332",
                    Top = true});
            __w.Write("\r\n        <div class=\"content\">\r\n            <div id=\"leftPanel\" class=\"leftBlock" +
                    "\">\r\n                ");


            // When a packageID value is present, the list request passes it on; otherwise the list
            // is loaded with no package given.
            if (Request["packageID"] != null)
            {
                Server.Execute(LS.General.PathPrefix() + "deployment/DeploymentActions.aspx?action=loadPackag" +
                        "es&packageID=" + Request["packageID"]);
            }
            else
            {
                Server.Execute(LS.General.PathPrefix() + "deployment/DeploymentActions.aspx?action=loadPackag" +
                        "es");
            }

            __w.Write("\r\n            </div>\r\n            <div class=\"rightBlock\">\r\n               " +
                    " ");

                // When IsShareFilledIn returns false, a warning linking to packageshares.aspx is
                // written before the details block; otherwise nothing is added here.
                if (!LS.CF.DeploymentActions.IsShareFilledIn())
                {
                
            __w.Write("\r\n                    <span style=\"float: left\">\r\n                        <img" +
                    " src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/warning.gif\" style=\"float: left; margin-left: 40px; margin-top: 5px;\"/>\r" +
                    "\n                        <h3 class=\"rred\" style=\"display: inline-block; mar" +
                    "gin: 0px 0px 5px 0px; position: relative;\">Provide an account with read-execut" +
                    "e rights only on the shared folder. Using an administrator account is<br/>a seve" +
                    "re security risk! This password will be accessible to all users. Click <a href=" +
                    "\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("deployment/packageshares.aspx\">here</a> to enter the details.</h3>      \r\n     " +
                    "               </span>    \r\n                ");

                }

            __w.Write("    \r\n                <div id=\"packageDetails\">\r\n                    ");


                // The steps come from the packageID request value when present, or else from
                // firstPackage's packageID. When both are null, the packageDetails div is left
                // empty.
                if (Request["packageID"] != null)
                {
                    Server.Execute(LS.General.PathPrefix() + "deployment/DeploymentActions.aspx?action=getS" +
                            "teps&id=" + Request["packageID"]);
                }
                else if (firstPackage != null)
                {
                    Server.Execute(LS.General.PathPrefix() + "deployment/DeploymentActions.aspx?action=getS" +
                            "teps&id=" + firstPackage["packageID"]);
                }

            __w.Write("\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r" +
                    "\n");
        }
        
        /// <summary>
        /// Sets the page options before the templates are registered: Deployment.master as master
        /// page, UTF-8 responses, and view state and event validation turned off. After
        /// InitializeCulture runs, the templates are added under the names HeadContent and
        /// MainContent, which must match the master's content placeholder IDs.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(deployment_default_aspx __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __ctrl.Title = "";
            __ctrl.MasterPageFile = "Deployment.master";
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
            // Two literal line breaks become direct children of the page.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// The order is base initialization, then building the tree, then adding the shared
        /// dependencies, then Request.ValidateInput, so that request values read later, such as
        /// packageID, pass through request validation.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.deployment_default_aspx.__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed constant for this page type.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 670683170;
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
