/*
 * Renders the network part of an asset summary page as HTML written straight to the response. At
 * most one address table is shown: it comes from the first of DsLinuxNetwork, DsMacintoshNetwork
 * and DsOnlyIpAndMac that has rows. After it, a separate interface table is drawn from
 * DsSNMPInterfaces, with device links looked up in DsSNMPInterfaces2 and extra columns when Type
 * is 4 or 6. When a feature toggle is on, three hidden report frames and a resize script are added
 * at the end. The constructor records shared file dependencies once, FrameworkInitialize installs
 * the render delegate, and the framework then calls __Render__control1 to produce all output.
 */
namespace ASP {
    using Miletra.FeatureToggles;
    using System;
    using System.Data;
    using System.Diagnostics;
    using System.Linq;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    
    
    /// <summary>
    /// Page handler that derives from Asset_Summary_Interfaces and reads its DataTable members
    /// (DsLinuxNetwork, DsMacintoshNetwork, DsOnlyIpAndMac, DsSNMPInterfaces, DsSNMPInterfaces2)
    /// and its Type value while rendering. Every one of those tables must be non-null by render
    /// time, because each is read through .Rows with no null check. The two static fields are
    /// shared by all instances in the application domain.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class asset_summary_interfaces_aspx : global::Asset_Summary_Interfaces, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set to true after the first instance has built the dependency list, so later
        /// constructions reuse __fileDependencies instead of rebuilding it.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Holds the object returned by GetWrappedFileDependencies. It is built once in the
        /// constructor and attached to each instance in FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;
        
        /// <summary>
        /// Sets the page's virtual path on every instance. Only the first construction fills the
        /// static dependency list.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public asset_summary_interfaces_aspx() {
            string[] dependencies;
            // Assigned on every construction, before the static check, so every instance reports
            // the same path whether or not it built the dependency list.
            this.AppRelativeVirtualPath = "~/Asset/Summary/Interfaces.aspx";
            if ((asset_summary_interfaces_aspx.__initialized == false)) {
                // Two entries are listed, the markup file and its code-behind file, so the wrapped
                // dependency object covers both.
                dependencies = new string[2];
                dependencies[0] = "~/Asset/Summary/Interfaces.aspx";
                dependencies[1] = "~/Asset/Summary/Interfaces.aspx.cs";
                asset_summary_interfaces_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                asset_summary_interfaces_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Prepares the page for rendering. Nothing is added as child controls; the page's render
        /// delegate is pointed at __Render__control1, so that method alone writes the page body.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(asset_summary_interfaces_aspx __ctrl) {
            // View state is turned off because all markup is written directly in the render
            // delegate and there are no child controls whose state would need to round-trip.
            __ctrl.EnableViewState = false;
            // Lets the page apply its culture settings during initialization, before any text,
            // such as the formatted LastSeen values below, is written.
            this.InitializeCulture();
            // After this, rendering the page calls __Render__control1 with the page's
            // HtmlTextWriter instead of walking a control collection.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Writes the whole section in four stages: one address table chosen from three sources,
        /// the interface table, and the optional embedded reports. Each table's header cells are
        /// written under the same conditions as the matching body cells, so any new column needs a
        /// matching change in both places. All row values pass through HtmlEncode before output.
        /// The image and link URLs are built by prefixing LS.General.PathPrefix() to a relative
        /// path.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // Shared counter used for row shading. The DsOnlyIpAndMac branch sets it to 1 and the
            // interface table resets it to 0, so neither depends on what the other left behind.
            int rowNumber = 0;
            
            // Only the first non-empty source is rendered. For example, if DsLinuxNetwork has 0
            // rows and DsMacintoshNetwork has 3, the second table is drawn, and DsOnlyIpAndMac is
            // ignored even if it also has rows. If all three are empty, no address table appears
            // at all.
            if ((DsLinuxNetwork.Rows.Count > 0)) {
                
                __w.Write("\r\n    <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" id=\"linuxi" +
                        "nterfaces\">\r\n      <tr>\r\n        <td width=\"50%\" valign=\"middle\" class=\"compmenu" +
                        "\" style=\"white-space: nowrap;\"><strong><img src=\"");
                
                // Every image and asset link on the page is built this way: the prefix first, then
                // a relative path such as images/network.png.
                __w.Write(LS.General.PathPrefix());
                
                __w.Write("images/network.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom" +
                        "\" /> Network</strong></td>\r\n      </tr>\r\n      <tr>\r\n      ");
                
                // One pass over all rows decides whether the optional Name and Mask columns
                // appear. A column is shown if any single row has a non-empty value, and rows
                // lacking a value then get an empty cell. A database null converts to an empty
                // string through DBNull.ToString, so nulls count as empty.
                bool hasAliasColumn = false;
                bool hasSubnetMaskColumn = false;
                foreach (DataRow row in DsLinuxNetwork.Rows) {
                    if (!string.IsNullOrEmpty(row["name"].ToString())) {
                        hasAliasColumn = true;
                    }
                    if (!string.IsNullOrEmpty(row["subnetmask"].ToString())) {
                        hasSubnetMaskColumn = true;
                    }
                }
                
                __w.Write("\r\n        <td valign=\"top\"><table width=\"100%\" border=\"0\" cellpadding=\"2\" ce" +
                        "llspacing=\"0\">\r\n          <thead>\r\n            <tr class=\"sml\">\r\n           " +
                        "   <td valign=\"middle\" class=\"tblcellleft\">&nbsp;</td>\r\n              ");
                
                // This must stay in step with the body check on hasAliasColumn further down, or
                // header and data cells would shift against each other.
                if (hasAliasColumn) {
                    __w.Write("<td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Name</td>");
                }
                
                __w.Write("\r\n              <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap" +
                        "\">IP Address</td>\r\n              <td valign=\"middle\" class=\"tblcell\" style=\"" +
                        "white-space: nowrap\">IPv6 Address</td>\r\n              ");
                
                // Mask header, paired with the hasSubnetMaskColumn check on the body cell. The IP
                // Address and IPv6 Address headers around it are always written.
                if (hasSubnetMaskColumn) {
                    __w.Write("<td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Mask</td>");
                }
                
                __w.Write("\r\n              <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap" +
                        "\">MAC Address</td>\r\n              <td valign=\"middle\" class=\"tblcell\" style=\"" +
                        "white-space: nowrap\">Connection</td>\r\n              <td valign=\"middle\" class=" +
                        "\"tblcell\" style=\"white-space: nowrap\">Last Seen</td>\r\n              <td valig" +
                        "n=\"middle\" class=\"tblcell\" width=\"100%\">&nbsp;</td>\r\n            </tr>\r\n       " +
                        "   </thead>\r\n          ");
                
                // The loop is indexed rather than a foreach because each row is compared with the
                // row just before it.
                for (int i = 0; (i < DsLinuxNetwork.Rows.Count); i = (i + 1)) {
                    
                    // A row is skipped only when all of these hold: it is not the first row, its
                    // LastSeen is non-empty, and its name and ipaddress both equal those of row i
                    // - 1. For example, if rows 0 and 1 share name "eth0" and the same ipaddress,
                    // and row 1 has a LastSeen, then row 1 is not written. A row with an empty
                    // LastSeen is always written. The comparison is always with the immediately
                    // preceding row, whether or not that row was shown, so a run of matching rows
                    // collapses to its first row.
                    if ((((i > 0) 
                                && ((DsLinuxNetwork.Rows[i]["LastSeen"].ToString() != "") 
                                && ((DsLinuxNetwork.Rows[i]["name"].ToString() == DsLinuxNetwork.Rows[(i - 1)]["name"].ToString()) 
                                && (DsLinuxNetwork.Rows[i]["ipaddress"].ToString() == DsLinuxNetwork.Rows[(i - 1)]["ipaddress"].ToString())))) == false)) {
                        
                        __w.Write("\r\n          <tr ");
                        
                        // Shading follows the loop index, counting skipped rows too: indexes 1, 3,
                        // 5 get class "ne". For example, if row 1 is skipped, rows 0 and 2 appear
                        // next to each other, both without the class.
                        if ((((i + 1) 
                                    % 2) 
                                    == 0)) {
                            
                            __w.Write("class=\"ne\" ");
                            
                        }
                        
                        __w.Write(">\r\n            <td width=\"20\" align=\"center\"><img src=\"");
                        
                        __w.Write(LS.General.PathPrefix());
                        
                        __w.Write("images/hardware.gif\" alt=\"\" width=\"16\" height=\"16\" /></td>\r\n            ");
                        
                        // Written under the same hasAliasColumn flag as the Name header, so the
                        // cell count matches the header.
                        if (hasAliasColumn) {
                            
                            __w.Write("<td class=\"lef\" style=\"white-space: nowrap\">");
                            // HtmlEncode is given the raw field object. A database null encodes to
                            // an empty string, which leaves the cell blank.
                            __w.Write(HttpUtility.HtmlEncode(DsLinuxNetwork.Rows[i]["name"]));
                            __w.Write("</td>");
                            
                        }
                        
                        __w.Write("\r\n            <td class=\"lef\" style=\"white-space: nowrap\">\r\n        " +
                                "        ");
                        
                        string[] ipv4 = DsLinuxNetwork.Rows[i]["Ipv4"].ToString().Split(';');
                        for (int j = 0; (j < ipv4.Length); j = (j + 1)) {
                            __w.Write(HttpUtility.HtmlEncode(ipv4[j]));
                            // Inside the loop j is always below Length, so a <br /> is written
                            // after every entry, the last one included.
                            if ((j < ipv4.Length)) {
                                __w.Write("<br />");
                            }
                        }
                        
                        __w.Write("\r\n            </td>\r\n            <td class=\"lef\" style=\"white-space: n" +
                                "owrap\">\r\n                ");
                        
                        // Same split-and-list output as the IPv4 cell, applied to the
                        // semicolon-separated Ipv6 field.
                        string[] ipv6 = DsLinuxNetwork.Rows[i]["Ipv6"].ToString().Split(';');
                        for (int j = 0; (j < ipv6.Length); j = (j + 1)) {
                            __w.Write(HttpUtility.HtmlEncode(ipv6[j]));
                            if ((j < ipv6.Length)) {
                                __w.Write("<br />");
                            }
                        }
                        
                        __w.Write("\r\n            </td>\r\n            ");
                        
                        // The Mask cell is written only when the Mask header was, to keep the
                        // columns aligned.
                        if (hasSubnetMaskColumn) {
                            
                            __w.Write("\r\n                <td class=\"lef\" style=\"white-space: nowrap\">\r\n     " +
                                    "               ");
                            
                            // Subnet masks are semicolon-separated like the address fields, so
                            // each mask lines up with the address at the same position when both
                            // lists are in the same order.
                            string[] subnets = DsLinuxNetwork.Rows[i]["subnetmask"].ToString().Split(';');
                            for (int j = 0; (j < subnets.Length); j = (j + 1)) {
                                __w.Write(HttpUtility.HtmlEncode(subnets[j]));
                                if ((j < subnets.Length)) {
                                    __w.Write("<br />");
                                }
                            }
                            
                            __w.Write("\r\n                </td>\r\n            ");
                            
                        }
                        
                        __w.Write("\r\n            <td class=\"lef\" style=\"white-space: nowrap\">");
                        // The MAC cell is always present and takes a single value; it is not
                        // split.
                        __w.Write(HttpUtility.HtmlEncode(DsLinuxNetwork.Rows[i]["mac"]));
                        __w.Write("</td>\r\n            <td class=\"lef\" style=\"white-space: nowrap\">\r\n       " +
                                "       ");
                        
                        // The Connection cell gets content only when switchassetid is non-empty.
                        // Otherwise it stays an empty cell, and the cell itself is always written
                        // so the column count holds.
                        if ((DsLinuxNetwork.Rows[i]["switchassetid"].ToString() != "")) {
                            
                            __w.Write("\r\n                    <img src=\"");
                            
                            __w.Write(LS.General.PathPrefix());
                            
                            __w.Write("images/switch16.png\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n       " +
                                    "             <a class=\"popup\" rel=\"");
                            // The switch asset id is written twice: once in the rel attribute of
                            // the popup link and once as the assetid query value in its href.
                            __w.Write(HttpUtility.HtmlEncode(DsLinuxNetwork.Rows[i]["switchassetid"]));
                            __w.Write("\" href=\"");
                            
                            __w.Write(LS.General.PathPrefix());
                            
                            __w.Write("asset.aspx?assetid=");
                            // The column is named with different capitalization here than in the
                            // rel attribute above. DataRow lookup by name falls back to a
                            // case-insensitive match when there is no exact match, so both reach
                            // the same column as long as the table has only one such column.
                            __w.Write(HttpUtility.HtmlEncode(DsLinuxNetwork.Rows[i]["Switchassetid"]));
                            __w.Write("\">");
                            __w.Write(HttpUtility.HtmlEncode(DsLinuxNetwork.Rows[i]["switchassetname"]));
                            __w.Write("</a> \r\n                    <img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/ethernet-connected.png\" height=\"12\" align=\"textbottom\" />\r\n        " +
                                    "            \r\n                    ");
                            
                            // Chooses the port label. If IfDescription is empty and Portname is
                            // set, the label is "port" plus Portname. In every other case the
                            // label is "ifIndex | IfDescription", and ifName is added in
                            // parentheses when present. For example, ifIndex 3, IfDescription
                            // "GigabitEthernet0/3", ifName "Gi0/3" and ifAlias "uplink" give "3 |
                            // GigabitEthernet0/3 (Gi0/3 - uplink)".
                            if ((string.IsNullOrEmpty(DsLinuxNetwork.Rows[i]["IfDescription"].ToString()) 
                                        && !string.IsNullOrEmpty(DsLinuxNetwork.Rows[i]["Portname"].ToString()))) {
                                
                                __w.Write("\r\n                        port ");
                                __w.Write(HttpUtility.HtmlEncode(DsLinuxNetwork.Rows[i]["Portname"]));
                                __w.Write("\r\n                    ");
                            }
                            else {
                                __w.Write(HttpUtility.HtmlEncode(DsLinuxNetwork.Rows[i]["ifIndex"]));
                                __w.Write(" | ");
                                __w.Write(HttpUtility.HtmlEncode(DsLinuxNetwork.Rows[i]["IfDescription"]));
                                __w.Write(" ");
                                // ifAlias is shown only inside the ifName parentheses, so an alias
                                // with an empty ifName is not displayed.
                                if (!string.IsNullOrEmpty(DsLinuxNetwork.Rows[i]["ifName"].ToString())) {
                                    __w.Write("(");
                                    __w.Write(HttpUtility.HtmlEncode(DsLinuxNetwork.Rows[i]["ifName"]));
                                    if (!string.IsNullOrEmpty(DsLinuxNetwork.Rows[i]["ifAlias"].ToString())) {
                                        __w.Write(" - ");
                                        __w.Write(HttpUtility.HtmlEncode(DsLinuxNetwork.Rows[i]["ifAlias"]));
                                    }
                                    __w.Write(")");
                                }
                            }
                            
                        }
                        
                        __w.Write("\r\n            </td>\r\n            <td class=\"lef\" style=\"white-space: n" +
                                "owrap;\">\r\n                ");
                        
                        // The non-empty test keeps database nulls away from the DateTime cast
                        // below. A non-empty value that is not a DateTime would raise an
                        // InvalidCastException while rendering.
                        if ((DsLinuxNetwork.Rows[i]["LastSeen"].ToString() != "")) {
                            
                            __w.Write("\r\n                    <span>");
                            // Formats with the current user's DateTimeFormat pattern, so the same
                            // value can look different for different users.
                            __w.Write(((DateTime)(DsLinuxNetwork.Rows[i]["LastSeen"])).ToString(LS.User.Current().DateTimeFormat));
                            __w.Write("</span>\r\n                ");
                            
                        }
                        
                        __w.Write("\r\n            </td>\r\n            <td class=\"lef\" style=\"white-space: n" +
                                "owrap\">&nbsp;</td>\r\n          </tr>\r\n          ");
                        
                    }
                    
                }
                
                // Closes the inner table, its cell and row, and the outer table that holds the
                // section heading.
                __w.Write("\r\n        </table></td>\r\n      </tr>\r\n    </table><br />\r\n");
                
            }
            else {
                // This branch runs only when DsLinuxNetwork is empty. Its columns are fixed (Name,
                // IP Address, Mask, Gateway, MAC Address, Connection, Last Seen), with no optional
                // columns, and each address field is written as a single value without splitting.
                if ((DsMacintoshNetwork.Rows.Count > 0)) {
                    
                    __w.Write("\r\n    <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n        <" +
                            "tr>\r\n            <td width=\"100%\" valign=\"middle\" class=\"compmenu\" style=\"w" +
                            "hite-space: nowrap;\"><strong><img src=\"");
                    
                    __w.Write(LS.General.PathPrefix());
                    
                    __w.Write("images/network.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom" +
                            "\" /> Network</strong></td>\r\n        </tr>\r\n        <tr>\r\n            " +
                            "<td valign=\"top\">\r\n                <table width=\"100%\" border=\"0\" cellpaddin" +
                            "g=\"2\" cellspacing=\"0\">\r\n                    <thead>\r\n                        " +
                            "<tr class=\"sml\">\r\n                            <td valign=\"middle\" class=\"tbl" +
                            "cellleft\">&nbsp;</td>\r\n                            <td valign=\"middle\" class=\"" +
                            "tblcell\" style=\"white-space: nowrap\">Name</td>\r\n                            <td" +
                            " valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">IP Address</td" +
                            ">\r\n                            <td valign=\"middle\" class=\"tblcell\" style=\"whi" +
                            "te-space: nowrap\">Mask</td>\r\n                            <td valign=\"middle\" " +
                            "class=\"tblcell\" style=\"white-space: nowrap\">Gateway</td>\r\n                    " +
                            "        <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">MAC Ad" +
                            "dress</td>\r\n                            <td valign=\"middle\" class=\"tblcell\" st" +
                            "yle=\"white-space: nowrap\">Connection</td>\r\n                            <td val" +
                            "ign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Last Seen</td>\r\n    " +
                            "                        <td valign=\"middle\" class=\"tblcell\" width=\"100%" +
                            "\">&nbsp;</td>\r\n                        </tr>\r\n                    </thead>\r\n   " +
                            "                 ");
                    
                    for (int i = 0; (i < DsMacintoshNetwork.Rows.Count); i = (i + 1)) {
                        
                        // Same skip rule as the first table: a row that is not the first, has a
                        // LastSeen, and matches the previous row's name and ipaddress is not
                        // written.
                        if ((((i > 0) 
                                    && ((DsMacintoshNetwork.Rows[i]["LastSeen"].ToString() != "") 
                                    && ((DsMacintoshNetwork.Rows[i]["name"].ToString() == DsMacintoshNetwork.Rows[(i - 1)]["name"].ToString()) 
                                    && (DsMacintoshNetwork.Rows[i]["ipaddress"].ToString() == DsMacintoshNetwork.Rows[(i - 1)]["ipaddress"].ToString())))) == false)) {
                            
                            __w.Write("\r\n                        <tr ");
                            
                            // Shading again depends on the loop index, so skipped rows still count
                            // toward the alternation.
                            if ((((i + 1) 
                                        % 2) 
                                        == 0)) {
                                
                                __w.Write("class=\"ne\" ");
                                
                            }
                            
                            __w.Write(">\r\n                            <td width=\"20\" align=\"center\"><img sr" +
                                    "c=\"");
                            
                            __w.Write(LS.General.PathPrefix());
                            
                            // The Name cell is capped at 180px and clips overflowing text with an
                            // ellipsis. The full name is therefore also put in the title attribute
                            // so it is still readable on hover.
                            __w.Write("images/hardware.gif\" alt=\"\" width=\"16\" height=\"16\" /></td>\r\n                 " +
                                    "           <td class=\"lef\" style=\"max-width: 180px; text-overflow: " +
                                    "ellipsis; overflow: hidden;\"><span style=\"white-space: pre; text-over" +
                                    "flow: \'...\';\" title=\"");
                            
                            // The name is written twice, first as the tooltip text and then as the
                            // visible text; both copies are HTML-encoded.
                            __w.Write(HttpUtility.HtmlEncode(DsMacintoshNetwork.Rows[i]["Name"]));
                            __w.Write("\">");
                            __w.Write(HttpUtility.HtmlEncode(DsMacintoshNetwork.Rows[i]["Name"]));
                            __w.Write("</span></td>\r\n                            <td class=\"lef\" style=\"" +
                                    "white-space: nowrap\">");
                            __w.Write(HttpUtility.HtmlEncode(DsMacintoshNetwork.Rows[i]["ipaddress"]));
                            __w.Write("</td>\r\n                            <td class=\"lef\" style=\"white-" +
                                    "space: nowrap\">");
                            __w.Write(HttpUtility.HtmlEncode(DsMacintoshNetwork.Rows[i]["Subnetmask"]));
                            __w.Write("</td>\r\n                            <td class=\"lef\" style=\"white-s" +
                                    "pace: nowrap\">");
                            __w.Write(HttpUtility.HtmlEncode(DsMacintoshNetwork.Rows[i]["gateway"]));
                            __w.Write("</td>\r\n                            <td class=\"lef\" style=\"white-" +
                                    "space: nowrap\">");
                            __w.Write(HttpUtility.HtmlEncode(DsMacintoshNetwork.Rows[i]["Mac"]));
                            __w.Write("</td>\r\n                            <td class=\"lef\" style=\"white-sp" +
                                    "ace: nowrap\">");
                            
                            // Connection details appear only for rows with a switch asset id, and
                            // use the same port-label rule as the first table.
                            if ((DsMacintoshNetwork.Rows[i]["Switchassetid"].ToString() != "")) {
                                
                                __w.Write("\r\n                                <img src=\"");
                                
                                __w.Write(LS.General.PathPrefix());
                                
                                __w.Write("images/switch16.png\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n       " +
                                        "                         <a class=\"popup\" rel=\"");
                                __w.Write(HttpUtility.HtmlEncode(DsMacintoshNetwork.Rows[i]["switchassetid"]));
                                __w.Write("\" href=\"");
                                
                                __w.Write(LS.General.PathPrefix());
                                
                                __w.Write("asset.aspx?assetid=");
                                __w.Write(HttpUtility.HtmlEncode(DsMacintoshNetwork.Rows[i]["switchassetid"]));
                                __w.Write("\">");
                                __w.Write(HttpUtility.HtmlEncode(DsMacintoshNetwork.Rows[i]["Switchassetname"]));
                                __w.Write("</a> \r\n                                <img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/ethernet-connected.png\" height=\"12\" align=\"textbottom\" />\r\n        " +
                                        "            \r\n                                ");
                                
                                // If IfDescription is empty and Portname is set, the label is
                                // "port" plus Portname; otherwise it is ifIndex, IfDescription and
                                // the optional parenthesized ifName and ifAlias.
                                if ((string.IsNullOrEmpty(DsMacintoshNetwork.Rows[i]["IfDescription"].ToString()) 
                                            && !string.IsNullOrEmpty(DsMacintoshNetwork.Rows[i]["Portname"].ToString()))) {
                                    
                                    __w.Write("\r\n                                    port ");
                                    __w.Write(HttpUtility.HtmlEncode(DsMacintoshNetwork.Rows[i]["Portname"]));
                                    __w.Write("\r\n                                ");
                                }
                                else {
                                    __w.Write(HttpUtility.HtmlEncode(DsMacintoshNetwork.Rows[i]["ifIndex"]));
                                    __w.Write(" | ");
                                    __w.Write(HttpUtility.HtmlEncode(DsMacintoshNetwork.Rows[i]["IfDescription"]));
                                    __w.Write(" ");
                                    if (!string.IsNullOrEmpty(DsMacintoshNetwork.Rows[i]["ifName"].ToString())) {
                                        __w.Write("(");
                                        __w.Write(HttpUtility.HtmlEncode(DsMacintoshNetwork.Rows[i]["ifName"]));
                                        if (!string.IsNullOrEmpty(DsMacintoshNetwork.Rows[i]["ifAlias"].ToString())) {
                                            __w.Write(" - ");
                                            __w.Write(HttpUtility.HtmlEncode(DsMacintoshNetwork.Rows[i]["ifAlias"]));
                                        }
                                        __w.Write(")");
                                    }
                                }
                                
                            }
                            
                            __w.Write("</td>\r\n                            <td class=\"lef\" style=\"white-" +
                                    "space: nowrap;\">\r\n                                ");
                            
                            // The empty check guards the DateTime cast, and the output uses the
                            // user's DateTimeFormat, as in the first table.
                            if ((DsMacintoshNetwork.Rows[i]["LastSeen"].ToString() != "")) {
                                
                                __w.Write("\r\n                                    <span>");
                                __w.Write(((DateTime)(DsMacintoshNetwork.Rows[i]["LastSeen"])).ToString(LS.User.Current().DateTimeFormat));
                                __w.Write("</span>\r\n                                ");
                                
                            }
                            
                            __w.Write("\r\n                            </td>\r\n                            <td cla" +
                                    "ss=\"lef\" style=\"white-space: nowrap\">&nbsp;</td>\r\n                       " +
                                    " </tr>\r\n                        ");
                            
                        }
                        
                    }
                    
                    __w.Write("\r\n                </table>\r\n            </td>\r\n        </tr>\r\n    </tab" +
                            "le><br />\r\n");
                    
                }
                else {
                    // The fallback used only when both of the other address tables are empty. It
                    // has just four data columns: IP address, MAC, connection and last seen.
                    if ((DsOnlyIpAndMac.Rows.Count > 0)) {
                        
                        __w.Write("\r\n<table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n  <" +
                                "tr>\r\n    <td width=\"50%\" valign=\"middle\" class=\"compmenu\" style=\"whit" +
                                "e-space: nowrap;\"><strong><img src=\"");
                        
                        __w.Write(LS.General.PathPrefix());
                        
                        __w.Write("images/network.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom" +
                                "\" /> Network </strong></td>\r\n  </tr>\r\n  <tr>\r\n    <td valign=\"top\"><" +
                                "table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n      " +
                                "<thead>\r\n        <tr class=\"sml\">\r\n          <td valign=\"middle\" class" +
                                "=\"tblcellleft\">&nbsp;</td>\r\n          <td valign=\"middle\" class=\"tblce" +
                                "ll\" style=\"white-space: nowrap\">IP Address</td>\r\n          <td valign=\"" +
                                "middle\" class=\"tblcell\" style=\"white-space: nowrap\">MAC Address</td>\r\n " +
                                "         <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap" +
                                "\">Connection</td>\r\n          <td valign=\"middle\" class=\"tblcell\" style=" +
                                "\"white-space: nowrap\">Last Seen</td>\r\n          <td valign=\"middle\" clas" +
                                "s=\"tblcell\" width=\"100%\">&nbsp;</td>\r\n        </tr>\r\n      </thead>\r\n  " +
                                "    ");
                        
                        // Here shading counts written rows rather than loop positions. rowNumber
                        // starts at 1 and advances only after a row is output, so the first
                        // written row is unshaded, the second shaded, and so on, no matter how
                        // many rows were skipped.
                        rowNumber = 1;
                        foreach (DataRow row in DsOnlyIpAndMac.Rows) {
                            // A row is skipped when it is not the first, has a LastSeen, and
                            // matches the compared row on both IfDescription and ipaddress. That
                            // row is found at index rowNumber - 1; while every row so far has been
                            // written, this is the row just before the current one.
                            if ((((rowNumber > 1) 
                                        && ((row["LastSeen"].ToString() != "") 
                                        && ((row["IfDescription"].ToString() == DsOnlyIpAndMac.Rows[(rowNumber - 1)]["IfDescription"].ToString()) 
                                        && (row["ipaddress"].ToString() == DsOnlyIpAndMac.Rows[(rowNumber - 1)]["ipaddress"].ToString())))) == false)) {
                                
                                __w.Write("\r\n      <tr ");
                                
                                if (((rowNumber % 2) 
                                            == 0)) {
                                    
                                    __w.Write("class=\"ne\" ");
                                    
                                }
                                
                                __w.Write(">\r\n        <td width=\"20\" align=\"center\"><img src=\"");
                                
                                __w.Write(LS.General.PathPrefix());
                                
                                __w.Write("images/hardware.gif\" alt=\"\" width=\"16\" height=\"16\" /></td>\r\n        <td class" +
                                        "=\"lef\" style=\"white-space: nowrap\">");
                                __w.Write(HttpUtility.HtmlEncode(row["ipaddress"]));
                                __w.Write("</td>\r\n        <td class=\"lef\" style=\"white-space: nowrap\">");
                                __w.Write(HttpUtility.HtmlEncode(row["mac"]));
                                __w.Write("</td>\r\n        <td class=\"lef\" style=\"white-space: nowrap\">\r\n    " +
                                        "        ");
                                
                                // Switch connection output, shared in form with the other tables:
                                // an icon, a popup link to the switch asset, a connected icon and
                                // the port label.
                                if ((row["switchassetid"].ToString() != "")) {
                                    
                                    __w.Write("\r\n                    <img src=\"");
                                    
                                    __w.Write(LS.General.PathPrefix());
                                    
                                    __w.Write("images/switch16.png\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n       " +
                                            "             <a class=\"popup\" rel=\"");
                                    __w.Write(HttpUtility.HtmlEncode(row["switchassetid"]));
                                    __w.Write("\" href=\"");
                                    
                                    __w.Write(LS.General.PathPrefix());
                                    
                                    __w.Write("asset.aspx?assetid=");
                                    __w.Write(HttpUtility.HtmlEncode(row["switchassetid"]));
                                    __w.Write("\">");
                                    __w.Write(HttpUtility.HtmlEncode(row["switchassetname"]));
                                    __w.Write("</a> \r\n                    <img src=\"");
                                    __w.Write(LS.General.PathPrefix());
                                    __w.Write("images/ethernet-connected.png\" height=\"12\" align=\"textbottom\" />\r\n        " +
                                            "            \r\n                    ");
                                    // If IfDescription is empty and Portname is set, the label is
                                    // "port" plus Portname; otherwise the label is built from
                                    // ifIndex, IfDescription, ifName and ifAlias.
                                    if ((string.IsNullOrEmpty(row["IfDescription"].ToString()) 
                                                && !string.IsNullOrEmpty(row["Portname"].ToString()))) {
                                        
                                        __w.Write("\r\n                        port ");
                                        __w.Write(HttpUtility.HtmlEncode(row["Portname"]));
                                        __w.Write("\r\n                    ");
                                    }
                                    else {
                                        __w.Write(HttpUtility.HtmlEncode(row["ifIndex"]));
                                        __w.Write(" | ");
                                        __w.Write(HttpUtility.HtmlEncode(row["IfDescription"]));
                                        __w.Write(" ");
                                        if (!string.IsNullOrEmpty(row["ifName"].ToString())) {
                                            __w.Write("(");
                                            __w.Write(HttpUtility.HtmlEncode(row["ifName"]));
                                            if (!string.IsNullOrEmpty(row["ifAlias"].ToString())) {
                                                __w.Write(" - ");
                                                __w.Write(HttpUtility.HtmlEncode(row["ifAlias"]));
                                            }
                                            __w.Write(")");
                                        }
                                    }
                                }
                                
                                __w.Write("\r\n            \r\n         \r\n        </td>\r\n        <td class=" +
                                        "\"lef\" style=\"white-space: nowrap;\">\r\n            ");
                                
                                // The empty check keeps database nulls from reaching the DateTime
                                // cast.
                                if ((row["LastSeen"].ToString() != "")) {
                                    
                                    __w.Write("\r\n                <span>");
                                    __w.Write(((DateTime)(row["LastSeen"])).ToString(LS.User.Current().DateTimeFormat));
                                    __w.Write("</span>\r\n            ");
                                    
                                }
                                
                                __w.Write("\r\n        </td>\r\n        <td class=\"lef\" style=\"white-space: nowrap\"" +
                                        ">&nbsp;</td>\r\n      </tr>\r\n      ");
                                
                                // Incremented only inside the written branch, which is what keeps
                                // the shading tied to visible rows.
                                rowNumber = (rowNumber + 1);
                            }
                            
                        }
                        
                        __w.Write("\r\n    </table></td>\r\n  </tr>\r\n</table><br />");
                        
                    }
                    
                }
                
            }
            
            // The interface table does not depend on which address table was drawn; it appears
            // whenever DsSNMPInterfaces has rows.
            if ((DsSNMPInterfaces.Rows.Count > 0)) {
                
                __w.Write("\r\n<table id=\"networkinterfaces\" width=\"100%\" border=\"0\" cellpadding=\"0\" cells" +
                        "pacing=\"0\">\r\n  <tr>\r\n    <td width=\"50%\" valign=\"middle\" class=\"compmenu\">" +
                        "<strong><img src=\"");
                
                __w.Write(LS.General.PathPrefix());
                
                __w.Write("images/network.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom" +
                        "\" /></strong> <strong>Network interfaces</strong></td>\r\n    </tr>\r\n  " +
                        "<tr>\r\n    <td valign=\"top\">\r\n         ");
                
                
                // Decides whether the Asset column is shown. It is true if any row has an
                // AssetMacAddress or an Uplink value that parses as true, and the scan stops at
                // the first such row. bool.TryParse accepts only "True" or "False" in any letter
                // case (surrounding whitespace allowed), so a value such as "1" leaves uplink
                // false.
                bool HasAssetMacAddress = false;
                foreach (DataRow row in DsSNMPInterfaces.Rows) {
                    bool uplink = false;
                    bool.TryParse(row["Uplink"].ToString(), out uplink);
                    if (row["AssetMacAddress"].ToString() != "" || uplink) {
                        HasAssetMacAddress = true;
                        break;
                    }
                }
                
            
                // The Vlan column appears when at least one row has a non-empty Vlan, and then
                // only when Type is 4 or 6.
                bool HasVlan = false;
                foreach (DataRow row in DsSNMPInterfaces.Rows) {
                    if (row["Vlan"].ToString() != "") {
                        HasVlan = true;
                        break;
                    }
                }

            
                // Computed only for Type 4 or 6. For other types it stays false and is never
                // consulted, because those types always show the Connection column.
                bool HasSwitchAssetsConnected = false;
                if (Type == 6 || Type == 4)
                {
                    foreach (DataRow row in DsSNMPInterfaces.Rows) {
                        if (row["switchassetid"].ToString() != "") {
                            HasSwitchAssetsConnected = true;
                            break;
                        }
                    }
                } 
            
                __w.Write("\r\n        <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" i" +
                        "d=\"switchinterfaces\">\r\n      <thead>\r\n        <tr class=\"sml\">\r\n            " +
                        "<th width=\"16\" valign=\"middle\" class=\"tblcellleft\">&nbsp;</th>\r\n            <t" +
                        "h valign=\"middle\" class=\"tblcell\">If</th>\r\n           \r\n        ");
                
                // Tracks the ifindex of the previous row; it is updated at the end of each
                // iteration. A row whose ifindex equals the previous row's is rendered as a
                // continuation row with its interface details blanked. The starting value "*****"
                // is not equal to any numeric index, so the first row is always rendered in full.
                // For example, ifindex values 1, 1, 2 give a full row, a continuation row, then a
                // full row.
                string spacer = "*****";
                // Name and Alias header cells, written only for Type 4 or 6, matching the body
                // cells that use the same test.
                if (Type == 6 || Type == 4)
                {
                    __w.Write("      \r\n            <th valign=\"middle\" class=\"tblcell\" style=\"white-" +
                            "space: nowrap\">Name</th>\r\n            <th valign=\"middle\" class=\"tblcell\" " +
                            "style=\"white-space: nowrap\">Alias</th>\r\n       ");
                }
                
                __w.Write("\r\n            <th valign=\"middle\" class=\"tblcell\" style=\"white-space: now" +
                        "rap\">Description</th>\r\n            <th valign=\"middle\" class=\"tblcell\" style" +
                        "=\"white-space: nowrap\">Type</th>\r\n            <th valign=\"middle\" class=\"tblcel" +
                        "l\" style=\"white-space: nowrap\">Admin</th>\r\n            <th valign=\"middle\" clas" +
                        "s=\"tblcell\" style=\"white-space: nowrap\">MTU</th>\r\n            <th valign=\"middl" +
                        "e\" class=\"tblcell\" style=\"white-space: nowrap\">Speed</th>\r\n            <th valig" +
                        "n=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">IP Address</th>\r\n        " +
                        "    <th valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Mask</th>\r\n " +
                        "           <th valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">MAC" +
                        " Address</th>\r\n            ");
                
                // The Asset header follows HasAssetMacAddress, the same flag that decides whether
                // each row writes an Asset cell.
                if (HasAssetMacAddress)
                {
                    __w.Write("\r\n                <th valign=\"middle\" class=\"tblcell\" style=\"white-sp" +
                            "ace: nowrap\">Asset</th>\r\n            ");
                }
                
                // For types other than 4 and 6 the Connection column is always present. For 4 and
                // 6 it is present only if some row has a switch asset. This matches the branching
                // in the row body.
                if (!(Type == 6 || Type == 4) || HasSwitchAssetsConnected)
                {
                    __w.Write("\r\n                <th valign=\"middle\" class=\"tblcell\" style=\"white-sp" +
                            "ace: nowrap\">Connection</th>\r\n            ");
                }
                
                // Last Seen is a column only for Type 4 or 6, and only when the Asset column is
                // present as well.
                if ((Type == 6 || Type == 4) && HasAssetMacAddress)
                {
                    __w.Write("                              \r\n                <th valign=\"middle\" class=" +
                            "\"tblcell\" style=\"white-space: nowrap\">Last Seen</th>\r\n            ");
                }
                
                // The editable Port name column exists only for Type 4 or 6.
                if (Type == 6 || Type == 4)
                {
                    __w.Write(" \r\n                <th valign=\"middle\" class=\"tblcell\" style=\"white-sp" +
                            "ace: nowrap;\">\r\n                    Port name\r\n                </th>\r\n        " +
                            "    ");
                }
                
                // The Vlan header requires both a non-empty Vlan somewhere in the table and Type 4
                // or 6, the same pair of conditions the row body checks.
                if (HasVlan)
                {
                    if (Type == 6 || Type == 4)
                    {
                        __w.Write("                              \r\n                <th valign=\"middle\" cla" +
                                "ss=\"tblcell\" style=\"white-space: nowrap; max-width: 200px;\">Vlan</th>\r" +
                                "\n            ");
                    }
                }
                
                __w.Write("\r\n            <th valign=\"middle\" class=\"tblcell\" width=\"100%\">&nbsp;</th>\r\n" +
                        "        </tr>\r\n      </thead>\r\n      ");
                
                // Starting position for scanning DsSNMPInterfaces2, kept across all rows and only
                // ever increased. The scan relies on both tables being ordered by ascending
                // IfIndex. Then entries with a smaller IfIndex than the current row can be passed
                // over for good, and each row's search starts where earlier rows left off.
                int uplinkCorrection = 0;
                // Reset to 0 and incremented before the shading test only for full rows, so the
                // first full row is 1 and unshaded. A continuation row keeps the previous row's
                // number and therefore its shading, which groups it visually with the row above.
                rowNumber = 0;
                foreach (DataRow row in DsSNMPInterfaces.Rows) {
                    
                    bool DoesNotHaveIfIndex = false;
                    // A continuation row is detected by an exact string match with the previous
                    // row's ifindex.
                    if (row["ifindex"].ToString() == spacer)
                    {
                        DoesNotHaveIfIndex = true;
                    }
                    else {
                        DoesNotHaveIfIndex = false;
                        rowNumber = (rowNumber + 1);
                    }
                    
            
                    // Every row, continuation or not, gets a table row element. Only the cell
                    // contents differ.
                    __w.Write("\r\n    \r\n        <tr ");
                    
                    if (((rowNumber % 2) 
                                == 0)) {
                        
                        __w.Write("class=\"ne\" ");
                        
                    }
                    
                    __w.Write(">\r\n          <td width=\"20\" align=\"center\">");
                    
                    // Continuation rows get an empty status cell; only full rows show an icon.
                    if ((DoesNotHaveIfIndex == false))
                    {
                        // The status icon depends on ifoperstatus: "1" shows ok.png, "2" shows
                        // nok.png, and any other value, empty included, shows neutral.png.
                        switch (row["ifoperstatus"].ToString()) {
                            case "1":
                                __w.Write("<img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/ok.png\" alt=\"\" width=\"10\" height=\"10\" />");
                                break;
                            case "2":
                                
                                __w.Write("\r\n            <img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/nok.png\" alt=\"\" width=\"10\" height=\"10\" />\r\n            ");
                                break;
                            default:
                                
                                __w.Write("\r\n            <img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/neutral.png\" alt=\"\" width=\"10\" height=\"10\" />\r\n            ");
                                break;
                        }
                    }
                    
                    __w.Write("\r\n          </td>\r\n          <td class=\"lef\" style=\"white-space: nowr" +
                            "ap\">");
                    
                    // The interface number is left out for continuation rows so that only the
                    // first row of a group shows it.
                    if ((DoesNotHaveIfIndex == false))
                    {
                        __w.Write(HttpUtility.HtmlEncode(row["ifindex"]));
                    }
                    
                    __w.Write("</td>\r\n       ");
                    
                    // Name and Alias cells for Type 4 or 6, truncated at 180px with the full text
                    // in the title attribute.
                    if (Type == 6 || Type == 4)
                    {
                        __w.Write("    \r\n             <td class=\"lef\" style=\"max-width: 180px; text-ove" +
                                "rflow: ellipsis; overflow: hidden;\"><span style=\"white-space: pre; text-o" +
                                "verflow: \'...\';\" title=\"");
                        
                        // The title attribute is filled even on continuation rows; only the
                        // visible text is suppressed, so hovering a blank cell can still show a
                        // tooltip.
                        __w.Write(HttpUtility.HtmlEncode(row["ifName"]));
                        __w.Write("\">");
                        
                        if ((DoesNotHaveIfIndex == false))
                        {
                            __w.Write(HttpUtility.HtmlEncode(row["ifName"]));
                        }

                        __w.Write("</span></td>\r\n              <td class=\"lef\" style=\"max-width: 180px;" +
                                " text-overflow: ellipsis; overflow: hidden;\"><span style=\"white-space: pr" +
                                "e; text-overflow: \'...\';\" title=\"");
                        // Alias is handled the same way as the name: the tooltip is always
                        // written, and the visible text only for full rows.
                        __w.Write(HttpUtility.HtmlEncode(row["ifAlias"]));
                        __w.Write("\">");
                        
                        if ((DoesNotHaveIfIndex == false))
                        {
                            __w.Write(HttpUtility.HtmlEncode(row["ifAlias"]));
                        }
                        __w.Write("</span></td>\r\n      ");
                    }
                    
                    // The Description cell is present for every Type and uses the same truncation
                    // and tooltip pattern.
                    __w.Write("\r\n\r\n          <td class=\"lef\" style=\"max-width: 180px; text-overflow: e" +
                            "llipsis; overflow: hidden;\"><span style=\"white-space: pre; text-overflow: \'." +
                            "..\';\" title=\"");
                    
                    __w.Write(HttpUtility.HtmlEncode(row["ifdescription"]));
                    __w.Write("\">");
                    
                    if ((DoesNotHaveIfIndex == false))
                    {
                        __w.Write(HttpUtility.HtmlEncode(row["ifdescription"]));
                    }

                    __w.Write("</span></td>\r\n          <td class=\"lef\" style=\"white-space: nowrap\">");
                    
                    if ((DoesNotHaveIfIndex == false))
                    {
                        // Shows the readable type name when one exists and falls back to the raw
                        // iftype value when iftypename is empty.
                        if(row["iftypename"].ToString() == "") {
                            __w.Write(HttpUtility.HtmlEncode(row["iftype"]));
                        } else {
                            __w.Write(HttpUtility.HtmlEncode(row["iftypename"]));
                        }    
                    }

                    __w.Write("</td>\r\n          <td class=\"lef\" style=\"white-space: nowrap\">");
                    
                    if ((DoesNotHaveIfIndex == false))
                    {
                        // The admin status text comes from ifadminstatus: "1" is Up, "2" is Down,
                        // and any other value, an empty one included, is shown as Testing.
                        switch (row["ifadminstatus"].ToString()) {
                            case "1":
                                __w.Write("\r\n            Up\r\n            ");
                                break;
                            case "2":
                                __w.Write("\r\n            Down\r\n            ");
                                break;
                            default:
                                __w.Write("\r\n            Testing\r\n            ");
                                break;
                        }
                    }

                    __w.Write("</td>\r\n          <td class=\"lef\" style=\"white-space: nowrap\">");
                    
                    if ((DoesNotHaveIfIndex == false)) {
                        __w.Write(HttpUtility.HtmlEncode(row["ifmtu"]));
                    }
                    
                    __w.Write("</td>\r\n           <td class=\"lef\" style=\"white-space: nowrap\">");
                    
                    if ((DoesNotHaveIfIndex == false)) {
                        // The raw ifspeed value is formatted by LS.General.GetSpeed, and its
                        // result is HTML-encoded before output.
                        __w.Write(HttpUtility.HtmlEncode(LS.General.GetSpeed(row["ifspeed"])));
                    }
                    
                    __w.Write("</td>\r\n            <td class=\"lef\" style=\"white-space: nowrap\">\r\n    " +
                            "            ");
                    
                    if ((DoesNotHaveIfIndex == false)) {
                        
                        // IP addresses are semicolon-separated and each gets its own line, with a
                        // line break after every entry, as in the address tables above.
                        string[] ifIpAddresses = row["ifipaddress"].ToString().Split(';');
                        for (int j = 0; (j < ifIpAddresses.Length); j = (j + 1)) {
                            __w.Write(HttpUtility.HtmlEncode(ifIpAddresses[j]));
                            if ((j < ifIpAddresses.Length)) {
                                __w.Write("<br />");
                            }
                        }
                        
                    }
                    
                    __w.Write("\r\n            </td>\r\n             <td class=\"lef\" style=\"white-space:" +
                            " nowrap\">\r\n                 ");
                    
                    if ((DoesNotHaveIfIndex == false)) {
                        
                        // Masks are split the same way, so each mask sits on the same line as the
                        // address at the same position.
                        string[] ifMasks = row["ifmask"].ToString().Split(';');
                        for (int j = 0; (j < ifMasks.Length); j = (j + 1)) {
                            __w.Write(HttpUtility.HtmlEncode(ifMasks[j]));
                            if ((j < ifMasks.Length)) {
                                __w.Write("<br />");
                            }
                        }
                        
                    }
                    
                    __w.Write("\r\n             </td>\r\n             <td class=\"lef\" style=\"white-space" +
                            ": nowrap\">");
                    
                    if ((DoesNotHaveIfIndex == false)) {
                        __w.Write(HttpUtility.HtmlEncode(row["IfMacaddress"]));
                    }
                    
                    __w.Write("</td>\r\n              ");
                    
                    // Asset cell: for an uplink row it shows an Uplink marker; otherwise it shows
                    // the matching device from DsSNMPInterfaces2, or the bare AssetMacAddress when
                    // no device matches.
                    if (HasAssetMacAddress)
                    {
                        __w.Write("\r\n                    <td class=\"lef\" style=\"white-space: nowrap\">\r" +
                                "\n                    ");
                        
                        bool isUplink = false;
                        // The Uplink flag is parsed again for each row with the same TryParse rule
                        // used when deciding whether the column is shown.
                        bool.TryParse(row["Uplink"].ToString(), out isUplink);
                        if (isUplink)
                        {
                            __w.Write("<img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/networkclient.png\" alt=\"\" width=\"16\" height=\"16\" align=\"ab" +
                                    "sbottom\"/> Uplink");
                        }
                        else {
                            if (HasAssetMacAddress && row["AssetMacAddress"].ToString() != "")
                            {
                                bool found = false;
                                // Searches forward from uplinkCorrection and stops as soon as an
                                // IfIndex greater than this row's is reached. Along the way,
                                // non-matching entries with a smaller IfIndex advance
                                // uplinkCorrection. For example, with DsSNMPInterfaces2 IfIndex
                                // values 1, 2, 2, 5 and a current row at IfIndex 2: index 0 does
                                // not match and is smaller, so uplinkCorrection becomes 1; index 1
                                // does not match but is not smaller; index 2 matches, the device
                                // link is written, and the search stops.
                                for(int j = uplinkCorrection; j < DsSNMPInterfaces2.Rows.Count; j++) {
                                
                                    // int.Parse throws a FormatException if either IfIndex is
                                    // empty or not numeric, which ends the rendering of the page.
                                    if (int.Parse(DsSNMPInterfaces2.Rows[j]["IfIndex"].ToString()) > int.Parse(row["IfIndex"].ToString())) {

                                        break;
                                    }
                                
                                    // A match requires the same AssetMacAddress string in both
                                    // tables. Only the first match at or below the current IfIndex
                                    // is shown.
                                    if (DsSNMPInterfaces2.Rows[j]["AssetMacAddress"].ToString() == row["AssetMacAddress"].ToString())
                                    {
                                        __w.Write("\r\n                                        <img src" +
                                                "=\"");
                                        __w.Write(LS.General.PathPrefix());
                                        __w.Write("images/");
                                        // The device's icon file name is taken from the data row
                                        // and appended to the images path.
                                        __w.Write(HttpUtility.HtmlEncode(DsSNMPInterfaces2.Rows[j]["deviceAssetTypeIcon16"]));
                                        __w.Write("\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\"/> <a " +
                                                "class=\"popup\" rel=\"");
                                        __w.Write(HttpUtility.HtmlEncode(DsSNMPInterfaces2.Rows[j]["deviceassetid"]));
                                        __w.Write("\" href=\"");
                                        
                                        __w.Write(LS.General.PathPrefix());
                                        
                                        __w.Write("asset.aspx?assetid=");
                                        __w.Write(HttpUtility.HtmlEncode(DsSNMPInterfaces2.Rows[j]["deviceassetid"]));
                                        __w.Write("\">");
                                        __w.Write(HttpUtility.HtmlEncode(DsSNMPInterfaces2.Rows[j]["deviceassetname"]));
                                        __w.Write("</a>\r\n                                    ");
                                        found = true;
                                        break;
                                    }
                                    else {
                                        // Only entries whose IfIndex is strictly smaller than the
                                        // current row's are passed over permanently. Entries with
                                        // an equal IfIndex stay within reach of a following row
                                        // with the same index.
                                        if (int.Parse(DsSNMPInterfaces2.Rows[j]["IfIndex"].ToString()) < int.Parse(row["IfIndex"].ToString())) {
                                            uplinkCorrection++;
                                        }
                                    }
                                }
                                // With no matching device, the MAC address itself is shown next to
                                // a generic client icon.
                                if (!found)
                                {
                                    __w.Write("\r\n                                    <img src=\"");
                                    __w.Write(LS.General.PathPrefix());
                                    __w.Write("images/networkclient.png\" alt=\"\" width=\"16\" height=\"16\" align" +
                                            "=\"absbottom\"/> ");
                                    __w.Write(HttpUtility.HtmlEncode(row["AssetMacAddress"]));
                                    __w.Write("\r\n                                ");
                                }
                            }
                            
                            __w.Write("\r\n                </td>\r\n            ");
                        }
                        
                    }
                    
                    // For Type 4 or 6, the connection and last-seen cells each depend on their own
                    // flag. Other types always get a connection cell, which uses different fields.
                    if ((Type == 6 || Type == 4))
                    {
                        
                        // The cell is written only if some row in the table has a switch asset,
                        // mirroring the header condition.
                        if (HasSwitchAssetsConnected)
                        {
                            __w.Write("  \r\n                    <td class=\"lef\" style=\"white-space: nowra" +
                                    "p\">\r\n                        \r\n                ");
                            
                            if ((row["switchassetid"].ToString() != "")) {
                                
                                __w.Write("\r\n                    <img src=\"");
                                
                                __w.Write(LS.General.PathPrefix());
                                
                                __w.Write("images/switch16.png\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n       " +
                                        "             <a class=\"popup\" rel=\"");
                                __w.Write(HttpUtility.HtmlEncode(row["switchassetid"]));
                                __w.Write("\" href=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("asset.aspx?assetid=");
                                __w.Write(HttpUtility.HtmlEncode(row["switchassetid"]));
                                __w.Write("\">");
                                __w.Write(HttpUtility.HtmlEncode(row["switchassetname"]));
                                __w.Write("</a> \r\n                    <img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/ethernet-connected.png\" height=\"12\" align=\"textbottom\" />\r\n        " +
                                        "            \r\n                    ");
                                
                                if ((string.IsNullOrEmpty(row["IfDescription"].ToString()) 
                                        && !string.IsNullOrEmpty(row["Portname"].ToString()))) {
                                    
                                    __w.Write("\r\n                        port ");
                                    __w.Write(HttpUtility.HtmlEncode(row["Portname"]));
                                    __w.Write("\r\n                    ");
                                }
                                else {
                                    __w.Write(HttpUtility.HtmlEncode(row["ifIndex"]));
                                    __w.Write(" | ");
                                    __w.Write(HttpUtility.HtmlEncode(row["IfDescription"]));
                                    __w.Write(" ");
                                    if (!string.IsNullOrEmpty(row["ifName"].ToString())) {
                                        __w.Write("(");
                                        __w.Write(HttpUtility.HtmlEncode(row["ifName"]));
                                        if (!string.IsNullOrEmpty(row["ifAlias"].ToString())) {
                                            __w.Write(" - ");
                                            __w.Write(HttpUtility.HtmlEncode(row["ifAlias"]));
                                        }
                                        __w.Write(")");
                                    }
                                }
                            
                            }
                            else {
                                // A non-breaking space keeps the cell from collapsing when this
                                // row has no switch.
                                __w.Write("&nbsp;");
                            }
                            __w.Write("\r\n\r\n                    </td>                       \r\n    " +
                                    "            ");
                            
                        }
                        
                        if (HasAssetMacAddress)
                        {
                            __w.Write("  \r\n                <td class=\"lef\" style=\"white-space: nowrap\"" +
                                    ">\r\n                        ");
                            // Unlike the address tables, this cell formats LastSeen with the
                            // user's DateFormat followed by " HH:mm:ss". For a DateFormat of
                            // "dd-MM-yyyy", for example, the pattern is "dd-MM-yyyy HH:mm:ss". An
                            // empty LastSeen writes nothing.
                            __w.Write(HttpUtility.HtmlEncode(row["LastSeen"].ToString() != "" ? ((DateTime)row["LastSeen"]).ToString(LS.User.Current().DateFormat + " HH:mm:ss") : ""));
                            __w.Write("\r\n                </td>\r\n                ");
                            
                        }
                        
                    }
                    else {
                        
                        // For types other than 4 and 6 the connection cell is always written. Its
                        // fallback label uses SwitchIfIndex and descriptionpn instead of ifIndex
                        // and IfDescription, although the choice between the two labels still
                        // tests IfDescription and Portname.
                        __w.Write("\r\n                <td class=\"lef\" style=\"white-space: nowrap\">\r\n           ");
                        
                        if ((row["switchassetid"].ToString() != "")) {
                            
                            __w.Write("\r\n                    <img src=\"");
                            
                            __w.Write(LS.General.PathPrefix());
                            
                            __w.Write("images/switch16.png\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n       " +
                                    "             <a class=\"popup\" rel=\"");
                            __w.Write(HttpUtility.HtmlEncode(row["switchassetid"]));
                            __w.Write("\" href=\"");
                            
                            __w.Write(LS.General.PathPrefix());
                            
                            __w.Write("asset.aspx?assetid=");
                            __w.Write(HttpUtility.HtmlEncode(row["switchassetid"]));
                            __w.Write("\">");
                            __w.Write(HttpUtility.HtmlEncode(row["switchassetname"]));
                            __w.Write("</a> \r\n                    <img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/ethernet-connected.png\" height=\"12\" align=\"textbottom\" />\r\n        " +
                                    "            \r\n                    ");
                            
                            if ((string.IsNullOrEmpty(row["IfDescription"].ToString()) 
                                        && !string.IsNullOrEmpty(row["Portname"].ToString()))) {
                                
                                __w.Write("\r\n                        port ");
                                __w.Write(HttpUtility.HtmlEncode(row["Portname"]));
                                __w.Write("\r\n                    ");
                            }
                            else {
                                __w.Write(HttpUtility.HtmlEncode(row["SwitchIfIndex"]));
                                __w.Write(" | ");
                                __w.Write(HttpUtility.HtmlEncode(row["descriptionpn"]));
                                __w.Write(" ");
                                if (!string.IsNullOrEmpty(row["ifName"].ToString())) {
                                    __w.Write("(");
                                    __w.Write(HttpUtility.HtmlEncode(row["ifName"]));
                                    if (!string.IsNullOrEmpty(row["ifAlias"].ToString())) {
                                        __w.Write(" - ");
                                        __w.Write(HttpUtility.HtmlEncode(row["ifAlias"]));
                                    }
                                    __w.Write(")");
                                }
                            }
                        }
                        
                        __w.Write("\r\n                  \r\n\r\n                </td>\r\n            ");
                        
                    }
                    
                    if ((Type == 6 || Type == 4))
                    {
                        // The portname class is added only for full rows, while data-ifindex and
                        // the "Click to edit" title are written for every row.
                        __w.Write(" \r\n                \r\n                <td class=\"lef ");
                        
                        if ((DoesNotHaveIfIndex == false))
                        {
                            __w.Write("portname");
                        }
                        
                        __w.Write("\" data-ifindex=\"");
                        __w.Write(HttpUtility.HtmlEncode(row["ifindex"]));
                        __w.Write("\" style=\"white-space: nowrap; ");
                        
                        // The edit-arrow background appears only on full rows and only for users
                        // in the EditShowScan role.
                        if ((DoesNotHaveIfIndex == false && LS.User.Current().IsInRole(LS.Enums.Permission.EditShowScan)))
                        {
                            __w.Write("background: url(\'/images/editArrow.png\') no-repeat scroll right bottom" +
                                    " transparent;");
                        }
                        
                        __w.Write("\" title=\"Click to edit\">");
                        
                        if ((DoesNotHaveIfIndex == false))
                        {
                            // Continuation rows leave the port name text empty.
                            __w.Write(HttpUtility.HtmlEncode(row["Portname"]));
                        }

                        __w.Write("</td>\r\n            \r\n            ");
                        
                    }
                    
                    if (HasVlan)
                    {
                        if (Type == 6 || Type == 4)
                        {
                            __w.Write("                              \r\n                <td class=\"lef\" sty" +
                                    "le=\"max-width: 200px; overflow: hidden; text-overflow: ellipsis; white" +
                                    "-space: nowrap;\" title=\"");
                            
                            
                            // The Vlan value fills both the tooltip and the visible text, and both
                            // are left empty on continuation rows.
                            if ((DoesNotHaveIfIndex == false))
                            {
        
                                __w.Write(HttpUtility.HtmlEncode(row["Vlan"]));
                            }

                            __w.Write("\">");
                            
                            if ((DoesNotHaveIfIndex == false))
                            {
                                __w.Write(HttpUtility.HtmlEncode(row["Vlan"]));
                            }
                            __w.Write("</td>\r\n            ");
                            
                        }
                        
                    }
                    
                    // Every row ends with an empty filler cell under the 100% width header, which
                    // absorbs the spare table width.
                    __w.Write("\r\n          <td class=\"lef\" style=\"white-space: nowrap\">&nbsp;</td>\r\n   " +
                            "     </tr>\r\n    \r\n      ");
                    
                    // Recorded after the row is written, so the next row is compared with this
                    // row's ifindex to decide whether it is a continuation.
                    spacer = row["ifindex"].ToString();
                }
                
                // Closes the interface table and the outer table that holds the section heading.
                __w.Write("\r\n    </table>\r\n    </td>\r\n    </tr>\r\n</table><br />\r\n");
            }
            
            // When the connected-device discovery toggle is on, three hidden report frames are
            // added, each loading ReportInsert.aspx with a report name, the AssetID request value
            // and autoshow/embedded flags. They stay hidden through their inline display:none
            // style; nothing written here changes that.
            if (Miletra.FeatureToggles.FeatureTogglesProvider.IsConnectedDeviceDiscoveryEnabled) {
                __w.Write("\r\n<iframe class=\"embeddedReport\" style=\"display:none;\" src=\"");
                
                __w.Write(LS.General.PathPrefix());
                
                __w.Write("ReportInsert.aspx?det=web50ArpTable&@assetid=");
                // Request["AssetID"] searches the query string, form, cookies and server variables
                // in turn. The value is HTML-encoded into the src attribute and goes through
                // request validation, which was enabled in FrameworkInitialize.
                __w.Write(HttpUtility.HtmlEncode(Request["AssetID"]));
                __w.Write("&title=ARP+table&autoshow=1&embedded=1\"></iframe>\r\n<iframe class=\"embeddedRepor" +
                        "t\" style=\"display:none;\" src=\"");
                
                __w.Write(LS.General.PathPrefix());
                
                __w.Write("ReportInsert.aspx?det=web50CiscoApTable&@assetid=");
                __w.Write(HttpUtility.HtmlEncode(Request["AssetID"]));
                __w.Write("&title=Cisco+Access+Points&autoshow=1&embedded=1\"></iframe>\r\n<iframe class=\"e" +
                        "mbeddedReport\" style=\"display:none;\" src=\"");
                
                __w.Write(LS.General.PathPrefix());
                
                __w.Write("ReportInsert.aspx?det=web50CiscoWirelessClientTable&@assetid=");
                __w.Write(HttpUtility.HtmlEncode(Request["AssetID"]));
                // The script tag carries the nonce from ContentSecurityPolicyNonce, so it runs
                // under a content security policy that requires that nonce.
                __w.Write("&title=Cisco+Wireless+Clients&autoshow=1&embedded=1\"></iframe>\r\n<script nonce=\"");
                __w.Write(HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                // The listener reacts only to messages whose data has type "reportResize". It
                // finds the embedded frame whose contentWindow sent the message and sets that
                // frame's height to data.height pixels. Messages from any other window, or of any
                // other type, change nothing.
                __w.Write("\" type=\"text/javascript\">\r\nwindow.addEventListener(\'message\', function(e) {\r\n" +
                        "    if (e.data && e.data.type === \'reportResize\') {\r\n        var iframes = documen" +
                        "t.querySelectorAll(\'.embeddedReport\');\r\n        for (var i = 0; i < iframes.length;" +
                        " i++) {\r\n            if (iframes[i].contentWindow === e.source) {\r\n                iframe" +
                        "s[i].style.height = e.data.height + \'px\';\r\n                break;\r\n            }\r\n" +
                        "        }\r\n    }\r\n});\r\n</script>\r\n");
                
            }
            
        }
        
        /// <summary>
        /// The order matters. The base setup runs first, then the render delegate is installed,
        /// then the shared dependencies are attached, and finally request validation is turned on
        /// before any request collection is read during rendering.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(asset_summary_interfaces_aspx.__fileDependencies);
            // Turns on validation of the Form, QueryString and Cookies collections, so reading
            // them later, as with Request["AssetID"], can throw an HttpRequestValidationException
            // when a value looks like markup.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed value for this page type, the same for every instance.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 1742066429;
        }
        
        /// <summary>
        /// Hands the request to the base page, which runs the page lifecycle that ends in
        /// __Render__control1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
