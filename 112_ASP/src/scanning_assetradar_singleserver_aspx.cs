/*
 * Renders the settings page for one scanning server's Asset Radar feature: an inline script, then
 * HTML whose initial visibility, disabled flags, icons and labels come from the SingleServer
 * properties and the licence check. The constructor records the page's file dependencies once in
 * static fields, FrameworkInitialize adds them to each instance and installs __Render__control1 as
 * the only render method, and that method writes the whole response. Two other pages are run in
 * place with Server.Execute to supply the info block and the interface list. In the browser, the
 * script polls AssetRadarActions.aspx every 5 seconds and posts each user change to the same
 * handler.
 */
namespace ASP {
    using System.Diagnostics;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Collections;
    
    
    /// <summary>
    ///Scanning_AssetRadar_SingleServer 的ASP.scanning_assetradar_singleserver_aspx 類別
    ///</summary>
    public class scanning_assetradar_singleserver_aspx : global::Scanning_AssetRadar_SingleServer, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so it is shared by every instance in the application domain; it flips to true
        /// after the first constructor call, and the dependency list is not built again after that.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Wrapped dependency list built once by the constructor and handed to every instance in
        /// FrameworkInitialize; it stays null until the first constructor call finishes.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Sets the page's virtual path on every instance, but builds the shared dependency list
        /// only on the first construction.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public scanning_assetradar_singleserver_aspx() {
            string[] dependencies;
            // Assigned for each instance, because AppRelativeVirtualPath is per-object state and
            // is not covered by the static guard below.
            base.AppRelativeVirtualPath = "~/Scanning/AssetRadar/SingleServer.aspx";
            // Runs only for the first instance; later instances reuse the static result.
            if ((global::ASP.scanning_assetradar_singleserver_aspx.@__initialized == false)) {
                // Two entries: the markup file and its code-behind file, so a change to either one
                // marks the built page as out of date.
                dependencies = new string[2];
                dependencies[0] = "~/Scanning/AssetRadar/SingleServer.aspx";
                dependencies[1] = "~/Scanning/AssetRadar/SingleServer.aspx.cs";
                // GetWrappedFileDependencies converts the virtual paths into the form that
                // AddWrappedFileDependencies expects later in FrameworkInitialize.
                global::ASP.scanning_assetradar_singleserver_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // The flag is set only after the field holds its value, so a true flag means the
                // dependency list is already there.
                global::ASP.scanning_assetradar_singleserver_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        ///__BuildControlTree 的控制化方法。
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.scanning_assetradar_singleserver_aspx @__ctrl) {
            // View state is turned off because the page adds no child controls that need it; all
            // state comes from SingleServer on each request and from the polling script
            // afterwards.
            this.EnableViewState = false;
            // Culture is applied before rendering, so culture-sensitive output such as the
            // formatted last-scan date follows the request's culture.
            this.InitializeCulture();
            // With a render delegate in place, the page's output comes entirely from
            // __Render__control1 rather than from a child control collection.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        
        /// <summary>
        /// Writes the full response in document order: the script block first, then the embedded
        /// info block, then the buttons, status messages, interface section and, when the feature
        /// toggle is on, the packet forwarding section. Server-side conditions decide which
        /// fragments appear, so the initial HTML matches the state the first poll will later
        /// report.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // The script tag carries a nonce, so a Content-Security-Policy that allows only nonced
            // scripts still runs this block.
            @__w.Write("\r\n\r\n<script nonce=\"");
#line 3 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            // The nonce is HTML-encoded because it sits inside an attribute value, and it must
            // equal the nonce sent in the policy header or the browser blocks the script.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
#line default
#line hidden
            // Everything up to the closing of the ready handler runs once the DOM is loaded.
            @__w.Write("\" type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        ");
#line 5 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
 // Polling starts only when the licence grants feature access and the page is not migrating;
 // otherwise the page keeps the state rendered on the server, and nothing reschedules a refresh.
 if (Licence.HasAccessToFeatures() && !IsMigratingToNetworkDiscovery) {
#line default
#line hidden
            // The first refresh runs 5000 ms after load; each later refresh is scheduled from
            // inside the response callback.
            @__w.Write("\r\n            radarRefreshTimeout = setTimeout(function () {\r\n                refreshAssetRadarState();\r\n            }, 5000);\r\n        ");
#line 9 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
}

#line default
#line hidden
            // refreshAssetRadarState cancels any pending timer first, so a manual or repeated call
            // does not leave two polling loops running.
            @__w.Write("\r\n    });\r\n\r\n    function refreshAssetRadarState() {\r\n        clearTimeout(radarRefreshTimeout);\r\n        $.post(\'");
#line 13 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            // Every AJAX URL is built from PathPrefix plus a fixed relative path, so the handler
            // resolves the same way wherever the page is hosted.
            @__w.Write(LS.General.PathPrefix());
#line default
#line hidden
            // The getdataforservers action returns JSON with Error, Emsg, Columns and
            // ReturnValues, which the callback reads below.
            @__w.Write("Scanning/AssetRadar/AssetRadarActions.aspx\',\r\n            {\r\n                action: \'getdataforservers\',\r\n                servername: \'");
#line 15 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            // The server name is placed inside a single-quoted JavaScript string, so it identifies
            // which server's row the handler returns.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(SingleServer.ServerName));
#line default
#line hidden
            // The callback parses the response, shows Emsg on error, and otherwise walks
            // data.Columns, using each column as the key into ReturnValues. Every pass updates the
            // same page elements, so with several columns the last one decides the final state.
            // Flag fields are compared with the strings '0' and '1'. The enable/disable dropdown
            // gets both the disabled class and the disabled attribute when the service is down or
            // the server is incompatible, and both are removed otherwise.
            @__w.Write("\'\r\n            },\r\n            function (data) {\r\n            data = JSON.parse(data);\r\n            if (data.Error) CustomAlert(data.Emsg, \'Error\', \'error\');\r\n            else {\r\n                for (var i = 0; i < data.Columns.length; i++) {\r\n                    var enableDisableAssetRadar = $(\'#enableDisableAssetRadar\');\r\n                    var btncheckcompatibility = $(\'.btncheckcompatibility\');\r\n                    var btncheckingcompatibility = $(\'.btncheckingcompatibility\');\r\n                    var btninstalldriver = $(\'.btninstalldriver\');\r\n                    var compatibilityLastScanned = $(\'.compatibilityLastScanned\');\r\n                    var serverDownError = $(\'.serverDownError\');\r\n                    var notCompatibleError = $(\'.notCompatibleError\');\r\n                    var serverIsCompatible = $(\'.serverIsCompatible\');\r\n                    var btninstallingdriver = $(\'.btninstallingdriver\');\r\n                    var radarNotCompatible = $(\'#radarNotCompatible\');\r\n                    var radarNotChecked = $(\'#radarNotChecked\');\r\n\r\n                    var dataRow = data.ReturnValues[data.Columns[i]];\r\n\r\n                    if (dataRow.IsServiceRunning === \'0\' || dataRow.IsAssetRadarCompatible === \'0\') {\r\n                        if (!enableDisableAssetRadar.hasClass(\'disabled\')) {\r\n                            enableDisableAssetRadar.addClass(\'disabled\');\r\n                        }\r\n                        enableDisableAssetRadar.attr(\'disabled\', \'disabled\');\r\n                    }\r\n                    else {\r\n                        enableDisableAssetRadar.removeClass(\'disabled\');\r\n                        enableDisableAssetRadar.removeAttr(\'disabled\');\r\n                    }\r\n                    $(\'#enableDisableAssetRadar > img\').attr(\'src\', \'");
#line 49 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            // The icon path uses the same prefix as the static markup, so both point at one images
            // folder.
            @__w.Write(LS.General.PathPrefix());
#line default
#line hidden
            // The icon is chosen from IsAssetRadarEnabled: 0 gives red_cross, 1 gives report, and
            // any other value gives block.
            @__w.Write("images/\' + (dataRow.IsAssetRadarEnabled === ");
#line 49 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            // The numbers 0 and 1 are written as bare literals, so the strict comparisons match
            // numeric values in dataRow.IsAssetRadarEnabled.
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)0));
#line default
#line hidden
            // Second branch of the icon choice; a value of 1, for example, gives
            // images/report.png.
            @__w.Write(" ? \'red_cross\' : (dataRow.IsAssetRadarEnabled === ");
#line 49 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)1));
#line default
#line hidden
            // The label follows the same mapping as the icon: 0 is Disabled, 1 is Logging Only,
            // and anything else is Enabled, each followed by a non-breaking space and a
            // down-triangle character.
            @__w.Write(" ? \'report\' : \'block\')) + \'.png\');\r\n                    $(\'#enableDisableAssetRadar > span\').html((dataRow.IsAssetRadarEnabled === ");
#line 50 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            // Same numeric literal as in the icon choice, so the label and the icon always agree
            // for the same value.
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)0));
#line default
#line hidden
            // Second branch of the label choice.
            @__w.Write(" ? \'Disabled\' : (dataRow.IsAssetRadarEnabled === ");
#line 50 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)1));
#line default
#line hidden
            // The info block with id assetRadarInfoBlock is shown only while the mode is 0, which
            // matches the display parameter passed to the embedded info block on the server.
            @__w.Write(" ? \'Logging Only\' : \'Enabled\')) + \'&nbsp;&#9662;\');\r\n                    if (dataRow.IsAssetRadarEnabled !== ");
#line 51 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            // Literal 0 for the visibility test of the info block.
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)0));
#line default
#line hidden
            // While a compatibility check is pending and the service runs, the check button is
            // hidden and its next sibling, the checking indicator, is shown. Otherwise the button
            // is disabled when the service is down or a driver install is pending. When it is
            // enabled, an empty last-scan value shows the "not checked" text instead of "not
            // compatible". The install button is hidden when the server is compatible and running.
            // It is disabled when the service is down, no scan has happened yet, or a check is
            // pending. The last-scan line is blank when no scan date exists. A stopped service
            // shows the down error and colours the last-scan line red.
            @__w.Write(") {\r\n                        $(\'#assetRadarInfoBlock\').hide();\r\n                    }\r\n                    else {\r\n                        $(\'#assetRadarInfoBlock\').show();\r\n                    }\r\n\r\n                    if (dataRow.CheckAssetRadarCompatibilityNow === \'1\' && dataRow.IsServiceRunning === \'1\') {\r\n                        btncheckcompatibility.hide();\r\n                        btncheckcompatibility.next().show();\r\n                    }\r\n                    else {\r\n                        btncheckcompatibility.show();\r\n                        btncheckcompatibility.next().hide();\r\n                        if (dataRow.IsServiceRunning === \'0\' || dataRow.InstallAssetRadarDriverNow === \'1\') {\r\n                            if (!btncheckcompatibility.hasClass(\'disabled\')) {\r\n                                btncheckcompatibility.addClass(\'disabled\');\r\n                            }\r\n                        }\r\n                        else {\r\n                            btncheckcompatibility.removeClass(\'disabled\');\r\n                            if (dataRow.AssetRadarCompatibleLastScanned === \'\') {\r\n                                radarNotCompatible.hide();\r\n                                radarNotChecked.show();\r\n                            } else {\r\n                                radarNotCompatible.show();\r\n                                radarNotChecked.hide();\r\n                            }\r\n                        }\r\n                    }\r\n\r\n                    if (dataRow.IsAssetRadarCompatible === \'1\' && dataRow.IsServiceRunning === \'1\') {\r\n                        btninstalldriver.hide();\r\n                        btninstalldriver.next().show();\r\n                    }\r\n                    else {\r\n                        btninstalldriver.show();\r\n                        btninstalldriver.next().hide();\r\n                        if (dataRow.IsServiceRunning === \'0\' || dataRow.AssetRadarCompatibleLastScanned === \'\' || dataRow.CheckAssetRadarCompatibilityNow === \'1\') {\r\n                            if (!btninstalldriver.hasClass(\'disabled\')) {\r\n                                btninstalldriver.addClass(\'disabled\');\r\n                            }\r\n                        }\r\n                        else {\r\n                            btninstalldriver.removeClass(\'disabled\');\r\n                        }\r\n                    }\r\n\r\n                    compatibilityLastScanned.text(dataRow.AssetRadarCompatibleLastScanned === \'\' ? \'\' :\r\n                        \'Last compatibility check: \' + dataRow.AssetRadarCompatibleLastScanned);\r\n\r\n                    if (dataRow.IsServiceRunning === \'0\') {\r\n                        serverDownError.show();\r\n                        compatibilityLastScanned.css(\'color\', \'");
#line 147 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            // The colour is fixed at render time from the current user's dark-mode setting, so the
            // script holds one literal colour per page load.
            @__w.Write(LS.User.Current().DarkMode ? "var(--global-red-90)" : "var(--global-red-100)");
#line default
#line hidden
            // The not-compatible error appears only when the service runs but reports
            // incompatibility, and it also turns the last-scan line red.
            @__w.Write("\');\r\n                    }\r\n                    else {\r\n                        serverDownError.hide();\r\n                    }\r\n\r\n                    if (dataRow.IsServiceRunning === \'1\' && dataRow.IsAssetRadarCompatible === \'0\') {\r\n                        notCompatibleError.show();\r\n                        compatibilityLastScanned.css(\'color\', \'");
#line 156 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            // Same dark-mode choice as for the service-down case, so both error states use one
            // red.
            @__w.Write(LS.User.Current().DarkMode ? "var(--global-red-90)" : "var(--global-red-100)");
#line default
#line hidden
            // The compatible message appears only when the service runs and the server is
            // compatible, and it turns the last-scan line green.
            @__w.Write("\');\r\n                    }\r\n                    else {\r\n                        notCompatibleError.hide();\r\n                    }\r\n\r\n                    if (dataRow.IsServiceRunning === \'1\' && dataRow.IsAssetRadarCompatible === \'1\') {\r\n                        serverIsCompatible.show();\r\n                        compatibilityLastScanned.css(\'color\', \'");
#line 165 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            // Green colour chosen from the user's dark-mode setting at render time.
            @__w.Write(LS.User.Current().DarkMode ? "var(--global-green-50)" : "#008000");
#line default
#line hidden
            // The checking and installing indicators are toggled again from the pending flags; the
            // install button is only reshown when the server is incompatible. The next poll is
            // scheduled at the end of the success callback, so a new request starts only after the
            // previous reply was handled; a failed request or a parse error means no new timer is
            // set. The enable-all handler reads rel ('1' or '0') from the clicked item.
            @__w.Write("\');\r\n                    }\r\n                    else {\r\n                        serverIsCompatible.hide();\r\n                    }\r\n\r\n                    if (dataRow.CheckAssetRadarCompatibilityNow === \'1\' && dataRow.IsServiceRunning === \'1\') {\r\n                        btncheckingcompatibility.show();\r\n                        btncheckcompatibility.hide();\r\n                    }\r\n                    else {\r\n                        btncheckingcompatibility.hide();\r\n                        btncheckcompatibility.show();\r\n                    }\r\n\r\n                    if (dataRow.InstallAssetRadarDriverNow === \'1\' && dataRow.IsServiceRunning === \'1\') {\r\n                        btninstallingdriver.show();\r\n                        btninstalldriver.hide();\r\n                    }\r\n                    else {\r\n                        btninstallingdriver.hide();\r\n                        if (dataRow.IsAssetRadarCompatible === \'0\') {\r\n                            btninstalldriver.show();\r\n                        }\r\n                    }\r\n                }\r\n            }\r\n\r\n            radarRefreshTimeout = setTimeout(function () {\r\n                refreshAssetRadarState();\r\n            }, 5000);\r\n        });\r\n    }\r\n\r\n    $(document).on(\'click\',\r\n        \'.enableForAllInterfaces\',\r\n        function() {\r\n            var enabled = $(this).attr(\'rel\');\r\n            $.post(\'");
#line 199 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            // Same handler URL as the poll, with a different action.
            @__w.Write(LS.General.PathPrefix());
#line default
#line hidden
            // The enableassetradarinterfaces action applies the choice to all of the server's
            // interfaces in one request.
            @__w.Write("Scanning/AssetRadar/AssetRadarActions.aspx\',\r\n                {\r\n                    action: \'enableassetradarinterfaces\',\r\n                    servername: \'");
#line 201 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            // The server name selects the server whose interfaces change.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(SingleServer.ServerName));
#line default
#line hidden
            // Checkboxes change only after the server reports success. Enabling ticks every row
            // whose description does not contain "loopback" (any case), and disabling unticks
            // every row. The per-interface handler shows a loopback warning only when enabling a
            // loopback adapter, and passes an empty message otherwise. If the user declines, the
            // row's checkbox is set again and no request is sent; if the user accepts,
            // enableInterface posts the change.
            @__w.Write("\',\r\n                    enabled: enabled\r\n                },\r\n                function(data) {\r\n                    data = JSON.parse(data);\r\n                    if (data.Error) {\r\n                        CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                    } else {\r\n                        if (enabled === \'1\') {\r\n                            $.each($(\'.scanServerInterfacesTable tbody tr .interfaceDescription\'),\r\n                                function(i, val) {\r\n                                    if (val.innerText.toLowerCase().indexOf(\"loopback\") < 0) {\r\n                                        $(val).siblings().find(\".enableInterface\").prop(\'checked\', true);\r\n                                    }\r\n                                });\r\n                        } else {\r\n                            $(\'.scanServerInterfacesTable tbody tr .enableInterface\').prop(\'checked\', false);\r\n                        }\r\n                    }\r\n                });\r\n        });\r\n\r\n    $(document).on(\'click\', \'.enableInterface\', function () {\r\n        var checkbox = $(this);\r\n        var enabled = $(this).prop(\'checked\') ? \'1\' : \'0\';\r\n        var interfaceid = $(this).closest(\'tr\').attr(\'data-interfaceid\');\r\n        var description = $(this).closest(\'tr\').find(\'td.interfaceDescription\').text();\r\n\r\n        CustomConfirmdialog(enabled == 1 && description.toLowerCase().includes(\"loopback\") ? \'Are you sure you want to enable this loopback adapter for Asset Radar?\' : \'\', function (data) {\r\n            if (!data) { // if the user did not click the confirm/ok button in the popup --> escape the function and don\'t make the call\r\n                $(\'.scanServerInterfacesTable tr[data-interfaceid=\"\' + interfaceid + \'\"] .enableInterface\').prop(\'checked\', enabled === 1);\r\n                return false;\r\n            } else {\r\n                enableInterface(interfaceid, enabled);\r\n            }\r\n        });\r\n    });\r\n\r\n    function enableInterface(interfaceid, enabled) {\r\n        $.post(\'");
#line 238 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            // enableInterface posts by interface id alone, so this request does not include the
            // server name.
            @__w.Write(LS.General.PathPrefix());
#line default
#line hidden
            // Errors from enableInterface only raise an alert and the checkbox is not reverted.
            // The check and install handlers stop the link's navigation, disable the other button
            // while the request runs, and post to the link's own href. On error they show the
            // message and re-enable the other button, and on success they swap in the busy
            // indicator. Picking mode '0' first asks for confirmation using the
            // #disableconfirmation markup, while other modes call changeMode at once. changeMode
            // offers to enable all non-loopback interfaces when turning the radar on with none
            // ticked, and disables the dropdown until the reply arrives.
            @__w.Write("Scanning/AssetRadar/AssetRadarActions.aspx\',\r\n            {\r\n                action: \'enableassetradarinterface\',\r\n                interfaceid: interfaceid,\r\n                enabled: enabled\r\n            },\r\n            function (data) {\r\n                data = JSON.parse(data);\r\n                if (data.Error) CustomAlert(data.Emsg, \'Error\', \'error\');\r\n            });\r\n    }\r\n\r\n    $(document).on(\'click\', \'.btncheckcompatibility\', function (e) {\r\n        e.preventDefault();\r\n        if (!$(\'.btninstalldriver\').hasClass(\'disabled\')) {\r\n            $(\'.btninstalldriver\').addClass(\'disabled\');\r\n        }\r\n        $.post($(this).attr(\'href\'),\r\n            function (data) {\r\n                data = JSON.parse(data);\r\n                if (data.Error) {\r\n                    CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                    $(\'.btninstalldriver\').removeClass(\'disabled\');\r\n                }\r\n                else {\r\n                    $(\'.btncheckingcompatibility\').show();\r\n                    $(\'.btncheckcompatibility\').hide();\r\n                }\r\n            });\r\n    });\r\n\r\n    $(document).on(\'click\', \'.btninstalldriver\', function (e) {\r\n        e.preventDefault();\r\n        if (!$(\'.btncheckcompatibility\').hasClass(\'disabled\')) {\r\n            $(\'.btncheckcompatibility\').addClass(\'disabled\');\r\n        }\r\n        $.post($(this).attr(\'href\'),\r\n            function (data) {\r\n                data = JSON.parse(data);\r\n                if (data.Error) {\r\n                    CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                    $(\'.btncheckcompatibility\').removeClass(\'disabled\');\r\n                }\r\n                else {\r\n                    $(\'.btninstallingdriver\').show();\r\n                    $(\'.btninstalldriver\').hide();\r\n                }\r\n            });\r\n    });\r\n\r\n    $(document).on(\'click\', \'.enableDisableAssetRadarItem\', function () {\r\n        var radarMode = $(this).attr(\'rel\');\r\n        if (radarMode !== \'0\') changeMode(radarMode);\r\n        else {\r\n            CustomConfirmdialog($(\'#disableconfirmation\').html(), function (data) {\r\n                if (data) {\r\n                    changeMode(radarMode);\r\n                }\r\n            }, \'Confirm|Cancel\');\r\n        }\r\n    });\r\n\r\n    function changeMode(radarMode) {\r\n        var message = radarMode !== \'0\' && $(\'.scanServerInterfacesTable .enableInterface:checked\').length === 0 ? \'No network interfaces enabled. Do you want to enable all non-loopback interfaces now?\' : \'\';\r\n        $(\'#enableDisableAssetRadar\').addClass(\'disabled\');\r\n        CustomConfirmdialog(message, function (data) {\r\n            if (data && radarMode !== \'0\') {\r\n                $(\'.scanServerInterfacesTable tbody tr .interfaceDescription\').filter(function () {\r\n                    return $(this).text().toLowerCase().indexOf(\"loopback\") < 0;\r\n                }).each(function () {\r\n                    $(this).siblings().find(\'.enableInterface\').prop(\'checked\', true);\r\n                });\r\n            }\r\n            $.post(\'");
#line 312 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            // Posts the mode change once the confirmation dialog closes, whichever button was
            // pressed.
            @__w.Write(LS.General.PathPrefix());
#line default
#line hidden
            // The enableassetradar action receives the mode and whether to switch on the
            // interfaces as well.
            @__w.Write("Scanning/AssetRadar/AssetRadarActions.aspx\',\r\n                {\r\n                    action: \'enableassetradar\',\r\n                    servername: \'");
#line 314 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            // Server whose Asset Radar mode changes.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(SingleServer.ServerName));
#line default
#line hidden
            // enableinterfaces is '1' only when the user accepted the prompt and the mode is not
            // '0'. On success the icon and label are set from the requested mode, for example rel
            // 2 gives block.png and Enabled. The dropdown is re-enabled in both outcomes.
            // checkPacketForwardingDependencies treats DHCP relay, GRE and UDP tunnel as parents:
            // with none ticked, both dependent checkboxes are unticked and disabled.
            @__w.Write("\',\r\n                    mode: radarMode,\r\n                    enableinterfaces: data && radarMode !== \'0\' ? \'1\' : \'0\'\r\n                },\r\n                function (data) {\r\n                    data = JSON.parse(data);\r\n                    if (data.Error) {\r\n                        CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                    } else {\r\n                        $(\'#enableDisableAssetRadar > img\').attr(\'src\', \'");
#line 322 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            // Icon path for the newly applied mode.
            @__w.Write(LS.General.PathPrefix());
#line default
#line hidden
            // Mode strings map 0 to red_cross and Disabled, 1 to report and Logging Only, and any
            // other value to block and Enabled.
            @__w.Write("images/\' + (radarMode === \'0\' ? \'red_cross\' : (radarMode === \'1\' ? \'report\' : \'block\')) + \'.png\');\r\n                        $(\'#enableDisableAssetRadar > span\').html((radarMode === \'0\' ? \'Disabled\' : (radarMode === \'1\' ? \'Logging Only\' : \'Enabled\')) + \'&nbsp;&#9662;\');\r\n                    }\r\n                    $(\'#enableDisableAssetRadar\').removeClass(\'disabled\');\r\n                });\r\n        });\r\n    }\r\n\r\n    function checkPacketForwardingDependencies() {\r\n        var dhcpEnabled = $(\'#supportDhcpRelay\').prop(\'checked\');\r\n        var greEnabled = $(\'#supportGre\').prop(\'checked\');\r\n        var udpTunnelEnabled = $(\'#supportUdpTunnel\').prop(\'checked\');\r\n        var parentEnabled = dhcpEnabled || greEnabled || udpTunnelEnabled;\r\n\r\n        if (!parentEnabled) {\r\n            $(\'#createAssetsFromForwardedPackets\').prop(\'checked\', false).prop(\'disabled\', true);\r\n            $(\'#triggerIpScanForForwardedPackets\').prop(\'checked\', false).prop(\'disabled\', true);\r\n        } else {\r\n            ");
#line 343 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
             // This server-side test decides whether the re-enable statement for the create-assets
             // checkbox is written into the script at all; without it, the checkbox stays disabled
             // on the client.
             if (Licence.HasAccessToFeatures() && !IsMigratingToNetworkDiscovery) {
#line default
#line hidden
            // Re-enables, but does not tick, the create-assets checkbox once a parent option is
            // on.
            @__w.Write("\r\n                $(\'#createAssetsFromForwardedPackets\').prop(\'disabled\', false);\r\n            ");
#line 345 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            }

#line default
#line hidden
            // The trigger-scan checkbox depends on create-assets: when create-assets is unticked,
            // the trigger is unticked and disabled whatever the parents are.
            @__w.Write("\r\n        }\r\n\r\n        var createFromForwardedEnabled = $(\'#createAssetsFromForwardedPackets\').prop(\'checked\');\r\n        if (!createFromForwardedEnabled) {\r\n            $(\'#triggerIpScanForForwardedPackets\').prop(\'checked\', false).prop(\'disabled\', true);\r\n        } else {\r\n            ");
#line 351 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
             // Same licence and migration gate, applied to the trigger-scan checkbox.
             if (Licence.HasAccessToFeatures() && !IsMigratingToNetworkDiscovery) {
#line default
#line hidden
            // Re-enables, but does not tick, the trigger-scan checkbox.
            @__w.Write("\r\n                $(\'#triggerIpScanForForwardedPackets\').prop(\'disabled\', false);\r\n            ");
#line 353 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            }

#line default
#line hidden
            // The previous ticked states are read before checkPacketForwardingDependencies runs,
            // because that call unticks dependents only in the browser. The toggled field is
            // posted first. Then, if a parent was turned off and no parent is left, each dependent
            // that had been ticked is posted as '0'. Example: only GRE, create and trigger are on
            // and GRE is unticked, which sends SupportGre 0, CreateAssetsFromForwardedPackets 0
            // and TriggerIpScanForForwardedPackets 0. Unticking create-assets while trigger was
            // ticked also posts trigger 0.
            @__w.Write("\r\n        }\r\n    }\r\n\r\n    $(document).on(\'change\', \'.packetForwardingToggle\', function () {\r\n        var checkbox = $(this);\r\n        var field = checkbox.data(\'field\');\r\n        var enabled = checkbox.prop(\'checked\') ? \'1\' : \'0\';\r\n\r\n        var prevCreateChecked = $(\'#createAssetsFromForwardedPackets\').prop(\'checked\');\r\n        var prevTriggerChecked = $(\'#triggerIpScanForForwardedPackets\').prop(\'checked\');\r\n\r\n        checkPacketForwardingDependencies();\r\n\r\n        updatePacketForwardingSetting(field, enabled);\r\n\r\n        if (enabled === \'0\') {\r\n            if ((field === \'SupportDhcpRelay\' || field === \'SupportGre\' || field === \'SupportUdpTunnel\') &&\r\n                !$(\'#supportDhcpRelay\').prop(\'checked\') && !$(\'#supportGre\').prop(\'checked\') && !$(\'#supportUdpTunnel\').prop(\'checked\')) {\r\n                if (prevCreateChecked) updatePacketForwardingSetting(\'CreateAssetsFromForwardedPackets\', \'0\');\r\n                if (prevTriggerChecked) updatePacketForwardingSetting(\'TriggerIpScanForForwardedPackets\', \'0\');\r\n            }\r\n            if (field === \'CreateAssetsFromForwardedPackets\' && prevTriggerChecked) {\r\n                updatePacketForwardingSetting(\'TriggerIpScanForForwardedPackets\', \'0\');\r\n            }\r\n        }\r\n    });\r\n\r\n    function updatePacketForwardingSetting(field, enabled) {\r\n        $.post(\'");
#line 384 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            // Every packet forwarding setting uses this one request shape.
            @__w.Write(LS.General.PathPrefix());
#line default
#line hidden
            // The updatepacketforwarding action takes a field name taken from the checkbox's
            // data-field attribute.
            @__w.Write("Scanning/AssetRadar/AssetRadarActions.aspx\',\r\n            {\r\n                action: \'updatepacketforwarding\',\r\n                servername: \'");
#line 386 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            // Server whose packet forwarding setting changes.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(SingleServer.ServerName));
#line default
#line hidden
            // An error reply only raises an alert; the checkbox is not reverted.
            @__w.Write("\',\r\n                field: field,\r\n                enabled: enabled\r\n            },\r\n            function (data) {\r\n                data = JSON.parse(data);\r\n                if (data.Error) CustomAlert(data.Emsg, \'Error\', \'error\');\r\n            });\r\n    }\r\n</script>\r\n\r\n");
#line 399 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            // Runs the info block page in place; its id matches #assetRadarInfoBlock, which the
            // poll shows or hides, and display=1 only when the mode is 0.
            base.Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?type=" + 1.ToString() + "&id=assetRadarInfoBlock&display=" + (SingleServer.IsAssetRadarEnabled == 0 ? "1" : "0"));
#line default
#line hidden
            // Static buttons follow, starting with the compatibility check link.
            @__w.Write("\r\n\r\n<div style=\"overflow: hidden; width: 800px;\">\r\n    <a class=\"btn btncheckcompatibility");
#line 401 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
 // Disabled without licence access, when the service is down, or while a driver install is
 // pending; this is the poll's rule plus the licence test.
 if (!Licence.HasAccessToFeatures() || !SingleServer.IsServiceRunning || SingleServer.InstallAssetRadarDriverNow) {
#line default
#line hidden
            @__w.Write(" disabled");
#line 401 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
}

#line default
#line hidden
            @__w.Write("\" style=\"margin-right: 155px;");
#line 401 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
 // Hidden while a check is pending and the service runs, so the checking indicator takes its
 // place.
 if (SingleServer.CheckAssetRadarCompatibilityNow && SingleServer.IsServiceRunning) {
#line default
#line hidden
            @__w.Write("display: none;");
#line 401 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
}

#line default
#line hidden
            // The href holds the action and server name; the click handler posts to this URL
            // instead of navigating.
            @__w.Write("\"\r\n\t\thref=\"");
#line 402 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            @__w.Write(LS.General.PathPrefix());
#line default
#line hidden
            @__w.Write("Scanning/AssetRadar/AssetRadarActions.aspx?action=checkcompatibility&servername=");
#line 402 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            // The server name is encoded inside the href attribute.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(SingleServer.ServerName));
#line default
#line hidden
            @__w.Write("\">\r\n        <img src=\"");
#line 403 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            @__w.Write(LS.General.PathPrefix());
#line default
#line hidden
            @__w.Write("images/scannow.png\" width=\"10\" height=\"10\" align=\"absbottom\" style=\"padding-top: 2px;\"/>&nbsp;Perform Compatibility Check\r\n\t</a>\r\n    <a class=\"btn btncheckingcompatibility disabled\" ");
#line 405 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
 // The checking indicator is visible only when the service runs and a check is pending, which is
 // the reverse of the button's hide condition.
 if (!SingleServer.IsServiceRunning || !SingleServer.CheckAssetRadarCompatibilityNow) {
#line default
#line hidden
            @__w.Write("style=\"display: none;\"");
#line 405 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
}

#line default
#line hidden
            @__w.Write("\r\n\t\thref=\"#\">\r\n\t\t<img class=\"loadingGif\" src=\"");
#line 407 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            @__w.Write(LS.General.PathPrefix());
#line default
#line hidden
            @__w.Write("images/loading.gif\" width=\"10\" height=\"10\" align=\"absbottom\" style=\"padding-top: 2px;\"/>&nbsp;Checking compatibility. This might take a few moments.\r\n\t</a>\r\n    <a class=\"btn btninstalldriver");
#line 409 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
 // Disabled without licence access, when the service is down, when no compatibility scan has ever
 // run (no date), or while a check is pending.
 if (!Licence.HasAccessToFeatures() || !SingleServer.IsServiceRunning || (!SingleServer.AssetRadarCompatibleLastScanned.HasValue || SingleServer.CheckAssetRadarCompatibilityNow)) {
#line default
#line hidden
            @__w.Write(" disabled");
#line 409 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
}

#line default
#line hidden
            @__w.Write("\" id=\"btninstalldriver\" ");
#line 409 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
 // Hidden when the server is compatible or a driver install is pending, in both cases only while
 // the service runs.
 if ((SingleServer.IsAssetRadarCompatible || SingleServer.InstallAssetRadarDriverNow) && SingleServer.IsServiceRunning) {
#line default
#line hidden
            @__w.Write("style=\"display: none;\"");
#line 409 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
}

#line default
#line hidden
            @__w.Write("\r\n\t\thref=\"");
#line 410 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            @__w.Write(LS.General.PathPrefix());
#line default
#line hidden
            // installdriver action for the same server name; the click handler posts to this href.
            @__w.Write("Scanning/AssetRadar/AssetRadarActions.aspx?action=installdriver&servername=");
#line 410 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(SingleServer.ServerName));
#line default
#line hidden
            @__w.Write("\">\r\n        <img src=\"");
#line 411 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            @__w.Write(LS.General.PathPrefix());
#line default
#line hidden
            @__w.Write("images/scannow.png\" width=\"10\" height=\"10\" align=\"absbottom\" style=\"padding-top: 2px;\"/>&nbsp;Install Driver Automatically\r\n\t</a>\r\n    <a class=\"btn btninstallingdriver disabled\" ");
#line 413 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
 // The installing indicator is visible only while an install is pending and the service runs.
 if (!SingleServer.InstallAssetRadarDriverNow || !SingleServer.IsServiceRunning) {
#line default
#line hidden
            @__w.Write("style=\"display: none;\"");
#line 413 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
}

#line default
#line hidden
            @__w.Write("\r\n\t\thref=\"#\">\r\n\t\t<img class=\"loadingGif\" src=\"");
#line 415 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            @__w.Write(LS.General.PathPrefix());
#line default
#line hidden
            // The mode dropdown; the click handler for its items reads their rel values.
            @__w.Write("images/loading.gif\" width=\"10\" height=\"10\" align=\"absbottom\" style=\"padding-top: 2px;\"/>&nbsp;Installing driver. This might take a few moments.\r\n\t</a>\r\n</div>\r\n\r\n<div id=\"pnlEnableAssetRadar\" style=\"margin: 9px -3px;\">\r\n    <table>\r\n        <tr>\r\n            <td>\r\n                <div id=\"enableDisableAssetRadar\" class=\"btn unicodefont enableDisableAssetRadar\" style=\"z-index: 9; width:105px; height:14px; color: #0084B4;\" ");
#line 422 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
 // Disabled without licence access, when the service is down, or when incompatible. The poll
 // toggles only the last two, and polling only starts when the licence grants access, so the
 // licence part is never undone on the client.
 if (!Licence.HasAccessToFeatures() || !SingleServer.IsServiceRunning || !SingleServer.IsAssetRadarCompatible) {
#line default
#line hidden
            @__w.Write(" disabled=\"disabled\"");
#line 422 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
}

#line default
#line hidden
            @__w.Write(">\r\n                    <img alt=\"\" src=\"");
#line 423 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            @__w.Write(LS.General.PathPrefix());
#line default
#line hidden
            @__w.Write("images/");
#line 423 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            // Server-side mapping: 2 gives block, 1 gives report, and any other value gives
            // red_cross.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(SingleServer.IsAssetRadarEnabled == 2 ? "block" : SingleServer.IsAssetRadarEnabled == 1 ? "report" : "red_cross"));
#line default
#line hidden
            @__w.Write(".png\" width=\"\" height=\"14\" align=\"absbottom\">\r\n                    <span style=\"margin-left: 2px;\">");
#line 424 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            // Label text from the same mapping: 2 is Enabled, 1 is Logging Only, and any other
            // value is Disabled.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(SingleServer.IsAssetRadarEnabled == 2 ? "Enabled" : SingleServer.IsAssetRadarEnabled == 1 ? "Logging Only" : "Disabled"));
#line default
#line hidden
            // Each list item's rel (2, 1, 0) is the radarMode passed to changeMode.
            @__w.Write("&nbsp;&#9662;</span>\r\n                    <ul id=\"enableDisableAssetRadarList\" class=\"enableDisableAssetRadarList\" style=\"width: 220px; display: none;\">\r\n                        <li class=\"enableDisableAssetRadarItem\" rel=\"2\"><img alt=\"\" src=\"");
#line 426 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            @__w.Write(LS.General.PathPrefix());
#line default
#line hidden
            @__w.Write("images/block.png\" width=\"14\" height=\"14\" align=\"absbottom\"><span>Enabled (with asset creation)</span></li>\r\n                        <li class=\"enableDisableAssetRadarItem\" rel=\"1\"><img alt=\"\" src=\"");
#line 427 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            @__w.Write(LS.General.PathPrefix());
#line default
#line hidden
            @__w.Write("images/report.png\" width=\"14\" height=\"14\" align=\"absbottom\"><span>Logging Only (no asset creation)</span></li>\r\n                        <li class=\"enableDisableAssetRadarItem\" rel=\"0\"><img alt=\"\" src=\"");
#line 428 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            @__w.Write(LS.General.PathPrefix());
#line default
#line hidden
            @__w.Write("images/red_cross.png\" width=\"14\" height=\"14\" align=\"absbottom\"><span>Disabled</span></li>\r\n                    </ul>\r\n                </div>\r\n            </td>\r\n            <td>\r\n                <img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
#line 432 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            @__w.Write(LS.General.PathPrefix());
#line default
#line hidden
            @__w.Write("images/unknown16.png\" width=\"14\" height=\"14\" rel=\"1The Asset Radar captures network traffic on all of your scanning server\'s network interfaces. Assets found within this traffic are added to Miletra, unless \'logging only\' is selected.\" />\r\n            </td>\r\n        </tr>\r\n    </table>\r\n</div>\r\n<br class=\"clear\" />\r\n<div class=\"serverIsCompatible\" ");
#line 438 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
 // The compatible message shows only when the service runs and the server is compatible.
 if (!SingleServer.IsServiceRunning || !SingleServer.IsAssetRadarCompatible) {
#line default
#line hidden
            @__w.Write("style=\"display: none;\"");
#line 438 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
}

#line default
#line hidden
            @__w.Write(">\r\n\t<span style=\"color: var(--text-success);\"><img alt=\"\" class=\"compatibilityIcon\" src=\"");
#line 439 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            @__w.Write(LS.General.PathPrefix());
#line default
#line hidden
            @__w.Write("images/check-circle.png\" width=\"16\" height=\"16\" align=\"absbottom\"> Scanning server is compatible for Asset Radar.</span>\r\n</div>\r\n<div class=\"serverDownError\" ");
#line 441 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
 // The service-down error shows only when the service is not running.
 if (SingleServer.IsServiceRunning) {
#line default
#line hidden
            @__w.Write("style=\"display: none;\"");
#line 441 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
}

#line default
#line hidden
            @__w.Write(">\r\n\t<span class=\"rred\"><img alt=\"\" class=\"compatibilityIcon\" src=\"");
#line 442 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            @__w.Write(LS.General.PathPrefix());
#line default
#line hidden
            @__w.Write("images/cross-circle.png\" width=\"16\" height=\"16\" align=\"absbottom\"> Scanserver down. Review <a href=\"https://www.vendor.example/knowledgebase/asset-radar\" target=\"_blank\">this</a> knowledge base article for troubleshooting tips.</span>\r\n</div>\r\n<div class=\"notCompatibleError\" ");
#line 444 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
 // The not-compatible block shows only when the service runs and the server is incompatible.
 if (!SingleServer.IsServiceRunning || SingleServer.IsAssetRadarCompatible) {
#line default
#line hidden
            @__w.Write("style=\"display: none;\"");
#line 444 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
}

#line default
#line hidden
            @__w.Write(">\r\n\t<div class=\"rred\"><img alt=\"\" class=\"compatibilityIcon\" src=\"");
#line 445 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            @__w.Write(LS.General.PathPrefix());
#line default
#line hidden
            @__w.Write("images/cross-circle.png\" width=\"16\" height=\"16\" align=\"absbottom\"> <span id=\"radarNotCompatible\" ");
#line 445 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
 // The two inner messages are exclusive: with no scan date only "please verify" shows, and with a
 // date only "not compatible" shows, as the poll does with an empty last-scan string.
 if (!SingleServer.AssetRadarCompatibleLastScanned.HasValue) {
#line default
#line hidden
            @__w.Write("style=\"display: none;\"");
#line 445 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
}

#line default
#line hidden
            @__w.Write(">Scanning server not compatible with Asset Radar.</span><span id=\"radarNotChecked\" ");
#line 445 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
 // Reverse of the test above.
 if (SingleServer.AssetRadarCompatibleLastScanned.HasValue) {
#line default
#line hidden
            @__w.Write("style=\"display: none;\"");
#line 445 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
}

#line default
#line hidden
            @__w.Write(">Please verify existing drivers by performing the compatibility check.</span> <br/><span style=\"margin-left: 19px;\">Review <a href=\"https://www.vendor.example/knowledgebase/asset-radar\" target=\"_blank\">this</a> knowledge base article for troubleshooting tips.</span></div>\r\n</div>\r\n<div class=\"compatibilityLastScanned\" style=\"margin-left: 20px; color: ");
#line 447 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
 // Colour of the last-scan line: success only when running and compatible, danger otherwise; the
 // poll later overrides it with literal colours.
 if (SingleServer.IsServiceRunning && SingleServer.IsAssetRadarCompatible) {
#line default
#line hidden
            @__w.Write("var(--text-success)");
#line 447 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
} else {
#line default
#line hidden
            @__w.Write("var(--text-danger)");
#line 447 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
}

#line default
#line hidden
            @__w.Write(";\">\r\n    ");
#line 448 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
 // The last-scan text is written only when a date exists, matching the poll's empty string for no
 // date.
 if (SingleServer.AssetRadarCompatibleLastScanned.HasValue) {
#line default
#line hidden
            @__w.Write("\r\n        Last compatibility check: ");
#line 449 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            // Formatted with the current user's DateTimeFormat and then HTML-encoded.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(SingleServer.AssetRadarCompatibleLastScanned.Value.ToString(LS.User.Current().DateTimeFormat)));
#line default
#line hidden
            @__w.Write("\r\n    ");
#line 450 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
}

#line default
#line hidden
            @__w.Write("\r\n</div>\r\n<br class=\"clear\"/>\r\n\r\n<div class=\"configblock\" ");
#line 454 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
 // Greys the interface section when the licence grants no feature access.
 if (!Licence.HasAccessToFeatures()) {
#line default
#line hidden
            @__w.Write("style=\"color: #777777;\"");
#line 454 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
}

#line default
#line hidden
            @__w.Write(">\r\n    ");
#line 455 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
 // The section header control is created inline with only its title set.
 var lsConfigBarControl_1 = new LS.CustomControls.LsConfigBarControl() { Title = "Network Interfaces" }; 
#line default
#line hidden
#line 455 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            // Written through Write(object), so what appears is the control's string form.
            @__w.Write(lsConfigBarControl_1);
#line default
#line hidden
            @__w.Write("\r\n    <div class=\"infoBlock\" style=\"margin-bottom: 0px;\">\r\n        <table>\r\n            <td>\r\n                <img style=\"width: 24px; height: 24px;\" src=\"");
#line 458 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            @__w.Write(LS.General.PathPrefix());
#line default
#line hidden
            @__w.Write("images/lightbulb_new.png\" alt=\"info\"/>\r\n            </td>\r\n            <td>\r\n                Select the network interface(s) you want to use for Asset Radar on this scanserver.\r\n\r\n            </td>\r\n        </table>\r\n    </div>\r\n    <br/>\r\n    <div id=\"enableDisableInterfacesBtn\" class=\"btn unicodefont\" style=\"z-index: 9; width:200px; height:14px; color: #0084B4;\" ");
#line 466 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
 // The enable/disable-all button is marked disabled without licence access.
 if (!Licence.HasAccessToFeatures()) {
#line default
#line hidden
            @__w.Write("disabled=\"disabled\"");
#line 466 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
}

#line default
#line hidden
            @__w.Write(" data-cy=\"scanning-enabledisableinterfaces\">\r\n        <img alt=\"\" src=\"");
#line 467 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            @__w.Write(LS.General.PathPrefix());
#line default
#line hidden
            // rel 1 and 0 on these items are the enabled values the enable-all handler sends.
            @__w.Write("images/tick.png\" width=\"\" height=\"14\" align=\"absbottom\"> Enable/Disable All Interfaces&nbsp;&#9662;\r\n        <ul id=\"enableDisableInterfacesList\" style=\"width: 205px; display: none;\">\r\n            <li class=\"enableForAllInterfaces\" rel=\"1\"><img alt=\"\" src=\"");
#line 469 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            @__w.Write(LS.General.PathPrefix());
#line default
#line hidden
            @__w.Write("images/tick.png\" width=\"14\" height=\"14\" align=\"absbottom\"><span>Enable All Interfaces</span></li>\r\n            <li class=\"enableForAllInterfaces\" rel=\"0\"><img alt=\"\" src=\"");
#line 470 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            @__w.Write(LS.General.PathPrefix());
#line default
#line hidden
            @__w.Write("images/red_cross.png\" width=\"14\" height=\"14\" align=\"absbottom\"><span>Disable All Interfaces</span></li>\r\n        </ul>\r\n    </div>&nbsp;\r\n    <br class=\"clear\"/>\r\n    <br />\r\n    ");
#line 473 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            // Runs the interface list page in place for this server, with singleserver=1.
            base.Server.Execute(LS.General.PathPrefix() + "Scanning/AssetRadar/Interfaces.aspx?singleserver=1&servername=" + SingleServer.ServerName);
#line default
#line hidden
            @__w.Write("\r\n</div>\r\n\r\n");
#line 475 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
 // The whole packet forwarding section is emitted only when the feature toggle is on; when it is
 // off, the script's packet forwarding code finds no matching elements and does nothing.
 if (Miletra.FeatureToggles.FeatureTogglesProvider.IsPacketForwardingEnabled) { 
#line default
#line hidden
            @__w.Write("\r\n<div class=\"configblock\" ");
#line 476 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
 // Greys the section when the licence grants no feature access.
 if (!Licence.HasAccessToFeatures()) {
#line default
#line hidden
            @__w.Write("style=\"color: #777777;\"");
#line 476 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
}

#line default
#line hidden
            @__w.Write(">\r\n    ");
#line 477 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
 var lsConfigBarControl_2 = new LS.CustomControls.LsConfigBarControl() { Title = "Packet Forwarding" }; 
#line default
#line hidden
#line 477 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            @__w.Write(lsConfigBarControl_2);
#line default
#line hidden
            @__w.Write("\r\n    <div class=\"infoBlock\" style=\"margin-bottom: 0px;\">\r\n        <table>\r\n            <td>\r\n                <img style=\"width: 24px; height: 24px;\" src=\"");
#line 480 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
            @__w.Write(LS.General.PathPrefix());
#line default
#line hidden
            @__w.Write("images/lightbulb_new.png\" alt=\"info\"/>\r\n            </td>\r\n            <td>\r\n                Configure packet forwarding options for this scanning server. These settings control how forwarded and mirrored traffic is processed.\r\n            </td>\r\n        </table>\r\n    </div>\r\n    <br/>\r\n    <div style=\"display: grid; grid-template-columns: auto 1fr; gap: 2px 6px; align-items: start;\">\r\n        <input type=\"checkbox\" id=\"supportDhcpRelay\" class=\"packetForwardingToggle\" data-field=\"SupportDhcpRelay\" style=\"margin-top: 3px;\"\r\n            ");
#line 488 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
 // Each parent checkbox starts from the stored setting, and every one is disabled without licence
 // access.
 if (SingleServer.SupportDhcpRelay) {
#line default
#line hidden
            @__w.Write("checked=\"checked\"");
#line 488 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
 }

#line default
#line hidden
#line 488 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
 if (!Licence.HasAccessToFeatures()) {
#line default
#line hidden
            @__w.Write("disabled=\"disabled\"");
#line 488 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
}

#line default
#line hidden
            @__w.Write(" />\r\n        <div style=\"margin-bottom: 6px;\">\r\n            <label for=\"supportDhcpRelay\">Support DHCP relay</label>\r\n            <br /><span style=\"color: gray;\">Process DHCP packets from relay agents for remote subnet discovery.</span>\r\n        </div>\r\n\r\n        <input type=\"checkbox\" id=\"supportGre\" class=\"packetForwardingToggle\" data-field=\"SupportGre\" style=\"margin-top: 3px;\"\r\n            ");
#line 494 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
 if (SingleServer.SupportGre) {
#line default
#line hidden
            @__w.Write("checked=\"checked\"");
#line 494 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
 }

#line default
#line hidden
#line 494 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
 if (!Licence.HasAccessToFeatures()) {
#line default
#line hidden
            @__w.Write("disabled=\"disabled\"");
#line 494 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
}

#line default
#line hidden
            @__w.Write(" />\r\n        <div style=\"margin-bottom: 6px;\">\r\n            <label for=\"supportGre\">Support GRE</label>\r\n            <br /><span style=\"color: gray;\">Decapsulate GRE tunnels carrying Layer-2 traffic (ERSPAN, NVGRE, and transparent Ethernet bridging) for asset discovery.</span>\r\n        </div>\r\n\r\n        <input type=\"checkbox\" id=\"supportUdpTunnel\" class=\"packetForwardingToggle\" data-field=\"SupportUdpTunnel\" style=\"margin-top: 3px;\"\r\n            ");
#line 500 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
 if (SingleServer.SupportUdpTunnel) {
#line default
#line hidden
            @__w.Write("checked=\"checked\"");
#line 500 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
 }

#line default
#line hidden
#line 500 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
 if (!Licence.HasAccessToFeatures()) {
#line default
#line hidden
            @__w.Write("disabled=\"disabled\"");
#line 500 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
}

#line default
#line hidden
            @__w.Write(" />\r\n        <div style=\"margin-bottom: 6px;\">\r\n            <label for=\"supportUdpTunnel\">Support UDP tunnels</label>\r\n            <br /><span style=\"color: gray;\">Decapsulate UDP-tunnelled mirror traffic (HP/Aruba remote mirroring, UDP port 7932) for asset discovery.</span>\r\n        </div>\r\n\r\n        <input type=\"checkbox\" id=\"createAssetsFromForwardedPackets\" class=\"packetForwardingToggle\" data-field=\"CreateAssetsFromForwardedPackets\" style=\"margin-top: 3px;\"\r\n            ");
#line 506 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
 if (SingleServer.CreateAssetsFromForwardedPackets) {
#line default
#line hidden
            @__w.Write("checked=\"checked\"");
#line 506 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
 }

#line default
#line hidden
#line 506 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
 // && binds tighter than ||, so this reads: no licence, or none of the three parents on. For
 // example, with a licence and only GRE on, the checkbox is enabled.
 if (!Licence.HasAccessToFeatures() || !SingleServer.SupportDhcpRelay && !SingleServer.SupportGre && !SingleServer.SupportUdpTunnel) {
#line default
#line hidden
            @__w.Write("disabled=\"disabled\"");
#line 506 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
}

#line default
#line hidden
            @__w.Write(" />\r\n        <div style=\"margin-bottom: 6px;\">\r\n            <label for=\"createAssetsFromForwardedPackets\">Create assets from forwarded packets without requiring an IP scan</label>\r\n            <br /><span style=\"color: gray;\">Create assets immediately from forwarded/mirrored traffic. Requires DHCP relay, GRE, or UDP tunnel to be enabled.</span>\r\n        </div>\r\n\r\n        <div></div>\r\n        <div style=\"display: grid; grid-template-columns: auto 1fr; gap: 2px 6px; align-items: start;\">\r\n            <input type=\"checkbox\" id=\"triggerIpScanForForwardedPackets\" class=\"packetForwardingToggle\" data-field=\"TriggerIpScanForForwardedPackets\" style=\"margin-top: 3px;\"\r\n                ");
#line 513 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
 if (SingleServer.TriggerIpScanForForwardedPackets) {
#line default
#line hidden
            @__w.Write("checked=\"checked\"");
#line 513 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
 }

#line default
#line hidden
#line 513 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
 // The trigger also needs create-assets on; with a licence, GRE on and create-assets off, it
 // renders disabled.
 if (!Licence.HasAccessToFeatures() || !SingleServer.CreateAssetsFromForwardedPackets || !SingleServer.SupportDhcpRelay && !SingleServer.SupportGre && !SingleServer.SupportUdpTunnel) {
#line default
#line hidden
            @__w.Write("disabled=\"disabled\"");
#line 513 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
}

#line default
#line hidden
            @__w.Write(" />\r\n            <div>\r\n                <label for=\"triggerIpScanForForwardedPackets\">Trigger an IP scan for new passively detected assets</label>\r\n                <br /><span style=\"color: gray;\">Queue a follow-up IP scan to enrich the asset.</span>\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n");
#line 519 "D:\Visual Studio 2022 Projects\Miletra\Scanning\AssetRadar\SingleServer.aspx"
}

#line default
#line hidden
        }
        
        /// <summary>
        /// Runs the base initialization, then installs the render delegate, then attaches the
        /// dependency list stored by the constructor, which has already run for this instance.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.scanning_assetradar_singleserver_aspx.@__fileDependencies);
	// Turns on request validation, so later reads of form, query string and cookie values are
	// checked as they are accessed.
	this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed integer as the page type's hash code rather than computing one.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1015284093;
        }
        
        /// <summary>
        /// Hands the request straight to the base page's processing pipeline.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
