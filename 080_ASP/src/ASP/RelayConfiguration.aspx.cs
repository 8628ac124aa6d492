/*
 * Renders the relay configuration page as two content sections for the Scanning master page: a
 * head section with stylesheet, layout CSS and client script, and a main section with the relay
 * settings form built from ViewModel.RelayConfig and ViewModel.Scanservers. The constructor fills
 * the static dependency list once per type, and FrameworkInitialize then registers the two render
 * methods as content templates, attaches those dependencies and turns on request validation. In
 * the browser, toggling the relay or picking a server posts an action to EchoActions.aspx and then
 * polls GetRelayStatus every 15 seconds. Each poll shows or hides the wait, error, override and
 * success blocks by rules that largely mirror the server-side conditions setting their first
 * visibility. License status gates both the rendered feature error and the client-side actions.
 */
namespace ASP {
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Security;
    using System.Web.UI;
    
    
    /// <summary>
    /// Page handler for the relay configuration screen; its data comes from the inherited ViewModel
    /// and License members.
    /// </summary>
    public class scanning_echo_relayconfiguration_aspx : global::Scanning_Echo_RemoteServiceConfiguration, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so it is shared by every instance of this page type; the constructor sets it
        /// after the first run so the dependency list is built once.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Wrapped dependency list built by the first constructor and handed to
        /// AddWrappedFileDependencies in FrameworkInitialize; null until then.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public scanning_echo_relayconfiguration_aspx() {
            string[] dependencies;
            // Set on every instance, unlike the dependency list below.
            base.AppRelativeVirtualPath = "~/Scanning/Echo/RelayConfiguration.aspx";
            if ((global::ASP.scanning_echo_relayconfiguration_aspx.@__initialized == false)) {
                // Six paths: this page and its code file, plus both nested master pages and their
                // code files, so the page is tied to the whole master chain.
                dependencies = new string[6];
                dependencies[0] = "~/Scanning/Echo/RelayConfiguration.aspx";
                dependencies[1] = "~/main.master";
                dependencies[2] = "~/main.master.cs";
                dependencies[3] = "~/Scanning/Scanning.master";
                dependencies[4] = "~/Scanning/Scanning.master.cs";
                dependencies[5] = "~/Scanning/Echo/RelayConfiguration.aspx.cs";
                global::ASP.scanning_echo_relayconfiguration_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.scanning_echo_relayconfiguration_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent1(System.Web.UI.Control __ctrl) {
            // Rendering goes through a delegate, so the head markup is written straight to the
            // writer rather than built as child controls.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent1));
        }
        
        /// <summary>
        /// Writes the HeadContent section: stylesheet link, inline CSS, and the script holding the
        /// license gate, the change and click handlers and the status polling loop.
        /// </summary>
        private void __RenderContent1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    <link rel=\"stylesheet\" href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("css/echo.css?");
            // The web version is HTML-encoded and appended as the stylesheet's query string, so a
            // new version yields a different URL.
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\">\r\n    <style type=\"text/css\">\r\n        .disabledbutton {\r\n            pointer-events: none;\r\n            opacity: 0.4;\r\n        }\r\n\r\n        #contentSite {\r\n            margin-left: ");
            // The content margin follows the navigation width plus 10 pixels; for example, a width
            // of 200 gives margin-left: 210px.
            __w.Write(System.Web.HttpUtility.HtmlEncode((LS.General.GetNavigationLeftWidth() + 10)));
            __w.Write("px;\r\n        }\r\n    </style>\r\n    <script type=\"text/javascript\">\r\n\r\n        function featureNotAllowed() {\r\n            ");
            // Picks the body of featureNotAllowed: with a non-Ok license it shows an alert and
            // returns undefined, which is falsy, so every handler guarded by it skips its post;
            // with an Ok license it returns true.
            if ((License.Status != LS.LicenseStatus.Ok)) {
                __w.Write("\r\n            CustomAlert(\"This feature is disabled for your license type.\", \"Warning\", \"warning\");\r\n            ");
            }
            else {
                __w.Write(" return true; ");
            }
            __w.Write("\r\n        }\r\n        var pollingValidation = false;\r\n        \r\n        $(document).ready(function () {\r\n            ");
            // With a non-Ok license the settings area gets disabledbutton, which greys it out and
            // blocks pointer events; the markup is still rendered.
            if ((License.Status != LS.LicenseStatus.Ok)) {
                __w.Write("\r\n            $(\"#legacyDiv\").addClass(\"disabledbutton\");\r\n            ");
            }
            // On load, the relay nav link is marked active, and if the checkbox was rendered
            // checked the first poll is scheduled 15 seconds later. The checkbox change handler
            // posts EnableRelay with the new checked state, then calls startRelayPolling.
            __w.Write("\r\n\r\n\r\n\r\n            $(\"#navigationLeft a#echoremoteconfig\").addClass(\'active\');\r\n            if ($(\'#enableRelay\').prop(\'checked\'))\r\n                window.pollingRelay = setTimeout(pollValidation, 15000);\r\n        });\r\n\r\n        $(document).on(\'change\', \'#enableRelay\', function (e) {\r\n            if (featureNotAllowed()) {\r\n                var enabled = $(this).is(\":checked\");\r\n                $.post(\'");
            __w.Write(LS.General.PathPrefix());
            // The server select exists only when more than one scan server row was rendered, so
            // with a single server this handler never fires.
            __w.Write("Scanning/Echo/EchoActions.aspx?action=EnableRelay&enabled=\' + enabled, function () {\r\n                    startRelayPolling();\r\n                });          \r\n            }\r\n        });\r\n\r\n        $(document).on(\'change\', \'#echoCommunicationServer\', function (e) {\r\n            if (featureNotAllowed()) {\r\n                var server = $(this).val();\r\n                $.post(\'");
            __w.Write(LS.General.PathPrefix());
            // The override link asks for confirmation; on yes it shows the wait block, clears and
            // hides the error, override and success blocks, then posts OverrideRelayAccess with no
            // callback, leaving the next scheduled poll to report the result.
            __w.Write("Scanning/Echo/EchoActions.aspx?action=ChangeRelayCommunicationServer&server=\' + server, function () {\r\n                    startRelayPolling();\r\n                });\r\n            }\r\n        });\r\n\r\n        $(document).on(\'click\', \'#overrideLink\', function () {\r\n            CustomConfirmdialog(\'If you proceed the other installation using your license key will no longer have access to the relay server. Are you sure?\', function (cont) {\r\n                if (cont) {\r\n                    $(\"#relayWaitMessage\").show();\r\n                    $(\"#relayErrorMessageBlock\").hide();\r\n                    $(\"#relayErrorMessage\").text(\"\");\r\n                    $(\"#overrideMessage\").hide();\r\n                    $(\"#echoSuccessMessage\").hide();\r\n                    $.post(\'");
            __w.Write(LS.General.PathPrefix());
            // startRelayPolling disables the checkbox first. When it is checked and no poll is in
            // flight, it cancels the timer stored in window.pollingRelay and polls at once. When
            // it is unchecked, it hides every status block instead; the checkbox stays disabled
            // until a later poll re-enables it.
            __w.Write("Scanning/Echo/EchoActions.aspx?action=OverrideRelayAccess\');\r\n                }\r\n                else return false;\r\n            });\r\n        });\r\n\r\n        function startRelayPolling() {\r\n            $(\'#enableRelay\').attr(\'disabled\', true);\r\n            if ($(\'#enableRelay\').prop(\'checked\')) {\r\n                if (!pollingValidation) {\r\n                    clearTimeout(window.pollingRelay);\r\n                    pollValidation();\r\n                }\r\n            } else {\r\n                $(\"#relayWaitMessage\").hide();\r\n                $(\"#overrideMessage\").hide();\r\n                $(\"#relayErrorMessageBlock\").hide();\r\n                $(\"#relayErrorMessage\").text(\"\");\r\n                $(\"#echoSuccessMessage\").hide();\r\n            }\r\n        }\r\n\r\n        function pollValidation() {\r\n            pollingValidation = true;\r\n            $.post(\'");
            __w.Write(LS.General.PathPrefix());
            // Each poll sets the checkbox from the reply. requestingValidation is true while
            // validation, override or an override offer is pending. The error shows only with a
            // message and a pending request. Wait shows while a request is pending without a
            // message, and the override link when one is offered with a message. Success shows
            // when nothing is pending and the relay is checked. For example, enabled with no
            // requests and message "Access granted" shows success, while "Timeout" is forced into
            // the error block by the final check. The next poll is always scheduled, and the
            // checkbox is re-enabled only once the wait block is hidden.
            __w.Write("Scanning/Echo/EchoActions.aspx?action=GetRelayStatus\', function (data) {\r\n                data = JSON.parse(data);\r\n\r\n                $(\"#enableRelay\").prop(\"checked\", data.ReturnValues.enabled);\r\n\r\n                var kbText = \" Review <a href=\'https://www.kb-docs.example/knowledgebase/the-relay-could-not-be-contacted/\' target=\'_blank\'>this knowledge base article</a> for troubleshooting tips.\";\r\n                var requestingValidation = data.ReturnValues.requestValidation || data.ReturnValues.requestOverride || data.ReturnValues.overrideAvailable;\r\n\r\n                //error\r\n                if (!data.ReturnValues.relayErrorMessage || !requestingValidation) {\r\n                    $(\"#relayErrorMessageBlock\").hide();\r\n                } else {\r\n                    $(\"#relayErrorMessage\").html(data.ReturnValues.relayErrorMessage + kbText);\r\n                    $(\"#relayErrorMessageBlock\").show();\r\n                }\r\n\r\n                //wait\r\n                if ((data.ReturnValues.requestValidation || data.ReturnValues.requestOverride) && !data.ReturnValues.relayErrorMessage) {\r\n                    $(\"#relayWaitMessage\").show();\r\n                } else {\r\n                    $(\"#relayWaitMessage\").hide();\r\n                }\r\n\r\n                //override\r\n                if (data.ReturnValues.overrideAvailable && data.ReturnValues.relayErrorMessage) {\r\n                    $(\"#overrideMessage\").show();\r\n                    $(\'#enableRelay\').attr(\'disabled\', true);\r\n                } else {\r\n                    $(\"#overrideMessage\").hide();\r\n                }\r\n\r\n                //success\r\n                if (!requestingValidation && $(\'#enableRelay\').prop(\'checked\')) {\r\n                    $(\"#echoSuccessMessage span\").text(data.ReturnValues.relayErrorMessage);\r\n                    $(\"#echoSuccessMessage\").show();\r\n                } else {\r\n                    $(\"#echoSuccessMessage\").hide();\r\n                }\r\n\r\n                if (data.ReturnValues.agentKey) {\r\n                    $(\"#agentKey\").text(data.ReturnValues.agentKey);\r\n                }\r\n\r\n                if ((data.ReturnValues.enabled && data.ReturnValues.relayErrorMessage && data.ReturnValues.relayErrorMessage.indexOf(\"granted\") == -1)\r\n                    || (!data.ReturnValues.enabled && data.ReturnValues.relayErrorMessage)) {\r\n                    $(\"#echoSuccessMessage\").hide();\r\n                    $(\"#relayErrorMessageBlock\").show();\r\n                    $(\"#relayErrorMessage\").html(data.ReturnValues.relayErrorMessage + kbText);\r\n                }\r\n\r\n                setTimeout(pollValidation, 15000);\r\n                pollingValidation = false;\r\n                if ($(\"#relayWaitMessage\").css(\'display\') == \"none\") {\r\n                    $(\'#enableRelay\').attr(\'disabled\', false);\r\n                }\r\n            });\r\n        }\r\n    </script>\r\n    <title>Relay Configuration</title>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent2(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent2));
        }
        
        /// <summary>
        /// Writes the MainContent section: title bar, license error, info box and, when a
        /// configuration exists outside preview, the relay form whose element ids the head script
        /// drives.
        /// </summary>
        private void __RenderContent2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    <div id=\"relayConfigurationPanel\">\r\n        ");
            System.Web.UI.HtmlTextWriter __w1;
            __w1 = __w;
            // Title bar settings, including a help link and the attribute value that tests use to
            // locate the title; the control is then written into the output at this point.
            LS.CustomControls.LsConfigBarControl InstanceConfigBarControl = new LS.CustomControls.LsConfigBarControl();
            InstanceConfigBarControl.Title = "Relay Configuration";
            InstanceConfigBarControl.OnlineHelp = "https://www.kb-docs.example/knowledgebase/lsagent/";
            InstanceConfigBarControl.CustomStyle = "padding-left: 15px;";
            InstanceConfigBarControl.CypressAttribute = "scanning-cloudrelayconfigurationtitle";
            InstanceConfigBarControl.Top = true;
            __w1.Write(InstanceConfigBarControl);
            __w.Write("\r\n\r\n        <div style=\"margin-left: 10px;\">\r\n            ");
            // Server.Execute runs FeatureError.aspx inside this request and inserts its output
            // here, passing the feature's integer value; the form below is still rendered.
            if ((License.Status != LS.LicenseStatus.Ok)) {
                this.Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + ((int)(LS.LicenseFeatures.RelayConfiguration)).ToString());
            }
            __w.Write("\r\n        </div>\r\n        <div class=\"panelBody\" style=\"margin: 25px; font-size: 12px;\" id=\"legacyDiv\">\r\n            <div class=\"infoBlock\">\r\n                <table>\r\n                    <tr>\r\n                        <td>\r\n                            <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/lightbulb_new.png\" alt=\"info\" /></td>\r\n                        <td>The relay service temporarily stores all <b>LsAgent</b> scans that can\'t be sent directly to your Miletra scanningserver. Every 60 minutes the scanningservice will pick up these scans. The relay service is useful for devices that leave your company network.</td>\r\n                    </tr>\r\n                </table>\r\n            </div>\r\n            <div class=\"panelBody\" style=\"margin: 25px; font-size: 12px;\" id=\"legacyDiv\">\r\n                ");
            // The form is rendered only when a relay configuration exists and the install is not a
            // preview; otherwise one of two explanatory messages takes its place.
            if (((ViewModel.RelayConfig != null) 
                        && (LS.PreviewTrialChecker.IsPreview == false))) {
                __w.Write("\r\n\r\n                    <table style=\"border-spacing: 7px;\">\r\n                        <tr>\r\n                            <td style=\"padding-right: 25px;\">Relay Authentication Key</td>\r\n                            <td>\r\n                                <span style=\"color: var(--text-muted-cool); font-style: italic\" id=\"agentKey\">");
                // A present AgentKey is shown encoded; otherwise a hint appears. The client later
                // replaces this span's text whenever a poll returns a key.
                __w.Write(System.Web.HttpUtility.HtmlEncode((ViewModel.RelayConfig.AgentKey != null ? (object)ViewModel.RelayConfig.AgentKey.GetValueOrDefault() : "Enable the relay to receive an authentication key.")));
                __w.Write("</span>\r\n                            </td>\r\n                        </tr>\r\n                        ");
                // The server choice is offered only when more than one scan server row exists;
                // with zero or one row no select is rendered.
                if ((ViewModel.Scanservers.Rows.Count > 1)) {
                    __w.Write("\r\n                        <tr>\r\n                            <td style=\"padding-right: 25px;\">\r\n                                <label>Relay Synchronization Server</label>\r\n                            </td>\r\n                            <td>\r\n                                <select id=\"echoCommunicationServer\" class=\"stylish\">\r\n\r\n                                    ");
                    foreach (System.Data.DataRow item in ViewModel.Scanservers.Rows) {
                        __w.Write("\r\n                                    <option value=\"");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(item["Servername"]));
                        __w.Write("\" ");
                        // Plain string equality is ordinal and case-sensitive, so the stored
                        // server name must match the row's Servername exactly to be preselected.
                        if ((ViewModel.RelayConfig.ServerName == item["Servername"].ToString())) {
                            __w.Write("selected=\"selected\"\r\n                                        ");
                        }
                        __w.Write(">\r\n                                        ");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(item["Servername"]));
                        __w.Write("\r\n                                            </option>\r\n                                    ");
                    }
                    __w.Write("\r\n                                </select>\r\n                            </td>\r\n                        </tr>\r\n                        ");
                }
                __w.Write("\r\n                        <tr>\r\n                            <td style=\"padding-right: 25px;\">\r\n                                <label for=\"enableRelay\">Enable Relay Service</label>\r\n                            </td>\r\n                            <td>\r\n                                <input type=\"checkbox\" name=\"onoffswitch\" id=\"enableRelay\" ");
                // The checkbox starts checked only when Enabled equals true, which also decides
                // whether the head script schedules its first poll.
                if ((ViewModel.RelayConfig.Enabled == true)) {
                    __w.Write("checked=\"checked\" ");
                }
                __w.Write(" style=\"margin: 0\" />\r\n                            </td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td style=\"padding-right: 25px;\">Sync Interval</td>\r\n                            <td><span style=\"color: var(--text-muted-cool);\">60 Minutes</span></td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td colspan=\"2\" style=\"padding: 0\">\r\n                                <div id=\"relayWaitMessage\" style=\"margin: 9px 0; ");
                // Wait starts hidden when there is a message or when neither validation nor
                // override is pending, the same rule pollValidation applies later.
                if (((string.IsNullOrWhiteSpace(ViewModel.RelayConfig.RelayErrorMessage) == false) 
                            || ((ViewModel.RelayConfig.RequestValidation == false) 
                            && (ViewModel.RelayConfig.RequestOverride == false)))) {
                    __w.Write("display: none; ");
                }
                __w.Write("\">\r\n                                    <img class=\"loadingGif\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/loading.gif\" alt=\"loading\" width=\"16\" height=\"16\" style=\"vertical-align: middle; margin-right: 5px;\" />\r\n                                    <span style=\"color: #ff9612; vertical-align: middle\">Requesting relay access. This might take a few moments.</span>\r\n                                </div>\r\n                                <div id=\"relayErrorMessageBlock\" class=\"rred\" style=\"margin: 9px 0; font-weight: bold; vertical-align: middle; ");
                // The error block starts hidden when the message is blank, or when no override is
                // offered and neither validation nor override is pending.
                if (((string.IsNullOrWhiteSpace(ViewModel.RelayConfig.RelayErrorMessage) == true) 
                            || ((ViewModel.RelayConfig.OverrideAvailable == false) 
                            && ((ViewModel.RelayConfig.RequestValidation == false) 
                            && (ViewModel.RelayConfig.RequestOverride == false))))) {
                    __w.Write("display: none; ");
                }
                __w.Write("\">\r\n                                    <img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/exclamation-mark.png\" width=\"16\" height=\"16\" style=\"vertical-align: middle\" /><span style=\"margin-left: 7px; vertical-align: middle;\" id=\"relayErrorMessage\">");
                __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.RelayConfig.RelayErrorMessage));
                __w.Write(" Review <a href=\"https://www.kb-docs.example/knowledgebase/the-relay-could-not-be-contacted/\" target=\"_blank\">this knowledge base article</a> for troubleshooting tips.</span>\r\n                                </div>\r\n                                <div id=\"overrideMessage\" style=\"margin: 9px 0; ");
                // The override link starts visible only when a message exists and an override is
                // offered.
                if (((string.IsNullOrWhiteSpace(ViewModel.RelayConfig.RelayErrorMessage) == true) 
                            || (ViewModel.RelayConfig.OverrideAvailable == false))) {
                    __w.Write("display: none; ");
                }
                __w.Write("\">\r\n                                    <span style=\"vertical-align: middle\">\r\n                                        <img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/swap.png\" width=\"16\" height=\"16\" style=\"vertical-align: middle\" /><a id=\"overrideLink\" style=\"color: #0084B4; vertical-align: middle; margin-left: 7px; cursor: pointer\">Override Relay Access</a></span>\r\n                                </div>\r\n                                <div id=\"echoSuccessMessage\" style=\"margin: 9px 0; ");
                // Success starts visible only when enabled, with a message containing "granted"
                // (case-sensitive), and nothing pending. The blank check comes before Contains, so
                // short-circuiting keeps a null message from reaching Contains.
                if (((ViewModel.RelayConfig.Enabled == false) 
                            || (string.IsNullOrWhiteSpace(ViewModel.RelayConfig.RelayErrorMessage) == true) 
                            || (ViewModel.RelayConfig.RelayErrorMessage.Contains("granted") == false) 
                            || ((ViewModel.RelayConfig.OverrideAvailable == true) 
                            || ((ViewModel.RelayConfig.RequestValidation == true) 
                            || (ViewModel.RelayConfig.RequestOverride == true))))) {
                    __w.Write("display: none; ");
                }
                __w.Write("\">\r\n                                    <img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/check-circle.png\" width=\"16\" height=\"16\" style=\"vertical-align: middle; margin-right: 5px;\" />\r\n                                    <span style=\"vertical-align: middle; color: var(--text-success);\">");
                __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.RelayConfig.RelayErrorMessage));
                __w.Write("</span>\r\n                                </div>\r\n                            </td>\r\n                        </tr>\r\n                    </table>\r\n            ");
            }
            else {
                // Preview takes priority in the message, so a preview install with no
                // configuration still sees the preview notice.
                if ((LS.PreviewTrialChecker.IsPreview == true)) {
                    __w.Write(" \r\n                Relay configuration cannot be manipulated in preview.\r\n            ");
                }
                else {
                    __w.Write(" \r\n                No relay configuration found to display.\r\n            ");
                }
            }
            __w.Write("\r\n            </div>\r\n        </div>\r\n    </div>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(scanning_echo_relayconfiguration_aspx __ctrl) {
            // Sets the master page and disables view state; the HeadContent and MainContent keys
            // must match content placeholders in the master for the two sections to appear.
            this.Title = "";
            this.MasterPageFile = "~/Scanning/Scanning.master";
            this.EnableViewState = false;
            this.InitializeCulture();
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            AddWrappedFileDependencies(global::ASP.scanning_echo_relayconfiguration_aspx.@__fileDependencies);
            // Turns on request validation so that reading the request's input collections
            // validates them.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Returns a fixed value for this page type.
            return 1126828935;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Processing is left entirely to the base page implementation.
            base.ProcessRequest(context);
        }
    }
}
