/*
 * Produces one page of deployment packages as an HTML table, preceded by an inline jQuery script
 * that sets up the paging controls and the enable checkboxes. The constructor works out the page's
 * file dependencies once and keeps them in static fields that every later instance reuses.
 * FrameworkInitialize then turns off view state, installs the render delegate, attaches those
 * dependencies and validates input. At render time the delegate reads ViewModel counts to decide
 * which paging elements are visible and what range text to show. It then writes one table row per
 * package, plus hidden elements carrying the count and the page number.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// deployment_currentpackages_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public class deployment_currentpackages_aspx : global::deployment_CurrentPackages, System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by every instance; set to true only after the dependency list has been stored, so
        /// later constructors skip rebuilding it.
        /// </summary>
        static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list of the markup file and its code file, which
        /// FrameworkInitialize attaches to each instance.
        /// </summary>
        static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public deployment_currentpackages_aspx() {
            // Set before the dependency check so the page's virtual path is known whether or not
            // this is the first instance.
            this.AppRelativeVirtualPath = "~/deployment/CurrentPackages.aspx";
            if ((global::ASP.deployment_currentpackages_aspx.@__initialized == false)) {
                string[] dependencies;
                dependencies = new string[2];
                dependencies[0] = "~/deployment/CurrentPackages.aspx";
                dependencies[1] = "~/deployment/CurrentPackages.aspx.cs";
                global::ASP.deployment_currentpackages_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.deployment_currentpackages_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Auto-generated method.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.deployment_currentpackages_aspx @__ctrl) {
            // With view state off, no view state is kept for this control tree across postbacks.
            @__ctrl.EnableViewState = false;

this.InitializeCulture();
// Output comes from the delegate instead of from child controls, so all markup is produced by
// __Render__control1.
@__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        ");

            // The previous-page link and the paging table style are hidden whenever every package
            // fits on one page. For example, with MaxPackagesPerPage 20 and TotalPackagesCount 20,
            // 20 < 21 holds, so the link is hidden. This test does not look at Page.
            if (ViewModel.TotalPackagesCount < ViewModel.MaxPackagesPerPage + 1)
            {

            @__w.Write("\r\n            $(\'.prevpackagespage\').addClass(\'notshown\');\r\n            $(\'#packageTbl\').addClass(\'packageTblNoPaging\');\r\n        ");

            }
            else
            {

            @__w.Write("\r\n            $(\'.prevpackagespage\').removeClass(\'notshown\');\r\n            $(\'#packageTbl\').removeClass(\'packageTblNoPaging\');\r\n        ");

            }

            @__w.Write("\r\n        $(\'.packagesshown\').html(\'");
            // The range is zero-based Page times page size plus one. With Page 2,
            // MaxPackagesPerPage 20 and PackagesCount 5, the text reads "41 - 45 of
            // TotalPackagesCount shown". With no packages on page 0 it reads "1 - 0".
            @__w.Write(ViewModel.Page * ViewModel.MaxPackagesPerPage + 1);

            @__w.Write(" - ");
            @__w.Write(ViewModel.Page * ViewModel.MaxPackagesPerPage + ViewModel.PackagesCount);

            @__w.Write(" of ");
            @__w.Write(ViewModel.TotalPackagesCount);

            @__w.Write(" shown\');\r\n        ");
            // The next-page link stays visible only while packages remain past this page's last
            // index. With 45 in total and the last index shown 45, the link is hidden.
            if (ViewModel.TotalPackagesCount > ViewModel.Page * ViewModel.MaxPackagesPerPage + ViewModel.PackagesCount) { 
            @__w.Write("$(\'.nextpackagespage\').removeClass(\'notshown\');");
            } else { 
            @__w.Write("$(\'.nextpackagespage\').addClass(\'notshown\');");
            }
            
            
            // Uses the same one-page test as above to hide or show the whole "shown" counter
            // block.
            if (ViewModel.TotalPackagesCount < ViewModel.MaxPackagesPerPage + 1) {
            @__w.Write("\r\n        $(\'.packagesshown\').parent().hide();\r\n        ");
            } else {
            @__w.Write("\r\n        $(\'.packagesshown\').parent().show();\r\n        ");
            }
            // The delegated change handler keeps the row's checkbox, disabledRow class, icon and
            // the #executeNow button in step with the box. It then posts enabled as 1 when checked
            // and 2 when unchecked.
            @__w.Write("\r\n\r\n        $(document).on(\'change\', \'.packageEnable\', function () {\r\n            var row = $(this).closest(\'tr\');\r\n            var id = row.attr(\'data-packageId\');\r\n            var enabled;\r\n            var img = row.children().eq(0).find(\"img\");\r\n            var checkbox = row.find(\"input[type=\'checkbox\']\");\r\n            if ($(this).is(\":checked\")) {\r\n                enabled = 1;\r\n                checkbox.prop(\"checked\", true);\r\n                row.removeClass(\"disabledRow\");\r\n                $(\"#executeNow\").removeClass(\"disabledBtn\");\r\n                $(\"#executeNow\").attr(\"disabled\", false);\r\n                img.attr(\"src\", \"");
            @__w.Write(LS.General.PathPrefix());

            @__w.Write("images/package.png\");\r\n            } else {\r\n                checkbox.prop(\"checked\", false);\r\n                row.addClass(\"disabledRow\");\r\n                $(\"#executeNow\").addClass(\"disabledBtn\");\r\n                $(\"#executeNow\").attr(\"disabled\", true);\r\n                enabled = 2;\r\n                img.attr(\"src\", \"");
            @__w.Write(LS.General.PathPrefix());

            @__w.Write("images/package_disabled.png\");\r\n            }\r\n\r\n            $.post(\'");
            @__w.Write(LS.General.PathPrefix());

            // The package id read from the row attribute is passed through encodeURI before being
            // appended to the query string.
            @__w.Write("deployment/DeploymentActions.aspx?action=editEnabled&packageID=\' + encodeURI(id), { enabled: enabled });\r\n        });\r\n    });\r\n</script>\r\n\r\n<div>\r\n    <table id=\"packageTbl\" cellspacing=\"0\" cellpadding=\"0\" class=\"configtable\" style=\"*table-layout: fixed;\">\r\n    <thead>\r\n        <tr class=\"tableHeader packagessortrow\">\r\n            <th style=\"max-width: 16px; width: 16px\"></th>\r\n            <th style=\"cursor: pointer;\" rel=\"1\">Enabled</th>\r\n            <th style=\"max-width: 271px; width: 271px; cursor: pointer;\" rel=\"2\">Deployment package name</th>\r\n            <th class=\"dummy\"></th>\r\n            <th style=\"max-width: 16px; width: 16px\"></th>\r\n            <th style=\"max-width: 16px; width: 16px\"></th>\r\n        </tr>\r\n    </thead>\r\n    <tbody>\r\n        ");
 // Each package becomes one row whose data-packageId attribute is what the change handler reads
 // back.
 foreach (LS.Models.Deployment.DeploymentPackage package in ViewModel.Packages) { 
            @__w.Write("\r\n        <tr data-packageId=\"");
            // Package id and name are HTML-encoded wherever they are written into attributes or
            // cell text.
            @__w.Write(System.Web.HttpUtility.HtmlEncode( package.PackageId ));

            @__w.Write("\" ");
 if (!package.Enabled) { Response.Write("class =\'disabledRow\'"); } 
            @__w.Write(">\r\n            <td>");
 if (package.Enabled) { 
            @__w.Write("<img src=\"");
            @__w.Write(LS.General.PathPrefix());

            @__w.Write("images/package.png\" />");
 } else { 
            @__w.Write("<img src=\"");
            @__w.Write(LS.General.PathPrefix());

            @__w.Write("images/package_disabled.png\" />");
            } 
            @__w.Write("</td>\r\n            <td class=\"dummy\">");
            // The hidden dummy cell holds the Enabled flag as text.
            @__w.Write(System.Web.HttpUtility.HtmlEncode( package.Enabled.ToString() ));

            @__w.Write("</td>\r\n            <td class=\"enabled\"><input type=\"checkbox\" data-testid=\"checkbox-row-item-package\" class=\"packageEnable\" rel=\"1\" value=\"true\" ");
 if (package.Enabled) { Response.Write("checked"); } 
            @__w.Write(" title=\"Enabled\" /></td>\r\n            <td class=\"pName\" data-testid=\"row-item-packageName\" axis=\"packageName\" style=\"max-width: 271px; width: 271px;\" rel=\"2\">");
            @__w.Write(System.Web.HttpUtility.HtmlEncode( package.PackageName ));

            @__w.Write("</td>\r\n            <td class=\"dummy\" axis=\"packageID\">");
            // The id is written again into a hidden cell marked axis="packageID", as well as on
            // the row attribute.
            @__w.Write(System.Web.HttpUtility.HtmlEncode( package.PackageId ));

            @__w.Write("</td>\r\n            <td style=\"max-width: 16px; width: 16px\">\r\n                <a href=\"#\" rel=\"dupPackage\" data-testid=\"button-row-item-dupPackage\"  class=\"actDupPackage\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());

            @__w.Write("images/copy.png\" title=\"Duplicate Package\" class=\"left icon2\"/></a>\r\n            </td>\r\n            <td style=\"max-width: 16px; width: 16px\">\r\n                <a href=\"#\" rel=\"delPackage\" data-testid=\"button-row-item-delPackage\" class=\"table-action-deletelink actDelPackage\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());

            @__w.Write("images/delete16.png\" title=\"Delete Package\" class=\"left icon2\"/></a>\r\n            </td>\r\n        </tr>\r\n        ");
 } 
            // The page's package count and page number are placed in elements with display:none,
            // so they sit in the markup without being visible.
            @__w.Write("\r\n    </tbody>\r\n    </table>\r\n    <p style=\"display: none;\" id=\"countpackages\">");
            @__w.Write(ViewModel.PackagesCount);

            @__w.Write("</p>\r\n    <input style=\"display: none;\" id=\"packagespage\" type=\"hidden\" value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode( ViewModel.Page ));

            @__w.Write("\">\r\n</div>\r\n");
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // The base setup runs first, and only then is this page's control tree built onto it.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            // Adds the cached markup and code-file dependencies to this instance.
            this.AddWrappedFileDependencies(global::ASP.deployment_currentpackages_aspx.@__fileDependencies);
            // Turns on request validation for the request's input collections before any of them
            // are read.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Returns a fixed value that identifies this page type.
            return 1153906106;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // The request is handled entirely by the base page pipeline, which ends in the render
            // delegate set in __BuildControlTree.
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
