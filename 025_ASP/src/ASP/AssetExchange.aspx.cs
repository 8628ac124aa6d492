/*
 * Renders the Exchange tab of an asset page inside asset.master by filling its assethead and
 * assetdetail placeholders with render delegates that write HTML straight to the output. The head
 * block adds a nonce-tagged script that resizes the Exchange iframe with the window. The detail
 * block writes sub-tab links, the last PowerShell scan time and the wait time. It then writes
 * either a feature-error page or the content picked by the subdet request value: a reflected list
 * of server properties, or a report iframe keyed by the server ID. File dependencies are wrapped
 * once in the constructor and attached to each instance in FrameworkInitialize.
 */
#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Data;
    using System.Linq;
    
    
    /// <summary>
    /// assetexchange_aspx
    /// </summary>
    public class assetexchange_aspx : global::AssetExchange, System.Web.IHttpHandler {
        /// <summary>
        /// Becomes true after the first instance has filled __fileDependencies, so later instances
        /// skip rebuilding the dependency list.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Holds the wrapped form of the dependency list built in the constructor; it is only
        /// passed back to AddWrappedFileDependencies in FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public assetexchange_aspx()
        {
            // Gives the page its application-relative location before anything else runs, so
            // relative paths on this page resolve from ~/AssetExchange.aspx.
            this.AppRelativeVirtualPath = "~/AssetExchange.aspx";
            if ((global::ASP.assetexchange_aspx.__initialized == false))
            {
                // The list covers the page markup, its code-behind and both master pages with
                // their code files, so every file that shapes this page is registered as a
                // dependency.
                string[] fileDependencies = new string[] {
                        "~/AssetExchange.aspx",
                        "~/asset.master",
                        "~/asset.master.cs",
                        "~/main.master",
                        "~/main.master.cs",
                        "~/AssetExchange.aspx.cs"};
                // The wrapping runs once for the type and the result is cached in the static field
                // for all later instances.
                global::ASP.assetexchange_aspx.__fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                // The flag is set after the field is assigned, so on this path a true flag always
                // means the field is already filled.
                global::ASP.assetexchange_aspx.__initialized = true;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent1(global::System.Web.UI.Control __ctrl) {
            // Replaces normal child rendering of the assethead content control with
            // __RenderContent1, so that placeholder shows exactly what the method writes.
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__RenderContent1));
        }
        
        /// <summary>
        /// Writes a style block that gives the Exchange iframe a default height of 500px, then a
        /// script that sets it to the window height minus 222 pixels. For example, an 800px window
        /// gives 578px. A click on any organizationtabs cell without the last-child class fires a
        /// resize, so the height is recomputed after a tab switch. Until the first resize or click,
        /// the 500px style applies.
        /// </summary>
        private void __RenderContent1(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    <style type=\"text/css\">\r\n        #exchangedata iframe {\r\n            width: " +
                    "100%;\r\n            height: 500px;\r\n            border: none;\r\n        }\r\n " +
                    "   </style>\r\n    \r\n    <script nonce=\"");
            
            #line 15 "..\..\AssetExchange.aspx"
            // A nonce-based Content-Security-Policy only runs inline scripts whose nonce attribute
            // matches the policy's value. The value is HTML-encoded because it sits inside a
            // quoted attribute.
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
            
            #line default
            #line hidden
            __w.Write("\" type=\"text/javascript\">\r\n        $(document).on(\'click\', \'#organizationtabs " +
                    " td:not(.last-child)\', function() {\r\n            $(window).trigger(\'resize\');\r\n " +
                    "       });\r\n        $(window).resize(function () {\r\n            $(\'#exchange" +
                    "data iframe\').css(\'height\', (parseInt($(window).height()) - 222 + \'px\'));\r\n   " +
                    "     });\r\n    </script>\r\n");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent2(global::System.Web.UI.Control __ctrl) {
            // Wires the assetdetail content control to __RenderContent2, the same way the head
            // block is wired.
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__RenderContent2));
        }
        
        /// <summary>
        /// Builds the detail table top to bottom: sub-tab links, a scan status row, then one body
        /// row whose content depends on the license check and on subdet. It casts Master to
        /// assetmaster every time it reads ExchangeServerData, so the master page must be an
        /// assetmaster; otherwise each cast throws InvalidCastException.
        /// </summary>
        private void __RenderContent2(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" id=\"exch" +
                    "angedata\">\r\n        <tr>\r\n            <td>\r\n                <table width=\"100%" +
                    "\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"compmenu\">\r\n              " +
                    "      <tr>\r\n                        <td>\r\n                            <table>" +
                    "\r\n                                \r\n                                ");
            
            #line 48 "..\..\AssetExchange.aspx"
            // The sub-tab links are written only when the asset has Exchange server data; without
            // it the inner table gets no rows at all.
            if(((global::assetmaster)Master).ViewModel.ExchangeServerData != null){
            
            #line default
            #line hidden
            __w.Write("\r\n                                <tr>\r\n                                    <" +
                    "td valign=\"middle\">\r\n                                        <span class=\"sma" +
                    "ll\">\r\n                                            <img src=\"");
            
            #line 51 "..\..\AssetExchange.aspx"
            // PathPrefix is written in front of every image and link URL, so all of them start
            // from the same base.
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/exchange16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\"" +
                    " />\r\n                                        </span>\r\n                          " +
                    "              <a href=\"");
            
            #line 54 "..\..\AssetExchange.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("AssetExchange.aspx?assetid=");
            
            #line 54 "..\..\AssetExchange.aspx"
            // The assetid value is URL-encoded for the query string. Each of the six links repeats
            // this pattern and differs only in its subdet value, icon, label and count.
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            
            #line default
            #line hidden
            __w.Write("&amp;maindet=exchange&amp;subdet=server\" class=\"");
            
            #line 54 "..\..\AssetExchange.aspx"
            // The link's CSS class is whatever getSubclass returns for this link's own subdet
            // value.
            __w.Write(LS.General.getSubclass("server"));
            
            #line default
            #line hidden
            __w.Write("\">Server</a>\r\n                                    </td>\r\n                      " +
                    "              <td valign=\"middle\">\r\n                                        <" +
                    "span class=\"small\">\r\n                                            <img src=\"" +
                    "");
            
            #line 57 "..\..\AssetExchange.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/group.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n  " +
                    "                                      </span>\r\n                                  " +
                    "      <a href=\"");
            
            #line 60 "..\..\AssetExchange.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("AssetExchange.aspx?assetid=");
            
            #line 60 "..\..\AssetExchange.aspx"
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            
            #line default
            #line hidden
            __w.Write("&amp;maindet=exchange&amp;subdet=groups\" class=\"");
            
            #line 60 "..\..\AssetExchange.aspx"
            __w.Write(LS.General.getSubclass("groups"));
            
            #line default
            #line hidden
            __w.Write("\">Groups (");
            
            #line 60 "..\..\AssetExchange.aspx"
            // Each count is HTML-encoded before it goes into its label; a GroupCount of 12 shows
            // as Groups (12).
            __w.Write(System.Web.HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.ExchangeServerData.GroupCount));
            
            #line default
            #line hidden
            __w.Write(")</a>\r\n                                    </td>\r\n                                " +
                    "    <td valign=\"middle\">\r\n                                        <span clas" +
                    "s=\"small\">\r\n                                            <img src=\"");
            
            #line 63 "..\..\AssetExchange.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/license.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n" +
                    "                                        </span>\r\n                                    " +
                    "    <a href=\"");
            
            #line 66 "..\..\AssetExchange.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("AssetExchange.aspx?assetid=");
            
            #line 66 "..\..\AssetExchange.aspx"
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            
            #line default
            #line hidden
            __w.Write("&amp;maindet=exchange&amp;subdet=cals\" class=\"");
            
            #line 66 "..\..\AssetExchange.aspx"
            __w.Write(LS.General.getSubclass("cals"));
            
            #line default
            #line hidden
            __w.Write("\">CALs (");
            
            #line 66 "..\..\AssetExchange.aspx"
            // The cals link reads CalCount. cals is also the one subdet value that the title logic
            // further down spells out by hand.
            __w.Write(System.Web.HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.ExchangeServerData.CalCount));
            
            #line default
            #line hidden
            __w.Write(")</a>\r\n                                    </td>\r\n                                " +
                    "    <td valign=\"middle\">\r\n                                        <span clas" +
                    "s=\"small\">\r\n                                            <img src=\"");
            
            #line 69 "..\..\AssetExchange.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/user.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n     " +
                    "                                   </span>\r\n                                     " +
                    "   <a href=\"");
            
            #line 72 "..\..\AssetExchange.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("AssetExchange.aspx?assetid=");
            
            #line 72 "..\..\AssetExchange.aspx"
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            
            #line default
            #line hidden
            __w.Write("&amp;maindet=exchange&amp;subdet=users\" class=\"");
            
            #line 72 "..\..\AssetExchange.aspx"
            __w.Write(LS.General.getSubclass("users"));
            
            #line default
            #line hidden
            __w.Write("\">Users (");
            
            #line 72 "..\..\AssetExchange.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.ExchangeServerData.UserCount));
            
            #line default
            #line hidden
            __w.Write(")</a>\r\n                                    </td>\r\n                                " +
                    "    <td valign=\"middle\">\r\n                                        <span clas" +
                    "s=\"small\">\r\n                                            <img src=\"");
            
            #line 75 "..\..\AssetExchange.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/mail.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n    " +
                    "                                    </span>\r\n                                 " +
                    "       <a href=\"");
            
            #line 78 "..\..\AssetExchange.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("AssetExchange.aspx?assetid=");
            
            #line 78 "..\..\AssetExchange.aspx"
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            
            #line default
            #line hidden
            __w.Write("&amp;maindet=exchange&amp;subdet=mailboxes\" class=\"");
            
            #line 78 "..\..\AssetExchange.aspx"
            __w.Write(LS.General.getSubclass("mailboxes"));
            
            #line default
            #line hidden
            __w.Write("\">Mailboxes (");
            
            #line 78 "..\..\AssetExchange.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.ExchangeServerData.MailboxCount));
            
            #line default
            #line hidden
            __w.Write(")</a>\r\n                                    </td>\r\n                                    <td valign=\"middle\">\r\n" +
                    "                                        <span class=\"small\">\r\n                                            <img src=\"");
            
            #line 82 "..\..\AssetExchange.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/arrow_refresh.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n" +
                    "                                        </span>\r\n                                        <a href=\"");
            
            #line 85 "..\..\AssetExchange.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("AssetExchange.aspx?assetid=");
            
            #line 85 "..\..\AssetExchange.aspx"
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            
            #line default
            #line hidden
            __w.Write("&amp;maindet=exchange&amp;subdet=activesyncdevices\" class=\"");
            
            #line 85 "..\..\AssetExchange.aspx"
            __w.Write(LS.General.getSubclass("activesyncdevices"));
            
            #line default
            #line hidden
            __w.Write("\">Active Sync Devices (");
            
            #line 85 "..\..\AssetExchange.aspx"
            // The Active Sync Devices label reads DeviceCount, not a property named after its
            // subdet value.
            __w.Write(System.Web.HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.ExchangeServerData.DeviceCount));
            
            #line default
            #line hidden
            __w.Write(")</a>\r\n                                    </td>\r\n                                </tr>\r\n" +
                    "                                ");
            
            #line 87 "..\..\AssetExchange.aspx"
                                  }
            
            #line default
            #line hidden
            __w.Write("\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n" +
                    "                </table>\r\n            </td>\r\n        </tr>\r\n        ");
            
            #line 99 "..\..\AssetExchange.aspx"
             // Fetches the last PowerShell scan record for this asset. Both the asset ID and the
             // configuration code are passed as parameters, so no request data goes into the SQL
             // text. Only the first returned row is read below.
             DataTable LastscanDT = LS.DB.ExecuteDataset("SELECT Lasttime, Scantime FROM TsysLastscan WHERE AssetID = @assetId AND CFGcode = @cfgCode"
                 , LS.DB.NewDBParameter("@assetId", Request["AssetID"]), LS.DB.NewDBParameter("@cfgCode", (int) LS.Enums.Cfgitem.Powershell));
            
            #line default
            #line hidden
            
            #line 100 "..\..\AssetExchange.aspx"
             // The wait-time query is keyed only by the PowerShell configuration code, so its
             // result is the same for every asset.
             DataTable WaittimeDT = LS.DB.ExecuteDataset("SELECT Waitdays, Mode FROM TsysWaittime WHERE CFGCode = @powershell", LS.DB.NewDBParameter("@powershell", (int) LS.Enums.Cfgitem.Powershell));
            
            #line default
            #line hidden
            __w.Write("\r\n        <tr>\r\n            <td class=\"mhead\">\r\n                <table width=\"100" +
                    "%\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\">\r\n                    <tbody>\r\n " +
                    "                   <tr>\r\n                        <td>\r\n                         " +
                    "   ");
            
            #line 105 "..\..\AssetExchange.aspx"
             // Without a last-scan row the attempt text is skipped. With one, Lasttime is cast
             // directly to DateTime and formatted with the current user's date-time format.
             if (LastscanDT.Rows.Count > 0) {
            
            #line default
            #line hidden
            __w.Write("\r\n                                Last scan attempt:&nbsp;");
            
            #line 106 "..\..\AssetExchange.aspx"
            __w.Write(((DateTime)LastscanDT.Rows[0]["Lasttime"]).ToString(LS.User.Current().DateTimeFormat));
            
            #line default
            #line hidden
            __w.Write(" took \r\n                                ");
            
            #line 107 "..\..\AssetExchange.aspx"
            __w.Write(Convert.ToDouble(LastscanDT.Rows[0]["Scantime"]).ToString("N2"));
            
            #line default
            #line hidden
            __w.Write(" seconds\r\n                            ");
            
            #line 108 "..\..\AssetExchange.aspx"
             }
            
            #line default
            #line hidden
            
            #line 109 "..\..\AssetExchange.aspx"
             // The wait-time part is written even when no last-scan row exists; in that case the
             // line starts with the comma separator.
             if (WaittimeDT.Rows.Count > 0) {
            
            #line default
            #line hidden
            __w.Write("\r\n                                , ");
            
            #line 110 "..\..\AssetExchange.aspx"
                 // Mode is cast to ScanItemMode. DoNotScan shows a red notice that scanning is
                 // disabled, and every other mode prints Waitdays, so 7 gives waittime is 7 days.
                 if ((LS.Enums.ScanItemMode)WaittimeDT.Rows[0]["Mode"] == LS.Enums.ScanItemMode.DoNotScan) {
            
            #line default
            #line hidden
            __w.Write("<span class=\"rred\">item is disabled from scanning.</span>");
            
            #line 110 "..\..\AssetExchange.aspx"
                                                                                                                              } else {
            
            #line default
            #line hidden
            __w.Write("waittime is ");
            
            #line 110 "..\..\AssetExchange.aspx"
// Waitdays goes through Write(object), which outputs its ToString form.
__w.Write(WaittimeDT.Rows[0]["Waitdays"]);
            
            #line default
            #line hidden
            __w.Write(" days.");
            
            #line 110 "..\..\AssetExchange.aspx"
                                                                                                                                                                  } 
            
            #line default
            #line hidden
            __w.Write("<br />\r\n                            ");
            
            #line 111 "..\..\AssetExchange.aspx"
             }
            
            #line default
            #line hidden
            __w.Write("\r\n                        </td>\r\n                    </tr>\r\n                    </tbody>\r\n" +
                    "                </table>\r\n            </td>\r\n        </tr>\r\n        ");
            
            #line 117 "..\..\AssetExchange.aspx"
        // Without access to the licensed features, the body row holds the feature-error page
        // instead of any Exchange details or reports.
        if (!License.HasAccessToFeatures()) {
            
            #line default
            #line hidden
            __w.Write("\r\n            <tr>\r\n                <td>\r\n                    <div>\r\n            " +
                    "            ");
            
            #line 121 "..\..\AssetExchange.aspx"
                    // Server.Execute runs FeatureError.aspx within this request and writes its
                    // output into the current response. feature and assetpage are passed as fixed
                    // query values.
                    Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + 5 + "&assetpage=1");
            
            #line default
            #line hidden
            __w.Write("\r\n                    </div>\r\n                </td>\r\n            </tr>\r\n     " +
                    "   ");
            
            #line 126 "..\..\AssetExchange.aspx"
        }
        else{
            
            #line default
            #line hidden
            __w.Write("\r\n            <tr>\r\n                <td>\r\n                     ");
            
            #line 129 "..\..\AssetExchange.aspx"
                     // Only the server sub-tab lists properties here. Every other subdet value,
                     // including none, takes the iframe branch below. A server request without
                     // server data also lands there, where the null check then writes nothing.
                     if (Request["subdet"] == "server" && ((global::assetmaster)Master).ViewModel.ExchangeServerData != null)
                     {
                        // Reflection collects every public property of the runtime type of
                        // ExchangeServerData, sorted by name, so the displayed fields are
                        // alphabetical and in the same order on every request.
                        var properties = ((global::assetmaster)Master).ViewModel.ExchangeServerData.GetType().GetProperties().OrderBy(x => x.Name).ToList();
                        // count numbers only the properties that pass the filter below and drives
                        // the column breaks.
                        int count = 0;
                     
            
            #line default
            #line hidden
            __w.Write("\r\n                        <table class=\"wrapa\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n" +
                    "                            <tr>\r\n                                <td valign=\"top\">\r\n" +
                    "                                    <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\r\n" +
                    "                                        ");
            
            #line 136 "..\..\AssetExchange.aspx"
                                // Each property is read once into value; the same value is used
                                // for the filter and for the output.
                                foreach (var prop in properties)
                                {
                                    object value = prop.GetValue(((global::assetmaster)Master).ViewModel.ExchangeServerData, null);
                                    string propToString = prop.Name;

                                    // A property is shown only when its value is non-null, its
                                    // ToString is not empty, and its name is not one of eleven
                                    // excluded names. These are Groups, Licenses, Mailboxes, the
                                    // two IDs, LastScanned and the five counts already shown in
                                    // the tab labels.
                                    if (value != null && !string.IsNullOrEmpty(value.ToString()) && 
                                    propToString != "Groups" && propToString != "Licenses" && propToString != "Mailboxes" 
                                    && propToString != "ServerId" && propToString != "AssetId" && propToString != "LastScanned" 
                                    && propToString != "GroupCount" && propToString != "DeviceCount" && propToString != "UserCount" 
                                    && propToString != "MailboxCount" && propToString != "CalCount")
                                    {
                                        // Every twentieth shown property closes the current inner
                                        // table and opens a new one in a new cell. Because count
                                        // starts at 0, the first shown property already does this,
                                        // so the cell opened before the loop stays empty. With 45
                                        // shown properties, breaks fall at 0, 20 and 40, giving
                                        // columns of 20, 20 and 5 rows.
                                        if (count++ % 20 == 0) {
            
            #line default
            #line hidden
            __w.Write("\r\n                                    </table>\r\n                                </td>\r\n" +
                    "                                <td valign=\"top\" class=\"stipleft\">\r\n" +
                    "                                    <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >   \r\n" +
                    "                                            ");
            
            #line 145 "..\..\AssetExchange.aspx"
                                        }
            
            #line default
            #line hidden
            __w.Write("\r\n                                            <tr>\r\n" +
                    "                                                <td width=\"95\" align=\"right\" valign=\"top\" style=\"white-space: nowrap;\">\r\n" +
                    "                                                    <strong>");
            
            #line 148 "..\..\AssetExchange.aspx"
                                                    // The property name is split by
                                                    // LS.Strings.CamelCaseSplit for the label, then
                                                    // HTML-encoded.
                                                    __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Strings.CamelCaseSplit(propToString)));
            
            #line default
            #line hidden
            __w.Write(":</strong>&nbsp;\r\n                                                </td>\r\n   " +
                    "                                             <td align=\"left\" class=\"stippel\"" +
                    " style=\"white-space: normal; max-width: 500px; word-wrap: break-word;\">  \r\n       " +
                    "                                             ");
            
            #line 151 "..\..\AssetExchange.aspx"
                                                     // bool and bool? both print yes or no. The cast to
                                                     // bool also works for bool?, because value is
                                                     // already non-null and a non-null bool? is boxed as
                                                     // a plain bool.
                                                     if(prop.PropertyType == typeof(bool?) || prop.PropertyType == typeof(bool))
                                                    {

            
            #line default
            #line hidden
            
            #line 153 "..\..\AssetExchange.aspx"
                                                    __w.Write(System.Web.HttpUtility.HtmlEncode((bool)value ? "yes" : "no"));
            
            #line default
            #line hidden
            __w.Write("\r\n                                                    ");
            
            #line 154 "..\..\AssetExchange.aspx"
                                                    }
                                                     else if( prop.PropertyType == typeof(DateTime?) || prop.PropertyType == typeof(DateTime))
                                                    {

            
            #line default
            #line hidden
            
            #line 157 "..\..\AssetExchange.aspx"
                                                    // DateTime and DateTime? values use the current
                                                    // user's date-time format, the same format as the
                                                    // scan time above.
                                                    __w.Write(System.Web.HttpUtility.HtmlEncode(((DateTime)value).ToString(LS.User.Current().DateTimeFormat)));
            
            #line default
            #line hidden
            __w.Write("\r\n                                                    ");
            
            #line 158 "..\..\AssetExchange.aspx"
                                                    }
                                                     else
                                                    {

            
            #line default
            #line hidden
            
            #line 161 "..\..\AssetExchange.aspx"
                                                    // Every other type is HTML-encoded from its object
                                                    // form, which uses ToString.
                                                    __w.Write(System.Web.HttpUtility.HtmlEncode(value));
            
            #line default
            #line hidden
            __w.Write("    \r\n                                                    ");
            
            #line 162 "..\..\AssetExchange.aspx"
                                                    }
                    
            
            #line default
            #line hidden
            __w.Write("\r\n                                                </td>\r\n" +
                    "                                            </tr>\r\n                                        ");
            
            #line 165 "..\..\AssetExchange.aspx"
                                    }
                                }
            
            #line default
            #line hidden
            __w.Write("\r\n                                    </table>\r\n                                </td>\r\n" +
                    "                            </tr>\r\n                        </table>\r\n                    ");
            
            #line 170 "..\..\AssetExchange.aspx"
                     } else {
                        // det names the report that the iframe loads. A subdet value outside the
                        // five cases leaves it at the value assigned here.
                        string det = "";
                        switch (Request["subdet"]) {
                            case "groups":
                                det = "web50ExchangeServerGroups";
                                break;
                            case "cals":
                                det = "web50ExchangeServerLicenses";
                                break;
                            case "users":
                                det = "web50ExchangeServerUsers";
                                break;
                            case "mailboxes":
                                det = "web50ExchangeServerMailboxes";
                                break;
                            case "activesyncdevices":
                                det = "web50ExchangeServerActiveSyncDevices";
                                break;
                        }
                        // The iframe is written only when server data exists, because its URL
                        // carries the server ID.
                        if (((global::assetmaster)Master).ViewModel.ExchangeServerData != null) {
            
            #line default
            #line hidden
            __w.Write("\r\n                                <iframe src=\"");
            
            #line 191 "..\..\AssetExchange.aspx"
                                                    __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("ReportInsert.aspx?det=");
            
            #line 191 "..\..\AssetExchange.aspx"
                                                                                        // det always holds one of the five fixed report
                                                                                        // names or its initial value, and it is HTML-encoded
                                                                                        // for the src attribute.
                                                                                        __w.Write(System.Web.HttpUtility.HtmlEncode(det));
            
            #line default
            #line hidden
            __w.Write("&@serverId=");
            
            #line 191 "..\..\AssetExchange.aspx"
                                                                                                                // The server ID goes to ReportInsert.aspx under a
                                                                                                                // parameter name that begins with @.
                                                                                                                __w.Write(System.Web.HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.ExchangeServerData.ServerId));
            
            #line default
            #line hidden
            __w.Write("&title=");
            
            #line 191 "..\..\AssetExchange.aspx"
                                                                                                                                                             // The title is CALs for the cals sub-tab; for every
                                                                                                                                                             // other subdet it is the subdet value passed through
                                                                                                                                                             // UCaseFirst.
                                                                                                                                                             __w.Write(System.Web.HttpUtility.HtmlEncode(Request["subdet"] == "cals" ? "CALs" : LS.Strings.UCaseFirst(Request["subdet"])));
            
            #line default
            #line hidden
            __w.Write("\"></iframe>  \r\n                        ");
            
            #line 192 "..\..\AssetExchange.aspx"
                        }
                     }
            
            #line default
            #line hidden
            __w.Write("\r\n                </td>\r\n            </tr>\r\n        ");
            
            #line 196 "..\..\AssetExchange.aspx"
        }
            
            #line default
            #line hidden
            __w.Write("\r\n    </table>\r\n");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.assetexchange_aspx __ctrl) {
            // Applies the page directive settings first: an empty title, asset.master as the
            // master page, view state off, then culture setup before either content template is
            // registered.
            __ctrl.Title = "";
            
            #line 1 "..\..\AssetExchange.aspx"
            __ctrl.MasterPageFile = "~/asset.master";
            
            #line default
            #line hidden
            
            #line 1 "..\..\AssetExchange.aspx"
            // With view state off, nothing on this page is carried across postbacks through view
            // state.
            __ctrl.EnableViewState = false;
            
            #line default
            #line hidden
            
            #line 1 "..\..\AssetExchange.aspx"
            this.InitializeCulture();
            
            #line default
            #line hidden
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            System.Web.UI.CompiledTemplateBuilder __ctb1 = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1));
            // Each template key must equal a ContentPlaceHolder ID in asset.master; a key with no
            // matching placeholder makes ASP.NET throw when the master is applied.
            __ctrl.AddContentTemplate("assethead", __ctb1);
            System.Web.UI.CompiledTemplateBuilder __ctb2 = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2));
            __ctrl.AddContentTemplate("assetdetail", __ctb2);
            // Only whitespace literals sit outside the two content templates.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base setup runs first. Then the control tree is built, which sets the master
            // page and content templates for this instance before the lifecycle goes on.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            // Attaches the cached dependency list to this instance, so every request carries the
            // same set of files.
            this.AddWrappedFileDependencies(global::ASP.assetexchange_aspx.__fileDependencies);
            // Turns on request validation, so later reads of request collections, such as the
            // assetid and subdet values, are checked when they are accessed.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed constant for this page type.
            return 179674856;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Hands the request to the base page, which runs the full page lifecycle, including
            // the render delegates above.
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
