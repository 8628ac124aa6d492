/*
 * Renders the Linux software inventory of one asset in the asset.master layout across two content
 * areas. "assethead" gets a script that reloads the page when the filter select changes, plus
 * table styles. "assetdetail" gets a select with one option per LS.Enums.LinuxSoftwareFilterType
 * member, then either a "No information found" notice or a table built from DsSoftware whose
 * optional columns are skipped for keys in ColumnsToHide. The constructor stores file dependencies
 * once per class, FrameworkInitialize registers both template builders, and their render delegates
 * write all markup from the inherited SoftwareFilter, ColumnsToHide, DbObject and DsSoftware.
 */
namespace ASP
{
    using System;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.IO;
    using System.Security;
    using System.Security.Cryptography;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Configuration;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;


    /// <summary>
    /// The base class softlinux supplies DsSoftware, SoftwareFilter, ColumnsToHide and DbObject;
    /// they must be set before rendering, since the detail area reads them without null checks.
    /// </summary>
    public class softlinux_aspx : global::softlinux, System.Web.IHttpHandler {
        /// <summary>
        /// Shared flag set once after __fileDependencies is assigned, so only the first
        /// construction builds the dependency list.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Built once in the constructor and added to every instance in FrameworkInitialize;
        /// ASP.NET treats a change in any listed file as a reason to rebuild the page.
        /// </summary>
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public softlinux_aspx() {
            string[] dependencies;
            // Assigned on every instance before the one-time check, since each page object needs
            // its own path.
            this.AppRelativeVirtualPath = "~/softlinux.aspx";
            if ((ASP.softlinux_aspx.@__initialized == false)) {
                // Lists the page, its code-behind, asset.master and main.master with their
                // code-behind files.
                dependencies = new string[6];
                dependencies[0] = "~/softlinux.aspx";
                dependencies[1] = "~/asset.master";
                dependencies[2] = "~/asset.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                dependencies[5] = "~/softlinux.aspx.cs";
                ASP.softlinux_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.softlinux_aspx.@__initialized = true;
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            System.Web.UI.Control @__parser = @__ctrl;
            // No child controls are added; the whole head area comes from __RenderContent1.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent1));
        }

        /// <summary>
        /// The script listens on document for change events from #softwareFilter and navigates to
        /// softlinux.aspx with AssetID and filter set to the chosen option value, which is the
        /// integer form of a filter type; stopPropagation keeps the event from bubbling further.
        /// The style block colours the table links and adds a top border to the header cells.
        /// </summary>
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    <script>\r\n        $(document).on(\"change\", \"#softwareFilter\", function (e) {\r\n           " +
                    " window.location.href = \"");
            
            #line 9 "softlinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("softlinux.aspx?AssetID=");
            
            #line 9 "softlinux.aspx"
                                                                    // AssetID is URL-encoded because it lands inside a
                                                                    // JavaScript string, so a quote in it becomes %22
                                                                    // instead of ending the string; a missing AssetID
                                                                    // encodes to nothing and the URL carries an empty
                                                                    // AssetID.
                                                                    @__w.Write(HttpUtility.UrlEncode(Request["AssetID"]));
            
            #line default
            #line hidden
            @__w.Write("&filter=\" + e.target.value;\r\n            e.stopPropagation();\r\n        })\r\n    </script" +
                    ">\r\n    <style>\r\n        #softlinuxtable a \r\n        {\r\n            color: var(--text-in" +
                    "fo);\r\n        }\r\n        #softlinuxtable a:hover \r\n        {\r\n            color: #ff66" +
                    "00;   \r\n        }\r\n        #softwareFilter {\r\n            margin: 5px;\r\n        }" +
                    "\r\n        \r\n        #softlinuxtable thead td {\r\n            border-top: #CCCCCC 1px so" +
                    "lid;\r\n        }\r\n    </style>\r\n");
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            System.Web.UI.Control @__parser = @__ctrl;
            // The detail container gets no children either; the select and the table are plain
            // markup written by __RenderContent2, so no server-side control state is involved.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }

        /// <summary>
        /// Writes the filter select, then either the empty notice or the full table; header cells
        /// and body cells of optional columns test the same ColumnsToHide keys, which keeps each
        /// row's cells under the matching headings.
        /// </summary>
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n        <div>\r\n            <select id=\"softwareFilter\">\r\n                <option va" +
                    "lue=\"");
            
            #line 114 "softlinux.aspx"
                     // Option values are the integer values of the enum members; this integer is
                     // what the head script sends as filter and what the export links send as
                     // @type.
                     @__w.Write(HttpUtility.HtmlEncode((int)LS.Enums.LinuxSoftwareFilterType.All));
            
            #line default
            #line hidden
            @__w.Write("\" ");
            
            #line 114 "softlinux.aspx"
                                                                                                        // "selected" is written for the option whose member
                                                                                                        // equals SoftwareFilter; if SoftwareFilter equals
                                                                                                        // none of the five, no option is marked and the
                                                                                                        // browser shows the first one.
                                                                                                        @__w.Write(HttpUtility.HtmlEncode(SoftwareFilter == LS.Enums.LinuxSoftwareFilterType.All ? "selected" : ""));
            
            #line default
            #line hidden
            @__w.Write(">\r\n                    Show All Software\r\n                </option>\r\n                <o" +
                    "ption value=\"");
            
            #line 117 "softlinux.aspx"
                           // The Packages, Flatpak, Snap and Unbundled options repeat the same
                           // pattern: the member's integer value, then "selected" when it is the
                           // current filter.
                           @__w.Write(HttpUtility.HtmlEncode((int)LS.Enums.LinuxSoftwareFilterType.Packages));
            
            #line default
            #line hidden
            @__w.Write("\" ");
            
            #line 117 "softlinux.aspx"
                                                                                                                    @__w.Write(HttpUtility.HtmlEncode(SoftwareFilter == LS.Enums.LinuxSoftwareFilterType.Packages ? "selected" : ""));
            
            #line default
            #line hidden
            @__w.Write(">\r\n                    Show Packages Software\r\n                </option>\r\n         " +
                    "       <option value=\"");
            
            #line 120 "softlinux.aspx"
                           @__w.Write(HttpUtility.HtmlEncode((int)LS.Enums.LinuxSoftwareFilterType.Flatpak));
            
            #line default
            #line hidden
            @__w.Write("\" ");
            
            #line 120 "softlinux.aspx"
                                                                                                                    @__w.Write(HttpUtility.HtmlEncode(SoftwareFilter == LS.Enums.LinuxSoftwareFilterType.Flatpak ? "selected" : ""));
            
            #line default
            #line hidden
            @__w.Write(">\r\n                    Show Flatpak Software\r\n                </option>\r\n             " +
                    "   <option value=\"");
            
            #line 123 "softlinux.aspx"
                           @__w.Write(HttpUtility.HtmlEncode((int)LS.Enums.LinuxSoftwareFilterType.Snap));
            
            #line default
            #line hidden
            @__w.Write("\" ");
            
            #line 123 "softlinux.aspx"
                                                                                                               @__w.Write(HttpUtility.HtmlEncode(SoftwareFilter == LS.Enums.LinuxSoftwareFilterType.Snap ? "selected" : ""));
            
            #line default
            #line hidden
            @__w.Write(">\r\n                    Show Snap Software\r\n                </option>\r\n              " +
                    "  <option value=\"");
            
            #line 126 "softlinux.aspx"
                           @__w.Write(HttpUtility.HtmlEncode((int)LS.Enums.LinuxSoftwareFilterType.Unbundled));
            
            #line default
            #line hidden
            @__w.Write("\" ");
            
            #line 126 "softlinux.aspx"
                                                                                                                    @__w.Write(HttpUtility.HtmlEncode(SoftwareFilter == LS.Enums.LinuxSoftwareFilterType.Unbundled ? "selected" : ""));
            
            #line default
            #line hidden
            @__w.Write(">\r\n                    Show Unbundled Software\r\n                </option>\r\n          " +
                    "  </select>\r\n        </div>\r\n    ");
            
            #line 130 "softlinux.aspx"
   // With no rows the notice is written and the render delegate returns, so the table, its export
   // links and its closing tag are never written; the select above stays visible so another filter
   // can be chosen.
   if (DsSoftware.Rows.Count == 0) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n    <div style=\"padding:8px\">No information found</div>\r\n ");
            
            #line 132 "softlinux.aspx"
            return;
    } 
            
            #line default
            #line hidden
            // The header starts with two unlabeled cells above each row's approval and disc icons,
            // then the always-shown Software and Version headings.
            @__w.Write("\r\n    <table id=\"softlinuxtable\" width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing" +
                    "=\"0\">\r\n        <thead>\r\n    <tr>\r\n        <td valign=\"middle\" class=\"tblcell\"></" +
                    "td>\r\n        <td valign=\"middle\" class=\"tblcell\"></td>\r\n        <td valign=\"middle\"" +
                    " class=\"tblcell\">Software</td>\r\n        <td valign=\"middle\" class=\"tblcell\">Version</" +
                    "td>\r\n            ");
            
            #line 138 "softlinux.aspx"
             // Each optional heading is left out when its lowercase key is in ColumnsToHide; the
             // row code below tests the same keys in the same order, so a new optional column
             // needs matching checks in both places.
             if(!ColumnsToHide.Contains("type")){
            
            #line default
            #line hidden
            @__w.Write("<td valign=\"middle\" class=\"tblcell\">Type</td>");
            
            #line 138 "softlinux.aspx"
                                                                                                                    }
            
            #line default
            #line hidden
            
            #line 139 "softlinux.aspx"
             if(!ColumnsToHide.Contains("description")){
            
            #line default
            #line hidden
            @__w.Write("<td valign=\"middle\" class=\"tblcell\">Description</td>");
            
            #line 139 "softlinux.aspx"
                                                                                                                               }
            
            #line default
            #line hidden
            
            #line 140 "softlinux.aspx"
             if(!ColumnsToHide.Contains("size")){
            
            #line default
            #line hidden
            @__w.Write("<td valign=\"middle\" class=\"tblcell\">Size</td>");
            
            #line 140 "softlinux.aspx"
                                                                                                                    }
            
            #line default
            #line hidden
            
            #line 141 "softlinux.aspx"
             if(!ColumnsToHide.Contains("publisher")){
            
            #line default
            #line hidden
            @__w.Write("<td valign=\"middle\" class=\"tblcell\">Publisher</td>");
            
            #line 141 "softlinux.aspx"
                                                                                                                       }
            
            #line default
            #line hidden
            
            #line 142 "softlinux.aspx"
             if(!ColumnsToHide.Contains("architecture")){
            
            #line default
            #line hidden
            @__w.Write("<td valign=\"middle\" class=\"tblcell\">Architecture</td>");
            
            #line 142 "softlinux.aspx"
                                                                                                                          }
            
            #line default
            #line hidden
            
            #line 143 "softlinux.aspx"
             if(!ColumnsToHide.Contains("applicationid")){
            
            #line default
            #line hidden
            @__w.Write("<td valign=\"middle\" class=\"tblcell\">Application Id</td>");
            
            #line 143 "softlinux.aspx"
                                                                                                                                }
            
            #line default
            #line hidden
            
            #line 144 "softlinux.aspx"
             if(!ColumnsToHide.Contains("path")){
            
            #line default
            #line hidden
            @__w.Write("<td valign=\"middle\" class=\"tblcell\">Path</td>");
            
            #line 144 "softlinux.aspx"
                                                                                                                    }
            
            #line default
            #line hidden
            
            #line 145 "softlinux.aspx"
             if(!ColumnsToHide.Contains("installdate")){
            
            #line default
            #line hidden
            @__w.Write("<td valign=\"middle\" class=\"tblcell\">Installed</td>");
            
            #line 145 "softlinux.aspx"
                                                                                                                             }
            
            #line default
            #line hidden
            // The header ends with an empty cell above each row's Google icon and a right-aligned
            // cell holding the three export links.
            @__w.Write("\r\n        <td valign=\"middle\" class=\"tblcell\"></td>\r\n        <td align=\"right\" vali" +
                    "gn=\"middle\" class=\"tblcell nowrap\">\r\n            &nbsp;\r\n            <a class=\"click" +
                    "link exportlink\" href=\"");
            
            #line 148 "softlinux.aspx"
                                             @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Export links target export.aspx with det set to DbObject, @assetid from the request
            // and @type as the integer filter, so an export contains the same filtered list;
            // "&amp;" is the HTML form of the ampersand inside the attribute.
            @__w.Write("export.aspx?export=xls&amp;det=");
            
            #line 148 "softlinux.aspx"
                                                                                                 // DbObject and the request assetid are HTML-encoded
                                                                                                 // because they are written into an href attribute.
                                                                                                 @__w.Write(HttpUtility.HtmlEncode(DbObject));
            
            #line default
            #line hidden
            @__w.Write("&amp;@assetid=");
            
            #line 148 "softlinux.aspx"
                                                                                                                                    @__w.Write(HttpUtility.HtmlEncode(Request["assetid"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;@type=");
            
            #line 148 "softlinux.aspx"
                                                                                                                                                          @__w.Write(HttpUtility.HtmlEncode((int)SoftwareFilter));
            
            #line default
            #line hidden
            @__w.Write("\">\r\n                <img src=\"");
            
            #line 149 "softlinux.aspx"
                      @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/excel.png\" border=\"0\" align=\"absbottom\" title=\"Export to Excel\" />\r\n     " +
                    "       </a>\r\n            &nbsp;\r\n            <a class=\"clicklink exportlink\" href=\"" +
                    "");
            
            #line 152 "softlinux.aspx"
                                             // The CSV link differs from the Excel link only in
                                             // export=csv; det, @assetid and @type are the same.
                                             @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("export.aspx?export=csv&amp;det=");
            
            #line 152 "softlinux.aspx"
                                                                                                 @__w.Write(HttpUtility.HtmlEncode(DbObject));
            
            #line default
            #line hidden
            @__w.Write("&amp;@assetid=");
            
            #line 152 "softlinux.aspx"
                                                                                                                                    @__w.Write(HttpUtility.HtmlEncode(Request["assetid"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;@type=");
            
            #line 152 "softlinux.aspx"
                                                                                                                                                          @__w.Write(HttpUtility.HtmlEncode((int)SoftwareFilter));
            
            #line default
            #line hidden
            @__w.Write("\">\r\n                <img src=\"");
            
            #line 153 "softlinux.aspx"
                      @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/csv.png\" border=\"0\" align=\"absbottom\" title=\"Export to CSV\" />\r\n            " +
                    "</a>\r\n            &nbsp;\r\n            <a class=\"clicklink exportlink\" href=\"");
            
            #line 156 "softlinux.aspx"
                                             // The XML link uses export=xml with the same three
                                             // parameters.
                                             @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("export.aspx?export=xml&amp;det=");
            
            #line 156 "softlinux.aspx"
                                                                                                 @__w.Write(HttpUtility.HtmlEncode(DbObject));
            
            #line default
            #line hidden
            @__w.Write("&amp;@assetid=");
            
            #line 156 "softlinux.aspx"
                                                                                                                                    @__w.Write(HttpUtility.HtmlEncode(Request["assetid"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;@type=");
            
            #line 156 "softlinux.aspx"
                                                                                                                                                          @__w.Write(HttpUtility.HtmlEncode((int)SoftwareFilter));
            
            #line default
            #line hidden
            @__w.Write("\" >\r\n                <img src=\"");
            
            #line 157 "softlinux.aspx"
                      @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/xml.png\" border=\"0\" align=\"absbottom\" title=\"Export to XML\" />\r\n           " +
                    " </a>\r\n            &nbsp;&nbsp;\r\n        </td>\r\n    </tr>\r\n\r\n        </thead>\r\n      ");
            
            #line 166 "softlinux.aspx"
    // i numbers the rows from 1 and drives the alternating row class.
    int i = 1;
            
            #line default
            #line hidden
            
            #line 167 "softlinux.aspx"
     // Rows are written in the order DsSoftware holds them; nothing here sorts them.
     foreach(DataRow dr in DsSoftware.Rows) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n      <tr ");
            
            #line 168 "softlinux.aspx"
       // Even-numbered rows get class "ne": rows 2 and 4 carry it, rows 1 and 3 have no class.
       if ((i % 2)==0) {
            
            #line default
            #line hidden
            @__w.Write("class=\"ne\"");
            
            #line 168 "softlinux.aspx"
                             }
            
            #line default
            #line hidden
            @__w.Write(">\r\n        <td width=\"10\" align=\"center\" valign=\"middle\" class=\"stippel\">");
            
            #line 169 "softlinux.aspx"
         // approved "0" shows the unrated icon, "1" the approved icon, and any other value, DBNull
         // included, the not-approved icon.
         if (dr["approved"].ToString() == "0") {
            
            #line default
            #line hidden
            @__w.Write("\r\n          <img src=\"");
            
            #line 170 "softlinux.aspx"
                     @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/neutral.png\" title=\"Unrated\" hspace=\"1\" vspace=\"2\" />\r\n          ");
            
            #line 171 "softlinux.aspx"
        } else if (dr["approved"].ToString() == "1") {
            
            #line default
            #line hidden
            @__w.Write("\r\n          <img src=\"");
            
            #line 172 "softlinux.aspx"
                     @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/ok.png\" title=\"Approved\" hspace=\"1\" vspace=\"2\" />\r\n          ");
            
            #line 173 "softlinux.aspx"
        } else {
            
            #line default
            #line hidden
            @__w.Write("\r\n          <img src=\"");
            
            #line 174 "softlinux.aspx"
                     @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/nok.png\" title=\"Not approved\"  hspace=\"1\" vspace=\"2\"/>\r\n          ");
            
            #line 175 "softlinux.aspx"
        }
            
            #line default
            #line hidden
            @__w.Write("\r\n        </td>\r\n        <td width=\"10\" align=\"center\" valign=\"middle\" class=" +
                    "\"stippel\"><img src=\"");
            
            #line 177 "softlinux.aspx"
                                   @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/disc-blue.png\" hspace=\"1\" /></td>\r\n        <td class=\"stippel\" style=\"white-s" +
                    "pace: nowrap\"><a href=\"");
            
            #line 178 "softlinux.aspx"
                                      // The software name links to the Web50FindsoftwareFullLinux
                                      // report with @soft and title both URL-encoded; DataRow name
                                      // lookup falls back to case-insensitive matching, so
                                      // "software" and "Software" read the same column when the
                                      // table has only one such name.
                                      @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Report/report.aspx?det=Web50FindsoftwareFullLinux&amp;@soft=");
            
            #line 178 "softlinux.aspx"
                                                                                                                                                                                            @__w.Write(HttpUtility.UrlEncode(dr["software"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("&amp;title=Software report for ");
            
            #line 178 "softlinux.aspx"
                                                                                                                                                                                                                                                                       @__w.Write(HttpUtility.UrlEncode(dr["software"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"clicklink\">");
            
            #line 178 "softlinux.aspx"
                                                                                                                                                                                                                                                                                                                   // The visible link text is HTML-encoded separately,
                                                                                                                                                                                                                                                                                                                   // since URL encoding covers only the query string
                                                                                                                                                                                                                                                                                                                   // and element content needs HTML encoding.
                                                                                                                                                                                                                                                                                                                   @__w.Write(HttpUtility.HtmlEncode(dr["Software"]));
            
            #line default
            #line hidden
            @__w.Write("</a></td>\r\n        <td class=\"lef\" style=\"white-space: nowrap\"><a href=\"");
            
            #line 179 "softlinux.aspx"
                                                    @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The version links to the Web50FindsoftwareFullLinuxVersion report filtered by both
            // @soft and @v; the title joins the encoded name and version with a space, e.g.
            // "Software report for A 1.0".
            @__w.Write("Report/report.aspx?det=Web50FindsoftwareFullLinuxVersion&amp;@soft=");
            
            #line 179 "softlinux.aspx"
                                                                                                                                                                                                                                  @__w.Write(HttpUtility.UrlEncode(dr["software"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("&amp;@v=");
            
            #line 179 "softlinux.aspx"
                                                                                                                                                                                                                                                                                @__w.Write(HttpUtility.UrlEncode(dr["version"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("&amp;title=Software report for ");
            
            #line 179 "softlinux.aspx"
                                                                                                                                                                                                                                                                                                                            @__w.Write(HttpUtility.UrlEncode(dr["software"].ToString()));
            
            #line default
            #line hidden
            @__w.Write(" ");
            
            #line 179 "softlinux.aspx"
                                                                                                                                                                                                                                                                                                                                                                           @__w.Write(HttpUtility.UrlEncode(dr["Version"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"clicklink\">");
            
            #line 179 "softlinux.aspx"
                                                                                                                                                                                                                                                                                                                                                                                                                        @__w.Write(HttpUtility.HtmlEncode(dr["Version"]));
            
            #line default
            #line hidden
            @__w.Write("</a></td>\r\n        ");
            
            #line 180 "softlinux.aspx"
         // Type cell, written only when "type" is not hidden, mirroring the header check.
         if(!ColumnsToHide.Contains("type")){
            
            #line default
            #line hidden
            @__w.Write("<td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 180 "softlinux.aspx"
                                                                                                         @__w.Write(HttpUtility.HtmlEncode(dr["Type"]));
            
            #line default
            #line hidden
            @__w.Write("</td>");
            
            #line 180 "softlinux.aspx"
                                                                                                                                                            }
            
            #line default
            #line hidden
            
            #line 181 "softlinux.aspx"
         if(!ColumnsToHide.Contains("description")){
            
            #line default
            #line hidden
            @__w.Write("<td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 181 "softlinux.aspx"
                                                                                                         // The description is written whole inside a
                                                                                                         // white-space nowrap cell, so long text widens the
                                                                                                         // table rather than wrapping.
                                                                                                         @__w.Write(HttpUtility.HtmlEncode(dr["Description"]));
            
            #line default
            #line hidden
            @__w.Write("</td>");
            
            #line 181 "softlinux.aspx"
                                                                                                                                                                     }
            
            #line default
            #line hidden
            
            #line 182 "softlinux.aspx"
         if(!ColumnsToHide.Contains("size")){
            
            #line default
            #line hidden
            @__w.Write("<td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 182 "softlinux.aspx"
                                                                                                         // A DBNull size yields an empty cell; otherwise the
                                                                                                         // size text goes to
                                                                                                         // LS.General.ConvertSizeToHumanReadableFormat with
                                                                                                         // true as its second argument, and the result is
                                                                                                         // HTML-encoded.
                                                                                                         @__w.Write(HttpUtility.HtmlEncode(dr["Size"] != DBNull.Value ? LS.General.ConvertSizeToHumanReadableFormat(dr["Size"].ToString(), true) : ""));
            
            #line default
            #line hidden
            @__w.Write(" </td>");
            
            #line 182 "softlinux.aspx"
                                                                                                                                                                                                         }
            
            #line default
            #line hidden
            
            #line 183 "softlinux.aspx"
         if(!ColumnsToHide.Contains("publisher")){
            
            #line default
            #line hidden
            // The publisher links to the Web50FindLinuxSoftwareByPublisher report; the name is
            // URL-encoded for the query and title parameters and HTML-encoded both for the title
            // attribute, which shows it as a tooltip, and for the link text.
            @__w.Write("<td class=\"lef\" style=\"white-space: nowrap\"><a href=\"");
            
            #line 183 "softlinux.aspx"
                                                          @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Report/report.aspx?det=Web50FindLinuxSoftwareByPublisher&amp;@publisher=");
            
            #line 183 "softlinux.aspx"
                                                                                                                                                                       @__w.Write(HttpUtility.UrlEncode(dr["Publisher"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("&amp;title=Linux Software by publisher ");
            
            #line 183 "softlinux.aspx"
                                                                                                                                                                                                                         @__w.Write(HttpUtility.UrlEncode(dr["Publisher"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"clicklink\" title=\"");
            
            #line 183 "softlinux.aspx"
                                                                                                                                                                                                                                                                                          @__w.Write(HttpUtility.HtmlEncode(dr["Publisher"]));
            
            #line default
            #line hidden
            @__w.Write("\">");
            
            #line 183 "softlinux.aspx"
                                                                                                                                                                                                                                                                                                                                 @__w.Write(HttpUtility.HtmlEncode(dr["Publisher"]));
            
            #line default
            #line hidden
            @__w.Write("</a></td>");
            
            #line 183 "softlinux.aspx"
                                                                                                                                                                                                                                                                                                                                                            }
            
            #line default
            #line hidden
            
            #line 184 "softlinux.aspx"
         // The architecture, application id and path cells follow the same pattern: each value is
         // HTML-encoded and written only when its key is not in ColumnsToHide.
         if(!ColumnsToHide.Contains("architecture")){
            
            #line default
            #line hidden
            @__w.Write("<td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 184 "softlinux.aspx"
                                                                                                         @__w.Write(HttpUtility.HtmlEncode(dr["Architecture"]));
            
            #line default
            #line hidden
            @__w.Write("</td>");
            
            #line 184 "softlinux.aspx"
                                                                                                                                                                   }
            
            #line default
            #line hidden
            
            #line 185 "softlinux.aspx"
         if(!ColumnsToHide.Contains("applicationid")){
            
            #line default
            #line hidden
            @__w.Write("<td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 185 "softlinux.aspx"
                                                                                                         @__w.Write(HttpUtility.HtmlEncode(dr["ApplicationId"]));
            
            #line default
            #line hidden
            @__w.Write("</td>");
            
            #line 185 "softlinux.aspx"
                                                                                                                                                                        }
            
            #line default
            #line hidden
            
            #line 186 "softlinux.aspx"
         if(!ColumnsToHide.Contains("path")){
            
            #line default
            #line hidden
            @__w.Write("<td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 186 "softlinux.aspx"
                                                                                                         @__w.Write(HttpUtility.HtmlEncode(dr["Path"]));
            
            #line default
            #line hidden
            @__w.Write("</td>");
            
            #line 186 "softlinux.aspx"
                                                                                                                                                           }
            
            #line default
            #line hidden
            
            #line 187 "softlinux.aspx"
         if(!ColumnsToHide.Contains("installdate")){
            
            #line default
            #line hidden
            @__w.Write("<td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 187 "softlinux.aspx"
                                                                                                         try{ if (dr["installdate"] != DBNull.Value && (string)dr["installdate"] != "") {@__w.Write(HttpUtility.HtmlEncode(dr["installdate"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("</td>");
            
            #line 187 "softlinux.aspx"
                                                                                                                                                                                                        }}catch{}}
            
            #line default
            #line hidden
            // Each row ends with a Google search link for the software and a 100% wide filler
            // cell, one cell for each of the two trailing header cells.
            @__w.Write("\r\n        <td width=\"10\" align=\"center\" valign=\"middle\" class=\"stippel\"><a href=" +
                    "\"https://www.google.com/search?q=");
            
            #line 188 "softlinux.aspx"
                                                                                      // Only the software name is searched, URL-encoded so
                                                                                      // spaces become +.
                                                                                      @__w.Write(HttpUtility.UrlEncode(dr["software"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("\" target=\"_blank\"><img src=\"");
            
            #line 188 "softlinux.aspx"
                                                                                                                                             @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/google10.png\" title=\"Google software\" border=\"0\" /></a></td>\r\n        <td c" +
                    "lass=\"lef\" width=\"100%\">&nbsp;</td>\r\n      </tr>\r\n      ");
            
            #line 192 "softlinux.aspx"
    // Incremented after the row is written, so the next row's parity check sees its own number.
    i++;
            
            #line default
            #line hidden
            
            #line 193 "softlinux.aspx"
     } 
            
            #line default
            #line hidden
            // Closes the table opened after the empty check; it is reached only when rows exist.
            @__w.Write("\r\n  </table>");
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.softlinux_aspx @__ctrl) {
            // Page settings: empty title, asset.master as master and view state off; culture is
            // initialized before the content templates are registered.
            this.Title = "";
            this.MasterPageFile = "~/asset.master";
            this.EnableViewState = false;
            this.InitializeCulture();
            // "assethead" and "assetdetail" must match ContentPlaceHolder IDs in asset.master for
            // the content to be placed.
            this.AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent1));
            this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent2));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base setup first, then the control tree and the dependency list, and ValidateInput
            // last so later reads of form, query string and cookies, such as Request["AssetID"]
            // while rendering, are checked and can throw HttpRequestValidationException.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.softlinux_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a constant fixed for this class rather than a value computed per instance.
            return 1861206516;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Hands the whole request lifecycle to the Page implementation inherited through
            // softlinux.
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
