/*
 * Renders SCCM site details followed by a list of the site's assets. View state is off, and one
 * render method writes all output. The first table shows five properties of the inherited
 * sccmSiteInfo. The second table lists each row of the inherited sccmSiteAssets DataTable. In that
 * list, alternate rows are shaded, and a name links to its asset page only when the row has an
 * AssetId. Setup follows the same order as the general info page: base initialization, render
 * delegate, file dependencies, then request validation.
 */
namespace ASP
{
    using LS;
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    
    
    /// <summary>
    /// Builds on Asset_SCCM_SummarySections_SccmSiteDetails, whose sccmSiteInfo and sccmSiteAssets
    /// members supply every value written here.
    /// </summary>
    public class asset_sccm_summarysections_sccmsitedetails_aspx : global::Asset_SCCM_SummarySections_SccmSiteDetails, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set by the first constructor call, so the dependency list is built once per application
        /// domain and then reused.
        /// </summary>
        static bool __initialized = false;
        
        static object __fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public asset_sccm_summarysections_sccmsitedetails_aspx() {
            this.AppRelativeVirtualPath = "~/Asset/SCCM/SummarySections/SccmSiteDetails.aspx";
            // Later instances skip this block and keep the list cached by the first instance.
            if ((global::ASP.asset_sccm_summarysections_sccmsitedetails_aspx.__initialized == false)) {
                global::ASP.asset_sccm_summarysections_sccmsitedetails_aspx.__fileDependencies = this.GetWrappedFileDependencies(new string[] {
                        "~/Asset/SCCM/SummarySections/SccmSiteDetails.aspx",
                        "~/Asset/SCCM/SummarySections/SccmSiteDetails.aspx.cs"});
                global::ASP.asset_sccm_summarysections_sccmsitedetails_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Called from FrameworkInitialize. It disables view state, applies culture and routes all
        /// output through __Render__control1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.asset_sccm_summarysections_sccmsitedetails_aspx __ctrl) {
            __ctrl.EnableViewState = false;
            this.InitializeCulture();

            this.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Writes the site property table, then the asset list. An empty sccmSiteAssets still
        /// produces the heading and column headers, just with no data rows.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n\r\n<table id=\"generalsccmserverinfo\" border=\"0\" cellpadding=\"3\" cellspacing=\"" +
                    "1\" style=\"border-collapse: collapse\">\r\n    <tbody>\r\n    <tr>\r\n        <td alig" +
                    "n=\"right\" valign=\"top\"><strong>Name:</strong>&nbsp;</td>\r\n        <td align=\"" +
                    "left\" class=\"stippel\">\r\n            <span>");
            // Each of the five property rows writes one HtmlEncoded sccmSiteInfo value next to its
            // label.
            __w.Write(HttpUtility.HtmlEncode(sccmSiteInfo.Name));
            __w.Write("</span>\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td align=\"right\" valign=\"top" +
                    "\"><strong>Buildnumber:</strong>&nbsp;</td>\r\n        <td align=\"left\" class=\"stipp" +
                    "el\">\r\n            <span>");
            __w.Write(HttpUtility.HtmlEncode(sccmSiteInfo.BuildNumber));
            __w.Write("</span>\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td align=\"right\" valign=\"top" +
                    "\"><strong>Code:</strong>&nbsp;</td>\r\n        <td align=\"left\" class=\"stippel\">\r" +
                    "\n            <span>");
            __w.Write(HttpUtility.HtmlEncode(sccmSiteInfo.Code));
            __w.Write("</span>\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td align=\"right\" valign=\"top\">" +
                    "<strong>Status:</strong>&nbsp;</td>\r\n        <td align=\"left\" class=\"stippel\">" +
                    "\r\n            <span>");
            __w.Write(HttpUtility.HtmlEncode(sccmSiteInfo.Status));
            __w.Write("</span>\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td align=\"right\" valign=\"to" +
                    "p\"><strong>Version:</strong>&nbsp;</td>\r\n        <td align=\"left\" class=\"stippel" +
                    "\">\r\n            <span>");
            __w.Write(HttpUtility.HtmlEncode(sccmSiteInfo.Version));
            __w.Write("</span>\r\n        </td>\r\n    </tr>\r\n    </tbody>\r\n</table>\r\n<table width=\"100%\" borde" +
                    "r=\"0\" cellpadding=\"1\" cellspacing=\"0\" id=\"softtbl\">\r\n    <tr>\r\n        <td width" +
                    "=\"50%\" valign=\"middle\" class=\"compmenu\" style=\"white-space: nowrap;\"><strong><sp" +
                    "an class=\"stippel\"></span>&nbsp;Site assets </strong></td>\r\n    </tr>\r\n    <tr>\r\n" +
                    "        <td valign=\"top\">\r\n            <table width=\"100%\" border=\"0\" cellpaddi" +
                    "ng=\"1\" cellspacing=\"0\" >\r\n                <thead>\r\n                    <th val" +
                    "ign=\"middle\" class=\"tblcell\">Name</th>\r\n                    <th valign=\"middle" +
                    "\" class=\"tblcell\">OS Version</th>\r\n                    <th valign=\"middle\" clas" +
                    "s=\"tblcell\">Model</th>\r\n                    <th width=\"100%\" valign=\"middle\" class" +
                    "=\"tblcell\">&nbsp;</th>\r\n                </thead>\r\n            ");
   // The row counter starts at 1, so the first asset row counts as odd and is not shaded.
   var i = 1;
   foreach (DataRow row in sccmSiteAssets.Rows) { 
            __w.Write("\r\n                <tr ");
            // Only even rows get class ne. For three assets, i takes the values 1, 2 and 3, so
            // only the second row is shaded.
            if (i % 2 == 0) { 
            __w.Write("class=\"ne\"");
            } 
            __w.Write(">\r\n                    ");
            // When AssetId is not DBNull, the name becomes a popup link. When it is DBNull, only
            // the plain name is written, because there is no asset page to link to.
            if (row["AssetId"] != DBNull.Value)  { 
            __w.Write("\r\n                            <td class=\"lef\" style=\"white-space: nowrap\"><a" +
                    " rel=\"");
            // The AssetId goes into both the rel attribute and the asset.aspx query string. The
            // popup class on the link marks it for that behaviour.
            __w.Write(HttpUtility.HtmlEncode(row["AssetId"]));
            __w.Write("\" class=\"popup\" href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("asset.aspx?AssetID=");
            __w.Write(HttpUtility.HtmlEncode(row["AssetId"]));
            __w.Write("\">");
            __w.Write(HttpUtility.HtmlEncode(row["Name"]));
            __w.Write("</a></td>   \r\n                        ");
            } else { 
            __w.Write("\r\n                            <td class=\"lef\" style=\"white-space: nowrap\">" +
                    "");
            // Without an AssetId, the name is written as plain encoded text in the same cell style
            // as the linked version.
            __w.Write(HttpUtility.HtmlEncode(row["Name"]));
            __w.Write("</td>   \r\n                        ");
            } 
            __w.Write("\r\n                    <td class=\"stippel\" style=\"white-space: nowrap\">");
            // The OS and model columns are written the same way whether or not the row has an
            // AssetId.
            __w.Write(HttpUtility.HtmlEncode(row["OperatingSystemNameandVersion"]));
            __w.Write("</td>\r\n                    <td class=\"lef\" style=\"white-space: nowrap\">");
            __w.Write(HttpUtility.HtmlEncode(row["PcModel"]));
            __w.Write("</td>\r\n                    <td class=\"lef\" width=\"100%\">&nbsp;</td>\r\n        " +
                    "        </tr>\r\n                ");
    // The counter is advanced after the row is written, so the next row gets the next value and
    // shading alternates.
    i++; } 
            // Closes the inner asset table and the outer softtbl table.
            __w.Write("\r\n\r\n            </table>\r\n        </td>\r\n    </tr>\r\n</table>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.asset_sccm_summarysections_sccmsitedetails_aspx.__fileDependencies);
            // Runs after the render delegate and file dependencies are set up, so request
            // validation is on before the page renders.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed value for this page type, distinct from the one returned by the
            // general info page.
            return 1615141082;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Defers to the base page lifecycle, which runs FrameworkInitialize and then the
            // render delegate.
            base.ProcessRequest(context);
        }
    }
}
