/*
 * Renders a page that lists the Linux software found on one asset, inside the asset.master layout.
 * FrameworkInitialize builds the control tree, which registers two content templates. Their render
 * delegates write the head block, which is a nonce-tagged script that reloads the page with the
 * chosen filter plus the table styles. They also write the detail block, which is a filter
 * dropdown followed by a table of software rows. Rows come from DsSoftware, the current filter
 * from SoftwareFilter, and optional columns are dropped through ColumnsToHide, all inherited from
 * softlinux. The file dependency list is built once per type into a static on first construction
 * and attached to each instance during initialization.
 */
namespace ASP {
    using Miletra;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Web;
    using System.Web.Script.Serialization;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// Adds the markup and render logic on top of softlinux, which supplies DsSoftware,
    /// SoftwareFilter, ColumnsToHide and DbObject; the IHttpHandler entry point only defers to the
    /// base page.
    /// </summary>
    public class softlinux_aspx : softlinux, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static flag guarding the one-time dependency setup in the constructor, so later
        /// instances reuse the list already built.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Wrapped dependency list shared by every instance; filled once in the constructor and
        /// attached to each instance in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public softlinux_aspx() {
            string[] dependencies;
            // Runs on every construction, unlike the block below, so each instance knows its own
            // app-relative location.
            this.AppRelativeVirtualPath = "~/softlinux.aspx";
            // Only the first instance builds the list; the static flag keeps its value for as long
            // as the type stays loaded.
            if ((softlinux_aspx.@__initialized == false)) {
                // Six entries: this page, both master pages and the three code-behind files.
                dependencies = new string[6];
                dependencies[0] = "~/softlinux.aspx";
                dependencies[1] = "~/asset.master";
                dependencies[2] = "~/asset.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                dependencies[5] = "~/softlinux.aspx.cs";
                // The list is stored before the flag is set, so a constructor that sees the flag
                // as true also finds the list already assigned.
                softlinux_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                softlinux_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            // The template gets no child controls, only a render delegate, so all its output comes
            // from __RenderContent1.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent1));
        }
        
        /// <summary>
        /// Writes the assethead content: an inline script that reacts to the filter dropdown, and
        /// the styles for the software table.
        /// </summary>
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, Control parameterContainer) {
            @__w.Write("\r\n    <script nonce=\"");
            // The nonce from the security headers lets this inline script run under the Content
            // Security Policy; it is HTML-encoded because it sits inside an attribute.
            @__w.Write(HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
            @__w.Write("\">\r\n        $(document).on(\"change\", \"#softwareFilter\", function (e) {\r\n       " +
                    "     window.location.href = \"");
            // The change handler navigates back to this page for the same AssetID with filter set
            // to the selected option's value, URL-encoding AssetID so it stays a single query
            // value inside the script string.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("softlinux.aspx?AssetID=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(Request["AssetID"]));
            @__w.Write("&filter=\" + e.target.value;\r\n            e.stopPropagation();\r\n        })\r\n    " +
                    "</script>\r\n    <style>\r\n        #softlinuxtable a \r\n        {\r\n         " +
                    "   color: var(--text-info);\r\n        }\r\n        #softlinuxtable a:hover \r\n       " +
                    " {\r\n            color: #ff6600;   \r\n        }\r\n        #softwareFilter {\r\n  " +
                    "          margin: 5px;\r\n        }\r\n        \r\n        #softlinuxtable thead td " +
                    "{\r\n            border-top: #CCCCCC 1px solid;\r\n        }\r\n    </style>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        /// <summary>
        /// Writes the assetdetail content: the filter dropdown every time, then either an
        /// empty-state message or the full software table.
        /// </summary>
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, Control parameterContainer) {
            @__w.Write("\r\n        <div>\r\n            <select id=\"softwareFilter\">\r\n                <opti" +
                    "on value=\"");
            // Each option's value is the integer of its LinuxSoftwareFilterType member, which the
            // head script appends as filter; the option equal to SoftwareFilter gets the selected
            // attribute, so after the reload the dropdown shows the filter in force.
            @__w.Write(HttpUtility.HtmlEncode((int) LS.Enums.LinuxSoftwareFilterType.All));
            @__w.Write("\" ");
            @__w.Write(HttpUtility.HtmlEncode(SoftwareFilter == LS.Enums.LinuxSoftwareFilterType.All ? "selected" : ""));
            @__w.Write(">\r\n                    Show All Software\r\n                </option>\r\n            " +
                    "    <option value=\"");
            @__w.Write(HttpUtility.HtmlEncode((int) LS.Enums.LinuxSoftwareFilterType.Packages));
            @__w.Write("\" ");
            @__w.Write(HttpUtility.HtmlEncode(SoftwareFilter == LS.Enums.LinuxSoftwareFilterType.Packages ? "selected" : ""));
            @__w.Write(">\r\n                    Show Packages Software\r\n                </option>\r\n      " +
                    "          <option value=\"");
            @__w.Write(HttpUtility.HtmlEncode((int) LS.Enums.LinuxSoftwareFilterType.Flatpak));
            @__w.Write("\" ");
            @__w.Write(HttpUtility.HtmlEncode(SoftwareFilter == LS.Enums.LinuxSoftwareFilterType.Flatpak ? "selected" : ""));
            @__w.Write(">\r\n                    Show Flatpak Software\r\n                </option>\r\n       " +
                    "         <option value=\"");
            @__w.Write(HttpUtility.HtmlEncode((int) LS.Enums.LinuxSoftwareFilterType.Snap));
            @__w.Write("\" ");
            @__w.Write(HttpUtility.HtmlEncode(SoftwareFilter == LS.Enums.LinuxSoftwareFilterType.Snap ? "selected" : ""));
            @__w.Write(">\r\n                    Show Snap Software\r\n                </option>\r\n             " +
                    "   <option value=\"");
            @__w.Write(HttpUtility.HtmlEncode((int) LS.Enums.LinuxSoftwareFilterType.Unbundled));
            @__w.Write("\" ");
            @__w.Write(HttpUtility.HtmlEncode(SoftwareFilter == LS.Enums.LinuxSoftwareFilterType.Unbundled ? "selected" : ""));
            @__w.Write(">\r\n                    Show Unbundled Software\r\n                </option>\r\n      " +
                    "      </select>\r\n        </div>\r\n    ");
            
            // With zero rows the dropdown has already been written, so the user can still switch
            // filters, but the early return skips the headers, the export links and the table.
            if (DsSoftware.Rows.Count== 0) {
            
            @__w.Write("\r\n    <div style=\"padding:8px\">No information found</div>\r\n ");

            return;
            }
            
            // The two leading blank header cells sit above the approval icon and disc icon cells
            // of each row.
            @__w.Write("\r\n    <table id=\"softlinuxtable\" width=\"100%\" border=\"0\" cellpadding=\"2\" cel" +
                    "lspacing=\"0\">\r\n        <thead>\r\n    <tr>\r\n        <td valign=\"middle\" class=" +
                    "\"tblcell\"></td>\r\n        <td valign=\"middle\" class=\"tblcell\"></td>\r\n      " +
                    "  <td valign=\"middle\" class=\"tblcell\">Software</td>\r\n        <td valign=\"middle" +
                    "\" class=\"tblcell\">Version</td>\r\n            ");
            // Each optional header checks ColumnsToHide with the same lowercase key as its row
            // cell further down; the two sets of checks must stay in step or headers and cells
            // shift out of line.
            if (!ColumnsToHide.Contains("type")) {
            @__w.Write("<td valign=\"middle\" class=\"tblcell\">Type</td>");
            }
 if (!ColumnsToHide.Contains("description")) {
            @__w.Write("<td valign=\"middle\" class=\"tblcell\">Description</td>");
            }
 if (!ColumnsToHide.Contains("size")) {
            @__w.Write("<td valign=\"middle\" class=\"tblcell\">Size</td>");
            }
 if (!ColumnsToHide.Contains("publisher")) {
            @__w.Write("<td valign=\"middle\" class=\"tblcell\">Publisher</td>");
            }
 if (!ColumnsToHide.Contains("architecture")) {
            @__w.Write("<td valign=\"middle\" class=\"tblcell\">Architecture</td>");
            }
 if (!ColumnsToHide.Contains("applicationid")) {
            @__w.Write("<td valign=\"middle\" class=\"tblcell\">Application Id</td>");
            }
 if (!ColumnsToHide.Contains("path")) {
            @__w.Write("<td valign=\"middle\" class=\"tblcell\">Path</td>");
            }
 if (!ColumnsToHide.Contains("installdate")) {
            @__w.Write("<td valign=\"middle\" class=\"tblcell\">Installed</td>");
            }
            // A blank header above the search-icon cell, then the export cell above the filler
            // column.
            @__w.Write("\r\n        <td valign=\"middle\" class=\"tblcell\"></td>\r\n        <td align=\"right" +
                    "\" valign=\"middle\" class=\"tblcell nowrap\">\r\n            &nbsp;\r\n            <a cla" +
                    "ss=\"clicklink exportlink\" href=\"");
            // Each export link passes DbObject as det, the asset id, and the filter as an integer,
            // so the export follows the filtered view; the three links differ only in the export
            // value (xls, csv, xml) and the icon.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("export.aspx?export=xls&amp;det=");
            @__w.Write(HttpUtility.HtmlEncode(DbObject));
            @__w.Write("&amp;@assetid=");
            @__w.Write(HttpUtility.HtmlEncode(Request["assetid"]));
            @__w.Write("&amp;@type=");
            @__w.Write(HttpUtility.HtmlEncode((int) SoftwareFilter));
            @__w.Write("\">\r\n                <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/excel.png\" border=\"0\" align=\"absbottom\" title=\"Export to Excel\" />\r\n    " +
                    "        </a>\r\n            &nbsp;\r\n            <a class=\"clicklink exportlink\" hr" +
                    "ef=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("export.aspx?export=csv&amp;det=");
            @__w.Write(HttpUtility.HtmlEncode(DbObject));
            @__w.Write("&amp;@assetid=");
            @__w.Write(HttpUtility.HtmlEncode(Request["assetid"]));
            @__w.Write("&amp;@type=");
            @__w.Write(HttpUtility.HtmlEncode((int) SoftwareFilter));
            @__w.Write("\">\r\n                <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/csv.png\" border=\"0\" align=\"absbottom\" title=\"Export to CSV\" />\r\n          " +
                    "  </a>\r\n            &nbsp;\r\n            <a class=\"clicklink exportlink\" href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("export.aspx?export=xml&amp;det=");
            @__w.Write(HttpUtility.HtmlEncode(DbObject));
            @__w.Write("&amp;@assetid=");
            @__w.Write(HttpUtility.HtmlEncode(Request["assetid"]));
            @__w.Write("&amp;@type=");
            @__w.Write(HttpUtility.HtmlEncode((int) SoftwareFilter));
            @__w.Write("\" >\r\n                <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/xml.png\" border=\"0\" align=\"absbottom\" title=\"Export to XML\" />\r\n            " +
                    "</a>\r\n            &nbsp;&nbsp;\r\n        </td>\r\n    </tr>\r\n\r\n        </thead>\r\n  " +
                    "    ");
            
    // i starts at 1, so the first row is odd and unstyled, while rows 2, 4, 6 and so on get class
    // ne for alternating shading.
    int i=1;
    foreach(DataRow d in DsSoftware.Rows) 
    {
            @__w.Write("\r\n      <tr ");
            if((i % 2) == 0) {
            @__w.Write("class=\"ne\"");
            }
            @__w.Write(">\r\n        <td width=\"10\" align=\"center\" valign=\"middle\" class=\"stippel\">");
            
                    // approved is compared as text: 0 shows the unrated icon, 1 the approved icon,
                    // and any other value, including DBNull which turns into an empty string, the
                    // not-approved icon.
                    if(d["approved"].ToString() == "0") {
                    
            @__w.Write("\r\n          <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/neutral.png\" title=\"Unrated\" hspace=\"1\" vspace=\"2\" />\r\n          ");

                    }  else if(d["approved"].ToString() == "1") {
                    
            @__w.Write("\r\n          <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/ok.png\" title=\"Approved\" hspace=\"1\" vspace=\"2\" />\r\n          ");

                    } else {
                    
            @__w.Write("\r\n          <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/nok.png\" title=\"Not approved\"  hspace=\"1\" vspace=\"2\"/>\r\n          ");

                    }
                    
            @__w.Write("\r\n        </td>\r\n        <td width=\"10\" align=\"center\" valign=\"middle\" " +
                    "class=\"stippel\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/disc-blue.png\" hspace=\"1\" /></td>\r\n        <td class=\"stippel\" style=\"" +
                    "white-space: nowrap\"><a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Report/report.aspx?det=Web50FindsoftwareFullLinux&amp;@soft=");
            // The software name is URL-encoded for both the query and the title parameter, while
            // the link text is HTML-encoded; the same name also feeds the search link at the end
            // of the row.
            @__w.Write(System.Web.HttpUtility.UrlEncode(d["software"].ToString()));
            @__w.Write("&amp;title=Software report for ");
            @__w.Write(System.Web.HttpUtility.UrlEncode(d["software"].ToString()));
            @__w.Write("\" class=\"clicklink\">");
            @__w.Write(HttpUtility.HtmlEncode(d["Software"]));
            @__w.Write("</a></td>\r\n        <td class=\"lef\" style=\"white-space: nowrap\"><a href=\"");
            @__w.Write(LS.General.PathPrefix());
            // The version link narrows the same report by adding the version as @v, and its title
            // carries both name and version.
            @__w.Write("Report/report.aspx?det=Web50FindsoftwareFullLinuxVersion&amp;@soft=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(d["software"].ToString()));
            @__w.Write("&amp;@v=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(d["version"].ToString()));
            @__w.Write("&amp;title=Software report for ");
            @__w.Write(System.Web.HttpUtility.UrlEncode(d["software"].ToString()));
            @__w.Write(" ");
            @__w.Write(System.Web.HttpUtility.UrlEncode(d["Version"].ToString()));
            @__w.Write("\" class=\"clicklink\">");
            @__w.Write(HttpUtility.HtmlEncode(d["Version"]));
            @__w.Write("</a></td>\r\n        ");
 // Optional cells follow the same order and keys as the headers above, so each hidden column drops
 // both its header and its cells.
 if (!ColumnsToHide.Contains("type")) {
            @__w.Write("<td class=\"lef\" style=\"white-space: nowrap\">");
            @__w.Write(HttpUtility.HtmlEncode(d["Type"]));
            @__w.Write("</td>");
            }
 if (!ColumnsToHide.Contains("description")) {
            @__w.Write("<td class=\"lef\" style=\"white-space: nowrap\">");
            @__w.Write(HttpUtility.HtmlEncode(d["Description"]));
            @__w.Write("</td>");
            }
 if (!ColumnsToHide.Contains("size")) {
            @__w.Write("<td class=\"lef\" style=\"white-space: nowrap\">");
            // Size is passed to ConvertSizeToHumanReadableFormat only when it is not DBNull; a
            // null size leaves the cell blank.
            @__w.Write(HttpUtility.HtmlEncode(d["Size"] != System.DBNull.Value ? LS.General.ConvertSizeToHumanReadableFormat(d["Size"].ToString(), true) : ""));
            @__w.Write(" </td>");
            }
 if (!ColumnsToHide.Contains("publisher")) {
            // The publisher cell links to a report of Linux software by that publisher, repeating
            // the name in the tooltip.
            @__w.Write("<td class=\"lef\" style=\"white-space: nowrap\"><a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Report/report.aspx?det=Web50FindLinuxSoftwareByPublisher&amp;@publisher=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(d["Publisher"].ToString()));
            @__w.Write("&amp;title=Linux Software by publisher ");
            @__w.Write(System.Web.HttpUtility.UrlEncode(d["Publisher"].ToString()));
            @__w.Write("\" class=\"clicklink\" title=\"");
            @__w.Write(HttpUtility.HtmlEncode(d["Publisher"]));
            @__w.Write("\">");
            @__w.Write(HttpUtility.HtmlEncode(d["Publisher"]));
            @__w.Write("</a></td>");
            }
 if (!ColumnsToHide.Contains("architecture")) {
            @__w.Write("<td class=\"lef\" style=\"white-space: nowrap\">");
            @__w.Write(HttpUtility.HtmlEncode(d["Architecture"]));
            @__w.Write("</td>");
            }
 if (!ColumnsToHide.Contains("applicationid")) {
            @__w.Write("<td class=\"lef\" style=\"white-space: nowrap\">");
            @__w.Write(HttpUtility.HtmlEncode(d["ApplicationId"]));
            @__w.Write("</td>");
            }
 if (!ColumnsToHide.Contains("path")) {
            @__w.Write("<td class=\"lef\" style=\"white-space: nowrap\">");
            @__w.Write(HttpUtility.HtmlEncode(d["Path"]));
            @__w.Write("</td>");
            }
 if (!ColumnsToHide.Contains("installdate")) {
            @__w.Write("<td class=\"lef\" style=\"white-space: nowrap\">");
            
                            // The string cast throws when installdate holds a non-string value,
                            // and the empty catch then leaves the cell blank instead of ending the
                            // render; null and empty strings are skipped before anything is
                            // written.
                            try{
                                if(d["installdate"] != System.DBNull.Value && (string)d["installdate"] != "") {
                            
            @__w.Write(HttpUtility.HtmlEncode(d["installdate"].ToString()));

                                }
                            }
                            catch
                            {}
            // Written outside the try so the cell is closed whether or not a date was printed.
            @__w.Write("</td>");
                        
            }
            // The final two cells are a search link for the software name that opens in a new tab,
            // and a filler cell at 100% width that keeps the data columns at their content width.
            @__w.Write("\r\n        <td width=\"10\" align=\"center\" valign=\"middle\" class=\"stippel\"><a hr" +
                    "ef=\"https://www.google.com/search?q=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(d["software"].ToString()));
            @__w.Write("\" target=\"_blank\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/google10.png\" title=\"Google software\" border=\"0\" /></a></td>\r\n        <" +
                    "td class=\"lef\" width=\"100%\">&nbsp;</td>\r\n      </tr>\r\n      ");

    // The counter advances once per row, after all its cells, and drives the shading test at the
    // top of the loop.
    i++;}
            
            // Closes the table; the thead opened earlier is closed before the first row, and the
            // rows sit directly in the table.
            @__w.Write("\r\n  </table>");
            
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(softlinux_aspx @__ctrl) {
            // The parser accessor is used only to add the literal whitespace children at the end.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The master is set before the content templates are added, and the names assethead
            // and assetdetail must match placeholders in asset.master for the two blocks to
            // appear.
            @__ctrl.MasterPageFile = "~/asset.master";
            // View state is off, so nothing is posted back; every request rebuilds the page from
            // the data and the query string.
            @__ctrl.EnableViewState = false;
            @__ctrl.Title = "";
            // Culture is set up while the tree is built and before the templates are registered.
            this.@InitializeCulture();
            // Only the templates are registered here; their render methods run later, when the
            // master renders its placeholders.
            this.@AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            this.@AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            // Whitespace outside the content regions becomes literal children of the page.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base setup runs first, then the tree, then the shared dependencies;
            // ValidateInput is called last so request values read later, such as AssetID in the
            // render methods, are validated when they are accessed.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(softlinux_aspx.@__fileDependencies);
            this.@Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns the same constant for every instance; nothing else in this class derives it.
            return -1807704369;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Request handling is left entirely to the base page, which drives the lifecycle that
            // ends in the render delegates above.
            base.ProcessRequest(context);
        }
    }
}
