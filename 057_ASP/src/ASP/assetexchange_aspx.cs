/*
 * Renders an asset detail page as two content regions inside the asset master page. The first
 * region holds styling and a resize script for an embedded frame; the second is written straight
 * to the output at render time. The constructor fills a process-wide list of the page, master and
 * code files the page depends on, and FrameworkInitialize attaches that list after building the
 * control tree. At render time the page reads the master's view model, the request values assetid
 * and subdet, and two database lookups. From these it writes a tab bar, a scan-status line, and
 * then either a feature-access message, a property grid or a report frame.
 */
#pragma warning disable 1591

namespace ASP {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    
    
    /// <summary>
    /// assetexchange_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public class assetexchange_aspx : global::AssetExchange, System.Web.IHttpHandler {
        
        /// <summary>
        /// Initialized static field.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// File dependency list.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Sets the page's virtual path, then builds the shared dependency list the first time any
        /// instance of this page is created in the process.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public assetexchange_aspx() {
            // Set before the dependency check, so every instance carries its own path even when
            // the static list already exists.
            this.AppRelativeVirtualPath = "~/AssetExchange.aspx";
            // The static flag means only the first construction fills the shared list, and later
            // instances reuse the stored value. The flag is set only after the list has been
            // stored.
            if ((ASP.assetexchange_aspx.@__initialized == false)) {
                string[] dependencies;
                // Six entries: the page markup, two master pages with their code files, and the
                // page's own code file.
                dependencies = new string [6];
                dependencies[0] = "~/AssetExchange.aspx";
                dependencies[1] = "~/asset.master";
                dependencies[2] = "~/asset.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                dependencies[5] = "~/AssetExchange.aspx.cs";
                // Converts the path array into the framework's wrapped form and keeps it in the
                // static field, which FrameworkInitialize passes to AddWrappedFileDependencies on
                // every request.
                ASP.assetexchange_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.assetexchange_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Builds the "assethead" content region, registered in __BuildControlTree, as a single
        /// static literal of CSS and script.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            // The CSS gives the frame inside #exchangedata a default height of 500px. The script
            // resizes it to the window height minus 222 pixels on every window resize, so a
            // 900px-high window gives a 678px frame. Clicks on the #organizationtabs cells trigger
            // a resize so that the height is recalculated then as well.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <style type=\"text/css\">\r\n        #exchangedata iframe {\r\n            width: 100%;\r" +
                    "\n            height: 500px;\r\n            border: none;\r\n        }\r\n    </style>\r\n    \r\n" +
                    "    <script type=\"text/javascript\">\r\n        $(document).on(\'click\', \'#organizationtabs" +
                    "  td:not(.last-child)\', function() {\r\n            $(window).trigger(\'resize\');\r\n        })" +
                    ";\r\n        $(window).resize(function () {\r\n            $(\'#exchangedata iframe\').css(\'hei" +
                    "ght\', (parseInt($(window).height()) - 222 + \'px\'));\r\n        });\r\n    </script>\r\n"));
        }
        
        /// <summary>
        /// Builds the "assetdetail" region without child controls: the region gets a render
        /// delegate instead, so all of its markup is produced during rendering.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            // Hooks __RenderContent2 as the region's render method. Request values and the
            // master's view model are therefore read when the page renders, not when the control
            // tree is built.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        /// <summary>
        /// Writes the whole detail region in order: the tab bar, the last-scan line, then either
        /// the feature message or the selected subtab. The subtab is a property grid for "server"
        /// and a report frame for the other tab keys. Several steps read
        /// ((assetmaster)Master).ViewModel.ExchangeServerData and guard on it being non-null.
        /// </summary>
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // The outer table's id "exchangedata" is the element the head region's CSS and resize
            // script target.
            @__w.Write("\r\n    <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" id=\"exchangedat" +
                    "a\">\r\n        <tr>\r\n            <td>\r\n                <table width=\"100%\" border=\"0\" c" +
                    "ellpadding=\"0\" cellspacing=\"0\" class=\"compmenu\">\r\n                    <tr>\r\n          " +
                    "              <td>\r\n                            <table>\r\n                                " +
                    "\r\n                                ");
            
            #line 27 "..\..\AssetExchange.aspx"
             // The whole tab row is written only when the master's view model has server data.
             // Without it the inner table stays empty, and the count properties below are never
             // read.
             if (((global::assetmaster)Master).ViewModel.ExchangeServerData != null) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                <tr>\r\n                                    <td valign=\"midd" +
                    "le\">\r\n                                        <span class=\"small\">\r\n                  " +
                    "                          <img src=\"");
            
            #line 31 "..\..\AssetExchange.aspx"
                                                                                    // Each tab icon and link starts with whatever
                                                                                    // LS.General.PathPrefix returns, so the images and
                                                                                    // links resolve relative to that prefix.
                                                                                    __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/exchange16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n   " +
                    "                                     </span>\r\n                                        <a" +
                    " href=\"");
            
            #line 33 "..\..\AssetExchange.aspx"
                                                                                    __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Every tab links back to this same page with the current assetid, maindet=exchange
            // and a tab-specific subdet. The ampersands are written as &amp; because they sit
            // inside an HTML attribute.
            @__w.Write("AssetExchange.aspx?assetid=");
            
            #line 33 "..\..\AssetExchange.aspx"
                                                                                                                // The assetid value from the request is URL-encoded
                                                                                                                // before it goes into the query string, so a value
                                                                                                                // such as "12&x" is written as "12%26x" and cannot
                                                                                                                // add extra parameters.
                                                                                                                __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;maindet=exchange&amp;subdet=server\" class=\"");
            
            #line 33 "..\..\AssetExchange.aspx"
                                                                                                                                                                                           // The class attribute comes from
                                                                                                                                                                                           // LS.General.getSubclass with the tab's own key.
                                                                                                                                                                                           // Each tab passes the same key that it uses as its
                                                                                                                                                                                           // subdet value.
                                                                                                                                                                                           __w.Write(LS.General.getSubclass("server"));
            
            #line default
            #line hidden
            @__w.Write("\">Server</a>\r\n                                    </td>\r\n                            " +
                    "        <td valign=\"middle\">\r\n                                        <span class=\"sm" +
                    "all\">\r\n                                            <img src=\"");
            
            #line 37 "..\..\AssetExchange.aspx"
                                                                                    __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/group.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n           " +
                    "                             </span>\r\n                                        <a href" +
                    "=\"");
            
            #line 39 "..\..\AssetExchange.aspx"
                                                                                    __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("AssetExchange.aspx?assetid=");
            
            #line 39 "..\..\AssetExchange.aspx"
                                                                                                                __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;maindet=exchange&amp;subdet=groups\" class=\"");
            
            #line 39 "..\..\AssetExchange.aspx"
                                                                                                                                                                                           __w.Write(LS.General.getSubclass("groups"));
            
            #line default
            #line hidden
            @__w.Write("\">Groups (");
            
            #line 39 "..\..\AssetExchange.aspx"
                                                                                                                                                                                                                                                           // Counts are passed through HtmlEncode's object
                                                                                                                                                                                                                                                           // overload, which encodes the value's string form
                                                                                                                                                                                                                                                           // before it is written into the link text.
                                                                                                                                                                                                                                                           __w.Write(System.Web.HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.ExchangeServerData.GroupCount));
            
            #line default
            #line hidden
            @__w.Write(")</a>\r\n                                    </td>\r\n                                    <" +
                    "td valign=\"middle\">\r\n                                        <span class=\"small\">\r" +
                    "\n                                            <img src=\"");
            
            #line 43 "..\..\AssetExchange.aspx"
                                                                                    __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/license.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n       " +
                    "                                 </span>\r\n                                        <a " +
                    "href=\"");
            
            #line 45 "..\..\AssetExchange.aspx"
                                                                                    __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("AssetExchange.aspx?assetid=");
            
            #line 45 "..\..\AssetExchange.aspx"
                                                                                                                __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;maindet=exchange&amp;subdet=cals\" class=\"");
            
            #line 45 "..\..\AssetExchange.aspx"
                                                                                                                                                                                        // The tab key is "cals" while its label reads
                                                                                                                                                                                        // "CALs". The report-frame title further down maps
                                                                                                                                                                                        // the key to the same spelling.
                                                                                                                                                                                        __w.Write(LS.General.getSubclass("cals"));
            
            #line default
            #line hidden
            @__w.Write("\">CALs (");
            
            #line 45 "..\..\AssetExchange.aspx"
                                                                                                                                                                                                                                                     __w.Write(System.Web.HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.ExchangeServerData.CalCount));
            
            #line default
            #line hidden
            @__w.Write(")</a>\r\n                                    </td>\r\n                                    <" +
                    "td valign=\"middle\">\r\n                                        <span class=\"small\">\r" +
                    "\n                                            <img src=\"");
            
            #line 49 "..\..\AssetExchange.aspx"
                                                                                    __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/user.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n" +
                    "                                        </span>\r\n                                        <a hre" +
                    "f=\"");
            
            #line 51 "..\..\AssetExchange.aspx"
                                                                                    __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("AssetExchange.aspx?assetid=");
            
            #line 51 "..\..\AssetExchange.aspx"
                                                                                                                __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;maindet=exchange&amp;subdet=users\" class=\"");
            
            #line 51 "..\..\AssetExchange.aspx"
                                                                                                                                                                                         __w.Write(LS.General.getSubclass("users"));
            
            #line default
            #line hidden
            @__w.Write("\">Users (");
            
            #line 51 "..\..\AssetExchange.aspx"
                                                                                                                                                                                                                                                       __w.Write(System.Web.HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.ExchangeServerData.UserCount));
            
            #line default
            #line hidden
            @__w.Write(")</a>\r\n                                    </td>\r\n                                    <" +
                    "td valign=\"middle\">\r\n                                        <span class=\"small\">\r" +
                    "\n                                            <img src=\"");
            
            #line 55 "..\..\AssetExchange.aspx"
                                                                                    __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/mail.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n" +
                    "                                        </span>\r\n                                        <a href" +
                    "=\"");
            
            #line 57 "..\..\AssetExchange.aspx"
                                                                                    __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("AssetExchange.aspx?assetid=");
            
            #line 57 "..\..\AssetExchange.aspx"
                                                                                                                __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;maindet=exchange&amp;subdet=mailboxes\" class=\"");
            
            #line 57 "..\..\AssetExchange.aspx"
                                                                                                                                                                                             __w.Write(LS.General.getSubclass("mailboxes"));
            
            #line default
            #line hidden
            @__w.Write("\">Mailboxes (");
            
            #line 57 "..\..\AssetExchange.aspx"
                                                                                                                                                                                                                                                               __w.Write(System.Web.HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.ExchangeServerData.MailboxCount));
            
            #line default
            #line hidden
            @__w.Write(")</a>\r\n                                    </td>\r\n                                    <" +
                    "td valign=\"middle\">\r\n                                        <span class=\"small\">\r" +
                    "\n                                            <img src=\"");
            
            #line 60 "..\..\AssetExchange.aspx"
                                                                                    __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/arrow_refresh.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n" +
                    "                                        </span>\r\n                                        <a" +
                    " href=\"");
            
            #line 62 "..\..\AssetExchange.aspx"
                                                                                    __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("AssetExchange.aspx?assetid=");
            
            #line 62 "..\..\AssetExchange.aspx"
                                                                                                                __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            
            #line default
            #line hidden
            @__w.Write("&amp;maindet=exchange&amp;subdet=activesyncdevices\" class=\"");
            
            #line 62 "..\..\AssetExchange.aspx"
                                                                                                                                                                                                               // The key "activesyncdevices" must match the switch
                                                                                                                                                                                                               // case below that selects the report for this tab.
                                                                                                                                                                                                               __w.Write(LS.General.getSubclass("activesyncdevices"));
            
            #line default
            #line hidden
            @__w.Write("\">Active Sync Devices (");
            
            #line 62 "..\..\AssetExchange.aspx"
                                                                                                                                                                                                                                                                           __w.Write(System.Web.HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.ExchangeServerData.DeviceCount));
            
            #line default
            #line hidden
            @__w.Write(")</a>\r\n                                    </td>\r\n                                </tr" +
                    ">\r\n                                ");
            
            #line 65 "..\..\AssetExchange.aspx"
                                 } 
            
            #line default
            #line hidden
            // Closes the tab bar's tables whether or not the tab row was written, so the outer
            // layout stays balanced.
            @__w.Write("\r\n                            </table>\r\n                        </td>\r\n                   " +
                    " </tr>\r\n                </table>\r\n            </td>\r\n        </tr>\r\n        ");
            
            #line 73 "..\..\AssetExchange.aspx"
             // Two parameterised queries run on every render. The first fetches the last scan time
             // and duration for this asset and scan type; the second fetches the wait-time
             // settings for the same scan type. Both use LS.Enums.ScanItemType.Exchange as the
             // code value.
             var svr_scaninfo = LS.DB.ExecuteDataset("SELECT Lasttime, Scantime FROM TsysLastscan WHERE AssetID = @assetId AND CFGcode = @cfgCode", LS.DB.NewDBParameter("@assetId", Request["AssetID"]), LS.DB.NewDBParameter("@cfgCode", LS.Enums.ScanItemType.Exchange)); var svr_waittime = LS.DB.ExecuteDataset("SELECT Waitdays, Mode FROM TsysWaittime WHERE CFGCode = @powershell", LS.DB.NewDBParameter("@powershell", LS.Enums.ScanItemType.Exchange)); 
            
            #line default
            #line hidden
            @__w.Write("\r\n        <tr>\r\n            <td class=\"mhead\">\r\n                <table width=\"100%\" cellspacing=" +
                    "\"0\" cellpadding=\"0\" border=\"0\">\r\n                    <tbody>\r\n                    <" +
                    "tr>\r\n                        <td>\r\n                            ");
            
            #line 79 "..\..\AssetExchange.aspx"
                             // Only the first returned row is used. With no rows, the "Last scan
                             // attempt" text is left out entirely.
                             if (svr_scaninfo.Rows.Count > 0) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                Last scan attempt:&nbsp;");
            
            #line 80 "..\..\AssetExchange.aspx"
                                                                       // The scan time is shown in the current user's
                                                                       // DateTimeFormat pattern from LS.User.Current().
                                                                       __w.Write(((DateTime)svr_scaninfo.Rows[0]["Lasttime"]).ToString(LS.User.Current().DateTimeFormat));
            
            #line default
            #line hidden
            @__w.Write(" took \r\n                                ");
            
            #line 81 "..\..\AssetExchange.aspx"
                                 // "N2" gives two decimals with group separators in the current
                                 // culture; 1234.5 becomes "1,234.50" under an English culture.
                                 __w.Write(Convert.ToDouble(svr_scaninfo.Rows[0]["Scantime"]).ToString("N2")); 
            
            #line default
            #line hidden
            @__w.Write(" seconds\r\n                            ");
            
            #line 82 "..\..\AssetExchange.aspx"
                             } 
            
            #line default
            #line hidden
            
            #line 83 "..\..\AssetExchange.aspx"
                              // The wait-time check is independent of the scan check. With
                              // wait-time data but no scan row, the line therefore starts with the
                              // ", " separator.
                              if (svr_waittime.Rows.Count > 0) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                , ");
            
            #line 84 "..\..\AssetExchange.aspx"
                                 // A Mode equal to ScanItemMode.Disabled shows a red disabled
                                 // notice. Any other mode shows the configured number of wait
                                 // days.
                                 if ((LS.Enums.ScanItemMode)svr_waittime.Rows[0]["Mode"] == LS.Enums.ScanItemMode.Disabled) { 
            
            #line default
            #line hidden
            @__w.Write("<span class=\"rred\">item is disabled from scanning.</span>");
            
            #line 84 "..\..\AssetExchange.aspx"
                                                                                                                              } else { 
            
            #line default
            #line hidden
            @__w.Write("waittime is ");
            
            #line 84 "..\..\AssetExchange.aspx"
                                                                                                                                                                                               // Waitdays is written through the writer's object
                                                                                                                                                                                               // overload, which writes the value's string form.
                                                                                                                                                                                               __w.Write(svr_waittime.Rows[0]["Waitdays"]);
            
            #line default
            #line hidden
            @__w.Write(" days.");
            
            #line 84 "..\..\AssetExchange.aspx"
                                                                                                          } 
            
            #line default
            #line hidden
            // The line break is written only inside the wait-time branch, after either message.
            @__w.Write("<br />\r\n                            ");
            
            #line 85 "..\..\AssetExchange.aspx"
                             } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                        </td>\r\n                    </tr>\r\n                    </tbo" +
                    "dy>\r\n                </table>\r\n            </td>\r\n        </tr>\r\n        ");
            
            #line 91 "..\..\AssetExchange.aspx"
             // Without access to the features checked by License.HasAccessToFeatures, the subtab
             // content is replaced by the FeatureError page. The tab bar and scan line above are
             // still shown.
             if (!License.HasAccessToFeatures()) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n            <tr>\r\n                <td>\r\n                    <div>\r\n                     " +
                    "   ");
            
            #line 94 "..\..\AssetExchange.aspx"
                        // Runs FeatureError.aspx within the same request, passing the
                        // ExchangeTrending feature as its integer value and assetpage=1.
                        Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + ((int)LS.Enums.Features.ExchangeTrending).ToString() + "&assetpage=1");
            
            #line default
            #line hidden
            @__w.Write("\r\n                    </div>\r\n                </td>\r\n            </tr>\r\n        ");
            
            #line 97 "..\..\AssetExchange.aspx"
             } else { 
            
            #line default
            #line hidden
            @__w.Write("\r\n            <tr>\r\n                <td>\r\n                     ");
            
            #line 99 "..\..\AssetExchange.aspx"
                      // The property grid is shown only for subdet "server" with server data
                      // present. Any other subdet, including a missing one, falls through to the
                      // report-frame branch.
                      if (Request["subdet"] == "server" && ((global::assetmaster)Master).ViewModel.ExchangeServerData != null) {
                             // Properties are sorted by name because GetProperties guarantees no
                             // order. This keeps the grid order the same on every render.
                             IList<System.Reflection.PropertyInfo> props = ((global::assetmaster)Master).ViewModel.ExchangeServerData.GetType().GetProperties().OrderBy(x => x.Name).ToList();
                             // Counts only the properties actually displayed, and it drives the
                             // column breaks below.
                             var i = 0; 
            
            #line default
            #line hidden
            @__w.Write("\r\n                        <table class=\"wrapa\" border=\"0\" cellspacing=\"0\" cellpadding=" +
                    "\"2\">\r\n                            <tr>\r\n                                <td valig" +
                    "n=\"top\">\r\n                                    <table width=\"100%\" border=\"0\" cell" +
                    "padding=\"2\" cellspacing=\"0\" >\r\n                                        ");
            
            #line 104 "..\..\AssetExchange.aspx"
                                         // Each public property of the server data object becomes
                                         // one label/value row, unless the filter below skips it.
                                         foreach (var prop in props)
                                        {
                                            // Reads the value by reflection from the same
                                            // view-model object that the tabs use.
                                            var val = prop.GetValue(((global::assetmaster)Master).ViewModel.ExchangeServerData, null);
                                            string valName = prop.Name;
                                            // Skips null and empty values, the collection
                                            // properties, the identifiers and LastScanned, and the
                                            // five counts that already appear in the tab labels.
                                            if (val != null && !string.IsNullOrEmpty(val.ToString()) && valName != "Groups" && valName != "Licenses" && valName != "Mailboxes"
                                             && valName != "ServerId" && valName != "AssetId" && valName != "LastScanned" && valName != "GroupCount" && valName != "DeviceCount"
                                             && valName != "UserCount" && valName != "MailboxCount" && valName != "CalCount")
                                            {
                                                // Post-increment means the test uses the value
                                                // before it goes up. The first shown property (i=0)
                                                // starts a new column, and so do the 21st (i=20) and
                                                // the 41st (i=40). Each column after the first holds
                                                // at most 20 rows, while the cell opened before the
                                                // loop ends up with an empty table.
                                                if (i++ % 20 == 0)
                                                {
            
            #line default
            #line hidden
            // Closes the current inner table and cell, then opens a new cell with class "stipleft"
            // and a fresh table for the next block of rows.
            @__w.Write("\r\n                                    </table>\r\n                                </t" +
                    "d>\r\n                                <td valign=\"top\" class=\"stipleft\">\r\n                  " +
                    "                  <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >   \r" +
                    "\n                                            ");
            
            #line 117 "..\..\AssetExchange.aspx"
                                                }

            #line default
            #line hidden
            @__w.Write("\r\n                                            <tr>\r\n                                 " +
                    "               <td width=\"95\" align=\"right\" valign=\"top\" style=\"white-space: nowrap" +
                    ";\">\r\n                                                    <strong>");
            
            #line 121 "..\..\AssetExchange.aspx"
                                                      // The label is the property name run through
                                                      // LS.Strings.CamelCaseSplit, then HTML-encoded.
                                                      __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Strings.CamelCaseSplit(valName)));
            
            #line default
            #line hidden
            @__w.Write(":</strong>&nbsp;\r\n                                                </td>\r\n          " +
                    "                                      <td align=\"left\" class=\"stippel\" style=\"whit" +
                    "e-space: normal; max-width: 500px; word-wrap: break-word;\">  \r\n                      " +
                    "                              ");
            
            #line 124 "..\..\AssetExchange.aspx"
                                                     // Boolean properties, nullable or not, print "yes"
                                                     // or "no". The unboxing cast cannot meet null
                                                     // because null values were already filtered out.
                                                     if (prop.PropertyType == typeof(bool?) || prop.PropertyType == typeof(bool))
                                                    {
                                                __w.Write(System.Web.HttpUtility.HtmlEncode((bool)val ? "yes" : "no"));

            
            #line default
            #line hidden
            @__w.Write("\r\n                                                    ");
            
            #line 127 "..\..\AssetExchange.aspx"
                                                    }
                                                    else if (prop.PropertyType == typeof(DateTime?) || prop.PropertyType == typeof(DateTime))
                                                    {
                                                // Date properties, nullable or not, use the same
                                                // user DateTimeFormat as the last-scan line.
                                                __w.Write(System.Web.HttpUtility.HtmlEncode(((DateTime)val).ToString(LS.User.Current().DateTimeFormat)));

            
            #line default
            #line hidden
            @__w.Write("\r\n                                                    ");
            
            #line 130 "..\..\AssetExchange.aspx"
                                                    }
                                                    else
                                                    {
                                                        // All other types are written as their HTML-encoded
                                                        // string form.
                                                        __w.Write(System.Web.HttpUtility.HtmlEncode(val));
                                           
            
            #line default
            #line hidden
            @__w.Write("    \r\n                                                    ");
            
            #line 133 "..\..\AssetExchange.aspx"
                                                    }
                                               
            
            #line default
            #line hidden
            @__w.Write("\r\n                                                </td>\r\n                     " +
                    "                       </tr>\r\n                                        ");
            
            #line 137 "..\..\AssetExchange.aspx"
                                            }
                                        }

            
            #line default
            #line hidden
            // Closes the last column and the grid. With no displayable properties, this closes the
            // table opened before the loop.
            @__w.Write("\r\n                                    </table>\r\n                                </td" +
                    ">\r\n                            </tr>\r\n                        </table>\r\n               " +
                    "     ");
            
            #line 142 "..\..\AssetExchange.aspx"
                     } else {
                             // Stays empty when subdet is missing or matches no case, and the
                             // frame is then requested with an empty det value.
                             string det = "";
                             // A null subdet matches no case, because a switch on a null string
                             // selects no case label.
                             switch (Request["subdet"])
                             {
                                 // Maps each tab key to the report name that ReportInsert.aspx
                                 // receives in its det parameter.
                                 case "groups": det = "web50ExchangeServerGroups"; break;
                                 case "cals": det = "web50ExchangeServerLicenses"; break;
                                 case "users": det = "web50ExchangeServerUsers"; break;
                                 case "mailboxes": det = "web50ExchangeServerMailboxes"; break;
                                 case "activesyncdevices": det = "web50ExchangeServerActiveSyncDevices"; break;
                             }
                             // The frame is written only when server data exists, since its src
                             // needs the ServerId.
                             if (((global::assetmaster)Master).ViewModel.ExchangeServerData != null) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                <iframe src=\"");
            
            #line 152 "..\..\AssetExchange.aspx"
                                       // The frame's src points to ReportInsert.aspx under the
                                       // path prefix. The head region's CSS and resize script size
                                       // this frame.
                                       __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("ReportInsert.aspx?det=");
            
            #line 152 "..\..\AssetExchange.aspx"
                                                          // The report name is HTML-encoded because it sits
                                                          // inside the src attribute.
                                                          __w.Write(System.Web.HttpUtility.HtmlEncode(det));
            
            #line default
            #line hidden
            @__w.Write("&@serverId=");
            
            #line 152 "..\..\AssetExchange.aspx"
                                                                            // The report receives the server's id in a parameter
                                                                            // named "@serverId".
                                                                            __w.Write(System.Web.HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.ExchangeServerData.ServerId));
            
            #line default
            #line hidden
            @__w.Write("&title=");
            
            #line 152 "..\..\AssetExchange.aspx"
                                                                                                              // The title is "CALs" for the cals tab and otherwise
                                                                                                              // the subdet value passed through
                                                                                                              // LS.Strings.UCaseFirst, HTML-encoded for the
                                                                                                              // attribute.
                                                                                                              __w.Write(System.Web.HttpUtility.HtmlEncode(Request["subdet"] == "cals" ? "CALs" : LS.Strings.UCaseFirst(Request["subdet"])));
            
            #line default
            #line hidden
            @__w.Write("\"></iframe>  \r\n                        ");
            
            #line 153 "..\..\AssetExchange.aspx"
                             } 
            
            #line default
            #line hidden
            
            #line 154 "..\..\AssetExchange.aspx"
                     } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                </td>\r\n            </tr>\r\n        ");
            
            #line 158 "..\..\AssetExchange.aspx"
            } 
            
            #line default
            #line hidden
            // Closes the outer "exchangedata" table opened at the start of rendering.
            @__w.Write("\r\n    </table>\r\n");
        }
        
        /// <summary>
        /// Build content control tree.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(@assetexchange_aspx @__ctrl) {
            // Configures the page before any content is attached: an empty title, asset.master as
            // the master page, and view state turned off.
            @__ctrl.Title = "";
            @__ctrl.MasterPageFile = "~/asset.master";
            @__ctrl.EnableViewState = false;
            // Calls InitializeCulture during FrameworkInitialize, before any rendering, so that
            // culture-dependent formatting such as "N2" uses whatever culture it sets.
            this.InitializeCulture();
            // The names "assethead" and "assetdetail" must match content placeholders in the
            // master page for the two regions to be placed.
            this.AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            // Whitespace literals between the page's top-level content blocks.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        /// <summary>
        /// Runs on every request. The base setup comes first, then the control tree, then the
        /// shared dependency list that the constructor filled.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.assetexchange_aspx.@__fileDependencies);
            // Turns on request validation for the request collections. Values read later through
            // Request, such as assetid and subdet, are checked when accessed, and input the
            // framework considers dangerous raises an HttpRequestValidationException.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed integer that identifies this page type to the framework.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -250588263;
        }
        
        /// <summary>
        /// Passes the request to the base page handler, which runs the full page lifecycle,
        /// including FrameworkInitialize and rendering.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
