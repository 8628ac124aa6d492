/*
 * Renders an asset's general SCCM details as one HTML table. The page turns off view state and
 * hands all output to a single render method, so no child controls are built. That method first
 * works out the asset type, its icon and its type id. When the request has an assetid, these come
 * from a database lookup. Otherwise, or when the lookup finds no row, they come straight from
 * request values. The remaining rows read each hardware and OS value from the inherited
 * sccmAssetInfo member. FrameworkInitialize wires this up and switches on request validation
 * before any of the render method's Request reads run.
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
    /// Builds on the code-behind class Asset_SCCM_SummarySections_GeneralSccmInfo, which supplies
    /// sccmAssetInfo. It serves the request itself as its own HTTP handler.
    /// </summary>
    public class asset_sccm_summarysections_generalsccminfo_aspx : global::Asset_SCCM_SummarySections_GeneralSccmInfo, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set by the first constructor call, so the dependency list below is built once per
        /// application domain and shared by every later instance.
        /// </summary>
        static bool __initialized = false;
        
        /// <summary>
        /// Wrapped list of the page's markup and code-behind paths. FrameworkInitialize attaches it
        /// to each instance so that a change to either file is tracked against this page.
        /// </summary>
        static object __fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public asset_sccm_summarysections_generalsccminfo_aspx() {
            this.AppRelativeVirtualPath = "~/Asset/SCCM/SummarySections/GeneralSccmInfo.aspx";
            // Only the first instance builds the dependency list. Later instances skip this block
            // and reuse the static value as it stands.
            if ((global::ASP.asset_sccm_summarysections_generalsccminfo_aspx.__initialized == false)) {
                global::ASP.asset_sccm_summarysections_generalsccminfo_aspx.__fileDependencies = this.GetWrappedFileDependencies(new string[] {
                        "~/Asset/SCCM/SummarySections/GeneralSccmInfo.aspx",
                        "~/Asset/SCCM/SummarySections/GeneralSccmInfo.aspx.cs"});
                global::ASP.asset_sccm_summarysections_generalsccminfo_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Called from FrameworkInitialize. It turns off view state, applies culture and installs
        /// __Render__control1 as the render delegate, so that method produces the whole page
        /// output.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.asset_sccm_summarysections_generalsccminfo_aspx __ctrl) {
            __ctrl.EnableViewState = false;
            // Runs before the render delegate is installed and before rendering, so any culture it
            // applies is already in effect when values are written.
            this.InitializeCulture();

            this.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Writes the page in a fixed order: a style block, the asset type row, then one label and
        /// value row per sccmAssetInfo property. Every dynamic value passes through
        /// HttpUtility.HtmlEncode before it is written.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // The selector targets the first cell of every row in the table with id
            // generalsccminfocontent, which is written below, and fixes the label column at 220px.
            __w.Write("\r\n\r\n<style type=\"text/css\">\r\n    #generalsccminfocontent > tbody > tr td:first-of-type {\r\n        w" +
                    "idth: 220px;\r\n    }\r\n</style>\r\n\r\n");

  // A missing or empty assetid gives an empty DataTable, so Rows.Count is 0 and the three lines
  // below fall back to request values. Otherwise the asset is joined to tsysAssetTypes on its
  // Assettype, with assetid passed as the @assetid parameter.
  var assetId = string.IsNullOrEmpty(Request["assetid"]) 
?
        new DataTable()
:
LS.DB.ExecuteDataset(@"SELECT tblAssets.AssetID, tsysAssetTypes.AssetTypename, tsysAssetTypes.AssetTypeIcon16 AS Icon, tblAssets.Assettype FROM tblAssets 
                                INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype WHERE tblAssets.AssetID = @assetid", LS.DB.NewDBParameter("@assetid", Request["assetid"]));
    // For example, assetid=12 with a matching asset takes AssetTypename, Icon and Assettype from
    // that row. With assetid=99 and no match, or no assetid at all, the values come from the
    // AssetTypename, icon and Assettype request values, and a key absent there yields null.
    var assetType = assetId.Rows.Count > 0 ? assetId.Rows[0]["AssetTypename"].ToString() : Request["AssetTypename"];
    var icon = assetId.Rows.Count > 0 ? assetId.Rows[0]["Icon"].ToString() : Request["icon"];
    var id = assetId.Rows.Count > 0 ? assetId.Rows[0]["Assettype"].ToString() : Request["Assettype"];
            __w.Write("\r\n\r\n<table id=\"generalsccminfocontent\" width=\"100%\" border=\"0\" cellpadding=\"3\"" +
                    " cellspacing=\"1\" style=\"border-collapse: collapse\">\r\n    <tbody>\r\n        <" +
                    "tr>\r\n            <td align=\"right\" valign=\"top\"><strong>Asset type:</stro" +
                    "ng>&nbsp;</td>\r\n            <td align=\"left\" class=\"stippel\">\r\n          " +
                    "      <span>\r\n                    <img alt=\"\" src=\"");
            // The icon URL is the path prefix, then images/, then the icon file name taken from
            // the lookup row or the icon request value.
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(icon));
            __w.Write("\" width=\"16\" height=\"16\" align=\"absbottom\"/>&nbsp;\r\n                 " +
                    "   <a href=\"");
            // Links to the report page. The title wraps the type name as All %20name%20 assets,
            // and @devicetype carries the Assettype value taken from the row or the request.
            __w.Write(LS.General.PathPrefix());
            __w.Write("Report/report.aspx?det=Web50getdevicebytype&title=All%20");
            __w.Write(HttpUtility.HtmlEncode(assetType));
            __w.Write("%20assets&@devicetype=");
            __w.Write(HttpUtility.HtmlEncode(id));
            __w.Write("\">");
            // The link text repeats the same type name used in the title.
            __w.Write(HttpUtility.HtmlEncode(assetType));
            __w.Write("</a>\r\n                </span>\r\n            </td>\r\n        </tr>\r\n      " +
                    "  <tr>\r\n            <td align=\"right\" valign=\"top\"><strong>Bios Serial Nu" +
                    "mber:</strong>&nbsp;</td>\r\n            <td align=\"left\" class=\"stippel\">\r\n  " +
                    "              <span>");
            // From here on, each row reads one property of sccmAssetInfo. None of these rows
            // depend on the assetid lookup above.
            __w.Write(HttpUtility.HtmlEncode(sccmAssetInfo.BiosSerialNumber));
            __w.Write("</span>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td align" +
                    "=\"right\" valign=\"top\"><strong>CPU Manufacturer:</strong>&nbsp;</td>\r\n         " +
                    "   <td align=\"left\" class=\"stippel\">\r\n                <span>");
            __w.Write(HttpUtility.HtmlEncode(sccmAssetInfo.CpuManufacturer));
            __w.Write("</span>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td align=\"r" +
                    "ight\" valign=\"top\"><strong>CSD Version:</strong>&nbsp;</td>\r\n            <td alig" +
                    "n=\"left\" class=\"stippel\">\r\n                <span>");
            __w.Write(HttpUtility.HtmlEncode(sccmAssetInfo.CsdVersion));
            __w.Write("</span>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td align=\"r" +
                    "ight\" valign=\"top\"><strong>Full Domain Name:</strong>&nbsp;</td>\r\n            <t" +
                    "d align=\"left\" class=\"stippel\">\r\n                <span>");
            __w.Write(HttpUtility.HtmlEncode(sccmAssetInfo.FullDomainName));
            __w.Write("</span>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td align=\"right" +
                    "\" valign=\"top\"><strong>IP Address:</strong>&nbsp;</td>\r\n            <td align=\"l" +
                    "eft\" class=\"stippel\">\r\n                <span>");
            __w.Write(HttpUtility.HtmlEncode(sccmAssetInfo.IpAddress));
            __w.Write("</span>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td align=\"right" +
                    "\" valign=\"top\"><strong>Last Scan Date:</strong>&nbsp;</td>\r\n            <td align=" +
                    "\"left\" class=\"stippel\">\r\n                <span>");
            // Formats the date with the current user's DateTimeFormat, so the same scan date can
            // appear differently for different users.
            __w.Write(HttpUtility.HtmlEncode(sccmAssetInfo.LastScanDate.ToString(LS.User.Current().DateTimeFormat)));
            __w.Write("</span>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td align=\"rig" +
                    "ht\" valign=\"top\"><strong>Name:</strong>&nbsp;</td>\r\n            <td align=\"left\" c" +
                    "lass=\"stippel\">\r\n                <span>");
            __w.Write(HttpUtility.HtmlEncode(sccmAssetInfo.Name));
            __w.Write("</span>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td align=\"righ" +
                    "t\" valign=\"top\"><strong>Norm Speed:</strong>&nbsp;</td>\r\n            <td align=\"l" +
                    "eft\" class=\"stippel\">\r\n                <span>");
            __w.Write(HttpUtility.HtmlEncode(sccmAssetInfo.NormSpeed));
            __w.Write("</span>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td align=\"right" +
                    "\" valign=\"top\"><strong>Number of Cores:</strong>&nbsp;</td>\r\n            <td alig" +
                    "n=\"left\" class=\"stippel\">\r\n                <span>");
            __w.Write(HttpUtility.HtmlEncode(sccmAssetInfo.NumberOfCores));
            __w.Write("</span>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td align=\"right" +
                    "\" valign=\"top\"><strong>Number of Processors:</strong>&nbsp;</td>\r\n            <t" +
                    "d align=\"left\" class=\"stippel\">\r\n                <span>");
            __w.Write(HttpUtility.HtmlEncode(sccmAssetInfo.NumberOfProcessors));
            __w.Write("</span>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td align=\"right" +
                    "\" valign=\"top\"><strong>OS Name and Version:</strong>&nbsp;</td>\r\n            <td a" +
                    "lign=\"left\" class=\"stippel\">\r\n                <span>");
            __w.Write(HttpUtility.HtmlEncode(sccmAssetInfo.OperatingSystemNameandVersion));
            __w.Write("</span>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td align=\"righ" +
                    "t\" valign=\"top\"><strong>OS Caption:</strong>&nbsp;</td>\r\n            <td align=\"l" +
                    "eft\" class=\"stippel\">\r\n                <span>");
            __w.Write(HttpUtility.HtmlEncode(sccmAssetInfo.OsCaption));
            __w.Write("</span>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td align=\"right" +
                    "\" valign=\"top\"><strong>OS Manufacturer:</strong>&nbsp;</td>\r\n            <td align" +
                    "=\"left\" class=\"stippel\">\r\n                <span>");
            __w.Write(HttpUtility.HtmlEncode(sccmAssetInfo.OsManufacturer));
            __w.Write("</span>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td align=\"righ" +
                    "t\" valign=\"top\"><strong>OS Name:</strong>&nbsp;</td>\r\n            <td align=\"left" +
                    "\" class=\"stippel\">\r\n                <span>");
            __w.Write(HttpUtility.HtmlEncode(sccmAssetInfo.OsName));
            __w.Write("</span>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td align=\"right" +
                    "\" valign=\"top\"><strong>OS Serial Number:</strong>&nbsp;</td>\r\n            <td alig" +
                    "n=\"left\" class=\"stippel\">\r\n                <span>");
            __w.Write(HttpUtility.HtmlEncode(sccmAssetInfo.OsSerialNumber));
            __w.Write("</span>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td align=\"right" +
                    "\" valign=\"top\"><strong>OS Version:</strong>&nbsp;</td>\r\n            <td align=\"le" +
                    "ft\" class=\"stippel\">\r\n                <span>");
            __w.Write(HttpUtility.HtmlEncode(sccmAssetInfo.OsVersion));
            __w.Write("</span>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td align=\"right" +
                    "\" valign=\"top\"><strong>PC Manufacturer:</strong>&nbsp;</td>\r\n            <td align" +
                    "=\"left\" class=\"stippel\">\r\n                <span>");
            __w.Write(HttpUtility.HtmlEncode(sccmAssetInfo.PcManufacturer));
            __w.Write("</span>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td align=\"righ" +
                    "t\" valign=\"top\"><strong>PC Model:</strong>&nbsp;</td>\r\n            <td align=\"left" +
                    "\" class=\"stippel\">\r\n                <span>");
            __w.Write(HttpUtility.HtmlEncode(sccmAssetInfo.PcModel));
            __w.Write("</span>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td align=\"right" +
                    "\" valign=\"top\"><strong>Resource Domain or Workgroup:</strong>&nbsp;</td>\r\n        " +
                    "    <td align=\"left\" class=\"stippel\">\r\n                <span>");
            __w.Write(HttpUtility.HtmlEncode(sccmAssetInfo.ResourceDomainORWorkgroup));
            __w.Write("</span>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td align=\"right" +
                    "\" valign=\"top\"><strong>Resource Id:</strong>&nbsp;</td>\r\n            <td align=\"le" +
                    "ft\" class=\"stippel\">\r\n                <span>");
            __w.Write(HttpUtility.HtmlEncode(sccmAssetInfo.ResourceId));
            __w.Write("</span>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td alig" +
                    "n=\"right\" valign=\"top\"><strong>Number of SCCM Network Adapters:</strong>&nbsp;</td" +
                    ">\r\n            <td align=\"left\" class=\"stippel\">\r\n                <span>");
            // Shows only how many SCCM network adapters the asset has, not any detail about them.
            __w.Write(HttpUtility.HtmlEncode(sccmAssetInfo.SccmNetworkAdapters.Count));
            __w.Write("</span>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td align=\"righ" +
                    "t\" valign=\"top\"><strong>SCCM Site Id:</strong>&nbsp;</td>\r\n            <td align=" +
                    "\"left\" class=\"stippel\">\r\n                <span>");
            __w.Write(HttpUtility.HtmlEncode(sccmAssetInfo.SccmSiteId));
            __w.Write("</span>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td align=\"right" +
                    "\" valign=\"top\"><strong>Software count:</strong>&nbsp;</td>\r\n            <td align=" +
                    "\"left\" class=\"stippel\">\r\n                <span>");
            // Likewise shows the number of entries in SccmSoftwares, not the software itself.
            __w.Write(HttpUtility.HtmlEncode(sccmAssetInfo.SccmSoftwares.Count));
            __w.Write("</span>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td align=\"righ" +
                    "t\" valign=\"top\"><strong>Total Physical Memory:</strong>&nbsp;</td>\r\n            <t" +
                    "d align=\"left\" class=\"stippel\">\r\n                <span>");
            // The memory value is turned into a string first, because
            // ConvertSizeToHumanReadableFormat takes a string. The second argument is passed as
            // false.
            __w.Write(HttpUtility.HtmlEncode(LS.General.ConvertSizeToHumanReadableFormat(sccmAssetInfo.TotalPhysicalMemory.ToString(), false)));
            // Closes the tbody and the table that were opened before the asset type row.
            __w.Write("</span>\r\n            </td>\r\n        </tr>\r\n    </tbody>\r\n</table>\r\n\r\n");
        }
        
        /// <summary>
        /// Order matters here. The base setup runs first, then the control tree installs the render
        /// delegate, then the file dependencies are attached, and validation is enabled last.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.asset_sccm_summarysections_generalsccminfo_aspx.__fileDependencies);
            // Enables validation of request input. Because this runs before rendering, the Request
            // reads for assetid, AssetTypename, icon and Assettype in the render method are
            // subject to it, and a value judged dangerous raises HttpRequestValidationException
            // instead of rendering.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 1153906106;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
