/*
 * Renders the deployments page for one asset as a sortable HTML table in the "assetdetail"
 * placeholder of asset.master. The class inherits AssetDeployments_CodeBehind, whose Page_Load
 * fills the Deployments table. FrameworkInitialize builds the control tree and registers
 * __BuildControlContent1 as the content template. That template hooks __RenderContent1 as a render
 * delegate, so the rows are written at render time, after Page_Load has run. The file dependencies
 * are computed once into a static field and attached to every instance, so a change to the page or
 * to either master page counts as a change to this page.
 */
namespace ASP
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

/// <summary>
/// Combines the code-behind's data field with the page's markup; every request gets a new instance,
/// and the static fields below are shared by all of them.
/// </summary>
public class assetdeployments_aspx : global::AssetDeployments_CodeBehind, System.Web.IHttpHandler
    {

        /// <summary>
        /// Set only after __fileDependencies is filled, so the first constructed instance builds
        /// the dependency list and every later instance reuses it.
        /// </summary>
        private static bool __initialized;

        private static object __fileDependencies;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public assetdeployments_aspx()
        {
            this.AppRelativeVirtualPath = "~/AssetDeployments.aspx";
            if ((global::ASP.assetdeployments_aspx.__initialized == false))
            {
                // The six paths cover the page, its code file and both master pages in the chain
                // (asset.master nested in main.master), so editing any one of them affects this
                // page.
                string[] fileDependencies = new string[6];
                fileDependencies[0] = "~/AssetDeployments.aspx";
                fileDependencies[1] = "~/AssetDeployments.aspx.cs";
                fileDependencies[2] = "~/asset.master";
                fileDependencies[3] = "~/asset.master.cs";
                fileDependencies[4] = "~/main.master";
                fileDependencies[5] = "~/main.master.cs";
                global::ASP.assetdeployments_aspx.__fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                global::ASP.assetdeployments_aspx.__initialized = true;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent1(global::System.Web.UI.Control __ctrl)
        {
            // The placeholder gets no child controls; instead it calls __RenderContent1 when it
            // renders, so the markup and the row loop run with Deployments already loaded.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent1));
        }

        private void __RenderContent1(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer)
        {
            // The inline script hides the table when it holds only its header row, which is the
            // case when Deployments is empty; the first header cell is excluded from sorting
            // because it holds only the status icon.
            __w.Write("\r\n    <script type=\"text/javascript\">\r\n        $(document).ready(function () {\r\n      " +
                    "      if ($(\"#deploymentstable tr\").length == 1) $(\"#deploymentstable\").hide();\r\n        " +
                    "});\r\n    </script>\r\n    <div id=\"content\">\r\n        <table border=\"0\" cellpadding=\"2" +
                    "\" width=\"100%\" cellspacing=\"0\" class=\"sortable\" id=\"deploymentstable\">\r\n            <t" +
                    "r>\r\n                <td class=\"tblcell sorttable_nosort\" style=\"white-space: nowrap\"></t" +
                    "d>\r\n                <td class=\"tblcell\" style=\"white-space: nowrap\">Log Date</td>\r\n     " +
                    "           <td class=\"tblcell\" style=\"white-space: nowrap\">Package</td>\r\n                " +
                    "<td class=\"tblcell\" style=\"white-space: nowrap\">Triggered By</td>\r\n                <td cl" +
                    "ass=\"tblcell\">Message</td>\r\n                <td class=\"tblcell\" style=\"white-space: nowra" +
                    "p\">Last Step</td>\r\n                <td class=\"tblcell\" style=\"white-space: nowrap\">Return</td>" +
                    "\r\n                <td class=\"tblcell\" style=\"white-space: nowrap\">Server Name</td>\r\n      " +
                    "          <td class=\"tblcell\" style=\"white-space: nowrap\">Deployer Version</td>\r\n           " +
                    "     <td class=\"tblcell\" style=\"white-space: nowrap\"></td>\r\n            </tr>\r\n            ");
            // Deployments must be non-null here because it is read directly; each DataRow becomes
            // one table row.
            foreach (System.Data.DataRow deployment in Deployments.Rows)
            {
                __w.Write("\r\n                    <tr ");
                // Success is read as text and parsed, so it must hold "True" or "False" in any
                // letter case; a DBNull value becomes an empty string and bool.Parse throws.
                // Failed deployments get the rred class.
                if ((bool.Parse(deployment["Success"].ToString()) == false))
                {
                    base.Response.Write("class=\'rred\'");
                }
                __w.Write(">\r\n                        <td class=\"stippel\"><img ");
                // A successful row shows the tick icon at 14px wide, a failed row the minus icon
                // at 10px.
                if (bool.Parse(deployment["Success"].ToString()))
                {
                    base.Response.Write("src=\'images/tick.png\' style=\'margin: auto; display: block; width: 14px\'");
                }
                else
                {
                    base.Response.Write("src=\'images/minus.png\' style=\'margin: auto; display: block; width: 10px;\'");
                }
                __w.Write("/></td>\r\n                        <td class=\"lef\" style=\"white-space: nowrap\"><span>" +
                        "");
                // Added is cast directly, so it must hold a DateTime; it is formatted with the
                // current user's DateTimeFormat pattern under the thread culture set in
                // InitializeCulture.
                __w.Write(((System.DateTime)(deployment["Added"])).ToString(LS.User.Current().DateTimeFormat));
                __w.Write("</span></td>\r\n                        <td class=\"lef\" style=\"white-space: nowrap\"><" +
                        "a href=\"");
                // The package name links to the deployment page for that package id, with the
                // site's path prefix written first.
                __w.Write(LS.General.PathPrefix());
                __w.Write("deployment/default.aspx?packageID=");
                __w.Write(deployment["PackageID"]);
                __w.Write("\" class=\"darkBlueText\"><span>");
                // The package name and every text column after it are HTML-encoded, so values from
                // the data cannot add markup to the page.
                __w.Write(System.Web.HttpUtility.HtmlEncode(deployment["PackageName"]));
                __w.Write("</span></a></td>\r\n                        <td class=\"lef\" style=\"white-space: nowrap" +
                        "\"><span>");
                __w.Write(System.Web.HttpUtility.HtmlEncode(deployment["Executor"]));
                __w.Write("</span></td>\r\n                        <td class=\"lef\" ><span>");
                __w.Write(System.Web.HttpUtility.HtmlEncode(deployment["Errormessage"]));
                __w.Write("</span></td>\r\n                        <td class=\"lef\" style=\"white-space: nowrap" +
                        "\"><span>");
                __w.Write(System.Web.HttpUtility.HtmlEncode(deployment["LastStep"]));
                __w.Write("</span></td>\r\n                        <td class=\"lef\" style=\"white-space: nowrap" +
                        "\"><span>");
                // The Errorcode column fills the "Return" header column.
                __w.Write(System.Web.HttpUtility.HtmlEncode(deployment["Errorcode"]));
                __w.Write("</span></td>\r\n                        <td class=\"lef\" style=\"white-space: nowrap" +
                        "\"><span>");
                __w.Write(System.Web.HttpUtility.HtmlEncode(deployment["ServerName"]));
                __w.Write("</span></td>\r\n                        <td class=\"lef\" style=\"white-space: nowrap" +
                        "\"><span>");
                __w.Write(System.Web.HttpUtility.HtmlEncode(deployment["Version"]));
                __w.Write("</span></td>\r\n                        <td class=\"lef\"></td>\r\n                    </" +
                        "tr>\r\n            ");
            }
            __w.Write("\r\n        </table>    \r\n    </div>\r\n");
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.assetdeployments_aspx __ctrl)
        {
            // The page keeps no view state and skips event validation; culture is set before the
            // content template is added.
            __ctrl.MasterPageFile = "asset.master";
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // "assetdetail" must match a ContentPlaceHolder ID in asset.master for this content to
            // appear.
            this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize()
        {
            // Order matters: the base setup runs first, then the tree is built, the dependencies
            // are attached, and request validation is switched on for input read later in the
            // request.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.assetdeployments_aspx.__fileDependencies);
            this.Request.ValidateInput();
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode()
        {
            return -30099217;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
}
