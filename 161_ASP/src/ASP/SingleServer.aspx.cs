/*
 * Renders the Asset Radar settings panel for one scanning server as HTML plus an inline jQuery
 * script. The constructor fills two static fields once, and FrameworkInitialize then builds the
 * control tree, attaches the stored dependencies and turns on request validation. The render
 * method reads SingleServer, Licence and IsMigratingToNetworkDiscovery to set the first visible
 * and disabled state of every button and message. The script then polls AssetRadarActions.aspx
 * every 5 seconds and reapplies the same rules in the browser. Each user action posts an action
 * name to that endpoint and shows CustomAlert with Emsg when the JSON reply has Error set.
 */
namespace ASP {
    using System.Collections;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Util;
    
    
    /// <summary>
    /// Page handler built on Scanning_AssetRadar_SingleServer. Its render output depends on the
    /// values read through SingleServer, Licence and IsMigratingToNetworkDiscovery. Implementing
    /// IHttpHandler lets the request pipeline call ProcessRequest on it directly.
    /// </summary>
    public class scanning_assetradar_singleserver_aspx : global::Scanning_AssetRadar_SingleServer, System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by all instances of the page. It flips to true after the first constructor has
        /// stored the dependency list, so later instances skip rebuilding it.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency object built once from the page's two source paths.
        /// FrameworkInitialize adds it to every instance.
        /// </summary>
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public scanning_assetradar_singleserver_aspx() {
            // Used only on the first construction, to hold the two source paths passed to
            // GetWrappedFileDependencies.
            string[] dependencies;
            // Set on every instance, before the one-time check, because each page object needs its
            // own virtual path.
            this.AppRelativeVirtualPath = "~/Scanning/AssetRadar/SingleServer.aspx";
            if ((ASP.scanning_assetradar_singleserver_aspx.@__initialized == false)) {
                // Exactly two entries, the markup file and its code file. Adding a source file
                // means growing the array.
                dependencies = new string[2];
                dependencies[0] = "~/Scanning/AssetRadar/SingleServer.aspx";
                dependencies[1] = "~/Scanning/AssetRadar/SingleServer.aspx.cs";
                ASP.scanning_assetradar_singleserver_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Raised only after the field above is assigned, so an instance that later sees
                // the flag set finds the dependencies already stored.
                ASP.scanning_assetradar_singleserver_aspx.@__initialized = true;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.scanning_assetradar_singleserver_aspx @__ctrl) {
            // View state is switched off for the whole page. The page relies on AJAX posts rather
            // than postbacks, so the output carries no view state.
            this.EnableViewState = false;
            // Culture is initialised before the render delegate is attached. Later date formatting
            // uses the current user's format string.
            this.InitializeCulture();
            // Registers __Render__control1 as the page's render method, so all output comes from
            // that method rather than from child controls.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes everything in document order: first the script block, then the markup, then the
        /// optional packet forwarding block. Server-side conditions decide which script lines,
        /// attributes and inline styles are emitted.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // The script starts with a document-ready handler that only schedules polling. The
            // remaining functions and delegated click handlers are defined at top level.
            @__w.Write("\r\n\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        ");

            // The first poll is scheduled only when the licence grants feature access and no
            // migration to network discovery is under way. Otherwise refreshAssetRadarState is
            // never started and the panel keeps its server-rendered state.
            if (Licence.HasAccessToFeatures() && !IsMigratingToNetworkDiscovery)
            {

            // The first refresh fires after 5000 ms. radarRefreshTimeout is a page-global handle
            // that refreshAssetRadarState clears and re-arms.
            @__w.Write("\r\n            radarRefreshTimeout = setTimeout(function () {\r\n                refreshAssetRadarState();\r\n            }, 5000);\r\n        ");

            }

            // Clearing the pending timeout before posting keeps at most one refresh scheduled at a
            // time.
            @__w.Write("\r\n    });\r\n\r\n    function refreshAssetRadarState() {\r\n        clearTimeout(radarRefreshTimeout);\r\n        $.post(\'");
            // The endpoint URL is the LS.General.PathPrefix() string followed by a fixed relative
            // path. The same pattern is used by every post in the script.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/AssetRadar/AssetRadarActions.aspx\',\r\n            {\r\n                action: \'getdataforservers\',\r\n                servername: \'");
            // The server name is HTML-encoded and placed inside a single-quoted JavaScript string
            // literal.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(SingleServer.ServerName));
            // The reply's Columns array lists keys into ReturnValues, and each row is applied to
            // the same page-wide elements, so with several rows the last one decides. Status
            // fields arrive as the strings '0' and '1'. Example: IsServiceRunning '1' and
            // IsAssetRadarCompatible '0' disables the mode toggle, both by the class and by the
            // attribute.
            @__w.Write("\'\r\n            },\r\n            function (data) {\r\n            data = JSON.parse(data);\r\n            if (data.Error) CustomAlert(data.Emsg, \'Error\', \'error\');\r\n            else {\r\n                for (var i = 0; i < data.Columns.length; i++) {\r\n                    var enableDisableAssetRadar = $(\'#enableDisableAssetRadar\');\r\n                    var btncheckcompatibility = $(\'.btncheckcompatibility\');\r\n                    var btncheckingcompatibility = $(\'.btncheckingcompatibility\');\r\n                    var btninstalldriver = $(\'.btninstalldriver\');\r\n                    var compatibilityLastScanned = $(\'.compatibilityLastScanned\');\r\n                    var serverDownError = $(\'.serverDownError\');\r\n                    var notCompatibleError = $(\'.notCompatibleError\');\r\n                    var serverIsCompatible = $(\'.serverIsCompatible\');\r\n                    var btninstallingdriver = $(\'.btninstallingdriver\');\r\n                    var radarNotCompatible = $(\'#radarNotCompatible\');\r\n                    var radarNotChecked = $(\'#radarNotChecked\');\r\n\r\n                    var dataRow = data.ReturnValues[data.Columns[i]];\r\n\r\n                    if (dataRow.IsServiceRunning === \'0\' || dataRow.IsAssetRadarCompatible === \'0\') {\r\n                        if (!enableDisableAssetRadar.hasClass(\'disabled\')) {\r\n                            enableDisableAssetRadar.addClass(\'disabled\');\r\n                        }\r\n                        enableDisableAssetRadar.attr(\'disabled\', \'disabled\');\r\n                    }\r\n                    else {\r\n                        enableDisableAssetRadar.removeClass(\'disabled\');\r\n                        enableDisableAssetRadar.removeAttr(\'disabled\');\r\n                    }\r\n                    $(\'#enableDisableAssetRadar > img\').attr(\'src\', \'");
            @__w.Write(LS.General.PathPrefix());
            // IsAssetRadarEnabled is compared with the number literals written below, not with
            // strings. Value 0 picks red_cross.png, 1 picks report.png, and anything else picks
            // block.png.
            @__w.Write("images/\' + (dataRow.IsAssetRadarEnabled === ");
            // HtmlEncode of the integer writes the digit itself, so the script reads "=== 0".
            @__w.Write(System.Web.HttpUtility.HtmlEncode(0));
            @__w.Write(" ? \'red_cross\' : (dataRow.IsAssetRadarEnabled === ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(1));
            // The label uses the same mapping as the image: 0 gives Disabled, 1 gives Logging
            // Only, and any other value gives Enabled. A down-arrow entity is appended to the
            // label.
            @__w.Write(" ? \'report\' : \'block\')) + \'.png\');\r\n                    $(\'#enableDisableAssetRadar > span\').html((dataRow.IsAssetRadarEnabled === ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(0));
            @__w.Write(" ? \'Disabled\' : (dataRow.IsAssetRadarEnabled === ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(1));
            // The info block is shown only in mode 0 (disabled). This matches the display flag
            // passed to InfoBlock.aspx when the page is rendered.
            @__w.Write(" ? \'Logging Only\' : \'Enabled\')) + \'&nbsp;&#9662;\');\r\n                    if (dataRow.IsAssetRadarEnabled !== ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(0));
            // While a check is pending on a running service, the check button hides and its next
            // sibling shows instead; in the markup that sibling is the "checking" indicator.
            // Otherwise the check button is disabled when the service is down or a driver install
            // is pending. When it is enabled, an empty last-scanned value shows radarNotChecked
            // instead of radarNotCompatible. The install button hides when the server is running
            // and compatible. It is disabled when the service is down, no check has run yet, or a
            // check is pending.
            @__w.Write(") {\r\n                        $(\'#assetRadarInfoBlock\').hide();\r\n                    }\r\n                    else {\r\n                        $(\'#assetRadarInfoBlock\').show();\r\n                    }\r\n\r\n                    if (dataRow.CheckAssetRadarCompatibilityNow === \'1\' && dataRow.IsServiceRunning === \'1\') {\r\n                        btncheckcompatibility.hide();\r\n                        btncheckcompatibility.next().show();\r\n                    }\r\n                    else {\r\n                        btncheckcompatibility.show();\r\n                        btncheckcompatibility.next().hide();\r\n                        if (dataRow.IsServiceRunning === \'0\' || dataRow.InstallAssetRadarDriverNow === \'1\') {\r\n                            if (!btncheckcompatibility.hasClass(\'disabled\')) {\r\n                                btncheckcompatibility.addClass(\'disabled\');\r\n                            }\r\n                        }\r\n                        else {\r\n                            btncheckcompatibility.removeClass(\'disabled\');\r\n                            if (dataRow.AssetRadarCompatibleLastScanned === \'\') {\r\n                                radarNotCompatible.hide();\r\n                                radarNotChecked.show();\r\n                            } else {\r\n                                radarNotCompatible.show();\r\n                                radarNotChecked.hide();\r\n                            }\r\n                        }\r\n                    }\r\n\r\n                    if (dataRow.IsAssetRadarCompatible === \'1\' && dataRow.IsServiceRunning === \'1\') {\r\n                        btninstalldriver.hide();\r\n                        btninstalldriver.next().show();\r\n                    }\r\n                    else {\r\n                        btninstalldriver.show();\r\n                        btninstalldriver.next().hide();\r\n                        if (dataRow.IsServiceRunning === \'0\' || dataRow.AssetRadarCompatibleLastScanned === \'\' || dataRow.CheckAssetRadarCompatibilityNow === \'1\') {\r\n                            if (!btninstalldriver.hasClass(\'disabled\')) {\r\n                                btninstalldriver.addClass(\'disabled\');\r\n                            }\r\n                        }\r\n                        else {\r\n                            btninstalldriver.removeClass(\'disabled\');\r\n                        }\r\n                    }\r\n\r\n                    compatibilityLastScanned.text(dataRow.AssetRadarCompatibleLastScanned === \'\' ? \'\' :\r\n                        \'Last compatibility check: \' + dataRow.AssetRadarCompatibleLastScanned);\r\n\r\n                    if (dataRow.IsServiceRunning === \'0\') {\r\n                        serverDownError.show();\r\n                        compatibilityLastScanned.css(\'color\', \'");
            // The colour is fixed when the page renders, from the current user's DarkMode setting.
            // Toggling dark mode afterwards does not change the polled colours until the page
            // reloads.
            @__w.Write(LS.User.Current().DarkMode ? "var(--global-red-90)" : "var(--global-red-100)");
            @__w.Write("\');\r\n                    }\r\n                    else {\r\n                        serverDownError.hide();\r\n                    }\r\n\r\n                    if (dataRow.IsServiceRunning === \'1\' && dataRow.IsAssetRadarCompatible === \'0\') {\r\n                        notCompatibleError.show();\r\n                        compatibilityLastScanned.css(\'color\', \'");
            // Running but incompatible uses the same red as a stopped service. Only one of these
            // three status branches can match a given pair of '0'/'1' values.
            @__w.Write(LS.User.Current().DarkMode ? "var(--global-red-90)" : "var(--global-red-100)");
            @__w.Write("\');\r\n                    }\r\n                    else {\r\n                        notCompatibleError.hide();\r\n                    }\r\n\r\n                    if (dataRow.IsServiceRunning === \'1\' && dataRow.IsAssetRadarCompatible === \'1\') {\r\n                        serverIsCompatible.show();\r\n                        compatibilityLastScanned.css(\'color\', \'");
            // The green colour is used only when the service is running and the server is
            // compatible. Values other than '0' and '1' match none of the three branches and leave
            // the colour unchanged.
            @__w.Write(LS.User.Current().DarkMode ? "var(--global-green-50)" : "#008000");
            // The in-progress indicators repeat the pending-check rule and add the pending-install
            // rule. The timer is re-armed inside the success callback, so error replies keep
            // polling but a failed request ends it. The bulk interface handler reads rel '1' or
            // '0'. On '1' it ticks every row whose description lacks "loopback"; on '0' it unticks
            // all rows. Rows change only after the server reports success.
            @__w.Write("\');\r\n                    }\r\n                    else {\r\n                        serverIsCompatible.hide();\r\n                    }\r\n\r\n                    if (dataRow.CheckAssetRadarCompatibilityNow === \'1\' && dataRow.IsServiceRunning === \'1\') {\r\n                        btncheckingcompatibility.show();\r\n                        btncheckcompatibility.hide();\r\n                    }\r\n                    else {\r\n                        btncheckingcompatibility.hide();\r\n                        btncheckcompatibility.show();\r\n                    }\r\n\r\n                    if (dataRow.InstallAssetRadarDriverNow === \'1\' && dataRow.IsServiceRunning === \'1\') {\r\n                        btninstallingdriver.show();\r\n                        btninstalldriver.hide();\r\n                    }\r\n                    else {\r\n                        btninstallingdriver.hide();\r\n                        if (dataRow.IsAssetRadarCompatible === \'0\') {\r\n                            btninstalldriver.show();\r\n                        }\r\n                    }\r\n                }\r\n            }\r\n\r\n            radarRefreshTimeout = setTimeout(function () {\r\n                refreshAssetRadarState();\r\n            }, 5000);\r\n        });\r\n    }\r\n\r\n    $(document).on(\'click\',\r\n        \'.enableForAllInterfaces\',\r\n        function() {\r\n            var enabled = $(this).attr(\'rel\');\r\n            $.post(\'");
            @__w.Write(LS.General.PathPrefix());
            // Action enableassetradarinterfaces applies the bulk change on the server for this
            // server name.
            @__w.Write("Scanning/AssetRadar/AssetRadarActions.aspx\',\r\n                {\r\n                    action: \'enableassetradarinterfaces\',\r\n                    servername: \'");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(SingleServer.ServerName));
            // A confirmation message is built only when enabling a row whose description contains
            // "loopback"; otherwise an empty message is passed. If the dialog callback reports no
            // confirmation, the row's checkbox is set again and no post is made. If it does,
            // enableInterface sends the row's data-interfaceid together with '1' or '0'.
            @__w.Write("\',\r\n                    enabled: enabled\r\n                },\r\n                function(data) {\r\n                    data = JSON.parse(data);\r\n                    if (data.Error) {\r\n                        CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                    } else {\r\n                        if (enabled === \'1\') {\r\n                            $.each($(\'.scanServerInterfacesTable tbody tr .interfaceDescription\'),\r\n                                function(i, val) {\r\n                                    if (val.innerText.toLowerCase().indexOf(\"loopback\") < 0) {\r\n                                        $(val).siblings().find(\".enableInterface\").prop(\'checked\', true);\r\n                                    }\r\n                                });\r\n                        } else {\r\n                            $(\'.scanServerInterfacesTable tbody tr .enableInterface\').prop(\'checked\', false);\r\n                        }\r\n                    }\r\n                });\r\n        });\r\n\r\n    $(document).on(\'click\', \'.enableInterface\', function () {\r\n        var checkbox = $(this);\r\n        var enabled = $(this).prop(\'checked\') ? \'1\' : \'0\';\r\n        var interfaceid = $(this).closest(\'tr\').attr(\'data-interfaceid\');\r\n        var description = $(this).closest(\'tr\').find(\'td.interfaceDescription\').text();\r\n\r\n        CustomConfirmdialog(enabled == 1 && description.toLowerCase().includes(\"loopback\") ? \'Are you sure you want to enable this loopback adapter for Asset Radar?\' : \'\', function (data) {\r\n            if (!data) { // if the user did not click the confirm/ok button in the popup --> escape the function and don\'t make the call\r\n                $(\'.scanServerInterfacesTable tr[data-interfaceid=\"\' + interfaceid + \'\"] .enableInterface\').prop(\'checked\', enabled === 1);\r\n                return false;\r\n            } else {\r\n                enableInterface(interfaceid, enabled);\r\n            }\r\n        });\r\n    });\r\n\r\n    function enableInterface(interfaceid, enabled) {\r\n        $.post(\'");
            @__w.Write(LS.General.PathPrefix());
            // enableInterface posts only the interface id and flag, with no server name. The check
            // and install handlers post to their link's own href and disable the other button for
            // the duration of the request. That button is re-enabled only on an error reply; on
            // success the in-progress indicator shows and the next poll reconciles state. Choosing
            // mode '0' first asks for confirmation using #disableconfirmation. In changeMode,
            // enabling a mode while no interface is ticked asks whether to tick all non-loopback
            // interfaces, and the toggle stays disabled until the reply arrives.
            @__w.Write("Scanning/AssetRadar/AssetRadarActions.aspx\',\r\n            {\r\n                action: \'enableassetradarinterface\',\r\n                interfaceid: interfaceid,\r\n                enabled: enabled\r\n            },\r\n            function (data) {\r\n                data = JSON.parse(data);\r\n                if (data.Error) CustomAlert(data.Emsg, \'Error\', \'error\');\r\n            });\r\n    }\r\n\r\n    $(document).on(\'click\', \'.btncheckcompatibility\', function (e) {\r\n        e.preventDefault();\r\n        if (!$(\'.btninstalldriver\').hasClass(\'disabled\')) {\r\n            $(\'.btninstalldriver\').addClass(\'disabled\');\r\n        }\r\n        $.post($(this).attr(\'href\'),\r\n            function (data) {\r\n                data = JSON.parse(data);\r\n                if (data.Error) {\r\n                    CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                    $(\'.btninstalldriver\').removeClass(\'disabled\');\r\n                }\r\n                else {\r\n                    $(\'.btncheckingcompatibility\').show();\r\n                    $(\'.btncheckcompatibility\').hide();\r\n                }\r\n            });\r\n    });\r\n\r\n    $(document).on(\'click\', \'.btninstalldriver\', function (e) {\r\n        e.preventDefault();\r\n        if (!$(\'.btncheckcompatibility\').hasClass(\'disabled\')) {\r\n            $(\'.btncheckcompatibility\').addClass(\'disabled\');\r\n        }\r\n        $.post($(this).attr(\'href\'),\r\n            function (data) {\r\n                data = JSON.parse(data);\r\n                if (data.Error) {\r\n                    CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                    $(\'.btncheckcompatibility\').removeClass(\'disabled\');\r\n                }\r\n                else {\r\n                    $(\'.btninstallingdriver\').show();\r\n                    $(\'.btninstalldriver\').hide();\r\n                }\r\n            });\r\n    });\r\n\r\n    $(document).on(\'click\', \'.enableDisableAssetRadarItem\', function () {\r\n        var radarMode = $(this).attr(\'rel\');\r\n        if (radarMode !== \'0\') changeMode(radarMode);\r\n        else {\r\n            CustomConfirmdialog($(\'#disableconfirmation\').html(), function (data) {\r\n                if (data) {\r\n                    changeMode(radarMode);\r\n                }\r\n            }, \'Confirm|Cancel\');\r\n        }\r\n    });\r\n\r\n    function changeMode(radarMode) {\r\n        var message = radarMode !== \'0\' && $(\'.scanServerInterfacesTable .enableInterface:checked\').length === 0 ? \'No network interfaces enabled. Do you want to enable all non-loopback interfaces now?\' : \'\';\r\n        $(\'#enableDisableAssetRadar\').addClass(\'disabled\');\r\n        CustomConfirmdialog(message, function (data) {\r\n            if (data && radarMode !== \'0\') {\r\n                $(\'.scanServerInterfacesTable tbody tr .interfaceDescription\').filter(function () {\r\n                    return $(this).text().toLowerCase().indexOf(\"loopback\") < 0;\r\n                }).each(function () {\r\n                    $(this).siblings().find(\'.enableInterface\').prop(\'checked\', true);\r\n                });\r\n            }\r\n            $.post(\'");
            @__w.Write(LS.General.PathPrefix());
            // Action enableassetradar carries the server name, the chosen mode and whether
            // interfaces should be enabled as well.
            @__w.Write("Scanning/AssetRadar/AssetRadarActions.aspx\',\r\n                {\r\n                    action: \'enableassetradar\',\r\n                    servername: \'");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(SingleServer.ServerName));
            // enableinterfaces is '1' only when the user confirmed and the mode is not '0'.
            // Example: mode '2' with no boxes ticked, the user confirms, non-loopback rows are
            // ticked locally and '1' is sent. The label update runs only on success, but the
            // toggle is re-enabled in both cases.
            @__w.Write("\',\r\n                    mode: radarMode,\r\n                    enableinterfaces: data && radarMode !== \'0\' ? \'1\' : \'0\'\r\n                },\r\n                function (data) {\r\n                    data = JSON.parse(data);\r\n                    if (data.Error) {\r\n                        CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                    } else {\r\n                        $(\'#enableDisableAssetRadar > img\').attr(\'src\', \'");
            @__w.Write(LS.General.PathPrefix());
            // Mode strings map like the poll does: '0' to red_cross/Disabled, '1' to
            // report/Logging Only, and anything else to block/Enabled.
            // checkPacketForwardingDependencies enforces the chain DHCP relay or GRE, then create
            // assets, then trigger scan. When neither parent is ticked, both dependents are
            // unticked and disabled.
            @__w.Write("images/\' + (radarMode === \'0\' ? \'red_cross\' : (radarMode === \'1\' ? \'report\' : \'block\')) + \'.png\');\r\n                        $(\'#enableDisableAssetRadar > span\').html((radarMode === \'0\' ? \'Disabled\' : (radarMode === \'1\' ? \'Logging Only\' : \'Enabled\')) + \'&nbsp;&#9662;\');\r\n                    }\r\n                    $(\'#enableDisableAssetRadar\').removeClass(\'disabled\');\r\n                });\r\n        });\r\n    }\r\n\r\n    function checkPacketForwardingDependencies() {\r\n        var dhcpEnabled = $(\'#supportDhcpRelay\').prop(\'checked\');\r\n        var greEnabled = $(\'#supportGre\').prop(\'checked\');\r\n        var parentEnabled = dhcpEnabled || greEnabled;\r\n\r\n        if (!parentEnabled) {\r\n            $(\'#createAssetsFromForwardedPackets\').prop(\'checked\', false).prop(\'disabled\', true);\r\n            $(\'#triggerIpScanForForwardedPackets\').prop(\'checked\', false).prop(\'disabled\', true);\r\n        } else {\r\n            ");

            // Re-enabling the create-assets box is emitted only for licensed pages that are not
            // migrating. Otherwise this branch is empty and the box keeps whatever disabled state
            // it has.
            if (Licence.HasAccessToFeatures() && !IsMigratingToNetworkDiscovery)
            {

            @__w.Write("\r\n                $(\'#createAssetsFromForwardedPackets\').prop(\'disabled\', false);\r\n            ");

            }

            // The trigger box depends on the create box's state after the step above, so unticking
            // a parent also locks the trigger option.
            @__w.Write("\r\n        }\r\n\r\n        var createFromForwardedEnabled = $(\'#createAssetsFromForwardedPackets\').prop(\'checked\');\r\n        if (!createFromForwardedEnabled) {\r\n            $(\'#triggerIpScanForForwardedPackets\').prop(\'checked\', false).prop(\'disabled\', true);\r\n        } else {\r\n            ");

            // The same licence and migration gate controls whether the trigger box can be
            // re-enabled.
            if (Licence.HasAccessToFeatures() && !IsMigratingToNetworkDiscovery)
            {

            @__w.Write("\r\n                $(\'#triggerIpScanForForwardedPackets\').prop(\'disabled\', false);\r\n            ");

            }

            // Previous states are captured before checkPacketForwardingDependencies runs, because
            // that call unticks the dependents. The changed field is posted first. When turning a
            // parent off leaves both parents off, a '0' is also posted for each dependent that was
            // ticked. Example: GRE on, DHCP off, create and trigger ticked; unticking GRE posts
            // SupportGre, CreateAssetsFromForwardedPackets and TriggerIpScanForForwardedPackets,
            // each as '0'.
            @__w.Write("\r\n        }\r\n    }\r\n\r\n    $(document).on(\'change\', \'.packetForwardingToggle\', function () {\r\n        var checkbox = $(this);\r\n        var field = checkbox.data(\'field\');\r\n        var enabled = checkbox.prop(\'checked\') ? \'1\' : \'0\';\r\n\r\n        var prevCreateChecked = $(\'#createAssetsFromForwardedPackets\').prop(\'checked\');\r\n        var prevTriggerChecked = $(\'#triggerIpScanForForwardedPackets\').prop(\'checked\');\r\n\r\n        checkPacketForwardingDependencies();\r\n\r\n        updatePacketForwardingSetting(field, enabled);\r\n\r\n        if (enabled === \'0\') {\r\n            if ((field === \'SupportDhcpRelay\' || field === \'SupportGre\') &&\r\n                !$(\'#supportDhcpRelay\').prop(\'checked\') && !$(\'#supportGre\').prop(\'checked\')) {\r\n                if (prevCreateChecked) updatePacketForwardingSetting(\'CreateAssetsFromForwardedPackets\', \'0\');\r\n                if (prevTriggerChecked) updatePacketForwardingSetting(\'TriggerIpScanForForwardedPackets\', \'0\');\r\n            }\r\n            if (field === \'CreateAssetsFromForwardedPackets\' && prevTriggerChecked) {\r\n                updatePacketForwardingSetting(\'TriggerIpScanForForwardedPackets\', \'0\');\r\n            }\r\n        }\r\n    });\r\n\r\n    function updatePacketForwardingSetting(field, enabled) {\r\n        $.post(\'");
            @__w.Write(LS.General.PathPrefix());
            // Action updatepacketforwarding takes the checkbox's data-field name as the field to
            // change.
            @__w.Write("Scanning/AssetRadar/AssetRadarActions.aspx\',\r\n            {\r\n                action: \'updatepacketforwarding\',\r\n                servername: \'");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(SingleServer.ServerName));
            @__w.Write("\',\r\n                field: field,\r\n                enabled: enabled\r\n            },\r\n            function (data) {\r\n                data = JSON.parse(data);\r\n                if (data.Error) CustomAlert(data.Emsg, \'Error\', \'error\');\r\n            });\r\n    }\r\n</script>\r\n\r\n");
            // InfoBlock.aspx runs inline, and its output lands here in the response. Its id
            // matches the #assetRadarInfoBlock selector in the script. display is "1" only when
            // the mode is 0, mirroring the client rule.
            base.Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?type=" + 1.ToString() + "&id=assetRadarInfoBlock&display=" + (SingleServer.IsAssetRadarEnabled == 0 ? "1" : "0"));
            @__w.Write("\r\n\r\n<div style=\"overflow: hidden; width: 800px;\">\r\n    <a class=\"btn btncheckcompatibility");
 // Mirrors the client disable rule for the check button and adds the licence condition, which the
 // script never re-evaluates.
 if (!Licence.HasAccessToFeatures() || !SingleServer.IsServiceRunning || SingleServer.InstallAssetRadarDriverNow)  {
 @__w.Write(" disabled");
 } 
 @__w.Write("\" style=\"margin-right: 155px;");
 // Hidden while a check is pending on a running service; the "checking" anchor below is shown in
 // that state instead.
 if (SingleServer.CheckAssetRadarCompatibilityNow && SingleServer.IsServiceRunning) {@__w.Write("display: none;"); }
 @__w.Write("\"\r\n\t\thref=\"");
 @__w.Write(LS.General.PathPrefix());
 // The click handler posts to this href, so the action name and server name travel in the query
 // string.
 @__w.Write("Scanning/AssetRadar/AssetRadarActions.aspx?action=checkcompatibility&servername=");
 @__w.Write(System.Web.HttpUtility.HtmlEncode(SingleServer.ServerName));
 @__w.Write("\">\r\n        <img src=\"");
 @__w.Write(LS.General.PathPrefix());
 @__w.Write("images/scannow.png\" width=\"10\" height=\"10\" align=\"absbottom\" style=\"padding-top: 2px;\"/>&nbsp;Perform Compatibility Check\r\n\t</a>\r\n    <a class=\"btn btncheckingcompatibility disabled\" ");
 // The checking indicator is visible only when the service is running and a check is pending. That
 // is the exact complement of the hide rule above.
 if (!SingleServer.IsServiceRunning || !SingleServer.CheckAssetRadarCompatibilityNow)  {
 @__w.Write("style=\"display: none;\"");
 } 
 @__w.Write("\r\n\t\thref=\"#\">\r\n\t\t<img class=\"loadingGif\" src=\"");
 @__w.Write(LS.General.PathPrefix());
 @__w.Write("images/loading.gif\" width=\"10\" height=\"10\" align=\"absbottom\" style=\"padding-top: 2px;\"/>&nbsp;Checking compatibility. This might take a few moments.\r\n\t</a>\r\n    <a class=\"btn btninstalldriver");
 // A null last-scanned date means no compatibility check has run. It disables the install button
 // just as the empty string does in the poll.
 if (!Licence.HasAccessToFeatures() || !SingleServer.IsServiceRunning || SingleServer.AssetRadarCompatibleLastScanned == null || SingleServer.CheckAssetRadarCompatibilityNow)  {
 @__w.Write(" disabled");
 } 
 @__w.Write("\" id=\"btninstalldriver\" ");
 // Hidden only when the service is running and the server is either compatible or installing.
 // Example: compatible but service down keeps it visible, though disabled by the rule above.
 if (SingleServer.IsAssetRadarCompatible || SingleServer.InstallAssetRadarDriverNow)  {
 if (SingleServer.IsServiceRunning)  {
 @__w.Write("style=\"display: none;\"");
 } 
 } 
 @__w.Write("\r\n\t\thref=\"");
 @__w.Write(LS.General.PathPrefix());
 @__w.Write("Scanning/AssetRadar/AssetRadarActions.aspx?action=installdriver&servername=");
 @__w.Write(System.Web.HttpUtility.HtmlEncode(SingleServer.ServerName));
 @__w.Write("\">\r\n        <img src=\"");
 @__w.Write(LS.General.PathPrefix());
 @__w.Write("images/scannow.png\" width=\"10\" height=\"10\" align=\"absbottom\" style=\"padding-top: 2px;\"/>&nbsp;Install Driver Automatically\r\n\t</a>\r\n    <a class=\"btn btninstallingdriver disabled\" ");
 // The installing indicator shows only while an install is pending on a running service.
 if (!SingleServer.InstallAssetRadarDriverNow || !SingleServer.IsServiceRunning) {
 @__w.Write("style=\"display: none;\"");
 } 
 @__w.Write("\r\n\t\thref=\"#\">\r\n\t\t<img class=\"loadingGif\" src=\"");
 @__w.Write(LS.General.PathPrefix());
 @__w.Write("images/loading.gif\" width=\"10\" height=\"10\" align=\"absbottom\" style=\"padding-top: 2px;\"/>&nbsp;Installing driver. This might take a few moments.\r\n\t</a>\r\n</div>\r\n\r\n<div id=\"pnlEnableAssetRadar\" style=\"margin: 9px -3px;\">\r\n    <table>\r\n        <tr>\r\n            <td>\r\n                <div id=\"enableDisableAssetRadar\" class=\"btn unicodefont enableDisableAssetRadar\" style=\"z-index: 9; width:105px; height:14px; color: #0084B4;\" ");
 // The mode toggle gets the disabled attribute when unlicensed, stopped or incompatible. The poll
 // later clears it when the service runs and the server is compatible.
 if (!Licence.HasAccessToFeatures() || !SingleServer.IsServiceRunning || !SingleServer.IsAssetRadarCompatible)  {
 @__w.Write(" disabled=\"disabled\"");
 } 
 @__w.Write(">\r\n                    <img alt=\"\" src=\"");
 @__w.Write(LS.General.PathPrefix());
 @__w.Write("images/");
 // Mode 2 maps to block, 1 to report, and every other value to red_cross. The label below uses the
 // same branching.
 @__w.Write(System.Web.HttpUtility.HtmlEncode(SingleServer.IsAssetRadarEnabled == 2 ? "block" : SingleServer.IsAssetRadarEnabled == 1 ? "report" : "red_cross"));
 @__w.Write(".png\" width=\"\" height=\"14\" align=\"absbottom\">\r\n                    <span style=\"margin-left: 2px;\">");
 @__w.Write(System.Web.HttpUtility.HtmlEncode(SingleServer.IsAssetRadarEnabled == 2 ? "Enabled" : SingleServer.IsAssetRadarEnabled == 1 ? "Logging Only" : "Disabled"));
 // The rel values 2, 1 and 0 on the list items are read by the click handler and sent as the mode.
 @__w.Write("&nbsp;&#9662;</span>\r\n                    <ul id=\"enableDisableAssetRadarList\" class=\"enableDisableAssetRadarList\" style=\"width: 220px; display: none;\">\r\n                        <li class=\"enableDisableAssetRadarItem\" rel=\"2\"><img alt=\"\" src=\"");
 @__w.Write(LS.General.PathPrefix());
 @__w.Write("images/block.png\" width=\"14\" height=\"14\" align=\"absbottom\"><span>Enabled (with asset creation)</span></li>\r\n                        <li class=\"enableDisableAssetRadarItem\" rel=\"1\"><img alt=\"\" src=\"");
 @__w.Write(LS.General.PathPrefix());
 @__w.Write("images/report.png\" width=\"14\" height=\"14\" align=\"absbottom\"><span>Logging Only (no asset creation)</span></li>\r\n                        <li class=\"enableDisableAssetRadarItem\" rel=\"0\"><img alt=\"\" src=\"");
 @__w.Write(LS.General.PathPrefix());
 @__w.Write("images/red_cross.png\" width=\"14\" height=\"14\" align=\"absbottom\"><span>Disabled</span></li>\r\n                    </ul>\r\n                </div>\r\n            </td>\r\n            <td>\r\n                <img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
 @__w.Write(LS.General.PathPrefix());
 // This status block shows when the server is running and compatible. The poll switches these same
 // classes with the same conditions.
 @__w.Write("images/unknown16.png\" width=\"14\" height=\"14\" rel=\"1The Asset Radar captures network traffic on all of your scanning server\'s network interfaces. Assets found within this traffic are added to Miletra, unless \'logging only\' is selected.\" />\r\n            </td>\r\n        </tr>\r\n    </table>\r\n</div>\r\n<br class=\"clear\" />\r\n<div class=\"serverIsCompatible\" ");
 if (!SingleServer.IsServiceRunning || !SingleServer.IsAssetRadarCompatible) {
 @__w.Write("style=\"display: none;\"");
 } 
 @__w.Write(">\r\n\t<span style=\"color: var(--text-success);\"><img alt=\"\" class=\"compatibilityIcon\" src=\"");
 @__w.Write(LS.General.PathPrefix());
 @__w.Write("images/check-circle.png\" width=\"16\" height=\"16\" align=\"absbottom\"> Scanning server is compatible for Asset Radar.</span>\r\n</div>\r\n<div class=\"serverDownError\" ");
 // The down message shows only when the service is not running.
 if (SingleServer.IsServiceRunning) {
 @__w.Write("style=\"display: none;\"");
 } 
 @__w.Write(">\r\n\t<span class=\"rred\"><img alt=\"\" class=\"compatibilityIcon\" src=\"");
 @__w.Write(LS.General.PathPrefix());
 @__w.Write("images/cross-circle.png\" width=\"16\" height=\"16\" align=\"absbottom\"> Scanserver down. Review <a href=\"https://www.miletra.com/knowledgebase/asset-radar\" target=\"_blank\">this</a> knowledge base article for troubleshooting tips.</span>\r\n</div>\r\n<div class=\"notCompatibleError\" ");
 // The incompatibility message shows only when the service is running and the server is not
 // compatible.
 if (!SingleServer.IsServiceRunning || SingleServer.IsAssetRadarCompatible) {
 @__w.Write("style=\"display: none;\"");
 } 
 @__w.Write(">\r\n\t<div class=\"rred\"><img alt=\"\" class=\"compatibilityIcon\" src=\"");
 @__w.Write(LS.General.PathPrefix());
 @__w.Write("images/cross-circle.png\" width=\"16\" height=\"16\" align=\"absbottom\"> <span id=\"radarNotCompatible\" ");
 // Inside that message, a null last-scanned date shows the "please verify" text instead of "not
 // compatible".
 if (SingleServer.AssetRadarCompatibleLastScanned == null) {
 @__w.Write("style=\"display: none;\"");
 } 
 @__w.Write(">Scanning server not compatible with Asset Radar.</span><span id=\"radarNotChecked\" ");
 if (SingleServer.AssetRadarCompatibleLastScanned != null) {
 @__w.Write("style=\"display: none;\"");
 } 
 @__w.Write(">Please verify existing drivers by performing the compatibility check.</span> <br/><span style=\"margin-left: 19px;\">Review <a href=\"https://www.miletra.com/knowledgebase/asset-radar\" target=\"_blank\">this</a> knowledge base article for troubleshooting tips.</span></div>\r\n</div>\r\n<div class=\"compatibilityLastScanned\" style=\"margin-left: 20px; color: ");
 // The last-check line is styled as success only when the server is running and compatible; every
 // other case uses the danger colour.
 if (SingleServer.IsServiceRunning && SingleServer.IsAssetRadarCompatible) {
 @__w.Write("var(--text-success)");
 } else {@__w.Write("var(--text-danger)"); } 
 @__w.Write(";\">\r\n    ");
 if (SingleServer.AssetRadarCompatibleLastScanned != null) {
 @__w.Write("\r\n        Last compatibility check: ");
 // .Value is reached only inside the null test above. The date is formatted with the current
 // user's DateTimeFormat and then HTML-encoded.
 @__w.Write(System.Web.HttpUtility.HtmlEncode(SingleServer.AssetRadarCompatibleLastScanned.Value.ToString(LS.User.Current().DateTimeFormat)));
 @__w.Write("\r\n    ");
 } 
 @__w.Write("\r\n</div>\r\n<br class=\"clear\"/>\r\n\r\n<div class=\"configblock\" ");
 // Without feature access the whole interfaces block is greyed out, but its contents are still
 // rendered.
 if (!Licence.HasAccessToFeatures()) {
 @__w.Write("style=\"color: #777777;\"");
 } 
 @__w.Write(">\r\n    ");
 @__w.Write((object)new LS.CustomControls.LsConfigBarControl { Title = "Network Interfaces" });
 @__w.Write("\r\n    <div class=\"infoBlock\" style=\"margin-bottom: 0px;\">\r\n        <table>\r\n            <td>\r\n                <img style=\"width: 24px; height: 24px;\" src=\"");
 @__w.Write(LS.General.PathPrefix());
 @__w.Write("images/lightbulb_new.png\" alt=\"info\"/>\r\n            </td>\r\n            <td>\r\n                Select the network interface(s) you want to use for Asset Radar on this scanserver.\r\n\r\n            </td>\r\n        </table>\r\n    </div>\r\n    <br/>\r\n    <div id=\"enableDisableInterfacesBtn\" class=\"btn unicodefont\" style=\"z-index: 9; width:200px; height:14px; color: #0084B4;\" ");
 // The bulk enable/disable button is disabled when unlicensed. Its list items carry rel 1 and 0
 // for the enableForAllInterfaces handler.
 if (!Licence.HasAccessToFeatures()) {
 @__w.Write("disabled=\"disabled\"");
 } 
 @__w.Write(" data-cy=\"scanning-enabledisableinterfaces\">\r\n        <img alt=\"\" src=\"");
 @__w.Write(LS.General.PathPrefix());
 @__w.Write("images/tick.png\" width=\"\" height=\"14\" align=\"absbottom\"> Enable/Disable All Interfaces&nbsp;&#9662;\r\n        <ul id=\"enableDisableInterfacesList\" style=\"width: 205px; display: none;\">\r\n            <li class=\"enableForAllInterfaces\" rel=\"1\"><img alt=\"\" src=\"");
 @__w.Write(LS.General.PathPrefix());
 @__w.Write("images/tick.png\" width=\"14\" height=\"14\" align=\"absbottom\"><span>Enable All Interfaces</span></li>\r\n            <li class=\"enableForAllInterfaces\" rel=\"0\"><img alt=\"\" src=\"");
 @__w.Write(LS.General.PathPrefix());
 @__w.Write("images/red_cross.png\" width=\"14\" height=\"14\" align=\"absbottom\"><span>Disable All Interfaces</span></li>\r\n        </ul>\r\n    </div>&nbsp;\r\n    <br class=\"clear\"/>\r\n    <br />\r\n    ");
 // Interfaces.aspx renders inline here. The script's selectors expect its rows under
 // .scanServerInterfacesTable, with data-interfaceid, a td.interfaceDescription and an
 // .enableInterface checkbox.
 base.Server.Execute(LS.General.PathPrefix() + "Scanning/AssetRadar/Interfaces.aspx?singleserver=1&servername=" + SingleServer.ServerName);
 @__w.Write("\r\n</div>\r\n\r\n");

            // The packet forwarding block is rendered only when its feature toggle is on. Its
            // script handlers are emitted regardless and simply find no checkboxes otherwise.
            if (Miletra.FeatureToggles.FeatureTogglesProvider.IsPacketForwardingEnabled)
            {

            @__w.Write("\r\n<div class=\"configblock\" ");
 if (!Licence.HasAccessToFeatures()) {
 @__w.Write("style=\"color: #777777;\"");
 } 
 @__w.Write(">\r\n    ");
 @__w.Write((object)new LS.CustomControls.LsConfigBarControl { Title = "Packet Forwarding" });
 @__w.Write("\r\n    <div class=\"infoBlock\" style=\"margin-bottom: 0px;\">\r\n        <table>\r\n            <td>\r\n                <img style=\"width: 24px; height: 24px;\" src=\"");
 @__w.Write(LS.General.PathPrefix());
 // Each checkbox's data-field value is posted verbatim as the field name, so it must match what
 // updatepacketforwarding accepts.
 @__w.Write("images/lightbulb_new.png\" alt=\"info\"/>\r\n            </td>\r\n            <td>\r\n                Configure packet forwarding options for this scanning server. These settings control how forwarded and mirrored traffic is processed.\r\n            </td>\r\n        </table>\r\n    </div>\r\n    <br/>\r\n    <div style=\"display: grid; grid-template-columns: auto 1fr; gap: 2px 6px; align-items: start;\">\r\n        <input type=\"checkbox\" id=\"supportDhcpRelay\" class=\"packetForwardingToggle\" data-field=\"SupportDhcpRelay\" style=\"margin-top: 3px;\"\r\n            ");
 if (SingleServer.SupportDhcpRelay) {
 @__w.Write("checked=\"checked\"");
 } 
 if (!Licence.HasAccessToFeatures()) {
 @__w.Write("disabled=\"disabled\"");
 } 
 @__w.Write(" />\r\n        <div style=\"margin-bottom: 6px;\">\r\n            <label for=\"supportDhcpRelay\">Support DHCP relay</label>\r\n            <br /><span style=\"color: gray;\">Process DHCP packets from relay agents for remote subnet discovery.</span>\r\n        </div>\r\n\r\n        <input type=\"checkbox\" id=\"supportGre\" class=\"packetForwardingToggle\" data-field=\"SupportGre\" style=\"margin-top: 3px;\"\r\n            ");
 if (SingleServer.SupportGre) {
 @__w.Write("checked=\"checked\"");
 } 
 if (!Licence.HasAccessToFeatures()) {
 @__w.Write("disabled=\"disabled\"");
 } 
 @__w.Write(" />\r\n        <div style=\"margin-bottom: 6px;\">\r\n            <label for=\"supportGre\">Support GRE</label>\r\n            <br /><span style=\"color: gray;\">Decapsulate GRE tunnels carrying Layer-2 traffic (ERSPAN, NVGRE, and transparent Ethernet bridging) for asset discovery.</span>\r\n        </div>\r\n\r\n        <input type=\"checkbox\" id=\"createAssetsFromForwardedPackets\" class=\"packetForwardingToggle\" data-field=\"CreateAssetsFromForwardedPackets\" style=\"margin-top: 3px;\"\r\n            ");
 if (SingleServer.CreateAssetsFromForwardedPackets) {
 @__w.Write("checked=\"checked\"");
 } 
 // Same rule as the client: the create option is disabled when unlicensed or when neither DHCP
 // relay nor GRE is on.
 if (!Licence.HasAccessToFeatures() || (!SingleServer.SupportDhcpRelay && !SingleServer.SupportGre)) {
 @__w.Write("disabled=\"disabled\"");
 } 
 @__w.Write(" />\r\n        <div style=\"margin-bottom: 6px;\">\r\n            <label for=\"createAssetsFromForwardedPackets\">Create assets from forwarded packets without requiring an IP scan</label>\r\n            <br /><span style=\"color: gray;\">Create assets immediately from forwarded/mirrored traffic. Requires DHCP relay or GRE to be enabled.</span>\r\n        </div>\r\n\r\n        <div></div>\r\n        <div style=\"display: grid; grid-template-columns: auto 1fr; gap: 2px 6px; align-items: start;\">\r\n            <input type=\"checkbox\" id=\"triggerIpScanForForwardedPackets\" class=\"packetForwardingToggle\" data-field=\"TriggerIpScanForForwardedPackets\" style=\"margin-top: 3px;\"\r\n                ");
 if (SingleServer.TriggerIpScanForForwardedPackets) {
 @__w.Write("checked=\"checked\"");
 } 
 // The trigger option additionally requires the create option to be ticked, completing the
 // three-level dependency.
 if (!Licence.HasAccessToFeatures() || !SingleServer.CreateAssetsFromForwardedPackets || (!SingleServer.SupportDhcpRelay && !SingleServer.SupportGre)) {
 @__w.Write("disabled=\"disabled\"");
 } 
 @__w.Write(" />\r\n            <div>\r\n                <label for=\"triggerIpScanForForwardedPackets\">Trigger an IP scan for new passively detected assets</label>\r\n                <br /><span style=\"color: gray;\">Queue a follow-up IP scan to enrich the asset.</span>\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n");

            }
        }
        
        /// <summary>
        /// Order matters: base initialisation first, then the control tree with its render
        /// delegate, then the shared dependencies, and finally request validation, so later reads
        /// of request values are validated.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.scanning_assetradar_singleserver_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns the same constant on every call, so every instance reports one fixed type hash.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -630476450;
        }
        
        /// <summary>
        /// Hands the request to the base page pipeline, which runs FrameworkInitialize and
        /// eventually the render delegate.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
