/*
 * Serves the auto-update configuration page. Each instance sets its virtual path, and the first
 * constructor call builds a dependency list that is kept in static fields shared by all instances.
 * FrameworkInitialize builds the control tree, which attaches the page to the Config master page
 * and binds two render methods to its HeadContent and MainContent placeholders. The head method
 * writes the title, styles and a client script that polls AutoUpdateActions.aspx and the history,
 * found-updates and services fragments. The main method writes the settings, maintenance period,
 * primary server choice, availability buttons and empty wrappers that the script later fills, all
 * driven by ViewModel and the current user.
 */
namespace ASP {
    
    
    /// <summary>
    /// Handles requests for the page through IHttpHandler. ProcessRequest only forwards to the base
    /// page, so all request handling runs through the normal page lifecycle.
    /// </summary>
    public class configuration_autoupdate_default_aspx : global::configuration_AutoUpdate_Default, System.Web.IHttpHandler {
        
        /// <summary>
        /// Starts false and becomes true after the first constructor call. The dependency list is
        /// therefore computed once and reused by every later instance, and nothing in this class
        /// resets it.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped form of the dependency paths. It is written once in the constructor
        /// and passed to AddWrappedFileDependencies on every FrameworkInitialize, so it must be set
        /// before any instance initializes.
        /// </summary>
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public configuration_autoupdate_default_aspx() {
            string[] dependencies;
            // The path is set on every instance, even when the static list already exists, because
            // AppRelativeVirtualPath belongs to each instance and not to the shared state.
            this.AppRelativeVirtualPath = "~/configuration/AutoUpdate/Default.aspx";
            // Only the first construction enters this block. Later instances skip straight past it
            // and rely on the list already stored in the static field.
            if ((ASP.configuration_autoupdate_default_aspx.@__initialized == false)) {
                // Six paths: the page markup, the Config master page and its code file, the main
                // master page and its code file, and the page's own code file. Growing this list
                // means changing the array size as well.
                dependencies = new string[6];
                dependencies[0] = "~/configuration/AutoUpdate/Default.aspx";
                dependencies[1] = "~/configuration/Config.master";
                dependencies[2] = "~/configuration/Config.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                dependencies[5] = "~/configuration/AutoUpdate/Default.aspx.cs";
                // The field is assigned before the flag is set to true. Any instance that sees the
                // flag as true therefore finds a stored list.
                ASP.configuration_autoupdate_default_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.configuration_autoupdate_default_aspx.@__initialized = true;
            }
        }


        /// <summary>
        /// Installs __RenderContent1 as the render delegate of the head content control. The head
        /// content is written directly by that method and does not come from child controls.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent1));
        }

        /// <summary>
        /// Writes the head placeholder: the title, a style block and the whole client script. The
        /// script's URLs are built from LS.General.PathPrefix(), so every request target moves
        /// together when the prefix changes.
        /// </summary>
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // The style block striped history rows with the class "even", hides elements with
            // "notshown" while keeping their space, caps the services wrapper at 260px with
            // vertical scrolling, and styles the SlimSelect options inside the history table.
            @__w.Write("\r\n    <title>Auto-update | Configuration</title>\r\n    <style type=\"text/css\">" +
                    "\r\n        #autoUpdateHistoryTable th input {\r\n            width: 98%;\r\n       " +
                    " }\r\n        .autoUpdateDescription {\r\n            max-width: 250px;\r\n         " +
                    "   overflow: hidden;\r\n            text-overflow: ellipsis;\r\n        }\r\n       " +
                    " #autoUpdateHistoryTable tr.even {\r\n            background-color: var(--surface-m" +
                    "uted);\r\n        }\r\n        .notshown {\r\n            visibility: hidden;\r\n        }\r\n" +
                    "        #autoUpdateHistoryTable .ss-content .ss-list .ss-option.ss-highlighted, .ss" +
                    "-content .ss-list .ss-option:hover {\r\n            background-color: #DDEEFF;\r\n    " +
                    "    }\r\n        #autoUpdateHistoryTable .ss-content .ss-list .ss-option.ss-highlighted," +
                    " .ss-content .ss-list .ss-option:not(.ss-disabled):hover {\r\n            color: #0000" +
                    "00;\r\n        }\r\n        #autoUpdateAvailability .btn[disabled=\'disabled\'] {\r\n      " +
                    "      color: #666666;\r\n        }\r\n        .historyVersionExpander {\r\n           " +
                    " display: flex;\r\n            flex-direction: row;\r\n            align-items: cente" +
                    "r;\r\n        }\r\n        .historyVersionExpander:hover {\r\n            text-decoratio" +
                    "n: underline;\r\n            cursor: pointer;\r\n        }\r\n        #autoUpdateHistoryTa" +
                    "ble .historyVersionDetails {\r\n            margin-top: 5px;\r\n            box-shadow: 1px" +
                    " 1px 3px #999;\r\n        }\r\n        .historyTabletoTopTd {\r\n            display: flex;\r\n  " +
                    "          align-items: flex-start;\r\n        }\r\n        .historyTabletoTopTd span {\r\n " +
                    "           padding-top: 3px;\r\n        }\r\n        #auServerStatus {\r\n            marg" +
                    "in-top: 5px;\r\n            margin-bottom: 10px;\r\n        }\r\n        #autoUpdateService" +
                    "sWrapper {\r\n            max-height: 260px;\r\n            overflow-y: auto;\r\n        }\r\n  " +
                    "      #autoUpdateServicesTable {\r\n            border-top: none;\r\n        }\r\n        #auto" +
                    "UpdateServicesTable th {\r\n            ");
            // The header border colour of the services table depends on the current user's
            // DarkMode setting. The style block is therefore chosen per request and per user.
            if (LS.User.Current().DarkMode) {
                @__w.Write("\r\n                border-top: 1px solid var(--global-dark-40);\r\n        " +
                        "    ");
            }
            else {
                @__w.Write("\r\n                border-top: 1px solid rgb(221, 221, 221);\r\n            ");
            }
            // The ready handler marks the navigation link active and turns #primaryServer into a
            // 150px SlimSelect. It then starts three timers: history and found-updates load after
            // 1 ms, while the first config poll waits 30000 ms because the server-rendered buttons
            // are already current. Finally it starts the services check.
            @__w.Write("\r\n        }\r\n    </style>\r\n    <script type=\"text/javascript\">\r\n        var histo" +
                    "ryVersionSelected = false;\r\n        var autoUpdateHistoryTimeout;\r\n        var auto" +
                    "UpdateHistorySubTimeout;\r\n        var autoUpdatesFoundTimeout;\r\n        var autoUpd" +
                    "ateConfigTimeout;\r\n        var autoUpdateServicesTimeout;\r\n\r\n        $(document)" +
                    ".ready(function () {\r\n            $(\"#navigationLeft a#autoUpdate\").addClass(\"active" +
                    "\");\r\n\r\n            $(\'#primaryServer\').LSSlimSelect(false, \'width: 150px;\');\r\n\r\n   " +
                    "         autoUpdateHistoryTimeout = setTimeout(function () {\r\n                ReloadA" +
                    "utoUpdateHistory(true);\r\n            }, 1);\r\n            autoUpdatesFoundTimeout = set" +
                    "Timeout(function () {\r\n                ReloadAutoUpdatesFound(true);\r\n            }, 1" +
                    ");\r\n            autoUpdateConfigTimeout = setTimeout(function () {\r\n                GetA" +
                    "utoUpdateConfig();\r\n            }, 30000);\r\n            startCheckServices();\r\n        }" +
                    ");\r\n\r\n        $(document).on(\'change\', \'#AutoUpdateType\', function () {\r\n            $.po" +
                    "st(\'");
            @__w.Write(LS.General.PathPrefix());
            // Posts 1 when the switch is checked and 0 when it is not. If the server reports an
            // error, the switch is flipped back, so the UI matches the stored setting. On success,
            // the maintenance, availability and services sections are shown or hidden to match,
            // and the services check restarts when they are shown.
            @__w.Write("Configuration/AutoUpdate/AutoUpdateActions.aspx\', { action: \'edittype\', type: $(\'#AutoUpda" +
                    "teType\').prop(\'checked\') ? 1 : 0 }, function(data) {\r\n                data = JSON.pars" +
                    "e(data);\r\n                if (data.Error) {\r\n                    CustomAlert(data.Emsg" +
                    ", \'Error\', \'error\');\r\n                    $(\'#AutoUpdateType\').prop(\'checked\', $(\'#AutoUpdat" +
                    "eType\').prop(\'checked\') ? 0 : 1);\r\n                }\r\n                else if ($(\'#AutoUpdateTyp" +
                    "e\').prop(\'checked\')) {\r\n                    $(\'#AutoUpdateMaintenancePeriod\').show();\r\n               " +
                    "     $(\'#autoUpdateAvailability\').show();\r\n                    $(\'#autoUpdateServices\'" +
                    ").show();\r\n                    startCheckServices();\r\n                }\r\n                else" +
                    " {\r\n                    $(\'#AutoUpdateMaintenancePeriod\').hide();\r\n                    $(\'#a" +
                    "utoUpdateAvailability\').hide();\r\n                    $(\'#autoUpdateServices\').hide();\r\n   " +
                    "             }\r\n            }).fail(function (xhr) {\r\n                CustomAlert(xhr.re" +
                    "sponseText, \'Error\', \'error\');\r\n            });\r\n        });\r\n\r\n        $(document)" +
                    ".on(\'change\', \'#primaryServer\', function () {\r\n            $.post(\'");
            @__w.Write(LS.General.PathPrefix());
            // After a successful save, an empty primary server value shows the warning that no
            // primary server is selected. Any other value hides that warning and restarts the
            // services check.
            @__w.Write("Configuration/AutoUpdate/AutoUpdateActions.aspx\', { action: \'editserver\', server: $(\'#" +
                    "primaryServer\').val() }, function (data) {\r\n                data = JSON.parse(data);" +
                    "\r\n                if (data.Error) {\r\n                    CustomAlert(data.Emsg, \'Error\'" +
                    ", \'error\');\r\n                }\r\n                else if ($(\'#primaryServer\').val() ===" +
                    " \'\') {\r\n                    $(\'#noPrimarySelected\').show();\r\n                }\r\n       " +
                    "         else {\r\n                    $(\'#noPrimarySelected\').hide();\r\n                 " +
                    "   startCheckServices();\r\n                }\r\n            }).fail(function (xhr) {\r\n   " +
                    "             CustomAlert(xhr.responseText, \'Error\', \'error\');\r\n            });\r\n    " +
                    "    });\r\n\r\n        $(document).on(\'keyup\', \'#autoUpdateHistoryTable > thead input\', f" +
                    "unction () {\r\n            clearTimeout(autoUpdateHistorySubTimeout);\r\n            auto" +
                    "UpdateHistorySubTimeout = setTimeout(function () {\r\n                filterHistoryTabl" +
                    "e();\r\n            }, 700);\r\n        });\r\n\r\n        function ReloadAutoUpdateHistory(f" +
                    "orce) {\r\n            if (force || (!$(\'#versionFilter\').is(\':focus\') && $(\'#versionFil" +
                    "ter\').val() === \'\' &&\r\n                $(\'.historyVersionDetails\').filter(function () { ret" +
                    "urn $(this).css(\'display\') !== \'none\' }).eq(0).length == 0)) {\r\n\r\n                if (for" +
                    "ce) ShowLoading();\r\n                $(\'#autoUpdateHistoryWrapper\').load(\'");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            // Because the 30-second reschedule sits inside the load callback, the next poll is
            // timed from the end of the previous load rather than from a fixed start, so slow
            // responses never overlap.
            @__w.Write("Configuration/AutoUpdate/AutoUpdateHistory.aspx\',\r\n                    function () {\r" +
                    "\n                        HideLoading();\r\n                        autoUpdateHistoryTime" +
                    "out = setTimeout(function () {\r\n                            ReloadAutoUpdateHistory()" +
                    ";\r\n                        }, 30000);\r\n                    });\r\n            }\r\n      " +
                    "      else {\r\n                autoUpdateHistoryTimeout = setTimeout(function () {\r\n   " +
                    "                 ReloadAutoUpdateHistory();\r\n                }, 30000);\r\n           " +
                    " }\r\n        }\r\n\r\n        function ReloadAutoUpdatesFound() {\r\n            $(\'#autoU" +
                    "pdatesFoundWrapper\').load(\'");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            // Loads the found-updates fragment and schedules the next load 30000 ms after each one
            // completes. The install handler later reads the version from the first row of this
            // fragment.
            @__w.Write("Configuration/AutoUpdate/autoUpdatesFound.aspx\',\r\n                function () {\r\n  " +
                    "                  autoUpdateHistoryTimeout = setTimeout(function () {\r\n             " +
                    "           ReloadAutoUpdatesFound();\r\n                    }, 30000);\r\n                " +
                    "});\r\n        }\r\n\r\n        function GetAutoUpdateConfig() {\r\n            $.post(\'");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            // Each ReturnValues flag is compared with the number 1. IsFetcherCheckingForUpdates
            // and IsAutoUpdateTriggeredByUser each show the disabled spinner button of their pair
            // and hide the real one. The Disable... flags set or remove the disabled attribute.
            // The last-check text is replaced only when the server sends a non-empty string.
            @__w.Write("Configuration/AutoUpdate/AutoUpdateActions.aspx\', { action: \'getconfig\' },\r\n         " +
                    "       function (data) {\r\n                    data = JSON.parse(data);\r\n            " +
                    "        if (data.Error) {\r\n                        CustomAlert(data.Emsg, \'Error\', " +
                    "\'error\');\r\n                    }\r\n                    else {\r\n                        " +
                    "if (data.ReturnValues.IsFetcherCheckingForUpdates === 1) {\r\n                        " +
                    "    $(\'#fakeautoupdatecheckforupdates\').show();\r\n                            $(\'#autou" +
                    "pdatecheckforupdates\').hide();\r\n                        }\r\n                        els" +
                    "e {\r\n                            $(\'#fakeautoupdatecheckforupdates\').hide();\r\n              " +
                    "              $(\'#autoupdatecheckforupdates\').show();\r\n                        }\r" +
                    "\n\r\n                        if (data.ReturnValues.DisableTriggerCheckUpdatesButton === 1) {" +
                    "\r\n                            $(\'#autoupdatecheckforupdates\').attr(\'disabled\', \'disable" +
                    "d\');\r\n                        }\r\n                        else {\r\n                         " +
                    "   $(\'#autoupdatecheckforupdates\').removeAttr(\'disabled\');\r\n                        }" +
                    "\r\n\r\n                        if (data.ReturnValues.LastUpdateCheck !== \'\') {\r\n          " +
                    "                  $(\'#lastAutoUpdateCheck\').text(\'Last update check: \' + data.ReturnVa" +
                    "lues.LastUpdateCheck);\r\n                        }\r\n\r\n                        if (data.Re" +
                    "turnValues.IsAutoUpdateTriggeredByUser === 1) {\r\n                            $(\'#fakea" +
                    "utoupdateinstallupdates\').show();\r\n                            $(\'#autoupdateinstallupda" +
                    "tes\').hide();\r\n                        }\r\n                        else {\r\n                 " +
                    "           $(\'#fakeautoupdateinstallupdates\').hide();\r\n                            $(\'#au" +
                    "toupdateinstallupdates\').show();\r\n                        }\r\n\r\n                        i" +
                    "f (data.ReturnValues.DisableTriggerAutoUpdateButton === 1) {\r\n                       " +
                    "     $(\'#autoupdateinstallupdates\').attr(\'disabled\', \'disabled\');\r\n                    " +
                    "    }\r\n                        else {\r\n                            $(\'#autoupdateinstallup" +
                    "dates\').removeAttr(\'disabled\');\r\n                        }\r\n                    }\r\n   " +
                    "                 autoUpdateConfigTimeout = setTimeout(function () {\r\n                   " +
                    "     GetAutoUpdateConfig();\r\n                    }, 30000);\r\n                });\r\n    " +
                    "    }\r\n\r\n        function ShowLoading() {\r\n            $(\"#loadingDialog\").show();\r\n   " +
                    "         $(\"#loadingDialog2\").show();\r\n        }\r\n        function HideLoading() {\r" +
                    "\n            $(\"#loadingDialog\").hide();\r\n            $(\"#loadingDialog2\").hide();\r\n   " +
                    "     }\r\n\r\n        $(document).on(\'click\', \'#changeMaintenancePeriod\', function (e" +
                    ") {\r\n            e.preventDefault();\r\n            StandardDialog(\'");
            @__w.Write(LS.General.PathPrefix());
            // The dialog callback returns false on error and true on success. Before a new error
            // is added, any earlier .verror element is removed, so only one message shows at a
            // time. On success the period label takes the text of r.ReturnValue.
            @__w.Write("Configuration/AutoUpdate/AutoUpdateActions.aspx?action=changemaintenanceperiod\', \"Auto" +
                    "-update maintenance hours\", function (data) {\r\n                var r = $.parseJSON" +
                    "(data);\r\n                if (r.Error) {\r\n                    $(\".ui-dialog-buttonpane" +
                    " .verror\").remove();\r\n                    $(\".ui-dialog-buttonpane\").prepend(\"<div st" +
                    "yle=\'float: left;\' class=\'verror\' data-cy=\'errormessage\'>  <span class=\'rred\'>Error while" +
                    " saving:<br /> \" + r.Emsg + \"</span><br></div>\");\r\n                    return false;\r" +
                    "\n                } else {\r\n                    $(\'#lblAutoUpdateMaintenancePeriodDetai" +
                    "l\').text(r.ReturnValue);\r\n                    return true;\r\n                }\r\n       " +
                    "     }, \'Save maintenance settings\');\r\n        });\r\n\r\n        $(document).on(\'click" +
                    "\', \'#autoupdatecheckforupdates\', function (e) {\r\n            e.preventDefault();\r\n\r\n" +
                    "            ");
            // The client check for an empty primary server is written into the script only when
            // there is more than one server. With zero or one server no select is rendered, and
            // the check would always fail.
            if ((ViewModel.Servers.Count > 1)) {
                @__w.Write("\r\n                if ($(\'#primaryServer\').val() === \'\') {\r\n                " +
                        "    CustomAlert(\'Please select a primary scan server.\', \'Error\', \'warning\');\r\n  " +
                        "                  return false;\r\n                }\r\n            ");
            }
            // A button marked disabled exits early. It is captured as element so that it can still
            // be hidden after the asynchronous post returns.
            @__w.Write("\r\n\r\n            if ($(this).attr(\'disabled\') === \'disabled\') return false;\r\n      " +
                    "      var element = $(this);\r\n            $.post(\'");
            @__w.Write(LS.General.PathPrefix());
            // After a check starts successfully, the spinner button replaces the real button and
            // Install is disabled. Both stay that way until a later config poll restores them from
            // the server flags.
            @__w.Write("Configuration/AutoUpdate/AutoUpdateActions.aspx\', { action: \'checkforupdate\' }, functio" +
                    "n (data) {\r\n                data = JSON.parse(data);\r\n                if (data.Error) {" +
                    "\r\n                    CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                }\r\n      " +
                    "          else {\r\n                    $(\'#fakeautoupdatecheckforupdates\').show();\r\n  " +
                    "                  element.hide();\r\n                    $(\'#autoupdateinstallupdates\'" +
                    ").attr(\'disabled\', \'disabled\');\r\n                }\r\n            }).fail(function (xhr)" +
                    " {\r\n                CustomAlert(xhr.responseText, \'Error\', \'error\');\r\n            });\r\n" +
                    "        });\r\n\r\n        $(document).on(\'click\', \'#fakeautoupdatecheckforupdates\', fun" +
                    "ction (e) { e.preventDefault(); });\r\n\r\n        $(document).on(\'click\', \'#autoupdateinsta" +
                    "llupdates\', function (e) {\r\n            e.preventDefault();\r\n\r\n            ");
            // Same primary-server guard as for checking updates, and written under the same
            // server-count condition.
            if ((ViewModel.Servers.Count > 1)) {
                @__w.Write("\r\n                if ($(\'#primaryServer\').val() === \'\') {\r\n                " +
                        "    CustomAlert(\'Please select a primary scan server.\', \'Error\', \'warning\');\r\n  " +
                        "                  return false;\r\n                }\r\n            ");
            }
            // The version shown in the confirmation comes from the first row of
            // #autoUpdatesFoundTable. If that table has no rows, the text is empty and the
            // question shows no version number.
            @__w.Write("\r\n\r\n            if ($(this).attr(\'disabled\') === \'disabled\') return false;\r\n      " +
                    "      let updateVersion = $(\'#autoUpdatesFoundTable tbody tr:first-child .autoUpdateL" +
                    "sVersion\').text();\r\n            CustomConfirmdialog(\'Are you sure you want to update to" +
                    " version \' + updateVersion + \' right now?\', function (cont) {\r\n                if (c" +
                    "ont) {\r\n                    $.post(\'");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            // After a confirmed trigger succeeds, both Install and Check are disabled and the
            // install spinner is shown. Declining the dialog posts nothing.
            @__w.Write(@"Configuration/AutoUpdate/AutoUpdateActions.aspx', { action: 'triggerupdate' }, function (data) {
                        data = JSON.parse(data);
                        if (data.Error) {
                            CustomAlert(data.Emsg, 'Error', 'error');
                        }
                        else {
                            $('#autoupdateinstallupdates').attr('disabled', 'disabled');
                            $('#fakeautoupdateinstallupdates').show();
                            $('#autoupdateinstallupdates').hide();
                            $('#autoupdatecheckforupdates').attr('disabled', 'disabled');
                        }
                    });
                }
                else return false;
            });
        });

        $(document).on('click', '.historyVersionExpander', function () {
            var versionTable = $(this).next();
            var expandIcon = $(this).find('img');
            if (versionTable.css('display') === 'none') {
                versionTable.show();
                $(this).css('padding-top', '3px');
                expandIcon.attr('src', '");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(@"images/collapse.gif');
                var serverSelect = $('#historyDetailsServer_' + versionTable.attr('data-version'));
                if (serverSelect.length > 0 && serverSelect.css('display') !== 'none') {
                    serverSelect.LSSlimSelect(false, 'width: 170px;');
                }
                var statusSelect = $('#historyDetailsStatus_' + versionTable.attr('data-version'));
                if (statusSelect.length > 0 && statusSelect.css('display') !== 'none') {
                    statusSelect.LSSlimSelect(false, 'width: 170px;');
                }
                setSubHistoryHighlighting(versionTable);
            }
            else {
                versionTable.hide();
                $(this).css('padding-top', '0px');
                expandIcon.attr('src', '");
            @__w.Write(LS.General.PathPrefix());
            // filterHistoryTable hides top-level rows whose data-historyversion does not contain
            // the filter text as a substring. For example, filter "12" keeps "12.1" and "3.12". An
            // empty filter shows every row, and the rows are restriped after each run.
            @__w.Write("images/expand.gif\');\r\n            }\r\n        });\r\n\r\n        function filterHistoryTab" +
                    "le() {\r\n            var version = $(\'#versionFilter\').val();\r\n            $(\'#autoU" +
                    "pdateHistoryTable > tbody > tr\').each(function () {\r\n                if (version !== " +
                    "\'\' && $(this).attr(\'data-historyversion\').indexOf(version) === -1) {\r\n                 " +
                    "   $(this).hide();\r\n                }\r\n                else {\r\n                    $(" +
                    "this).show();\r\n                }\r\n            });\r\n            setHistoryHighlighting" +
                    "();\r\n        }\r\n\r\n        $(document).on(\'keyup\', \'.historyVersionDetails input\', fun" +
                    "ction () {\r\n            startHistorySubFiltering($(this).closest(\'table.historyVersion" +
                    "Details\'));\r\n        });\r\n\r\n        $(document).on(\'change\', \'.historyDetailsServer," +
                    " .historyDetailsStatus\', function () {\r\n            startHistorySubFiltering($(this).cl" +
                    "osest(\'table.historyVersionDetails\'));\r\n        });\r\n\r\n        function startHistorySubF" +
                    "iltering(table) {\r\n            clearTimeout(autoUpdateHistorySubTimeout);\r\n            aut" +
                    "oUpdateHistorySubTimeout = setTimeout(function () {\r\n                filterHistorySubT" +
                    "able(table);\r\n            }, 700);\r\n        }\r\n\r\n        function filterHistorySubTable" +
                    "(table) {\r\n            ShowLoading();\r\n            var server = table.find(\'thead .historyD" +
                    "etailsServer\').val();\r\n            server = server === undefined ? \'\' : server;\r\n      " +
                    "      var description = table.find(\'thead .historyDetailsDescription\').val();\r\n        " +
                    "    var status = table.find(\'thead .historyDetailsStatus\').val();\r\n            table." +
                    "find(\'tbody tr\').each(function () {\r\n                if ((server !== \'\' && $(this).find" +
                    "(\'.autoUpdateServer\').html().trim().toLowerCase() !== server.toLowerCase()) ||\r\n        " +
                    "            (description !== \'\' && $(this).find(\'.autoUpdateDescription\').attr(\'title" +
                    "\').toLowerCase().indexOf(description.toLowerCase()) === -1) ||\r\n                    (s" +
                    "tatus !== \'\' && $(this).find(\'.autoUpdateStatus\').html().trim().toLowerCase() !== sta" +
                    "tus.toLowerCase())) {\r\n                    $(this).hide();\r\n                }\r\n       " +
                    "         else {\r\n                    $(this).show();\r\n                }\r\n            })" +
                    ";\r\n            setSubHistoryHighlighting(table);\r\n            HideLoading();\r\n        " +
                    "}\r\n\r\n        function setHistoryHighlighting() {\r\n            var counter = 1;\r\n     " +
                    "       $(\'#autoUpdateHistoryTable > tbody > tr\').removeClass(\'even\');\r\n            $(" +
                    "\'#autoUpdateHistoryTable > tbody > tr\').each(function () {\r\n                if ($(this" +
                    ").css(\'display\') !== \'none\') {\r\n                    if (counter % 2 == 0) $(this).ad" +
                    "dClass(\'even\');\r\n                    counter++;\r\n                }\r\n            });\r\n   " +
                    "     }\r\n\r\n        function setSubHistoryHighlighting(table) {\r\n            var counter " +
                    "= 1;\r\n            table.find(\'tbody > tr\').removeClass(\'even\');\r\n            table.fin" +
                    "d(\'tbody > tr\').each(function () {\r\n                if ($(this).css(\'display\') !== \'non" +
                    "e\') {\r\n                    if (counter % 2 == 0) $(this).addClass(\'even\');\r\n              " +
                    "      counter++;\r\n                }\r\n            });\r\n        }\r\n\r\n        function c" +
                    "heckServices() {\r\n            $(\'#autoUpdateServicesWrapper\').load(\'");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            // After the services fragment loads, the wrapper width is set to the table width plus
            // 20. A 400px table gives a 420px wrapper, leaving room for the scrollbar of the
            // 260px-high wrapper. The next check runs 30000 ms later.
            @__w.Write("Configuration/AutoUpdate/autoUpdateServices.aspx\',\r\n                function () {\r\n   " +
                    "                 $(\'#autoUpdateServicesWrapper\').css(\'width\', parseInt($(\'#autoUpdateServ" +
                    "icesTable\').width() + 20 + \'px\'));\r\n                    autoUpdateServicesTimeout = s" +
                    "etTimeout(function () {\r\n                        checkServices();\r\n                    }" +
                    ", 30000);\r\n                });\r\n        }\r\n\r\n        function startCheckServices() {\r\n " +
                    "           clearTimeout(autoUpdateServicesTimeout);\r\n            autoUpdateServicesT" +
                    "imeout = setTimeout(function () {\r\n                checkServices();\r\n            }, 700" +
                    ");\r\n        }\r\n    </script>\r\n");
        }

        /// <summary>
        /// Installs __RenderContent2 as the render delegate for the main content control.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }

        /// <summary>
        /// Writes the main placeholder in order: the loading overlay, the config bar, the settings
        /// section with any info blocks, maintenance, services, availability and history. Each id
        /// written here is looked up by the head script, so renaming one means changing both.
        /// </summary>
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    <div id=\"loadingDialog\" class=\"ui-widget-overlay\" style=\"position: fixed; " +
                    "text-align: center; width: 100%; height: 100%; z-index: 1001; display: none;\"></div" +
                    ">\r\n    <div id=\"loadingDialog2\" style=\"padding: 5px; border: 1px solid black; back" +
                    "ground-color: white; color: black; font-size: 20px; position: fixed; top: 50%; left:" +
                    " 40%; z-index: 1009; display: none;\">\r\n        <img class=\"loadingGif\" style=\"float" +
                    ": left; margin-right: 5px;\" src=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            @__w.Write("images/loading.gif\" width=\"24\" height=\"24\" /><div style=\"float: left;\">Processing" +
                    " ...</div>\r\n    </div>\r\n\r\n    ");
            // Writes the page's title bar with the title "Auto-update", a help link, and Top set
            // to true.
            @__w.Write(new LS.CustomControls.LsConfigBarControl() { Title = "Auto-update", OnlineHelp = "https://community.example/t5/maintenance/auto-update/ta-p/79957", Top = true });
            @__w.Write("\r\n\r\n    <div id=\"AutoUpdateSettings\">\r\n        <strong>Settings</strong>\r\n        &nb" +
                    "sp;\r\n        <div class=\"settingsseparator\"></div>\r\n\r\n\r\n        ");
            // Each warning flag on its own runs InfoBlock.aspx through Server.Execute, passing the
            // AutoUpdate block type and a static block id. Any combination of the three flags can
            // produce zero to three blocks.
            if (ViewModel.ShowDbCreatorWarning) {
                this.Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + ((int)LS.Models.InfoBlocks.InfoBlockTypes.AutoUpdate).ToString() +"&static="+ LS.Models.InfoBlocks.StaticInfoBlock.NotDbCreator.InfoBlockId.ToString());
            }
            if (ViewModel.VersionCheckFail) {
                this.Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + ((int)LS.Models.InfoBlocks.InfoBlockTypes.AutoUpdate).ToString() + "&static=" + LS.Models.InfoBlocks.StaticInfoBlock.AutoUpdateVersionRequirement.InfoBlockId.ToString());
            }
            if (ViewModel.ShowViewServerStateWarning) {
                this.Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + ((int)LS.Models.InfoBlocks.InfoBlockTypes.AutoUpdate).ToString() + "&static=" + LS.Models.InfoBlocks.StaticInfoBlock.AutoUpdateViewServerStateRequirement.InfoBlockId.ToString());
            }
            // The switch id AutoUpdateType is the target of the script's change handler, which
            // posts 1 or 0 to the actions page.
            @__w.Write("\r\n        <table>\r\n            <tr>\r\n                <td>\r\n                    <input" +
                    " type=\"checkbox\" id=\"AutoUpdateType\" name=\"AutoUpdateType\" data-testid=\"checkbox-Auto" +
                    "UpdateType\" class=\"customswitch\" ");
            // The box is shown as checked only when the version check did not fail and the type,
            // cast to int, is above zero. A failed check always shows the switch as unchecked and
            // disabled, whatever the stored type.
            if (((ViewModel.VersionCheckFail != true) 
                        && (((int)(ViewModel.AutoUpdateConfig.AutoUpdateType)) > 0))) {
                @__w.Write("checked=\"checked\"");
            }
            if (ViewModel.VersionCheckFail) {
                @__w.Write("disabled=\"disabled\"");
            }
            @__w.Write("/>\r\n                </td>\r\n                <td>\r\n                    <label fo" +
                    "r=\"AutoUpdateType\" style=\"cursor: pointer;\">Automatically install updates</label>" +
                    "\r\n                </td>\r\n                <td>\r\n                    ");
            @__w.Write(new LS.CustomControls.LsIconControl () { Image = "unknown16.png", Size = 12, NoBottomFix = true, Tooltip = "If enabled, updates are automatically installed on all scan servers and the website during the configured maintenance hours." });
            @__w.Write("\r\n                </td>\r\n            </tr>\r\n        </table>\r\n        <br class=" +
                    "\"clear\"/>\r\n    </div>\r\n\r\n    <div id=\"AutoUpdateMaintenancePeriod\" ");
            // The maintenance section is hidden when the version check failed or the type is Off.
            // The services and availability sections below use the same test, so these three
            // always start in the same state, and the client toggle keeps them in step afterwards.
            if (((ViewModel.VersionCheckFail == true) 
                        || (ViewModel.AutoUpdateConfig.AutoUpdateType == LS.Enums.AutoUpdateType.Off))) {
                @__w.Write("style=\"display: none\"");
            }
            @__w.Write(">\r\n        <label>\r\n            The maintenance period for automatic updates wi" +
                    "ll take place <b><label id=\"lblAutoUpdateMaintenancePeriodDetail\">");
            // The stored period text is HTML-encoded when placed in the label. The change-period
            // dialog later replaces this label's text on the client.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.AutoUpdateConfig.AutoUpdateMaintenancePeriod));
            @__w.Write("</label></b>.<br/>\r\n            Make sure scan server jobs like scanning and deploym" +
                    "ents are not running at this time, as they will be interrupted by auto-updates.\r\n  " +
                    "      </label>\r\n        <br class=\"clear\"/>\r\n        <br/>\r\n        <a id=\"change" +
                    "MaintenancePeriod\" data-testid=\"button-au-change-maintenance-period\" href=\"#\" class=\"" +
                    "btn\">");
            @__w.Write(new LS.CustomControls.LsIconControl("clock_yellow.png", "padding-top: 2px;", 10, "", "", "", ""));
            @__w.Write("&nbsp;Change Period</a>\r\n        <br class=\"clear\"/>\r\n        <br/>\r\n        ");
            // The primary server selector exists only when ViewModel.Servers has more than one
            // entry. This matches the server-count condition used for the client guard in the head
            // script.
            if ((ViewModel.Servers.Count > 1)) {
                // The first option has an empty value. The change handler and the click guards
                // read that empty value as "no primary server".
                @__w.Write("\r\n            <table>\r\n                <tr>\r\n                    <td>\r\n      " +
                        "                  <label for=\"primaryServer\">Primary auto-update server:</label" +
                        ">\r\n                    </td>\r\n                    <td>\r\n                  " +
                        "      <select id=\"primaryServer\">\r\n                            <option value" +
                        "=\"\">None selected...</option>\r\n                            ");
                // Each server name is HTML-encoded both as the option value and as its text. The
                // value posted by the change handler is therefore the name as stored.
                foreach (string server in ViewModel.Servers) {
                    @__w.Write("\r\n                                <option value=\"");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(server));
                    @__w.Write("\" ");
                    // Selection ignores case with the invariant culture, so a stored "SCAN01"
                    // selects the option "scan01". If no name matches, the empty first option
                    // stays selected.
                    if (string.Equals(server, ViewModel.AutoUpdateConfig.PrimaryServer, System.StringComparison.InvariantCultureIgnoreCase)) {
                        @__w.Write("selected=\"selected\"");
                    }
                    @__w.Write(">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(server));
                    @__w.Write("</option>\r\n                            ");
                }
                @__w.Write("\r\n                        </select>\r\n                    </td>\r\n             " +
                        "       <td>\r\n                        ");
                @__w.Write(new LS.CustomControls.LsIconControl () { Image = "unknown16.png", Size = 12, NoBottomFix = true, Tooltip="This server will download the installer and be updated first." });
                @__w.Write("\r\n                    </td>\r\n                    <td>\r\n                        <span" +
                        " id=\"noPrimarySelected\" class=\"error\" style=\"margin: 0px 10px; ");
                // The warning starts hidden only when a primary server is stored. A null or empty
                // value leaves it visible until the change handler hides it.
                if (!string.IsNullOrEmpty(ViewModel.AutoUpdateConfig.PrimaryServer)) {
                    @__w.Write("display: none;");
                }
                @__w.Write("\">The auto-update will not run without a primary scan server selected.</span>\r\n  " +
                        "                  </td>\r\n                </tr>\r\n            </table>\r\n       " +
                        "     <br class=\"clear\"/>\r\n        ");
            }
            @__w.Write("\r\n    </div>\r\n    <br/>\r\n\r\n    <div id=\"autoUpdateServices\" ");
            if (((ViewModel.VersionCheckFail == true) 
                        || (ViewModel.AutoUpdateConfig.AutoUpdateType == LS.Enums.AutoUpdateType.Off))) {
                @__w.Write("style=\"display: none\"");
            }
            @__w.Write(">\r\n        <strong>Auto-update services</strong>\r\n        &nbsp;\r\n        <div cla" +
                    "ss=\"settingsseparator\"></div>\r\n        <div id=\"autoUpdateServicesWrapper\" data-t" +
                    "estid=\"autoUpdateServicesWrapper\">\r\n            ");
            // A spinner placeholder that the services load replaces with the fragment's content.
            @__w.Write(new LS.CustomControls.LsIconControl(){ImageLocation = "img/", Image = "spinner.gif", Size = 16});
            @__w.Write("\r\n        </div>\r\n    </div>\r\n    <br class=\"clear\"/>\r\n    <br/>\r\n\r\n    <div id=\"a" +
                    "utoUpdateAvailability\" ");
            if (((ViewModel.VersionCheckFail == true) 
                        || (ViewModel.AutoUpdateConfig.AutoUpdateType == LS.Enums.AutoUpdateType.Off))) {
                @__w.Write("style=\"display: none\"");
            }
            @__w.Write(">\r\n        <strong>Availability</strong>\r\n        &nbsp;\r\n        <div class=\"" +
                    "settingsseparator\"></div>\r\n\r\n        ");
            // In each pair of buttons, the spinner button's visibility is the opposite of the real
            // button's, based on the same flag. At render time exactly one button of each pair
            // shows, the same rule the config poll applies later.
            @__w.Write(new LS.CustomControls.LsButtonControl () { ID = "fakeautoupdatecheckforupdates", IsDisabled = true, CustomStyle = (!ViewModel.AutoUpdateConfig.IsFetcherCheckingForUpdates ? "display: none;" : string.Empty), Text="Checking For Updates", Icon=new LS.CustomControls.LsIconControl () { ImageLocation = "img/", Image = "spinner.gif", CustomStyle = "padding-top: 2px;" , Size = 10} });
            @__w.Write("\r\n        ");
            // Check for updates is disabled according to the stored
            // DisableTriggerCheckUpdatesButton flag.
            @__w.Write(new LS.CustomControls.LsButtonControl () { ID = "autoupdatecheckforupdates", IsDisabled = ViewModel.AutoUpdateConfig.DisableTriggerCheckUpdatesButton, CustomStyle = (ViewModel.AutoUpdateConfig.IsFetcherCheckingForUpdates ? "display: none;" : string.Empty), Text = "Check for updates", Icon=new LS.CustomControls.LsIconControl () { Image= "scannow.png", CustomStyle = "padding-top: 2px;", Size = 10 } });
            @__w.Write("\r\n        &nbsp;\r\n        ");
            @__w.Write(new LS.CustomControls.LsButtonControl () { ID = "fakeautoupdateinstallupdates", IsDisabled = true, CustomStyle = (!ViewModel.AutoUpdateConfig.IsAutoUpdateTriggeredByUser ? "display: none;" : string.Empty), Text="Installing updates", Icon=new LS.CustomControls.LsIconControl () { ImageLocation = "img/", Image = "spinner.gif", CustomStyle = "padding-top: 2px;" , Size = 10} });
            @__w.Write("\r\n        ");
            // Install updates takes its disabled state from
            // ViewModel.DisableTriggerAutoUpdateButton, and its visibility from the config's
            // IsAutoUpdateTriggeredByUser flag.
            @__w.Write(new LS.CustomControls.LsButtonControl () { ID = "autoupdateinstallupdates", IsDisabled = ViewModel.DisableTriggerAutoUpdateButton, CustomStyle = (ViewModel.AutoUpdateConfig.IsAutoUpdateTriggeredByUser ? "display: none;" : string.Empty), Text = "Install updates", Icon=new LS.CustomControls.LsIconControl () { Image= "scannow.png", CustomStyle = "padding-top: 2px;", Size = 10 } });
            @__w.Write("\r\n        &nbsp;\r\n        <span id=\"lastAutoUpdateCheck\">");
            // Without a stored check time the span is rendered empty. The config poll fills it
            // once the server returns a non-empty LastUpdateCheck.
            if (ViewModel.AutoUpdateConfig.LastTimeCheckedForUpdates.HasValue) {
                @__w.Write("Last update check: ");
                // The time is formatted with the current user's DateTimeFormat and then
                // HTML-encoded.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.AutoUpdateConfig.LastTimeCheckedForUpdates.Value.ToString(LS.User.Current().DateTimeFormat)));
            }
            @__w.Write("</span>\r\n        <br class=\"clear\"/>\r\n        <br />\r\n        <div id=\"autoUpda" +
                    "tesFoundWrapper\" data-testid=\"autoUpdatesFoundWrapper\">\r\n            ");
            // A spinner placeholder that ReloadAutoUpdatesFound replaces with the found-updates
            // fragment.
            @__w.Write(new LS.CustomControls.LsIconControl(){ImageLocation = "img/", Image = "spinner.gif", Size = 16});
            @__w.Write("\r\n        </div>\r\n    </div>\r\n    <br class=\"clear\"/>\r\n    <br/>\r\n    <br/>\r\n\r\n    <" +
                    "div id=\"autoUpdateHistory\">\r\n        <strong>History</strong>\r\n        &nbsp;\r\n        " +
                    "<div class=\"settingsseparator\"></div>\r\n        <div id=\"autoUpdateHistoryWrapper\" " +
                    "data-testid=\"autoUpdateHistoryWrapper\">\r\n            ");
            // A spinner placeholder that ReloadAutoUpdateHistory replaces. The forced first load
            // also shows the loading overlay.
            @__w.Write(new LS.CustomControls.LsIconControl(){ImageLocation = "img/", Image = "spinner.gif", Size = 16});
            @__w.Write("\r\n        </div>\r\n    </div>\r\n");
        }

        /// <summary>
        /// Sets up the page before rendering: clears the title, picks the Config master page, turns
        /// view state off and sets up the culture. It then maps the HeadContent and MainContent
        /// placeholders to the two build methods above.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.configuration_autoupdate_default_aspx @__ctrl) {
            this.Title = "";
            this.MasterPageFile = "~/configuration/Config.master";
            // View state is off. The page posts nothing back, and every change goes through the
            // script's requests to the actions page.
            this.EnableViewState = false;
            this.InitializeCulture();
            // The placeholder names must match ContentPlaceHolder ids in the master page, or the
            // content cannot be bound.
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent1));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent2));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // These whitespace literals are the only direct children the page adds itself. All
            // visible output comes through the content templates.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }

        /// <summary>
        /// Runs the base setup first, then builds the tree so the master page and templates are
        /// set, registers the shared file dependencies built in the constructor, and turns on
        /// request validation.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.configuration_autoupdate_default_aspx.@__fileDependencies);
            // Request validation is enabled after the tree is built and before any request data is
            // read later in the lifecycle.
            this.Request.ValidateInput();
        }

        /// <summary>
        /// Returns a fixed value that is the same for every instance of this page type.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 2142468756;
        }

        /// <summary>
        /// Adds nothing and passes the context straight to the base page's processing.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
