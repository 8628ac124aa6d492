<%@ Page Title="" Language="C#" MasterPageFile="~/Scanning/Scanning.master" AutoEventWireup="true" CodeFile="RelayConfiguration.aspx.cs" Inherits="Scanning_Echo_RemoteServiceConfiguration" EnableViewState="false" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.Enums" %>
<%@ Import Namespace="LS.CustomControls" %>
<asp:Content ContentPlaceHolderID="HeadContent" runat="server">
    <link rel="stylesheet" href="<%= LS.General.PathPrefix() %>css/echo.css?<%= HttpUtility.HtmlEncode(LS.General.GetWebversion(false)) %>">
    <style type="text/css">
        .disabledbutton {
            pointer-events: none;
            opacity: 0.4;
        }

        #contentSite {
            margin-left: <%= HttpUtility.HtmlEncode(General.GetNavigationLeftWidth() + 10) %>px;
        }
    </style>
    <script nonce="<%= HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce())%>" type="text/javascript">

        function featureNotAllowed() {
            <% if (License.Status != LicenseStatus.Valid) { %>
            CustomAlert("This feature is disabled for your license type.", "Warning", "warning");
            <%} else {%> return true; <%} %>
        }
        var pollingValidation = false;
        // A disable is a request: the scan server sets Enabled to false only after the Relay confirms it.
        var disableRequested = <%= ViewModel.RelayConfig != null && ViewModel.RelayConfig.RequestDisable ? "true" : "false" %>;
        var kbText = " Review <a href='https://docs.product.example/knowledgebase/the-relay-could-not-be-contacted/' target='_blank'>this knowledge base article</a> for troubleshooting tips.";

        $(document).ready(function () {
            <% if (License.Status != LicenseStatus.Valid) { %>
            $("#legacyDiv").addClass("disabledbutton");
            <%}%>



            $("#navigationLeft a#echoremoteconfig").addClass('active');
            if ($('#enableRelay').prop('checked') || disableRequested)
                window.pollingRelay = setTimeout(pollValidation, 15000);
        });

        $(document).on('change', '#enableRelay', function (e) {
            if (featureNotAllowed()) {
                var enabled = $(this).is(":checked");
                $(this).attr('disabled', true);
                disableRequested = !enabled;
                $.post('<%= LS.General.PathPrefix() %>Scanning/Echo/EchoActions.aspx?action=EnableRelay&enabled=' + enabled, function () {
                    startRelayPolling();
                });          
            }
        });

        $(document).on('change', '#echoCommunicationServer', function (e) {
            if (featureNotAllowed()) {
                var server = $(this).val();
                $.post('<%= LS.General.PathPrefix() %>Scanning/Echo/EchoActions.aspx?action=ChangeRelayCommunicationServer&server=' + server, function () {
                    startRelayPolling();
                });
            }
        });

        $(document).on('click', '#overrideLink', function () {
            CustomConfirmdialog('If you proceed the other installation using your license key will no longer have access to the relay server. Are you sure?', function (cont) {
                if (cont) {
                    $("#relayWaitMessage").show();
                    $("#relayErrorMessageBlock").hide();
                    $("#relayErrorMessage").text("");
                    $("#overrideMessage").hide();
                    $("#echoSuccessMessage").hide();
                    $.post('<%= LS.General.PathPrefix() %>Scanning/Echo/EchoActions.aspx?action=OverrideRelayAccess');
                }
                else return false;
            });
        });

        // The retry sends the same request as turning the toggle off.
        $(document).on('click', '#retryDisableLink', function () {
            if (featureNotAllowed()) {
                showDisableState('Pending');
                $.post('<%= LS.General.PathPrefix() %>Scanning/Echo/EchoActions.aspx?action=EnableRelay&enabled=false', function () {
                    startRelayPolling();
                });
            }
        });

        function startRelayPolling() {
            $('#enableRelay').attr('disabled', true);
            if ($('#enableRelay').prop('checked') || disableRequested) {
                if (disableRequested) showDisableState('Pending');
                if (!pollingValidation) {
                    clearTimeout(window.pollingRelay);
                    pollValidation();
                }
            } else {
                $("#relayWaitMessage").hide();
                $("#overrideMessage").hide();
                $("#relayErrorMessageBlock").hide();
                $("#relayErrorMessage").text("");
                $("#echoSuccessMessage").hide();
            }
        }

        // Until the scan server confirms the disable, the toggle shows the user's choice and stays locked.
        // A failed attempt shows the error and a retry; the relay is still enabled on the Relay.
        function showDisableState(state, message) {
            $("#enableRelay").prop("checked", false).attr('disabled', true);
            $("#relayLockInfo").show();
            $("#relayWaitMessage").hide();
            $("#overrideMessage").hide();
            $("#echoSuccessMessage").hide();
            if (state === 'Failed') {
                $("#relayDisableWaitMessage").hide();
                // The message can come from the licence service behind the Relay, so it is written as text.
                $("#relayErrorMessage").text(message).append(kbText);
                $("#relayErrorMessageBlock").show();
                $("#retryDisableMessage").show();
            } else {
                $("#relayErrorMessageBlock").hide();
                $("#relayErrorMessage").text("");
                $("#retryDisableMessage").hide();
                $("#relayDisableWaitMessage").show();
            }
        }

        function pollValidation() {
            pollingValidation = true;
            $.post('<%= LS.General.PathPrefix() %>Scanning/Echo/EchoActions.aspx?action=GetRelayStatus', function (data) {
                data = JSON.parse(data);

                // A failed request carries no relay values. Keep the page as it is and ask again.
                if (data.Error) {
                    window.pollingRelay = setTimeout(pollValidation, 15000);
                    pollingValidation = false;
                    return;
                }

                // Checked by name: a failed request returns no disableState, and that is not a pending disable.
                var disableState = data.ReturnValues.disableState;
                if (disableState === 'Pending' || disableState === 'Failed') {
                    disableRequested = true;
                    showDisableState(disableState, data.ReturnValues.relayErrorMessage);
                    window.pollingRelay = setTimeout(pollValidation, 15000);
                    pollingValidation = false;
                    return;
                }

                $("#relayDisableWaitMessage").hide();
                $("#retryDisableMessage").hide();
                $("#relayLockInfo").hide();

                if (disableRequested) {
                    disableRequested = false;
                    if (data.ReturnValues.enabled === false) {
                        // The scan server confirmed the disable. Text left by a failed attempt before it is
                        // not the result, so the page shows a plain disabled relay, as it does after a reload.
                        $("#relayErrorMessageBlock").hide();
                        $("#relayErrorMessage").text("");
                        $("#enableRelay").prop("checked", false).attr('disabled', false);
                        clearTimeout(window.pollingRelay);
                        pollingValidation = false;
                        return;
                    }
                }

                $("#enableRelay").prop("checked", data.ReturnValues.enabled);

                var requestingValidation = data.ReturnValues.requestValidation || data.ReturnValues.requestOverride || data.ReturnValues.overrideAvailable;

                //error
                if (!data.ReturnValues.relayErrorMessage || !requestingValidation) {
                    $("#relayErrorMessageBlock").hide();
                } else {
                    $("#relayErrorMessage").text(data.ReturnValues.relayErrorMessage).append(kbText);
                    $("#relayErrorMessageBlock").show();
                }

                //wait
                if ((data.ReturnValues.requestValidation || data.ReturnValues.requestOverride) && !data.ReturnValues.relayErrorMessage) {
                    $("#relayWaitMessage").show();
                } else {
                    $("#relayWaitMessage").hide();
                }

                //override
                if (data.ReturnValues.overrideAvailable && data.ReturnValues.relayErrorMessage) {
                    $("#overrideMessage").show();
                    $('#enableRelay').attr('disabled', true);
                } else {
                    $("#overrideMessage").hide();
                }

                //success
                if (!requestingValidation && $('#enableRelay').prop('checked')) {
                    $("#echoSuccessMessage span").text(data.ReturnValues.relayErrorMessage);
                    $("#echoSuccessMessage").show();
                } else {
                    $("#echoSuccessMessage").hide();
                }

                if (data.ReturnValues.agentKey) {
                    $("#agentKey").text(data.ReturnValues.agentKey);
                }

                if ((data.ReturnValues.enabled && data.ReturnValues.relayErrorMessage && data.ReturnValues.relayErrorMessage.indexOf("granted") == -1)
                    || (!data.ReturnValues.enabled && data.ReturnValues.relayErrorMessage)) {
                    $("#echoSuccessMessage").hide();
                    $("#relayErrorMessageBlock").show();
                    $("#relayErrorMessage").text(data.ReturnValues.relayErrorMessage).append(kbText);
                }

                // Tracked, so starting a poll from the toggle cancels this one instead of running beside it.
                window.pollingRelay = setTimeout(pollValidation, 15000);
                pollingValidation = false;
                if ($("#relayWaitMessage").css('display') == "none") {
                    $('#enableRelay').attr('disabled', false);
                }
            });
        }
    </script>
    <title>Relay Configuration</title>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="relayConfigurationPanel">
        <%= new LsConfigBarControl() { Title = "Relay Configuration", OnlineHelp = "https://docs.product.example/knowledgebase/lsagent/", CustomStyle = "padding-left: 15px;", CypressAttribute = "scanning-cloudrelayconfigurationtitle", Top = true } %>

        <div style="margin-left: 10px;">
            <% if (License.Status != LicenseStatus.Valid)
                {
                    this.Server.Execute(General.PathPrefix() + "FeatureError.aspx?feature=" + (int)LsFeatureFunction.Relay);
                }%>
        </div>
        <div class="panelBody" style="margin: 25px; font-size: 12px;" id="legacyDiv">
            <div class="infoBlock">
                <table>
                    <tr>
                        <td>
                            <img src="<%= LS.General.PathPrefix()%>images/lightbulb_new.png" alt="info" /></td>
                        <td>The relay service temporarily stores all <b>LsAgent</b> scans that can't be sent directly to your Miletra scanningserver. Every 60 minutes the scanningservice will pick up these scans. The relay service is useful for devices that leave your company network.</td>
                    </tr>
                </table>
            </div>
            <div class="panelBody" style="margin: 25px; font-size: 12px;" id="legacyDiv">
                <% if (ViewModel.RelayConfig != null && !PreviewTrialChecker.IsPreview)
                    {
                        LsAgentRelayDisableState disableState = ViewModel.RelayConfig.GetDisableState();
                %>

                    <table style="border-spacing: 7px;">
                        <tr>
                            <td style="padding-right: 25px;">Relay Authentication Key</td>
                            <td>
                                <span style="color: var(--text-muted-cool); font-style: italic" id="agentKey"><%= HttpUtility.HtmlEncode(ViewModel.RelayConfig.AgentKey != null ? ViewModel.RelayConfig.AgentKey.Value.ToString() : "Enable the relay to receive an authentication key.") %></span>
                            </td>
                        </tr>
                        <% if (ViewModel.Scanservers.Rows.Count > 1)
                            {%>
                        <tr>
                            <td style="padding-right: 25px;">
                                <label>Relay Synchronization Server</label>
                            </td>
                            <td>
                                <select id="echoCommunicationServer" class="stylish">

                                    <% foreach (System.Data.DataRow row in ViewModel.Scanservers.Rows)
                                        {%>
                                    <option value="<%= HttpUtility.HtmlEncode(row["Servername"]) %>" <%if (ViewModel.RelayConfig.ServerName == row["Servername"].ToString())
                                                                                { %>selected="selected"
                                        <% } %>>
                                        <%= HttpUtility.HtmlEncode(row["Servername"]) %>
                                            </option>
                                    <% } %>
                                </select>
                            </td>
                        </tr>
                        <% } %>
                        <tr>
                            <td style="padding-right: 25px;">
                                <label for="enableRelay">Enable Relay Service</label>
                            </td>
                            <td>
                                <input type="checkbox" name="onoffswitch" id="enableRelay" class="customswitch" <%if (ViewModel.RelayConfig.Enabled && disableState == LsAgentRelayDisableState.None) { %>checked="checked" <% } %><%if (disableState != LsAgentRelayDisableState.None) { %>disabled="disabled" <% } %> style="margin: 0" />
                                <img id="relayLockInfo" class="infoImageBalloon" src="<%= LS.General.PathPrefix() %>images/unknown16.png" alt="" width="14" height="14" style="cursor: help; vertical-align: middle; margin-left: 6px; <%if (disableState == LsAgentRelayDisableState.None) { %>display: none; <% } %>" rel="1The relay stays enabled until the scan server confirms the disable with the Relay. The toggle unlocks when that happens." />
                            </td>
                        </tr>
                        <tr>
                            <td style="padding-right: 25px;">Sync Interval</td>
                            <td><span style="color: var(--text-muted-cool);">60 Minutes</span></td>
                        </tr>
                        <tr>
                            <td colspan="2" style="padding: 0">
                                <div id="relayWaitMessage" style="margin: 9px 0; <% if (disableState != LsAgentRelayDisableState.None || !string.IsNullOrWhiteSpace(ViewModel.RelayConfig.RelayErrorMessage) || (!ViewModel.RelayConfig.RequestValidation && !ViewModel.RelayConfig.RequestOverride)) { %>display: none; <% } %>">
                                    <img class="loadingGif" src="<%= LS.General.PathPrefix()%>images/loading.gif" alt="loading" width="16" height="16" style="vertical-align: middle; margin-right: 5px;" />
                                    <span style="color: #ff9612; vertical-align: middle">Requesting relay access. This might take a few moments.</span>
                                </div>
                                <div id="relayDisableWaitMessage" style="margin: 9px 0; <% if (disableState != LsAgentRelayDisableState.Pending) { %>display: none; <% } %>">
                                    <img class="loadingGif" src="<%= LS.General.PathPrefix()%>images/loading.gif" alt="loading" width="16" height="16" style="vertical-align: middle; margin-right: 5px;" />
                                    <span style="color: #ff9612; vertical-align: middle">Disabling relay access. This might take a few moments.</span>
                                </div>
                                <div id="relayErrorMessageBlock" class="rred" style="margin: 9px 0; font-weight: bold; vertical-align: middle; <% if (disableState == LsAgentRelayDisableState.Pending || (disableState == LsAgentRelayDisableState.None && (string.IsNullOrWhiteSpace(ViewModel.RelayConfig.RelayErrorMessage) || (!ViewModel.RelayConfig.OverrideAvailable && !ViewModel.RelayConfig.RequestValidation && !ViewModel.RelayConfig.RequestOverride)))) { %>display: none; <% } %>">
                                    <img src="<%= LS.General.PathPrefix()%>images/exclamation-mark.png" width="16" height="16" style="vertical-align: middle" /><span style="margin-left: 7px; vertical-align: middle;" id="relayErrorMessage"><%= HttpUtility.HtmlEncode(ViewModel.RelayConfig.RelayErrorMessage) %> Review <a href="https://docs.product.example/knowledgebase/the-relay-could-not-be-contacted/" target="_blank">this knowledge base article</a> for troubleshooting tips.</span>
                                </div>
                                <div id="retryDisableMessage" style="margin: 9px 0; <% if (disableState != LsAgentRelayDisableState.Failed) { %>display: none; <% } %>">
                                    <span style="vertical-align: middle">
                                        <img src="<%= LS.General.PathPrefix()%>images/refresh.png" width="16" height="16" style="vertical-align: middle" /><a id="retryDisableLink" style="color: #0084B4; vertical-align: middle; margin-left: 7px; cursor: pointer">Retry disabling the relay now</a></span>
                                </div>
                                <div id="overrideMessage" style="margin: 9px 0; <% if (disableState != LsAgentRelayDisableState.None || string.IsNullOrWhiteSpace(ViewModel.RelayConfig.RelayErrorMessage) || !ViewModel.RelayConfig.OverrideAvailable) { %>display: none; <% } %>">
                                    <span style="vertical-align: middle">
                                        <img src="<%= LS.General.PathPrefix()%>images/swap.png" width="16" height="16" style="vertical-align: middle" /><a id="overrideLink" style="color: #0084B4; vertical-align: middle; margin-left: 7px; cursor: pointer">Override Relay Access</a></span>
                                </div>
                                <div id="echoSuccessMessage" style="margin: 9px 0; <% if (disableState != LsAgentRelayDisableState.None || !ViewModel.RelayConfig.Enabled || string.IsNullOrWhiteSpace(ViewModel.RelayConfig.RelayErrorMessage) || !ViewModel.RelayConfig.RelayErrorMessage.Contains("granted") || ViewModel.RelayConfig.OverrideAvailable || ViewModel.RelayConfig.RequestValidation || ViewModel.RelayConfig.RequestOverride) { %>display: none; <% } %>">
                                    <img src="<%= LS.General.PathPrefix()%>images/check-circle.png" width="16" height="16" style="vertical-align: middle; margin-right: 5px;" />
                                    <span style="vertical-align: middle; color: var(--text-success);"><%= HttpUtility.HtmlEncode(ViewModel.RelayConfig.RelayErrorMessage) %></span>
                                </div>
                            </td>
                        </tr>
                    </table>
            <% }
                    else if (PreviewTrialChecker.IsPreview)
                    {%> 
                Relay configuration cannot be manipulated in preview.
            <%}
                    else
                    { %> 
                No relay configuration found to display.
            <%} %>
            </div>
        </div>
    </div>
</asp:Content>
