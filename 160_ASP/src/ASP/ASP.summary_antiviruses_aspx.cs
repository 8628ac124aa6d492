/*
 * Renders an HTML table cell that lists the antivirus products recorded for an asset, drawn from
 * three data tables supplied by the base class: DsAntivirus, DsAntivirusServer and
 * DsAntivirusSoftware. The constructor records the page's file dependencies once, in static fields
 * shared by every instance. FrameworkInitialize then builds the control tree, which points
 * rendering at __Render__control1, adds the stored dependencies and validates request input. The
 * render method writes one line per row of each table, with status labels for the first two
 * tables, and writes a red warning when all three tables are empty.
 */
namespace ASP {
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// Serves the Antiviruses summary page as an HTTP handler; the data tables and the culture
    /// setup come from the Asset_Summary_Antiviruses base class.
    /// </summary>
    public class asset_summary_antiviruses_aspx : Asset_Summary_Antiviruses, System.Web.IHttpHandler {
        /// <summary>
        /// Static, so the dependency list is built only by the first instance in the application
        /// domain; later instances skip that block.
        /// </summary>
        private static bool @__initialized;
        /// <summary>
        /// Holds the wrapped dependency object built in the constructor; FrameworkInitialize passes
        /// it to AddWrappedFileDependencies on every request.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public asset_summary_antiviruses_aspx() {
            // The virtual path is set before the dependency block, so it is in place whether or
            // not the static fields are already filled.
            base.AppRelativeVirtualPath = "~/Asset/Summary/Antiviruses.aspx";
            if ((@__initialized == false)) {
                string[] dependencies;
                // There are two dependencies, the markup page and its code-behind file, so a
                // change to either one invalidates the page.
                dependencies = new string[2];
                dependencies[0] = "~/Asset/Summary/Antiviruses.aspx";
                dependencies[1] = "~/Asset/Summary/Antiviruses.aspx.cs";
                @__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                @__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(@asset_summary_antiviruses_aspx @__ctrl) {
            // View state is off because all output is plain text written straight to the writer,
            // with no stateful child controls.
            @__ctrl.EnableViewState = false;
            // The culture is set before the render delegate is attached, so it is already in
            // effect when any value is written.
            this.InitializeCulture();
            // With this delegate set, the page's output comes only from __Render__control1 and not
            // from a child control collection.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the opening label cell, then the rows of the three tables in a fixed order
        /// (client, server, software), then the empty-state warning, then the closing tag.
        /// </summary>
        private void @__Render__control1(@System.Web.UI.HtmlTextWriter @__w, @System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n\r\n<td width=\"90\" align=\"right\" valign=\"top\"><strong>Antivirus:</strong>&nbsp;</td>\r" +
                    "\n<td align=\"left\">\r\n    ");
            
            #line 7 ".\Summary\Antiviruses.aspx"
if (DsAntivirus.Rows.Count > 0)
        {
            foreach (DataRow item in DsAntivirus.Rows)
            {
                
            #line default
            #line hidden
            __w.Write("\r\n            <img src=\"");
            
            #line 10 ".\Summary\Antiviruses.aspx"
// PathPrefix is written just before the relative "images/..." text, so the prefix must end in a
// form that joins directly onto that path.
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            __w.Write("images/bug16.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\"/>\r\n            <sp" +
                    "an style=\"white-space: pre; text-overflow: \'...\';\" title=\"");
            
            #line 11 ".\Summary\Antiviruses.aspx"
// The display name is HTML-encoded and written twice: here into the title attribute, so it shows
// as a tooltip, and next as the visible text.
__w.Write(System.Web.HttpUtility.HtmlEncode(item["DisplayName"]));

            #line default
            #line hidden
            __w.Write("\">");
            
            #line 11 ".\Summary\Antiviruses.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(item["DisplayName"]));

            #line default
            #line hidden
            __w.Write("</span>\r\n            ");
            
            #line 12 ".\Summary\Antiviruses.aspx"
// Gives a three-way result: a non-null true value writes a green Enabled label, a non-null false
// value writes a red Disabled label, and DBNull writes Unknown. For example, a stored 1 gives
// Enabled and a stored 0 gives Disabled.
if (item["onAccessScanningEnabled"] != DBNull.Value && Convert.ToBoolean(item["onAccessScanningEnabled"]))
            {
                
            #line default
            #line hidden
            __w.Write("\r\n                <span class=\"greenText\"> Enabled </span>\r\n            ");
            
            #line 15 ".\Summary\Antiviruses.aspx"
} else if (item["onAccessScanningEnabled"] != DBNull.Value && !Convert.ToBoolean(item["onAccessScanningEnabled"])) {
            
            #line default
            #line hidden
            __w.Write("\r\n                <span class=\"rred\"> Disabled </span> \r\n            ");
            
            #line 17 ".\Summary\Antiviruses.aspx"
}
            else
            {
                
            #line default
            #line hidden
            __w.Write("\r\n                <span style=\"color: var(--text-primary);\"> Unknown </span>\r\n            ");
            
            #line 20 ".\Summary\Antiviruses.aspx"
}

            
            #line default
            #line hidden
            
            #line 21 ".\Summary\Antiviruses.aspx"
// There is no third branch here, so DBNull writes no update label at all. The leading "&" joins
// this label to the scanning label, as in "Enabled & Up To Date".
if (item["productUpToDate"] != DBNull.Value && Convert.ToBoolean(item["productUpToDate"]))
            {
                
            #line default
            #line hidden
            __w.Write("\r\n                <span class=\"greenText\">& Up To Date  </span>\r\n            ");
            
            #line 24 ".\Summary\Antiviruses.aspx"
} else if (item["productUpToDate"] != DBNull.Value && !Convert.ToBoolean(item["productUpToDate"])) {
            
            #line default
            #line hidden
            __w.Write(" \r\n                <span class=\"rred\">&  Outdated </span>\r\n            ");
            
            #line 26 ".\Summary\Antiviruses.aspx"
}

            
            #line default
            #line hidden
            // Each client row ends with a line break, so every product sits on its own line inside
            // the single cell.
            __w.Write("\r\n            <br/>               \r\n        ");
            
            #line 28 ".\Summary\Antiviruses.aspx"
}
        }
        
        #line default
        #line hidden
        
        #line 29 ".\Summary\Antiviruses.aspx"
// Server rows use the same icon and the same three-way scanning label as client rows, but they
// have no up-to-date check.
if (DsAntivirusServer.Rows.Count > 0)
        {
            foreach (DataRow item in DsAntivirusServer.Rows)
            {

                
            #line default
            #line hidden
            __w.Write("\r\n            <img src=\"");
            
            #line 32 ".\Summary\Antiviruses.aspx"
// Uses the same path prefix as the client rows, so both lists take their icons from the same
// images folder.
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            __w.Write("images/bug16.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\"/>\r\n            <sp" +
                    "an style=\"white-space: pre; text-overflow: \'...\';\" title=\"");
            
            #line 33 ".\Summary\Antiviruses.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(item["DisplayName"]));

            #line default
            #line hidden
            __w.Write("\">");
            
            #line 33 ".\Summary\Antiviruses.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(item["DisplayName"]));

            #line default
            #line hidden
            __w.Write("</span>\r\n            ");
            
            #line 34 ".\Summary\Antiviruses.aspx"
if (item["onAccessScanningEnabled"] != DBNull.Value && Convert.ToBoolean(item["onAccessScanningEnabled"]))
            {
                
            #line default
            #line hidden
            __w.Write("\r\n                <span class=\"greenText\"> Enabled </span>\r\n            ");
            
            #line 37 ".\Summary\Antiviruses.aspx"
} else if (item["onAccessScanningEnabled"] != DBNull.Value && !Convert.ToBoolean(item["onAccessScanningEnabled"])) {
            
            #line default
            #line hidden
            __w.Write("\r\n                <span class=\"rred\"> Disabled </span> \r\n            ");
            
            #line 39 ".\Summary\Antiviruses.aspx"
}
            else
            {
                
            #line default
            #line hidden
            __w.Write("\r\n                <span style=\"color: var(--text-primary);\"> Unknown </span>\r\n            ");
            
            #line 42 ".\Summary\Antiviruses.aspx"
}

                
            #line default
            #line hidden
            __w.Write("                                        \r\n            <br/>               \r\n        ");
            
            #line 45 ".\Summary\Antiviruses.aspx"
}
        }
        
        #line default
        #line hidden
        
        #line 46 ".\Summary\Antiviruses.aspx"
// Software rows use a different icon and the softwareName column, and they show no status label.
if (DsAntivirusSoftware.Rows.Count > 0)
        {
            foreach (DataRow item in DsAntivirusSoftware.Rows)
            {

                
            #line default
            #line hidden
            __w.Write("\r\n            <img src=\"");
            
            #line 49 ".\Summary\Antiviruses.aspx"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            __w.Write("images/software.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\"/>\r\n            <" +
                    "span style=\"white-space: pre; text-overflow: \'...\';\" title=\"");
            
            #line 50 ".\Summary\Antiviruses.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(item["softwareName"]));

            #line default
            #line hidden
            __w.Write("\">");
            
            #line 50 ".\Summary\Antiviruses.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(item["softwareName"]));

            #line default
            #line hidden
            __w.Write("</span>\r\n            <br />\r\n        ");
            
            #line 52 ".\Summary\Antiviruses.aspx"
}
        }

        #line default
        #line hidden
        
        #line 53 ".\Summary\Antiviruses.aspx"
// The warning appears only when all three tables are empty; a single row in any one of them
// suppresses it.
if (DsAntivirus.Rows.Count == 0 && DsAntivirusServer.Rows.Count == 0 && DsAntivirusSoftware.Rows.Count == 0)
        {
        
            
            #line default
            #line hidden
            __w.Write("\r\n        <img src=\"");
            
            #line 55 ".\Summary\Antiviruses.aspx"
__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            __w.Write("images/everror.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> <span clas" +
                    "s=\"rred\">No antivirus installed.</span>\r\n    ");
            
            #line 56 ".\Summary\Antiviruses.aspx"
}

            
            #line default
            #line hidden
            // Closes the cell opened at the start; it is written in every case, whatever the
            // tables hold.
            __w.Write("\r\n</td>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // The base setup runs first, and the control tree is built next, because building the
            // tree sets the render delegate this page depends on.
            base.FrameworkInitialize();
            @__BuildControlTree(this);
            this.AddWrappedFileDependencies(@__fileDependencies);
            // Runs ASP.NET request validation on the incoming input collections for this page.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 625986352;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Adds nothing to the base page's request processing.
            base.ProcessRequest(context);
        }
    }
}
