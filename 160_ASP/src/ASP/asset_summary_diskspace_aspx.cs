/*
 * Renders the hard-disk cell of an asset summary from the DsDiskspace table, set up the same way
 * as the other summary pages. For each drive it writes an icon, the encoded caption and volume
 * name. Then it writes either a usage bar with a "free of" label or just the total size, depending
 * on which numbers parse. An empty table produces no output.
 */
namespace ASP {
    using LS;
    using System;
    using System.Data;
    using System.Diagnostics;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    public class asset_summary_diskspace_aspx : global::Asset_Summary_Diskspace, System.Web.IHttpHandler {
        
        private static bool __initialized;
        
        private static object __fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public asset_summary_diskspace_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Asset/Summary/Diskspace.aspx";
            // The first construction builds and stores the dependency list; every later instance
            // only sets its virtual path.
            if ((global::ASP.asset_summary_diskspace_aspx.__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/Asset/Summary/Diskspace.aspx";
                dependencies[1] = "~/Asset/Summary/Diskspace.aspx.cs";
                global::ASP.asset_summary_diskspace_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.asset_summary_diskspace_aspx.__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.asset_summary_diskspace_aspx __ctrl) {
            __ctrl.EnableViewState = false;
            this.InitializeCulture();
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
    // Zero rows means no label and no cell at all. DsDiskspace itself must not be null, since Rows
    // is read directly.
    if ((this.DsDiskspace.Rows.Count != 0)) {
        
    // The fragment starts with bare td cells, a label cell and a data cell, so it has to sit
    // inside a table row.
    __w.Write(@"
    <td align=""right"" valign=""top"" ><b>Harddisk:</b>&nbsp;</td>
    <td align=""left"" style=""white-space: wrap;max-width:300px; word-break: break-all;"">
        ");
    
            // One block per drive row, stacked in the same cell. The caption and lastchanged
            // values are HTML-encoded before writing.
            foreach (DataRow dr in this.DsDiskspace.Rows) {
                
    __w.Write("\r\n            <img align=\"absbottom\" alt=\"\" height=\"16\"  src=\"");
    __w.Write(LS.General.PathPrefix());
    __w.Write("images/drives.png\"  width=\"16\" /> ");
    __w.Write(HttpUtility.HtmlEncode(dr["caption"]));
    __w.Write(" \r\n            ");
    // The volume name is written only when its text is not empty, followed by a space.
    if ((dr["volumename"].ToString() != "")) {
                __w.Write(HttpUtility.HtmlEncode(dr["volumename"]));
                
    __w.Write(" ");
    }
                double size = 0;
                double free = 0;
                // If size does not parse as a double, the drive shows only its caption and volume
                // name, with no size information.
                if (Double.TryParse(dr["size"].ToString(), out size)) {
                    if (Double.TryParse(dr["freespace"].ToString(), out free)) {
                        
    __w.Write("\r\n                    <br/>\r\n                    <table border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n                        <tr>\r\n                            <td>\r\n                                <table width=\"140\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n                                    <tr>\r\n                                        <td>\r\n                                            <div style=\"border-top:solid 1px #b2b2b2;border-bottom:solid 1px #8c8c8c;border-left:solid 1px #b2b2b2;border-right:solid 1px #b2b2b2; height: 10px;\">\r\n                                                <img alt=\"\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/");
                        // Red when free space is under 10% of size, otherwise blue. With size 100
                        // and free 5, 5 < 10 gives diskred; with size 500 and free 120, 120 < 50
                        // is false, giving diskblue.
                        __w.Write(HttpUtility.HtmlEncode(free < size * 0.1 ? "diskred" : "diskblue"));
                        __w.Write(".png\" style=\"float: left;\" \r\n                                                    width=\"");
                        // The bar is scaled to the 140-pixel outer table by the used fraction. For
                        // size 500 and free 120: (500-120)/500*140 = 106.4, which rounds to 106.
                        __w.Write(Math.Round((size - free) / size * 140, 0));
                        __w.Write("\" height=\"10\" title=\"");
                        // The bar's tooltip shows the row's lastchanged value.
                        __w.Write(HttpUtility.HtmlEncode(dr["lastchanged"]));
                        __w.Write("\"/>\r\n                                            </div>\r\n                                        </td>\r\n                                    </tr>\r\n                                </table>\r\n                            </td>\r\n                            <td><span class=\"sml\">&nbsp;");
                        // Both labels reuse the original column text, not the parsed doubles,
                        // formatted by ConvertSizeToHumanReadableFormat.
                        __w.Write(LS.General.ConvertSizeToHumanReadableFormat(dr["freespace"].ToString(), true));
                        __w.Write(" free of ");
                        __w.Write(LS.General.ConvertSizeToHumanReadableFormat(dr["size"].ToString(), true));
                        __w.Write("</span></td>\r\n                        </tr>\r\n                    </table>\r\n                ");
                    }
                    else {
                        
    // Free space did not parse, so only the total size is shown, with no bar.
    __w.Write("\r\n                    &nbsp;");
                        __w.Write(LS.General.ConvertSizeToHumanReadableFormat(dr["size"].ToString(), true));
                        
    __w.Write("\r\n                ");
                    }
                }
            }
            
    __w.Write("\r\n    </td>\r\n");
    }

        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // Base setup first, then the render delegate and dependencies, then request input
            // validation for later reads.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.asset_summary_diskspace_aspx.__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 492426376;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
