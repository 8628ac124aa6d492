/*
 * Renders an asset's Drivers page as three tabs (system drivers, PnP signed drivers and printer
 * drivers) by writing HTML straight to the response writer instead of building child controls. The
 * constructor records the page's file dependencies once, in static fields. FrameworkInitialize
 * then builds the control tree, which installs a single render delegate, and attaches those
 * dependencies and turns on request validation. At render time the delegate always emits a
 * stylesheet link and a nonce-tagged inline script, but emits the tab markup only when the current
 * user holds the RemoteControl permission. Each tab reads its rows, scan record and enabled flag
 * from the inherited DriverInfo member, and the client script switches which tab's panel is
 * visible.
 */
using System;
using System.Linq;
using LS.Models.DriverScanning;

namespace ASP {
    
    
    /// <summary>
    /// Inherits its data (DriverInfo) and page behaviour from Asset_Drivers and also declares
    /// IHttpHandler, so the type can serve a request directly. ProcessRequest only forwards to the
    /// base page pipeline.
    /// </summary>
    public class asset_drivers_aspx : global::Asset_Drivers, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by all instances of this page in the application domain. Once it is true, later
        /// constructors skip rebuilding the dependency list.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped form of the two dependency paths, built in the constructor and
        /// attached to each request in FrameworkInitialize. It is typed object because it is only
        /// handed back to the base class.
        /// </summary>
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public asset_drivers_aspx() {
            // Identifies the page by its app-relative path, which the base page uses when it
            // resolves relative URLs and dependencies.
            this.AppRelativeVirtualPath = "~/Asset/Drivers.aspx";
            // Once the flag has been set, constructors go straight past this block, so the
            // dependency list is normally built a single time.
            if ((global::ASP.asset_drivers_aspx.@__initialized == false)) {
                // Two entries, the markup file and its code file, so a change to either one counts
                // as a change to this page's dependencies.
                string[] @__dependencies = new string[2];
                @__dependencies[0] = "~/Asset/Drivers.aspx";
                @__dependencies[1] = "~/Asset/Drivers.aspx.cs";
                // Converts the virtual paths into the form that AddWrappedFileDependencies later
                // expects.
                global::ASP.asset_drivers_aspx.@__fileDependencies = this.GetWrappedFileDependencies(@__dependencies);
                // Set only after the field is assigned. If GetWrappedFileDependencies throws, the
                // flag stays false and the next constructor tries again.
                global::ASP.asset_drivers_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Prepares the page for rendering: it turns off view state, applies culture settings and
        /// routes all rendering through the single __Render__control1 delegate. FrameworkInitialize
        /// calls it once per request, passing this page as the control.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.asset_drivers_aspx @__ctrl) {
            // With view state off, nothing rendered here round-trips through a hidden field. Each
            // request rebuilds the whole output from DriverInfo.
            this.EnableViewState = false;
            // Runs before any rendering, so culture-dependent output later in the request, such as
            // the "N2" scan duration, uses the culture applied here.
            this.InitializeCulture();
            // Once a render delegate is set, the control renders by calling __Render__control1
            // with the writer instead of walking child controls. All markup below comes from that
            // one method.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the whole page body into __w; parameterContainer is not used. The output has a
        /// fixed part (stylesheet and script) and a permission-gated part with three panels that
        /// follow one pattern: an optional scan-time header, then either a striped table of rows or
        /// a single message cell saying why there are none.
        /// </summary>
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n<link rel=\"stylesheet\" type=\"text/css\" href=\"");
            // PathPrefix goes in front of every relative resource in this method, so the
            // stylesheet, the icons and the edit link all resolve from the same prefix.
            @__w.Write(LS.General.PathPrefix());
            // The webversion query value changes the stylesheet URL whenever the version string
            // changes. Browsers then treat a new version as a new resource rather than reusing a
            // cached copy.
            @__w.Write("css/Driver.css?webversion=");
            // Encoded because the value sits inside a double-quoted href attribute.
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\" />\r\n<script nonce=\"");
            // The nonce is written into the script tag so that a Content-Security-Policy carrying
            // the same nonce lets this inline script run. It is HTML-encoded because it sits
            // inside an attribute.
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
            // jQuery script that drives the tabs. On ready it calls selectMainAndSubTab only if a
            // first main-tab cell exists, which is not the case when the permission check below
            // skips the tab markup. Clicking an unselected main tab reads its data-id, marks it
            // selected and hides every .subTabRow. It then shows the row whose data-parent-id
            // matches, together with the divider, only if that row has cells. For example,
            // clicking the "printerDrivers" cell leaves only the row with
            // data-parent-id="printerDrivers" visible.
            @__w.Write("\" type=\"text/javascript\">\r\n\r\n    $(document).ready(function () {\r\n        initializeTabs();\r\n    })" +
                    ";\r\n\r\n    function initializeTabs() {\r\n\r\n        var firstMainTab = $(\"#mainTabs tr:first-" +
                    "child td:first-child\");\r\n        if (firstMainTab.length !== 0) {\r\n            select" +
                    "MainAndSubTab();\r\n        }\r\n    }\r\n\r\n\r\n    $(document).on(\'click\', \'#mainTabs tr t" +
                    "d:not(.selected)\', function () {\r\n        var id = $(this).data(\'id\');\r\n        selec" +
                    "tMainAndSubTab(id);\r\n    });\r\n\r\n    $(document).on(\'click\', \'.subTabTable tr td:not" +
                    "(.selected)\', function () {\r\n        var mainTabId = $(this).parents(\".subTabRow\")." +
                    "data(\"parent-id\");\r\n        var subTabId = $(this).data(\'id\');\r\n        selectSubTa" +
                    "b(mainTabId, subTabId);\r\n    });\r\n\r\n    function selectMainAndSubTab(mainTabId, subT" +
                    "abId) {\r\n        if (!mainTabId) {\r\n            var firstMainTab = $(\"#mainTabs tr:f" +
                    "irst-child td:first-child\");\r\n            mainTabId = firstMainTab.data(\"id\");\r\n     " +
                    "   }\r\n\r\n        selectMainTab(mainTabId);\r\n        var subTabRow = $(\'.subTabRow[da" +
                    "ta-parent-id=\' + mainTabId + \']\');\r\n        if (!subTabId) {\r\n            var firstS" +
                    "ubTab = subTabRow.find(\".subTabTable tr:first-child td:first-child\");\r\n            sub" +
                    "TabId = firstSubTab.data(\"id\");\r\n        }\r\n        selectSubTab(mainTabId, subTabI" +
                    "d);\r\n    }\r\n\r\n    function selectMainTab(mainTabId) {\r\n        var mainTab = $(\'#ma" +
                    "inTabs tr td[data-id=\' + mainTabId + \']\');\r\n        $(\'#mainTabs tr td\').removeClass(" +
                    "\'selected\');\r\n        selectTab(mainTab);\r\n        $(\'.subTabRow\').hide();\r\n        v" +
                    "ar subTabRow = $(\'.subTabRow[data-parent-id=\' + mainTabId + \']\');\r\n        var subTab" +
                    "s = $(subTabRow.find(\'.subTabTable tr td\'));\r\n        if (subTabs.length > 0) {\r\n    " +
                    "        $(\"#mainTabsDivider\").show();\r\n            subTabRow.show();\r\n        } else {" +
                    "\r\n            $(\"#mainTabsDivider\").hide();\r\n        }\r\n    }\r\n\r\n    function selectSub" +
                    "Tab(mainTabId, subTabId) {\r\n        var subTabRow = $(\'.subTabRow[data-parent-id=\' + ma" +
                    "inTabId + \']\');\r\n        var subTab = subTabRow.find(\'tr td[data-id=\' + subTabId + \']\')" +
                    ";\r\n        subTabRow.find(\'.subTabTable tr td\').removeClass(\'selected\');\r\n        selec" +
                    "tTab(subTab);\r\n\r\n    }\r\n\r\n    function selectTab(tab) {\r\n        tab.addClass(\'selecte" +
                    "d\');\r\n    }\r\n\r\n    </script>\r\n");
            // Everything from here to the end of the method is written only for users with the
            // RemoteControl permission. Other users get just the stylesheet and the script, and
            // initializeTabs then finds no #mainTabs cell and does nothing.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.RemoteControl)) {
                // The main-tab cells carry the data-id values systemDrivers, pnpSignedDrivers and
                // printerDrivers, and each must equal the data-parent-id of one .subTabRow below.
                // The script pairs tabs with panels only through that string. The first cell
                // starts with class "selected", so the output already shows a chosen tab before
                // the script runs; the divider starts hidden.
                @__w.Write("\r\n<tr>\r\n    <td>\r\n        <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=" +
                        "\"0\">\r\n            <tbody>\r\n                <tr>\r\n                    <td colspan=\"2\"" +
                        ">\r\n                        <div id=\"mainTabs\" class=\"tabs\">\r\n                            <table" +
                        " cellpadding=\"0\" cellspacing=\"0\">\r\n                                <tbody>\r\n        " +
                        "                            <tr>\r\n                                        <td dat" +
                        "a-id=\"systemDrivers\" valign=\"top\" class=\"selected\">\r\n                              " +
                        "              <img alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"/images/s" +
                        "ervices.png\">\r\n                                            System drivers\r\n          " +
                        "                              </td>\r\n                                        <td dat" +
                        "a-id=\"pnpSignedDrivers\" valign=\"top\">\r\n                                            <im" +
                        "g alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"/images/services.png\">\r\n     " +
                        "                                       Pnp signed drivers\r\n                            " +
                        "                </td>\r\n                                        <td data-id=\"printe" +
                        "rDrivers\" valign=\"top\">\r\n                                            <img alt=\"\" wid" +
                        "th=\"16\" height=\"16\" align=\"absbottom\" src=\"/images/services.png\">\r\n               " +
                        "                             Printer drivers\r\n                                        <" +
                        "/td>\r\n                                    </tr>\r\n                                </tbo" +
                        "dy>\r\n                            </table>\r\n                            <div id=\"ma" +
                        "inTabsDivider\" class=\"lijntje\" style=\"display: none;\">\r\n                            <" +
                        "/div>\r\n                        </div>\r\n                    </td>\r\n                </tr>" +
                        "\r\n            </tbody>\r\n        </table>\r\n        <table width=\"100%\" border=\"0" +
                        "\" cellpadding=\"0\" cellspacing=\"0\">\r\n            <tbody>\r\n                <tr class" +
                        "=\"subTabRow\" data-parent-id=\"systemDrivers\" id=\"systemDrivers\">\r\n                  " +
                        "  <td colspan=\"2\">\r\n                        <div>\r\n                            ");
                // The header appears only when a scan record exists. The record is read through
                // ItemArray by position: index 2 is the last attempt time, index 3 the duration in
                // seconds, and index 1 the wait time in days. A wait time of "-1" is shown as
                // scanning disabled.
                if ((DriverInfo.SystemDriverScanTime != null)) {
                    @__w.Write("\r\n                            <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=" +
                            "\"0\">\r\n                                <tr>\r\n                                    <td cl" +
                            "ass=\"mhead\">Last scan attempt:&nbsp;");
                    // Index 2 is cast straight to DateTime and formatted with the current user's
                    // own date-time format string, so the timestamp follows each user's setting.
                    @__w.Write(((DateTime)(DriverInfo.SystemDriverScanTime.ItemArray[2])).ToString(LS.User.Current().DateTimeFormat));
                    @__w.Write(" took \r\n                                            ");
                    try {
                        // "N2" gives two decimals with the current culture's group separators;
                        // under an English culture, 1234.5 becomes "1,234.50".
                        @__w.Write(Convert.ToDouble(DriverInfo.SystemDriverScanTime.ItemArray[3]).ToString("N2"));
                    } catch {
                        @__w.Write("\r\n                                                &nbsp;\r\n                        " +
                                "                    ");
                    }
                    @__w.Write(" seconds, \r\n                                            ");
                    // The wait time is compared through its string form, so both an integer -1 and
                    // the text "-1" produce the disabled message. Any other value is printed as
                    // the wait time.
                    if ((DriverInfo.SystemDriverScanTime.ItemArray[1].ToString() == "-1")) {
                        @__w.Write("<span class=\"rred\">item is disabled from scanning.</span>");
                    } else {
                        @__w.Write("waittime is ");
                        // The stored value is written as it is; a value of 7 produces "waittime is
                        // 7 days.".
                        @__w.Write(DriverInfo.SystemDriverScanTime.ItemArray[1]);
                        @__w.Write(" days.");
                    }
                    @__w.Write("<br />\r\n                                    </td>\r\n                                " +
                            "</tr>\r\n                            </table>\r\n                            ");
                }
                // The script looks for sub-tab cells through the subTabTable class, and the count
                // of td cells inside it decides whether the divider and this panel are shown.
                @__w.Write("\r\n\r\n                            <table cellpadding=\"0\" cellspacing=\"0\" cla" +
                        "ss=\"subTabTable\">\r\n                                <tbody>\r\n                         " +
                        "           ");
                // Any only checks for a first element. An empty sequence goes to the message cell
                // instead of writing a header row with no data under it.
                if (Enumerable.Any(DriverInfo.SystemDrivers)) {
                    @__w.Write("\r\n                                    <tr>\r\n                                      " +
                            "  <td width=\"10\" class=\"tblcell\">&nbsp;</td>\r\n                                    " +
                            "    <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\">Caption<" +
                            "/td>\r\n                                        <td valign=\"middle\" class=\"tblcell\" s" +
                            "tyle=\"white-space: nowrap;\">Name</td>\r\n                                        <td" +
                            " valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\">PathName</td>\r\n       " +
                            "                                 <td valign=\"middle\" class=\"tblcell\" style=\"white" +
                            "-space: nowrap;\">ServiceType</td>\r\n                                        <td va" +
                            "lign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\">StartMode</td>\r\n      " +
                            "                                  <td valign=\"middle\" class=\"tblcell\" style=\"whit" +
                            "e-space: nowrap;\">State</td>\r\n                                    </tr>\r\n       " +
                            "                             ");
                    // The counter starts at 1, so the first data row is odd and gets no class.
                    // With three drivers the rows get counters 1, 2 and 3, and only the second
                    // gets class "ne".
                    int isEvenItemCounter = 1;
                    // Each driver produces one row of seven cells: the icon cell, then the six
                    // properties in the same order as the header labels above.
                    foreach (SystemDriver item in DriverInfo.SystemDrivers) {
                        @__w.Write("\r\n                                    <tr ");
                        // Even counters add class "ne", which alternates the row style down the
                        // table.
                        if (((isEvenItemCounter % 2) 
                                    == 0)) {
                            @__w.Write("class=\"ne\"\r\n                                        ");
                        }
                        @__w.Write(">\r\n                                        <td width=\"16\" valign=\"top\" class=\"stipp" +
                                "el\">\r\n                                            <img src=\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("images/services.png\" alt=\"\" width=\"16\" height=\"16\" />\r\n                   " +
                                "                     </td>\r\n                                        <td clas" +
                                "s=\"lef\" style=\"white-space: nowrap;\" title=\"");
                        // Each value is written twice: into the title attribute, so the full text
                        // shows as a tooltip on the nowrap cell, and as the cell content. In the
                        // attribute, encoding also turns double quotes into &quot;, so a value
                        // cannot end the attribute early.
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.Caption));
                        @__w.Write("\">\r\n                                            ");
                        // Same encoded value as the tooltip, written as the visible cell text.
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.Caption));
                        @__w.Write("\r\n                                        </td>\r\n                              " +
                                "          <td class=\"lef\" style=\"white-space: nowrap;\" title=\"");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.Name));
                        @__w.Write("\">\r\n                                            ");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.Name));
                        @__w.Write("\r\n                                        </td>\r\n                             " +
                                "           <td class=\"lef\" style=\"white-space: nowrap;\" title=\"");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.PathName));
                        @__w.Write("\">\r\n                                            ");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.PathName));
                        @__w.Write("\r\n                                        </td>\r\n                             " +
                                "           <td class=\"lef\" style=\"white-space: nowrap;\" title=\"");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.ServiceType));
                        @__w.Write("\">\r\n                                            ");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.ServiceType));
                        @__w.Write("\r\n                                        </td>\r\n                             " +
                                "           <td class=\"lef\" style=\"white-space: nowrap;\" title=\"");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.StartMode));
                        @__w.Write("\">\r\n                                            ");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.StartMode));
                        @__w.Write("\r\n                                        </td>\r\n                             " +
                                "           <td class=\"lef\" style=\"white-space: nowrap;\" title=\"");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.State));
                        @__w.Write("\">\r\n                                            ");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.State));
                        @__w.Write("\r\n                                        </td>\r\n                             " +
                                "       </tr>\r\n                                    ");
                        // Incremented after each row, so the parity flips for the next one.
                        isEvenItemCounter++;
                    }
                } else {
                    // With no rows, a single message row takes the place of the data rows. What it
                    // says depends on the scanning flag and, for the edit link, on the user's
                    // permissions.
                    @__w.Write("\r\n                                    <tr>\r\n                                     " +
                            "   ");
                    // The enabled flag is read only when there are no rows, so any rows that exist
                    // are shown whatever the flag says. Enabled with no rows gives "No information
                    // found"; disabled gives the red notice.
                    if (DriverInfo.IsSystemDriverScanningEnabled) {
                        @__w.Write("<td style=\"padding: 25px\">No information found\r\n                           " +
                                "                 </td>\r\n                                        ");
                    } else {
                        @__w.Write("\r\n                                        <td style=\"padding: 25px\">&nbsp;<span " +
                                "style=\"color: #FF0000\">Scanning of this item is disabled</span><br />\r\n       " +
                                "                                     ");
                        // Only users with the ServiceCompile permission get the link to
                        // Scanning/Itemwaittime/ for editing which items are scanned. Others see
                        // only the notice.
                        if (LS.User.Current().IsInRole(LS.Enums.Permission.ServiceCompile)) {
                            @__w.Write("<br />\r\n                                            &nbsp;<a class=\"btn\" " +
                                    "href=\"");
                            // The link target and its icon both take the PathPrefix, like the
                            // other resources on the page.
                            @__w.Write(LS.General.PathPrefix());
                            @__w.Write("Scanning/Itemwaittime/\" style=\"color: #000000\"><img src=\"");
                            @__w.Write(LS.General.PathPrefix());
                            @__w.Write("images/lastseen.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbot" +
                                    "tom\" />&nbsp;Edit scanned items</a>\r\n                                     " +
                                    "       ");
                        }
                    }
                    @__w.Write("\r\n                                        </td>\r\n                               " +
                            "     </tr>\r\n                                    ");
                }
                // Closes the system-drivers panel and opens the PnP panel. That row's id and
                // data-parent-id both equal the main tab's data-id "pnpSignedDrivers".
                @__w.Write("\r\n                                </tbody>\r\n                            </table>" +
                        "\r\n                        </div>\r\n                    </td>\r\n                </" +
                        "tr>\r\n                <tr class=\"subTabRow\" data-parent-id=\"pnpSignedDrivers\" id=\"pnpS" +
                        "ignedDrivers\">\r\n                    <td colspan=\"2\">\r\n                        <div>\r\n" +
                        "\r\n                            ");
                // Same header layout and ItemArray positions as the system-driver header, read
                // from the PnP scan record.
                if ((DriverInfo.PnpSignedDriverScanTime != null)) {
                    @__w.Write("\r\n                            <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=" +
                            "\"0\">\r\n                                <tr>\r\n                                    <td cl" +
                            "ass=\"mhead\">Last scan attempt:&nbsp;");
                    // Index 2 again holds the time, formatted with the current user's
                    // DateTimeFormat.
                    @__w.Write(((DateTime)(DriverInfo.PnpSignedDriverScanTime.ItemArray[2])).ToString(LS.User.Current().DateTimeFormat));
                    @__w.Write(" took \r\n                                            ");
                    try {
                        // Guarded the same way: a value at index 3 that does not convert to double
                        // gives a non-breaking space instead of the seconds figure.
                        @__w.Write(Convert.ToDouble(DriverInfo.PnpSignedDriverScanTime.ItemArray[3]).ToString("N2"));
                    } catch {
                        @__w.Write("\r\n                                                &nbsp;\r\n                        " +
                                "                    ");
                    }
                    @__w.Write(" seconds, \r\n                                            ");
                    // "-1" at index 1 marks PnP scanning as disabled; any other value is printed
                    // as the wait time in days.
                    if ((DriverInfo.PnpSignedDriverScanTime.ItemArray[1].ToString() == "-1")) {
                        @__w.Write("<span class=\"rred\">item is disabled from scanning.</span>");
                    } else {
                        @__w.Write("waittime is ");
                        @__w.Write(DriverInfo.PnpSignedDriverScanTime.ItemArray[1]);
                        @__w.Write(" days.");
                    }
                    @__w.Write("<br />\r\n                                    </td>\r\n                                " +
                            "</tr>\r\n                            </table>\r\n                            ");
                }
                // Opens the PnP table with the subTabTable class, so the script counts its cells
                // like those of the other panels.
                @__w.Write("\r\n                            <table cellpadding=\"0\" cellspacing=\"0\" cla" +
                        "ss=\"subTabTable\">\r\n                                <tbody>\r\n                        " +
                        "        ");
                // Each PnP row gets the icon cell plus nine property cells, in the same order as
                // these nine header labels.
                if (Enumerable.Any(DriverInfo.PnpSignedDrivers)) {
                    @__w.Write("\r\n                                    <tr>\r\n                                     " +
                            "   <td width=\"10\" class=\"tblcell\">&nbsp;</td>\r\n                                   " +
                            "     <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\">Device n" +
                            "ame</td>\r\n                                        <td valign=\"middle\" class=\"tbl" +
                            "cell\" style=\"white-space: nowrap;\">Description</td>\r\n                             " +
                            "           <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\">Frie" +
                            "ndly name</td>\r\n                                        <td valign=\"middle\" cla" +
                            "ss=\"tblcell\" style=\"white-space: nowrap;\">Device class</td>\r\n                        " +
                            "                <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\"" +
                            ">Driver provider name</td>\r\n                                        <td valign=" +
                            "\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\">Driver version</td>\r\n    " +
                            "                                    <td valign=\"middle\" class=\"tblcell\" style=" +
                            "\"white-space: nowrap;\">Hardware Id</td>\r\n                                        " +
                            "<td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\">PDO</td>\r\n       " +
                            "                                 <td valign=\"middle\" class=\"tblcell\" style=\"white" +
                            "-space: nowrap;\">Device id</td>\r\n                                    </tr>\r\n       " +
                            "                         ");
                    // A separate counter in its own block, so PnP striping starts again at 1,
                    // independent of the system-driver table.
                    int isEvenItemCounter = 1;
                    foreach (PnpSignedDriver item in DriverInfo.PnpSignedDrivers) {
                        @__w.Write("\r\n                                    <tr ");
                        // Even counters add class "ne", as in the system-driver table.
                        if (((isEvenItemCounter % 2) 
                                    == 0)) {
                            @__w.Write("class=\"ne\"\r\n                                        ");
                        }
                        @__w.Write(">\r\n                                        <td width=\"16\" valign=\"top\" class=\"stipp" +
                                "el\">\r\n                                            <img src=\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("images/services.png\" alt=\"\" width=\"16\" height=\"16\" />\r\n                   " +
                                "                     </td>\r\n                                        <td clas" +
                                "s=\"lef\" style=\"white-space: nowrap;\" title=\"");
                        // Written into both the title attribute and the content, and encoded in
                        // both places, as in the system-driver rows.
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.DeviceName));
                        @__w.Write("\">\r\n                                            ");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.DeviceName));
                        @__w.Write("\r\n                                        </td>\r\n                              " +
                                "          <td class=\"lef\" style=\"white-space: nowrap;\" title=\"");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.Description));
                        @__w.Write("\">\r\n                                            ");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.Description));
                        @__w.Write("\r\n                                        </td>\r\n                             " +
                                "           <td class=\"lef\" style=\"white-space: nowrap;\" title=\"");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.FriendlyName));
                        @__w.Write("\">\r\n                                            ");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.FriendlyName));
                        @__w.Write("\r\n                                        </td>\r\n                             " +
                                "           <td class=\"lef\" style=\"white-space: nowrap;\" title=\"");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.DeviceClass));
                        @__w.Write("\">\r\n                                            ");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.DeviceClass));
                        @__w.Write("\r\n                                        </td>\r\n                             " +
                                "           <td class=\"lef\" style=\"white-space: nowrap;\" title=\"");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.DriverProviderName));
                        @__w.Write("\">\r\n                                            ");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.DriverProviderName));
                        @__w.Write("\r\n                                        </td>\r\n                             " +
                                "           <td class=\"lef\" style=\"white-space: nowrap;\" title=\"");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.DriverVersion));
                        @__w.Write("\">\r\n                                            ");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.DriverVersion));
                        @__w.Write("\r\n                                        </td>\r\n                             " +
                                "           <td class=\"lef\" style=\"white-space: nowrap;\" title=\"");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.HardwareId));
                        @__w.Write("\">\r\n                                            ");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.HardwareId));
                        @__w.Write("\r\n                                        </td>\r\n                             " +
                                "           <td class=\"lef\" style=\"white-space: nowrap;\" title=\"");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.Pdo));
                        @__w.Write("\">\r\n                                            ");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.Pdo));
                        @__w.Write("\r\n                                        </td>\r\n                             " +
                                "           <td class=\"lef\" style=\"white-space: nowrap;\" title=\"");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.DeviceId));
                        @__w.Write("\">\r\n                                            ");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.DeviceId));
                        @__w.Write("\r\n                                        </td>\r\n                             " +
                                "       </tr>\r\n                                    ");
                        isEvenItemCounter++;
                    }
                } else {
                    // An empty PnP list gives one message row, built the same way as in the
                    // system-driver panel.
                    @__w.Write("\r\n                                    <tr>\r\n                                     " +
                            "   ");
                    // The choice is the same two-way one: enabled scanning with no rows shows "No
                    // information found", and disabled scanning shows the red notice.
                    if (DriverInfo.IsPnpSignedDriverScanningEnabled) {
                        @__w.Write("<td style=\"padding: 25px\">No information found\r\n                           " +
                                "                 </td>\r\n                                        ");
                    } else {
                        @__w.Write("\r\n                                        <td style=\"padding: 25px\">&nbsp;<span " +
                                "style=\"color: #FF0000\">Scanning of this item is disabled</span><br />\r\n       " +
                                "                                     ");
                        // The edit link appears only with ServiceCompile, as in the system-driver
                        // panel.
                        if (LS.User.Current().IsInRole(LS.Enums.Permission.ServiceCompile)) {
                            @__w.Write("<br />\r\n                                            &nbsp;<a class=\"btn\" " +
                                    "href=\"");
                            @__w.Write(LS.General.PathPrefix());
                            @__w.Write("Scanning/Itemwaittime/\" style=\"color: #000000\"><img src=\"");
                            @__w.Write(LS.General.PathPrefix());
                            @__w.Write("images/lastseen.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbot" +
                                    "tom\" />&nbsp;Edit scanned items</a>\r\n                                     " +
                                    "       ");
                        }
                    }
                    @__w.Write("\r\n                                        </td>\r\n                               " +
                            "     </tr>\r\n                                    ");
                }
                // Closes the PnP panel and opens the printer panel, keyed "printerDrivers" in both
                // id and data-parent-id.
                @__w.Write("\r\n                                </tbody>\r\n                            </table>" +
                        "\r\n                        </div>\r\n                    </td>\r\n                </" +
                        "tr>\r\n                <tr class=\"subTabRow\" data-parent-id=\"printerDrivers\" id=\"pri" +
                        "nterDrivers\">\r\n                    <td colspan=\"2\">\r\n                        <div>\r\n" +
                        "                            ");
                // The printer header uses PrinterDriversScanTime with the same positions: 2 for
                // the time, 3 for the duration, and 1 for the wait days or "-1".
                if ((DriverInfo.PrinterDriversScanTime != null)) {
                    @__w.Write("<table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n             " +
                            "                      <tr>\r\n                                       <td class=\"mhea" +
                            "d\">Last scan attempt:&nbsp;");
                    // The time again comes from index 2, formatted with the user's DateTimeFormat.
                    @__w.Write(((DateTime)(DriverInfo.PrinterDriversScanTime.ItemArray[2])).ToString(LS.User.Current().DateTimeFormat));
                    @__w.Write(" took \r\n                                        ");
                    try {
                        // If the duration does not convert, a non-breaking space is written and
                        // the page keeps rendering.
                        @__w.Write(Convert.ToDouble(DriverInfo.PrinterDriversScanTime.ItemArray[3]).ToString("N2"));
                    } catch {
                        @__w.Write("\r\n                                            &nbsp;\r\n                        " +
                                "                ");
                    }
                    @__w.Write(" seconds, \r\n                                        ");
                    // Same "-1" test; a stored 30, for example, renders "waittime is 30 days.".
                    if ((DriverInfo.PrinterDriversScanTime.ItemArray[1].ToString() == "-1")) {
                        @__w.Write("<span class=\"rred\">item is disabled from scanning.</span>");
                    } else {
                        @__w.Write("waittime is ");
                        @__w.Write(DriverInfo.PrinterDriversScanTime.ItemArray[1]);
                        @__w.Write(" days.");
                    }
                    @__w.Write("<br />\r\n                                       </td>\r\n                        " +
                            "           </tr>\r\n                               </table>\r\n\r\n                " +
                            "            ");
                }
                // Opens the printer table. It shares the subTabTable class, so the script counts
                // its cells like the others.
                @__w.Write("\r\n                            <table cellpadding=\"0\" cellspacing=\"0\" cla" +
                        "ss=\"subTabTable\">\r\n                                <tbody>\r\n                        " +
                        "        \r\n                                    ");
                // Each printer row gets seven property cells after the icon: name, driver path,
                // provider, version, full version, print processor and hardware id.
                if (Enumerable.Any(DriverInfo.PrinterDrivers)) {
                    @__w.Write("\r\n                                    <tr>\r\n                                     " +
                            "   <td width=\"10\" class=\"tblcell\">&nbsp;</td>\r\n                                   " +
                            "     <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\">Name</td" +
                            ">\r\n                                        <td valign=\"middle\" class=\"tblcell\" st" +
                            "yle=\"white-space: nowrap;\">Driver path</td>\r\n                                    " +
                            "    <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\">Provider</" +
                            "td>\r\n                                        <td valign=\"middle\" class=\"tblcell\"" +
                            " style=\"white-space: nowrap;\">Version</td>\r\n                                       " +
                            " <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\">Full version<" +
                            "/td>\r\n                                        <td valign=\"middle\" class=\"tblcell" +
                            "\" style=\"white-space: nowrap;\">Print processor</td>\r\n                             " +
                            "           <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\">Hard" +
                            "ware Id</td>\r\n                                    </tr>\r\n                           " +
                            "         ");
                    // A third independent counter, so the first printer row is again unstyled.
                    int isEvenItemCounter = 1;
                    foreach (PrinterDriver item in DriverInfo.PrinterDrivers) {
                        @__w.Write("\r\n                                    <tr ");
                        // Even counters get class "ne" here too.
                        if (((isEvenItemCounter % 2) 
                                    == 0)) {
                            @__w.Write("class=\"ne\"\r\n                                           ");
                        }
                        @__w.Write(">\r\n                                        <td width=\"16\" valign=\"top\" class=" +
                                "\"stippel\">\r\n                                            <img src=\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("images/services.png\" alt=\"\" width=\"16\" height=\"16\" />\r\n                 " +
                                "                       </td>\r\n                                        <td cl" +
                                "ass=\"lef\" style=\"white-space: nowrap;\" title=\"");
                        // Name, like every printer property below, is encoded into both the
                        // tooltip and the cell text.
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.Name));
                        @__w.Write("\">\r\n                                            ");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.Name));
                        @__w.Write("\r\n                                        </td>\r\n                             " +
                                "           <td class=\"lef\" style=\"white-space: nowrap;\" title=\"");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.DriverPath));
                        @__w.Write("\">\r\n                                            ");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.DriverPath));
                        @__w.Write("\r\n                                        </td>\r\n                             " +
                                "           <td class=\"lef\" style=\"white-space: nowrap;\" title=\"");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.Provider));
                        @__w.Write("\">\r\n                                            ");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.Provider));
                        @__w.Write("\r\n                                        </td>\r\n                             " +
                                "           <td class=\"lef\" style=\"white-space: nowrap;\" title=\"");
                        // The cast picks the HtmlEncode overload that takes object, which converts
                        // the value to text before encoding it, whatever Version's type.
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode((object)item.Version));
                        @__w.Write("\">\r\n                                            ");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode((object)item.Version));
                        @__w.Write("\r\n                                        </td>\r\n                             " +
                                "           <td class=\"lef\" style=\"white-space: nowrap;\" title=\"");
                        // DriverVersion fills the "Full version" column, while Version above fills
                        // "Version".
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.DriverVersion));
                        @__w.Write("\">\r\n                                            ");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.DriverVersion));
                        @__w.Write("\r\n                                        </td>\r\n                             " +
                                "           <td class=\"lef\" style=\"white-space: nowrap;\" title=\"");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.PrintProcessor));
                        @__w.Write("\">\r\n                                            ");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.PrintProcessor));
                        @__w.Write("\r\n                                        </td>\r\n                             " +
                                "           <td class=\"lef\" style=\"white-space: nowrap;\" title=\"");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.HardwareId));
                        @__w.Write("\">\r\n                                            ");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(item.HardwareId));
                        @__w.Write("\r\n                                        </td>\r\n                         " +
                                "           </tr>\r\n                                    ");
                        isEvenItemCounter++;
                    }
                } else {
                    // The empty printer case has a three-way choice instead of the two-way one
                    // used by the other panels.
                    @__w.Write("\r\n                                    <tr>\r\n                                     " +
                            "   ");
                    // The error text is checked first. A non-empty PrinterDriverErrorText is shown
                    // encoded whatever the enabled flag says, and only when it is null or empty
                    // does the flag choose between "No information found" and the disabled notice.
                    // For example, the error text "Access denied" with scanning enabled shows
                    // "Access denied".
                    if ((string.IsNullOrEmpty(DriverInfo.PrinterDriverErrorText) == false)) {
                        @__w.Write("\r\n                                            <td style=\"padding: 25px\">");
                        // Encoded because the error text goes straight into cell content.
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(DriverInfo.PrinterDriverErrorText));
                        @__w.Write("</td>\r\n                                        ");
                    } else if (DriverInfo.IsPrinterDriverScanningEnabled) {
                        @__w.Write("<td style=\"padding: 25px\">No information found\r\n                           " +
                                "                 </td>\r\n                                        ");
                    } else {
                        @__w.Write("\r\n                                        <td style=\"padding: 25px\">&nbsp;<span " +
                                "style=\"color: #FF0000\">Scanning of this item is disabled</span><br />\r\n       " +
                                "                                     ");
                        // ServiceCompile users again get the edit link to Scanning/Itemwaittime/.
                        if (LS.User.Current().IsInRole(LS.Enums.Permission.ServiceCompile)) {
                            @__w.Write("<br />\r\n                                            &nbsp;<a class=\"btn\" " +
                                    "href=\"");
                            @__w.Write(LS.General.PathPrefix());
                            @__w.Write("Scanning/Itemwaittime/\" style=\"color: #000000\"><img src=\"");
                            @__w.Write(LS.General.PathPrefix());
                            @__w.Write("images/lastseen.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbot" +
                                    "tom\" />&nbsp;Edit scanned items</a>\r\n                                     " +
                                    "   </td>\r\n                                        ");
                        }
                        @__w.Write("\r\n                                    </tr>\r\n                            " +
                                "        ");
                    }
                }
                // Closes the printer panel, then the outer table and the row opened at the start
                // of the permission block.
                @__w.Write("\r\n                                </tbody>\r\n                            </table>" +
                        "\r\n                        </div>\r\n                    </td>\r\n                </" +
                        "tr>\r\n            </tbody>\r\n        </table>\r\n    </td>\r\n</tr>\r\n");
            }
        }
        
        /// <summary>
        /// Runs early in the page lifecycle, before rendering. The order below matters: the base
        /// setup runs first, then the control tree installs the render delegate, then the
        /// dependencies are attached, and request validation is turned on last.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base setup must finish before this page changes view state or rendering.
            base.FrameworkInitialize();
            // Must run before rendering so the delegate exists when the page renders. Without it,
            // the page would render its child collection, to which nothing is added.
            this.@__BuildControlTree(this);
            // Attaches the dependency list built in the constructor; every request reuses the same
            // static object.
            this.AddWrappedFileDependencies(global::ASP.asset_drivers_aspx.@__fileDependencies);
            // Turns on ASP.NET request validation. Later reads of form fields, query string or
            // cookies are checked and throw HttpRequestValidationException for input that looks
            // like markup.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed constant that the page framework uses as this page type's hash, for
        /// example when validating posted view state. It is not computed from the class.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 735443394;
        }
        
        /// <summary>
        /// Handles a request by running the full base page lifecycle, including FrameworkInitialize
        /// and rendering. It adds nothing of its own.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
