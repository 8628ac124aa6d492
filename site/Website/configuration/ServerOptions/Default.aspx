<%@ Page Title="" Language="C#" MasterPageFile="~/configuration/Config.master" AutoEventWireup="true"
    Inherits="Configuration_Serveroptions_Default"
    ResponseEncoding="utf-8" ValidateRequest="false" EnableViewState="false" EnableEventValidation="false" %>
<%-- WR-9: 102's markup; its user controls (.ascx, not in the first commit) are written out as the LS.CustomControls classes they render --%>

<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" runat="server">
    <title>Server Options | Configuration</title>
    <style type="text/css">
        <% if (MigrateToNetworkDiscovery) { %> 
            #disableAssetRecognition, #enableAssetRecognition, #disableWarrantyScanning, #enableWarrantyScanning, .warrantyAction {
                <%--Disables hyperlinks and buttons--%>
                pointer-events: none; 
            }
        <% } %>
        input:disabled, input:disabled + label {
            color: var(--border-neutral);
        }
        #invalidWarrantySerials span {
            display: inline-block;
            overflow: hidden;
            text-overflow: ellipsis;
        }
    </style>
    <script type="text/javascript">

        var server = "<%=HttpUtility.HtmlEncode(ServerName) %>";
        var firstLoad = true;
        var sourceCheckboxId = "";
        var serverCount = "<%=HttpUtility.HtmlEncode(Servers.Count)%>";

        $(document).ready(function () {
            HideLoading();
            $("#configcont").css("margin-top", (parseInt($("#selectserverd").height()) - 20) + 'px');

            //set menu act
            $("#navigationLeft a#serveroptions").addClass("active");
            $("#serveroptionstblleft a").filter(function () {
                return $(this).text().indexOf(server) >= 0;
            }).first().addClass("active");

            $("#<%=proxyPassword.ClientID %>").prop("value", "*****");
            $("#<%=proxyPassword.ClientID %>").on("focus", function (event) {
                this.value = "";
            });

            checkOrcheckboxes();

            <% if (!MigrateToNetworkDiscovery) { %>
                chkScanLogBoxes();
                CheckDisabledADOptions();
                CheckDisabledRenameDetection();
                <% if (Miletra.FeatureToggles.FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled) { %>
                     CheckDisabledAzureAdOptions();
                <% } %>
            <% } %>

            var form = $("#<%=Page.Form.ClientID%>");
            form.validate({ errorLabelContainer: "#FrmValError" });

            setTimeout(warrantyApiKeysRefresh, 10000);

            $(document).on('change', '#<%=Page.Form.ClientID%> input', function (eventObject) {
                if ($(this).parent().hasClass("OR") || $(this).prop("id") == "<%=DELCOMP.ClientID %>") {
                    var id = eventObject.target.id;
                    if ($("#" + id).prop("checked") && (id.indexOf("RM") != -1 || id.indexOf("DEL") != -1 || id.indexOf("EVUptime") != -1
                        || id == "<%= RemoveNotFoundAzureAdDevices.ClientID %>" || id == "<%= RemoveDisabledAzureAdDevices.ClientID %>")) {

                        sourceCheckboxId = id;
                        var text = "Are you sure you want to set this value to remove?";
                        if ($(this).prop("id") == "<%=DELCOMP.ClientID %>") text = "Are you sure you want to set this value to 'Permanently delete'?";

                        CustomConfirmdialog(text, function (data) {
                            if (data) {
                                checkOrcheckboxes();
                                if (sourceCheckboxId === "<%=RMDICOMP.ClientID %>") CheckDisabledADOptions();
                                <% if (Miletra.FeatureToggles.FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled) { %>
                                    if (sourceCheckboxId === "<%= RemoveDisabledAzureAdDevices.ClientID %>") CheckDisabledAzureAdOptions();
                                <% } %>
                                postform();
                            }
                            else {
                                $("#" + id).prop("checked", false);
                            }
                            sourceCheckboxId = "";
                        });

                    } else {
                        checkOrcheckboxes();
                        if ($(this).prop("id") === "<%=RMDICOMP.ClientID%>" || $(this).prop("id") === "<%=SADDCOMP.ClientID%>") {
                            CheckDisabledADOptions();
                        }
                        postform();
                    }
                } else if ($(this).prop("id") == "<%=enableProxyAuth.ClientID %>" || $(this).prop("id") == "<%=enableProxy.ClientID %>" || $(this).prop("id") == "<%=NonActiveAssetRadarComp.ClientID %>" || $(this).prop("id") == "<%=DelAssetRadarComp.ClientID %>"
                        || $(this).prop("id") == "<%=MAKEACTIVE.ClientID %>" || $(this).prop("id") == "<%=MAKEACTIVEINDIRECT.ClientID %>") {
                    checkOrcheckboxes();
                    postform();
                } else if ($(this).prop("id") == "<%=KEEPSCANLOGS.ClientID %>" || $(this).prop("id") == "<%=DELETESCANLOGS.ClientID %>") {
                    chkScanLogBoxes();
                    postform();
                }
                else if ($(this).prop("id") === "<%=renamedComputerDetection.ClientID%>") {
                    CheckDisabledRenameDetection();
                    postform();
                } else {
                    if ((($(this).prop("id") == "<%=IPscanThreads.ClientID %>" || $(this).prop("id") == "<%=ConcurrentThreads.ClientID %>" || $(this).prop("id") == "<%=MaxDeploymentThreads.ClientID %>") && parseInt($(this).val()) < 1 || $(this).val() == "")) {
                        postform();
                    }
                    else if ($(this).prop("id") == "<%=Listenport.ClientID%>" && (parseInt($(this).val()) < 1 || parseInt($(this).val()) > 65535) || $(this).val() == "") {
                        $(this).val(9524);
                        CustomAlert('The listen port is a number between 1 and 65535.', 'Error', 'error');
                        postform();
                    }
                    else if ($(this).prop("id") == "<%= RMDICOMP.ClientID %>"
                        || $(this).prop("id") == "<%= SADDCOMP.ClientID %>"
                        || $(this).prop('id') == "<%= SADDUSER.ClientID %>"
                        || $(this).prop('id') == "<%= RMDIUSER.ClientID %>") {
                        CheckDisabledADOptions();
                        postform();
                    }
                    else if (<%= Miletra.FeatureToggles.FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled.ToString().ToLower() %>
                        && ($(this).prop('id') == "<%= ScanDisabledAzureAdUsers.ClientID %>"
                        || $(this).prop('id') == "<%= RemoveDisabledAzureAdUsers.ClientID %>")) {

                        CheckDisabledAzureAdOptions();
                        postform();

                    }
                    else if ($(this).prop("id") == "<%= NumberOfDevicesToSetInterfaceAsUplink.ClientID %>") {
                        postform();
                    }
                    else postform();
                }
            });

            function postform() {
                setTimeout(effectivePost, 500);
            }

            function effectivePost() {
                form = $("#<%=Page.Form.ClientID%>");
                form.validate({ errorLabelContainer: "#FrmValError" });
                var isValid = form.valid();
                if (isValid) {// Save Dialog
                    setChksm();
                    var postParams = $("#<%=Page.Form.ClientID%>").serialize();
                    $.post("<%= LS.General.PathPrefix()%>Configuration/ServerOptions/Default.aspx?server=" + server, postParams)
                        .fail(function (data) { CustomAlert(data.responseText, "Error", "error"); })
                        .done(function () {
                            $("#<%=proxyPassword.ClientID %>").prop("value", "*****");
                            $.post("<%= LS.General.PathPrefix()%>Configuration/ServerOptions/ServerOptionsActions.aspx?action=testproxypasshash&servername=" + server, function (data2) {
                                data2 = JSON.parse(data2);
                                if (data2.Error) {
                                    CustomAlert(data2.Emsg, "Error", "error");
                                } else {
                                    if (data2.Emsg == "1") $('#proxyhashtd').html('');
                                    else $('#proxyhashtd').html('<span class="rred">Proxy server password and website hashes don\'t match<\/span>');
                                }
                            });
                        });
                } else {
                    return false;
                }
            }

            $(".delserver").on("click", function (event) {
                event.preventDefault();
                var element = this;
                var arrayOfErrors = new Array();
                if ($('#disableWarrantyScanning').parent().css('display') !== 'none') {
                    arrayOfErrors.push('<li><a id=\"gotowarranty\" href=\"#gotoWarrantyTracking\">Warranty tracking</a></li>');
                }
                if ($('#disableAssetRecognition').parent().css('display') !== 'none') {
                    arrayOfErrors.push('<li><a id=\"gotoassetrecognition\" href=\"#gotoAssetRecognition\">' + '<%=HttpUtility.HtmlEncode(Resources.Locale.AssetRadar)%>' + '</a></li>');
                }
                if (arrayOfErrors.length === 0) {
                    CustomConfirmdialog("Are you sure you want to delete this scan server?",
                        function(data) {
                            if (data) {
                                $.post(element.href,
                                    function(data) {
                                        data = JSON.parse(data);
                                        if (data.Error) {
                                            CustomAlert(data.Emsg, 'Error', 'error');
                                        }
                                        else window.location = "<%= LS.General.PathPrefix() %>Configuration/ServerOptions/";
                                    }).fail(function(data) {
                                    CustomAlert("An error occurred while removing the scan server from the database", "Error", "error");
                                });
                            }
                        });
                } else {
                    CustomAlert('This server is currently used for <ul>'+arrayOfErrors.join('')+'</ul>');
                }
            });

            $(document).on('click', '#gotoassetrecognition', function () {
                $('#DialogLoader2').parent().find('.ui-dialog-buttonset button:first-child').trigger('click');
                $('#disableAssetRecognition').effect('highlight', 2000);
            });

            $(document).on('click', '#gotowarranty', function () {
                $('#DialogLoader2').parent().find('.ui-dialog-buttonset button:first-child').trigger('click');
                $('#disableWarrantyScanning').effect('highlight', 2000);
            });

            $(".POST").on("click", function (event) {
                event.preventDefault();
                var dit = this;

                //show loading
                ShowLoading();
                $.post(dit.href, function (data) {
                    HideLoading(); //hideloading
                    CustomAlert(dit.rel, "Rescan added to queue!", "info");
                }).fail(function (data) {
                    HideLoading(); //hideloading
                    CustomAlert(data.responseText, "Error while saving!", "error");
                });
            });
        });

        function htmlEncode(str) {
            return String(str)
                .replace(/&/g, '&amp;')
                .replace(/"/g, '&quot;')
                .replace(/'/g, '&#39;')
                .replace(/</g, '&lt;')
                .replace(/>/g, '&gt;');
        }
        function ShowLoading() {
            $("#loadingDialog").show();
            $("#loadingDialog2").show();
        }
        function HideLoading() {
            $("#loadingDialog").hide();
            $("#loadingDialog2").hide();
        }
        function CheckDisabledADOptions() {
            <% if (!BlockInOnPrem.HasFlag(LS.Enums.BlockInOnPrem.BlockInOnPremDeviceGroup)) { %>
                $("#<%=RMDICOMP.ClientID %>").prop("checked") ? disableSADDCOMP() : enableSADDCOMP();
                $("#<%=SADDCOMP.ClientID %>").prop("checked") ? disableRMDICOMP() : enableRMDICOMP();
            <% } %>
            <% if (!BlockInOnPrem.HasFlag(LS.Enums.BlockInOnPrem.BlockInOnPremUser)) { %>
                $("#<%=RMDIUSER.ClientID %>").prop("checked") ? disableSADDUSER() : enableSADDUSER();
                $("#<%=SADDUSER.ClientID %>").prop("checked") ? disableRMDIUSER() : enableRMDIUSER();
            <% } %>
            window.firstLoad = false;
        }
        function disableSADDUSER() {
            $('#<%=SADDUSER.ClientID%>').prop('disabled', true);
        }

        function enableSADDUSER() {
            $('#<%=SADDUSER.ClientID%>').prop('disabled', false);
        }

        function disableRMDIUSER() {
            $('#<%=RMDIUSER.ClientID%>').prop('disabled', true);
        }

        function enableRMDIUSER() {
            $('#<%=RMDIUSER.ClientID%>').prop('disabled', false);
        }

        function CheckDisabledAzureAdOptions() {
            <% if (!BlockInOnPrem.HasFlag(LS.Enums.BlockInOnPrem.BlockInOnPremUser)) { %>
                $("#<%=RemoveDisabledAzureAdUsers.ClientID %>").prop("checked") ? disableScanDisabledAzureAdUsers() : enableScanDisabledAzureAdUsers();
                $("#<%= ScanDisabledAzureAdUsers.ClientID %>").prop("checked") ? disableRemoveDisabledAzureAdUsers() : enableRemoveDisabledAzureAdUsers();
            <% } %>
            window.firstLoad = false;
        }

        function disableScanDisabledAzureAdUsers() {
            $('#<%= ScanDisabledAzureAdUsers.ClientID%>').prop('disabled', true);
        }
        function enableScanDisabledAzureAdUsers() {
            $('#<%= ScanDisabledAzureAdUsers.ClientID%>').prop('disabled', false);
        }

        function disableRemoveDisabledAzureAdUsers() {
            $('#<%= RemoveDisabledAzureAdUsers.ClientID%>').prop('disabled', true);
        }
        function enableRemoveDisabledAzureAdUsers() {
            $('#<%= RemoveDisabledAzureAdUsers.ClientID%>').prop('disabled', false);
        }

        function CheckDisabledRenameDetection() {
            if (!$('#<%= renamedComputerDetection.ClientID%>').prop('checked')) {
                $('#<%= renamedComputerDetectionWithoutMac.ClientID%>').prop('checked', false).prop('disabled', true);
            }
            else {
                $('#<%= renamedComputerDetectionWithoutMac.ClientID%>').prop('disabled', false);
            }
        }

        function checkOrcheckboxes() {
            <% if (!MigrateToNetworkDiscovery) { %>
                <% if (!BlockInOnPrem.HasFlag(LS.Enums.BlockInOnPrem.BlockInOnPremDeviceGroup)) { %>
                    $("#<%=RMADCOMP.ClientID %>").prop("checked") ? $("#<%=NAADCOMP.ClientID %>").prop('disabled', true) : $("#<%=NAADCOMP.ClientID %>").prop('disabled', false);
                    $("#<%=NAADCOMP.ClientID %>").prop("checked") ? $("#<%=RMADCOMP.ClientID %>").prop('disabled', true) : $("#<%=RMADCOMP.ClientID %>").prop('disabled', false);

                    $("#<%=RMDICOMP.ClientID %>").prop("checked") ? $("#<%=NADICOMP.ClientID %>").prop('disabled', true) : $("#<%=NADICOMP.ClientID %>").prop('disabled', false);
                    $("#<%=NADICOMP.ClientID %>").prop("checked") ? $("#<%=RMDICOMP.ClientID %>").prop('disabled', true) : ($("#<%=SADDCOMP.ClientID %>").prop("checked") ? $("#<%=RMDICOMP.ClientID %>").prop('disabled', true) : $("#<%=RMDICOMP.ClientID %>").prop('disabled', false));

                    if ($("#<%=DelAssetRadarComp.ClientID %>").prop("checked")) {
                        $("#<%=DelAssetRadarCompUnknownOnly.ClientID %>").prop('disabled', true);
                        $("#<%=DelAssetRadarCompUnknownOnly.ClientID %>").prop('checked', false);
                    }
                    else $("#<%=DelAssetRadarCompUnknownOnly.ClientID %>").prop('disabled', false);

                    if ($("#<%=NonActiveAssetRadarComp.ClientID %>").prop("checked")) {
                        $("#<%=NonActiveAssetRadarCompUnknownOnly.ClientID %>").prop('disabled', true);
                        $("#<%=NonActiveAssetRadarCompUnknownOnly.ClientID %>").prop('checked', false);
                    }
                    else $("#<%=NonActiveAssetRadarCompUnknownOnly.ClientID %>").prop('disabled', false);

                    if ($("#<%=MAKEACTIVE.ClientID %>").prop("checked")) {
                        $("#<%=MAKEACTIVEINDIRECT.ClientID %>").prop('disabled', false);
                    }
                    else {
                        $("#<%=MAKEACTIVEINDIRECT.ClientID %>").prop('disabled', true);
                        $("#<%=MAKEACTIVEINDIRECT.ClientID %>").prop('checked', false);
                    }
                <% } %>
                <% if (Miletra.FeatureToggles.FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled) { %>
                    $("#<%=RemoveNotFoundAzureAdDevices.ClientID %>").prop("checked")
                        ? $("#<%=SetNotFoundAzureAdDevicesToNonActive.ClientID %>").prop('disabled', true)
                        : $("#<%=SetNotFoundAzureAdDevicesToNonActive.ClientID %>").prop('disabled', false);

                    $("#<%=SetNotFoundAzureAdDevicesToNonActive.ClientID %>").prop("checked")
                        ? $("#<%=RemoveNotFoundAzureAdDevices.ClientID %>").prop('disabled', true)
                        : $("#<%=RemoveNotFoundAzureAdDevices.ClientID %>").prop('disabled', false);

                    $("#<%=RemoveDisabledAzureAdDevices.ClientID %>").prop("checked")
                        ? $("#<%=SetDisabledAzureAdDevicesToNonActive.ClientID %>").prop('disabled', true)
                        : $("#<%=SetDisabledAzureAdDevicesToNonActive.ClientID %>").prop('disabled', false);

                    $("#<%=SetDisabledAzureAdDevicesToNonActive.ClientID %>").prop("checked")
                        ? $("#<%=RemoveDisabledAzureAdDevices.ClientID %>").prop('disabled', true)
                        : $("#<%=RemoveDisabledAzureAdDevices.ClientID %>").prop('disabled', false);
                <% } %>
            <% } %>

            if($('#<%=enableProxy.ClientID %>').prop('checked')) {
                $("#<%=enableProxyAuth.ClientID %>").prop('disabled', false);
            }
            else {
                $("#<%=enableProxyAuth.ClientID %>").prop('checked', false);
                $("#<%=enableProxyAuth.ClientID %>").prop('disabled', true);
            }

            if ($("#<%=enableProxyAuth.ClientID %>").prop("checked") ) {
                $("#<%=proxyLogin.ClientID %>").prop('disabled', false);
                $("#<%=proxyPassword.ClientID %>").prop('disabled', false);
                $("#<%=proxyDomain.ClientID %>").prop('disabled', false);
            } else {
                $("#<%=proxyLogin.ClientID %>").prop('disabled', true);
                $("#<%=proxyPassword.ClientID %>").prop('disabled', true);
                $("#<%=proxyDomain.ClientID %>").prop('disabled', true);
                //remove required css
                $("#<%=proxyLogin.ClientID %>").removeClass('verror');
                $("#<%=proxyPassword.ClientID %>").removeClass('verror');
                $("#<%=proxyDomain.ClientID %>").removeClass('verror');
            }

            if ($("#<%=enableProxy.ClientID %>").prop("checked")) {
                $("#<%=proxyName.ClientID %>").prop('disabled', false);
                $("#<%=proxyPort.ClientID %>").prop('disabled', false);
                $("#<%=ProxyTimeout.ClientID %>").prop('disabled', false);
            } else {
                $("#<%=proxyName.ClientID %>").prop('disabled', true);
                $("#<%=proxyPort.ClientID %>").prop('disabled', true);
                $("#<%=ProxyTimeout.ClientID %>").prop('disabled', true);

                $("#<%=proxyName.ClientID %>").removeClass('verror');
                $("#<%=proxyPort.ClientID %>").removeClass('verror');
                $("#<%=ProxyTimeout.ClientID %>").removeClass('verror');
            }
        }

        function chkScanLogBoxes() {
            var checkbox = $("#<%=KEEPSCANLOGS.ClientID%>");
            var deleteChkBox = $("#<%=DELETESCANLOGS.ClientID%>");
            var deleteDaysBox = $("#<%=KEEPSCANLOGSDAYS.ClientID%>");

            if (checkbox.prop("checked")) {
                deleteChkBox.prop('disabled', false);
                deleteDaysBox.prop('disabled', false);
            } else {
                deleteChkBox.prop('disabled', true);
                deleteChkBox.prop('checked', false);
                deleteDaysBox.prop('disabled', true);

                deleteDaysBox.removeClass('verror');
            }

            if (deleteChkBox.prop("checked")) {
                deleteDaysBox.prop('disabled', false);
            } else {
                deleteDaysBox.prop('disabled', true);
                deleteDaysBox.removeClass('verror');
            }
        }

        function setChksm() {
            $('#chkr').val('<%=System.IO.Path.GetRandomFileName() %>');
            var chksm = $('#chkr').val();
            var chksm2 = '';
            for (var j = 0; j < chksm.length; j++) {
                chksm2 += chksm.charCodeAt(j);
            }
            $('#chksm').val(((chksm2 / 15) + "").replace('.', '').replace(',', '').substring(0, 10));
        }

        function disableSADDCOMP() {
            if ($('#<%=SADDCOMP.ClientID%>').prop('checked')) {
                $('#<%=SADDCOMP.ClientID%>').click();
            }

            $('#<%=SADDCOMP.ClientID%>').prop('disabled', true);
        }

        function enableSADDCOMP() {
            if (!$('#<%=NADICOMP.ClientID%>').prop('checked')) {
                $('#<%=SADDCOMP.ClientID%>').prop('disabled', false);
            }
        }

        function disableRMDICOMP() {
            if ($('#<%=RMDICOMP.ClientID%>').prop('checked')) {
                $('#<%=RMDICOMP.ClientID%>').click();
            }

            $('#<%=RMDICOMP.ClientID%>').prop('disabled', true);
        }

        function enableRMDICOMP() {
            if (!$('#<%=NADICOMP.ClientID%>').prop('checked')) {
                $('#<%=RMDICOMP.ClientID%>').prop('disabled', false);
            }
        }

        $(document).on('click', '#disableAssetRecognition', function (e) {
            e.preventDefault();
            CustomConfirmdialog('Are you sure you want to disable <%= HttpUtility.HtmlEncode(Resources.Locale.AssetRadar) %>?', function (data) {
                if (data) {
                    $.post('<%= LS.General.PathPrefix() %>Prerequisites/PrerequisitesCheck.aspx', { type: '<%=HttpUtility.HtmlEncode((int) LS.Enums.PrerequisitesType.AssetRadar)%>', servername: '<%= HttpUtility.UrlEncode(ServerName) %>', action: 'disable' }, function (data) {
                        data = JSON.parse(data);
                        if (data.Error) {
                            CustomAlert(data.Emsg, 'Error', 'error');
                        }
                        else {
                            $('#disableAssetRecognition').parent().hide();
                            $('#enableAssetRecognition').parent().show();
                            $('#currentRecognitionPerformer').remove();
                        }
                    });
                }
                else return false;
            });
        });
        $(document).on('click', '#enableAssetRecognition', function (e) {
            e.preventDefault();
            StandardDialog('<%= LS.General.PathPrefix() %>Prerequisites/PrerequisitesCheck.aspx?action=checkprerequisites&servername=<%=HttpUtility.UrlEncode(ServerName)%>&type=<%=HttpUtility.HtmlEncode((int) LS.Enums.PrerequisitesType.AssetRadar)%>', 'Enable <%=HttpUtility.HtmlEncode(Resources.Locale.AssetRadar)%> on <%=HttpUtility.HtmlEncode(ServerName)%>', function (data) {
                data = JSON.parse(data);
                if (data.Error) {
                    CustomAlert(data.Emsg, 'Error', 'error');
                    return false;
                } else {
                    $('#disableAssetRecognition').parent().show();
                    $('#enableAssetRecognition').parent().hide();
                    $('#currentRecognitionPerformer').remove();
                }
            });
        });

        $(document).on('click', '#disableWarrantyScanning', function (e) {
            e.preventDefault();
            CustomConfirmdialog('Are you sure you want to disable warranty tracking?', function (data) {
                if (data) {
                    $.post('<%= LS.General.PathPrefix() %>configuration/ServerOptions/ServerOptionsActions.aspx?action=disablewarrantyscanning', {servername: '<%= HttpUtility.UrlEncode(ServerName) %>'}, function (data) {
                        data = JSON.parse(data);
                        if (data.Error) {
                            CustomAlert(data.Emsg, 'Error', 'error');
                        }
                        else {
                            $('#disableWarrantyScanning').parent().hide();
                            $('#enableWarrantyScanning').parent().show();
                            $('.warrantyAction').attr('disabled', 'disabled');
                            $('#currentWarrantyTracker').remove();
                            $('#allWarrantyActions').hide();
                        }
                    });
                }
                else return false;
            });
        });

        $(document).on('click', '#enableWarrantyScanning', function (e) {
            e.preventDefault();
            StandardDialog('<%= LS.General.PathPrefix() %>configuration/ServerOptions/ServerOptionsActions.aspx?action=checkwarrantyprerequisites&servername=<%=HttpUtility.UrlEncode(ServerName)%>', 'Enable warranty tracking on <%=HttpUtility.HtmlEncode(ServerName)%>', function (data) {
                data = JSON.parse(data);
                if (data.Error) {
                    CustomAlert(data.Emsg, 'Error', 'error');
                    return false;
                } else {
                    $('#disableWarrantyScanning').parent().show();
                    $('#enableWarrantyScanning').parent().hide();
                    $('.warrantyAction').removeAttr('disabled');
                    $('#currentWarrantyTracker').remove();
                    $('#allWarrantyActions').show();
                }
            });
        });

        $(document).on('click', '.editWarrantyKeys', function (e) {
            e.preventDefault();
            let warrantyTr = $(this).closest('tr');
            StandardDialog('<%= LS.General.PathPrefix() %>configuration/ServerOptions/ServerOptionsActions.aspx?action=editwarrantykeys&id=' + warrantyTr.attr('data-id'), 'Edit warranty API key', function (data) {
                data = JSON.parse(data);
                if (data.Error) {
                    CustomAlert(data.Emsg, 'Error', 'error');
                    return false;
                } else {
                    warrantyTr.find('td[axis="Key"]').text('*****');
                    warrantyTr.find('td[axis="Secret"]').text('*****');
                    warrantyTr.find('td[axis="ScanInterval"]').text(data.ReturnValues.ScanInterval);
                    warrantyTr.find('td[axis="LastChanged"]').text(data.ReturnValues.LastChanged);
                    warrantyTr.find('td[axis="Schedule"]').html(data.ReturnValues.Schedule);
                }
            });
        });

        $(document).on('click', '.clearWarrantyKeys', function (e) {
            e.preventDefault();
            let warrantyTr = $(this).closest('tr');
            CustomConfirmdialog('Are you sure you want to remove the API key and secret for ' + warrantyTr.find('td[axis="Type"]').text() + '?', function (data) {
                if (data) {
                    $.post('<%= LS.General.PathPrefix() %>configuration/ServerOptions/ServerOptionsActions.aspx?action=clearwarrantykeys&id=' + warrantyTr.attr('data-id'), function (data) {
                        data = JSON.parse(data);
                        if (data.Error) CustomAlert(data.Emsg, "Error", "error");
                        else {
                            warrantyTr.find('td[axis="Key"]').text('');
                            warrantyTr.find('td[axis="Secret"]').text('');
                        }
                    });
                }
                else return false;
            });
        });

        $(document).on('click', '#disableIomtCleanup', function (e) {
            e.preventDefault();
            CustomConfirmdialog('Are you sure you want to disable <%= HttpUtility.HtmlEncode(LS.Resources.Locale.IomtCleanup) %>?', function (data) {
                if (data) {
                    $.post('<%= LS.General.PathPrefix() %>configuration/ServerOptions/ServerOptionsActions.aspx?action=changeiomtcleanup', { servername: '<%= HttpUtility.UrlEncode(ServerName) %>', enable: '0' }, function (data) {
                        data = JSON.parse(data);
                        if (data.Error) {
                            CustomAlert(data.Emsg, 'Error', 'error');
                        }
                        else {
                            $('#disableIomtCleanup').parent().hide();
                            $('#enableIomtCleanup').parent().show();
                            $('#currentIomtCleanupPerformer').remove();
                        }
                    });
                }
                else return false;
            });
        });

        $(document).on('click', '#enableIomtCleanup', function (e) {
            e.preventDefault();
            CustomConfirmdialog('Are you sure you want to enable <%= HttpUtility.HtmlEncode(LS.Resources.Locale.IomtCleanup) %> on this scanserver?', function (data) {
                if (data) {
                    $.post('<%= LS.General.PathPrefix() %>configuration/ServerOptions/ServerOptionsActions.aspx?action=changeiomtcleanup', { servername: '<%= HttpUtility.UrlEncode(ServerName) %>', enable: '1' }, function (data) {
                        data = JSON.parse(data);
                        if (data.Error) {
                            CustomAlert(data.Emsg, 'Error', 'error');
                            return false;
                        } else {
                            $('#disableIomtCleanup').parent().show();
                            $('#enableIomtCleanup').parent().hide();
                            $('#currentIomtCleanupPerformer').remove();
                        }
                    });
                }
                else return false;
            });
        });

        $(document).on('click', '.scanWarrantyNow', function (e) {
            e.preventDefault();
            var element = $(this);
            var elementTr = $(this).closest('tr');
            if ($(this).attr('disabled') !== 'disabled') {
                $.post('<%= LS.General.PathPrefix() %>configuration/ServerOptions/ServerOptionsActions.aspx', { action: 'scanwarrantynow', id: elementTr.attr('data-id') }, function (data) {
                    data = JSON.parse(data);
                    if (data.Error) {
                        CustomAlert(data.Emsg, 'Error', 'error');
                        return false;
                    } else {
                        element.attr('disabled', 'disabled');
                        elementTr.find('td[axis="Status"]').text('Scan triggered').removeClass('rred');
                    }
                });
            }
        });

        $(document).on('click', '.removeInvalidSerial', function (e) {
            e.preventDefault();
            var elementTr = $(this).closest('tr');
            CustomConfirmdialog('Are you sure you want this serial number to be checked again?', function (data) {
                if (data) {
                    $.post('<%= LS.General.PathPrefix() %>configuration/ServerOptions/ServerOptionsActions.aspx', { action: 'removeinvalidserial', id: elementTr.attr('data-id'), serial: elementTr.attr('data-serial') }, function (data) {
                        data = JSON.parse(data);
                        if (data.Error) {
                            CustomAlert(data.Emsg, 'Error', 'error');
                            return false;
                        } else {
                            elementTr.remove();
                        }
                    });
                }
                else return false;
            });
        });

        function warrantyApiKeysRefresh() {
            $.post('<%= LS.General.PathPrefix() %>configuration/ServerOptions/ServerOptionsActions.aspx?action=getwarrantyapikeysstatus&servername=<%= HttpUtility.UrlEncode(ServerName) %>', function (data) {
                data = JSON.parse(data);
                if (data.Error) {
                    CustomAlert(data.Emsg, 'Error', 'error');
                    return false;
                } else {
                    for (var i = 0; i < data.AddedRows.length; i++) {
                        var warrantyApiRow = $('#warrantyApiKeys').find('tr[data-id="' + data.AddedRows[i][0] + '"]');
                        var statusTd = warrantyApiRow.find('td[axis="Status"]');
                        statusTd.text(data.AddedRows[i][1]);
                        warrantyApiRow.find('td[axis="LastScan"]').text(data.AddedRows[i][2]);
                        <% if (!MigrateToNetworkDiscovery) { %>
                            if (data.AddedRows[i][3] === '1') {
                                warrantyApiRow.find('.scanWarrantyNow').removeAttr('disabled');
                            }
                        <% } %>
                        if (data.AddedRows[i][4] === '1') {
                            if (!statusTd.hasClass('rred')) statusTd.addClass('rred');
                        }
                        else {
                            statusTd.removeClass('rred');
                        }
                    }
                }
                setTimeout(warrantyApiKeysRefresh, 10000);
            });
        }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id='loadingDialog' class='ui-widget-overlay' style='position:fixed;text-align: center; width: 100%; height: 100%; z-index: 1001;'></div>
<div id='loadingDialog2' style='padding: 5px;border: 1px solid black; background-color: white;color: black; font-size: 20px;position:fixed;top:50%;left:40%; z-index: 1009;'><img class="loadingGif" style='float:left;margin-right:5px;' src='<%= LS.General.PathPrefix() %>images/loading.gif' /><div style='float:left;'>Processing ...</div></div>

    <% if (Servers.Count > 1) { %>
        <div class="scanningblock" style="width: 100%; padding-right: 0;">
            <div id="SelectServerTab" style="margin-left: -9px; margin-top: 0px;width:100%">
                <div class="menubar" id="MainContent_Div1">
                    <div id="menuheader">
                        <div>
                            <%= new LS.CustomControls.LsTabsControl { ID = "selectserverd", Selected = (ServerName), CustomStyle = "float: left;", DeleteClass = "delserver", Names = (Servers.Select(x => x.ServerName).ToList()), Links = (Servers.Select(x => LS.General.PathPrefix() + "configuration/ServerOptions/Default.aspx" + "?server=" + HttpUtility.UrlEncode(x.ServerName)).ToList()), DeleteLinks = (Servers.Select(x => LS.General.PathPrefix() + "Scanning/ScanningMethods/ScanningServerActions.aspx?action=delserver" + "&server=" + HttpUtility.UrlEncode(x.ServerName)).ToList()), Icons = (new List<string>() {"server.png"}) } %>
                        </div>
                        <div class="clearall">
                        </div>
                    </div>
                </div>
            </div>
        </div>
        <br class="clear" />
        <br />
    <% } %>

        <% Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + ((int)LS.Enums.InfoBlockType.Information) + "&static=" + LS.Models.InfoBlocks.StaticInfoBlock.CleanupActions.InfoBlockId); %>
        <div class="config" id="configcont">
            <%= new LS.CustomControls.LsConfigBarControl { Title = "Asset Cleanup Options", Top = true, OnlineHelp = "https://community.miletra.com/t5/miletra-maintenance/performing-automated-database-cleanups/ta-p/64384" } %>
            <% if (BlockInOnPrem.HasFlag(LS.Enums.BlockInOnPrem.BlockInOnPremDeviceGroup)) { %>
              <% Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + ((int)LS.Enums.InfoBlockType.Information) + "&static=" + LS.Models.InfoBlocks.StaticInfoBlock.AssetCleanupInCloud.InfoBlockId); %>
            <% } %>
        <h3 <% if (BlockInOnPrem.HasFlag(LS.Enums.BlockInOnPrem.BlockInOnPremDeviceGroup)) { %>style="margin-top: 0px;"<% } %>>General</h3>
        
        <asp:CheckBox ID="MAKEACTIVE" runat="server" Text="Automatically make non-active assets active when they are rescanned." />
        <br class="clear" />
        <asp:CheckBox CssClass="OR" ID="MAKEACTIVEINDIRECT" runat="server" 
                     Text="Automatically make non-active assets active when they are rescanned with an indirect scan." />
        <br class="clear" />
        </div>
        <asp:CheckBox ID="NACOMP" runat="server" Text="Set assets to non-active if not seen in the last" data-cy="server-options-nacomp" />
        <asp:TextBox CssClass="digits required stylish" ID="NACOMPDAYS" runat="server" Style="width: 50px;
            " data-cy="server-options-nacomp-days" />
        <label>
            days.</label>
        <br class="clear" />
        <asp:CheckBox ID="DELCOMP" runat="server" Text="Permanently delete assets not seen in the last" />
        <asp:TextBox
            CssClass="digits required stylish" ID="DELCOMPDAYS" runat="server" Style="width: 50px;
            " />
        <label>
            days.</label>
        <br class="clear" />

        <h3>Asset Radar</h3>
        <asp:CheckBox ID="NonActiveAssetRadarComp" runat="server" Text="Set Asset Radar assets to non-active if not seen in the last" data-cy="server-options-nonactiveassetradarcomp" />
        <asp:TextBox CssClass="digits required stylish" ID="NonActiveAssetRadarCompDays" runat="server" Style="width: 50px;" data-cy="server-options-nonactiveassetradarcomp-days" /><label> days.</label>
        <img class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/unknown16.png" width="14" height="14" rel="1This option will set assets only discovered by Asset Radar (and by no other scanning) of any asset type to non-active" />
        <br class="clear" />
        <asp:CheckBox ID="DelAssetRadarComp" runat="server" Text="Permanently delete Asset Radar assets if not seen in the last" />
        <asp:TextBox
            CssClass="digits required stylish" ID="DelAssetRadarDays" runat="server" Style="width: 50px;" /><label> days.</label>
        <img class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/unknown16.png" width="14" height="14" rel="1This option will delete assets only discovered by Asset Radar (and by no other scanning) of any asset type" />
        <br class="clear" />
        <asp:CheckBox ID="NonActiveAssetRadarCompUnknownOnly" runat="server" Text="Set Asset Radar assets of the types 'Unknown' and 'Network device' to non-active if not seen in the last" />
        <asp:TextBox
            CssClass="digits required stylish" ID="NonActiveAssetRadarCompUnknownOnlyDays" runat="server" Style="width: 50px;" /><label> days.</label>
        <img class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/unknown16.png" width="14" height="14" rel="1This option will automatically be disabled if the following incompatible option is enabled: <br /> 'Set Asset Radar assets to non-active if not seen in the last x days'" />
        <br class="clear" />
        <asp:CheckBox ID="DelAssetRadarCompUnknownOnly" runat="server" Text="Permanently delete Asset Radar assets of the types 'Unknown' and 'Network device' if not seen in the last" />
        <asp:TextBox
            CssClass="digits required stylish" ID="DelAssetRadarCompUnknownOnlyDays" runat="server" Style="width: 50px;" /><label> days.</label>
        <img class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/unknown16.png" width="14" height="14" rel="1This option will automatically be disabled if the following incompatible option is enabled: <br /> 'Permanently delete Asset Radar assets if not seen in the last x days'" />
        <br class="clear" />

        <h3>On-premises Active Directory</h3>
        <asp:CheckBox ID="RMADCOMP" runat="server" CssClass="OR" Text="Remove computers not found in on-premises Active Directory from the Miletra database." />
        <img class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/unknown16.png" width="14" height="14" rel="1This option will automatically be disabled if the following incompatible option is enabled: <br />'Set computers to non-active if not found in on-premises Active Directory'" />
        <br class="clear" />
        <asp:CheckBox ID="NAADCOMP" runat="server" CssClass="OR" Text="Set computers to non-active if not found in on-premises Active Directory." />
        <img class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/unknown16.png" width="14" height="14" rel="1This option will automatically be disabled if the following incompatible option is enabled: <br />'Remove computers not found in on-premises Active Directory from the Miletra database'" />
        <br class="clear" />
        <asp:CheckBox ID="RMDICOMP" runat="server" CssClass="OR" Text="<span>Remove computers disabled in on-premises Active Directory from the Miletra database.</span>" />
        <img class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/unknown16.png" width="14" height="14" rel="1This option will automatically be disabled if one of the following incompatible options is enabled: <br/> 'Scan computers that are disabled in on-premises Active Directory' <br /> 'Set computers to non-active if disabled in on-premises Active Directory'" />
        <label ID="DADRMDICOMPWarning" style="display: none; color:gray">This setting conflicts with settings in the On-premises Active Directory Scanning Options ('Scan computers that are disabled in on-premises Active Directory') and settings in the Asset Cleanup Options ('Set computers to non-active if disabled in on-premises Active Directory'). Confirmation will disable both options.</label>
        <br class="clear" />
        <asp:CheckBox ID="NADICOMP" runat="server" CssClass="OR" Text="Set computers to non-active if disabled in on-premises Active Directory." data-cy="server-options-nadicomp" />
        <img class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/unknown16.png" width="14" height="14" rel="1This option will automatically be disabled if the following incompatible option is enabled: <br /> 'Remove computers disabled in on-premises Active Directory from the Miletra database'" />
        <br class="clear" />
        <h3>SCCM</h3>
        <asp:CheckBox ID="DELSCCMCOMP" runat="server" Text="Permanently delete SCCM data not scanned by an SCCM scanning target after" data-cy="server-options-delsccmcomp" />
        <asp:TextBox
            CssClass="digits required stylish" ID="DELSCCMCOMPDAYS" runat="server" Style="width: 50px;" data-cy="server-options-delsccmcomp-days" /><label> days.</label>

        <%= new LS.CustomControls.LsConfigBarControl { Title = "User" + (Miletra.FeatureToggles.FeatureTogglesProvider.IsAdGroupsCleanupEnabled ? " and Group" : "") + " Cleanup Options", OnlineHelp = "https://community.miletra.com/t5/miletra-maintenance/performing-automated-database-cleanups/ta-p/64384" } %>
        <% if (BlockInOnPrem.HasFlag(LS.Enums.BlockInOnPrem.BlockInOnPremUser)) { %>
            <% Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + ((int)LS.Enums.InfoBlockType.Information) + "&static=" + LS.Models.InfoBlocks.StaticInfoBlock.UserCleanupInCloud.InfoBlockId); %>
        <% } %>
        <h3 <% if (BlockInOnPrem.HasFlag(LS.Enums.BlockInOnPrem.BlockInOnPremUser)) { %>style="margin-top: 0px;"<% } %>>On-premises Active Directory</h3>
        <asp:CheckBox ID="RMADUSER" runat="server" Text="Remove users not found in on-premises Active Directory from the Miletra database." data-cy="server-options-rmaduser" />
        <br class="clear" />
        <asp:CheckBox ID="RMDIUSER" runat="server" Text="Remove users disabled in on-premises Active Directory from the Miletra database." />
        <img class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/unknown16.png" width="14" height="14" rel="1This option will automatically be disabled if the following incompatible option is enabled: <br /> 'Scan users that are disabled in on-premises Active Directory'" />
        <br class="clear" />
        <% if (Miletra.FeatureToggles.FeatureTogglesProvider.IsAdGroupsCleanupEnabled) { %>
            <asp:CheckBox ID="RemoveNotFoundAdGroups" runat="server" Text="Remove groups not found in on-premises Active Directory from the Miletra database." />
            <br class="clear" />
        <% } %>
        <% if (Miletra.FeatureToggles.FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled) { %>
            <h3><%= HttpUtility.HtmlEncode(LS.Resources.Locale.AzureAdUserScanningHeader) %></h3>
            <asp:CheckBox ID="RemoveNotFoundAzureAdUsers" runat="server" Text="Remove users not found in Microsoft Entra ID (Azure Active Directory) from the Miletra database." />
            <br class="clear" />
            <asp:CheckBox ID="RemoveDisabledAzureAdUsers" runat="server" Text="Remove users disabled in Microsoft Entra ID (Azure Active Directory) from the Miletra database." />
            <img class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/unknown16.png" width="14" height="14" rel="1This option will automatically be disabled if the following incompatible option is enabled: <br /> 'Scan users that are disabled in <%=HttpUtility.HtmlEncode(LS.Resources.Locale.AzureAdUserScanningHeader)%>'" />
            <br class="clear" />
            <% if (Miletra.FeatureToggles.FeatureTogglesProvider.IsAdGroupsCleanupEnabled) { %>
                <asp:CheckBox ID="RemoveNotFoundAzureAdGroups" runat="server" Text="Remove groups not found in Microsoft Entra ID (Azure Active Directory) from the Miletra database." />
                <br class="clear" />
            <% } %>
        <% } %>

        <%= new LS.CustomControls.LsConfigBarControl { Title = "History Cleanup Options", OnlineHelp = "https://community.miletra.com/t5/miletra-maintenance/performing-automated-database-cleanups/ta-p/64384" } %>
        <asp:CheckBox ID="DELHIST" runat="server" Text="Delete history from all history tables after" data-cy="server-options-delhist" />
        <asp:TextBox
            CssClass="digits required stylish" ID="DELHISTDAYS" runat="server" 
            Style="width: 50px;
            " data-cy="server-options-delhist-days" />
        <label>
            days.</label>
        <br class="clear" />
        <label>
            Delete eventlog entries after
        </label>
        <asp:TextBox CssClass="digits required stylish" ID="DELEVENTDAYS" runat="server"
            Style="width: 50px;
            " data-cy="server-options-deleventdays" />
        <label>
            days.</label>
        <br class="clear" />
        <label>
            Delete serverlog entries after
        </label>
        <asp:TextBox CssClass="digits required stylish" ID="DELSYSLOGDAYS" runat="server"
            Style="width: 50px;
            " />
        <label>
            days.</label>
        <br class="clear" />
        <label>
            Delete logon information after
        </label>
        <asp:TextBox CssClass="digits required stylish" ID="DELLOGONINFO" runat="server"
            Style="width: 50px;
            " />
        <label>
            days.</label>
        <img class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/unknown16.png" width="14" height="14" rel="1Deletes logon information of assets running Windows and Linux." alt=""/>
        <br class="clear" />

        <label>Delete uptime data after</label>
        <asp:TextBox CssClass="digits required stylish" ID="DELUptimeDays" runat="server"
            Style="width: 50px;
            " />
        <label>
            days.</label>

        <br class="clear" />
        <label>Delete deployment logs after</label>
        <asp:TextBox CssClass="digits required stylish" ID="DELDEPLOYMENTLOGDAYS" runat="server"
            Style="width: 50px;
            " />
        <label> days.</label>

        <br class="clear" />
        <label>Delete configurations logs older than</label>
        <asp:TextBox CssClass="digits required stylish" ID="delconfigurationlogdays" runat="server"
            Style="width: 50px;
            " />
        <label> days.</label>

        <br class="clear" />
        <label>Delete Miletra login logs after</label>
        <asp:TextBox CssClass="digits required stylish" ID="delloginlogdays" runat="server"
            Style="width: 50px;
            " />
        <label> days.</label>

        <br class="clear" />
        <label>Delete performance counter data after</label>
        <asp:TextBox CssClass="digits required stylish" ID="delPerformanceCounterDays" runat="server"
            Style="width: 50px;" />
        <label> days.</label>

        <br class="clear" />
        <label>Delete Windows cluster logs after</label>
        <asp:TextBox CssClass="digits required stylish" ID="delWindowsClusterLogsDays" runat="server"
            Style="width: 50px;" />
        <label> days.</label>

        <br class="clear" />
        <label>Delete Hyper-V logs after</label>
        <asp:TextBox CssClass="digits required stylish" ID="delHyperVLogsDays" runat="server"
            Style="width: 50px;" />
        <label> days.</label>

        <br class="clear" />
        <label>Delete Asset Radar logs after</label>
        <asp:TextBox CssClass="digits required stylish" ID="DelAssetRadarLogDays" runat="server"
            Style="width: 50px;" />
        <label> days.</label>

        <% if (Miletra.FeatureToggles.FeatureTogglesProvider.IsLapsEnabled) { %>
            <br class="clear" />
            <label title="Local Administrator Password Solution">Delete expired LAPS credentials after</label>
            <asp:TextBox CssClass="digits required stylish" ID="DelLapsDays" runat="server"
                Style="width: 50px;" />
            <label> days.</label>
        <% } %>

        <br class="clear"/>

        <%= new LS.CustomControls.LsConfigBarControl { Title = "Unique records cleanup", OnlineHelp = "https://community.miletra.com/t5/miletra-maintenance/performing-automated-database-cleanups/ta-p/64384" } %>

        <label>Delete unique records from already removed data after</label>
        <asp:TextBox CssClass="digits required stylish" ID="UniTableCleanupDays" runat="server"
            Style="width: 50px;" />
        <label> days.</label>

        <br class="clear"/>
        <asp:CheckBox ID="CleanSoftwareUnis" runat="server" Text="Clean up software unique records. (Excludes software that is approved, disapproved or unwanted)" data-cy="server-options-cleansoftwareunis" />

        <br class="clear"/>
        <asp:CheckBox ID="CleanAssetServiceUnis" runat="server" Text="Clean up asset service unique records." data-cy="server-options-cleanassetserviceunis" />

        <br class="clear"/>
        <asp:CheckBox ID="CleanBootConfigurationUnis" runat="server" Text="Clean up boot configuration unique records." data-cy="server-options-cleanbootconfigurationunis" />

        <br class="clear"/>
        <asp:CheckBox ID="CleanExtendedDisplayUnis" runat="server" Text="Clean up extended display unique records." data-cy="server-options-cleanextendeddisplayunis" />

        <br class="clear"/>
        <asp:CheckBox ID="CleanFeatureUnis" runat="server" Text="Clean up feature unique records." data-cy="server-options-cleanfeatureunis" />

        <br class="clear"/>
        <asp:CheckBox ID="CleanGroupUnis" runat="server" Text="Clean up group unique records." data-cy="server-options-cleangroupunis" />

        <br class="clear"/>
        <asp:CheckBox ID="CleanQuickFixEngineeringUnis" runat="server" Text="Clean up quick fix engineering unique records." data-cy="server-options-cleanquickfixengineeringunis" />

        <br class="clear"/>
        <asp:CheckBox ID="CleanShareUnis" runat="server" Text="Clean up share unique records." data-cy="server-options-cleanshareunis" />

        <br class="clear"/>
        <asp:CheckBox ID="CleanAutorunUnis" runat="server" Text="Clean up autorun unique records." data-cy="server-options-cleanautorununis" />

        <br class="clear"/>
        <asp:CheckBox ID="CleanDriverUnis" runat="server" Text="Clean up driver unique records." data-cy="server-options-cleandriverunis" />

        <br class="clear" />

        <%= new LS.CustomControls.LsConfigBarControl { Title = "IoMT Scanner data Cleanup Options", GotoId = "gotoiomtcleanup", GotoStyle = "top: -88px; display: block; position:relative" } %>
        <% Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + ((int)LS.Enums.InfoBlockType.Information) + "&static=" + LS.Models.InfoBlocks.StaticInfoBlock.IomtCleanup.InfoBlockId); %>

        <label>Delete IoMT Scanner data after</label>
        <asp:TextBox CssClass="digits required stylish" ID="IomtCleanupDays" runat="server"
            Style="width: 50px;" />
        <label> days.</label>
        <br class="clear" />
        <br/>

        <% LS.Models.ScanServer iomtCleanupPerformer = Servers.FirstOrDefault(x => x.IomtCleanup);
        bool iomtCleanupEnabled = iomtCleanupPerformer != null && string.Equals(iomtCleanupPerformer.ServerName, ServerName, StringComparison.InvariantCultureIgnoreCase); %>

        <div <%= iomtCleanupEnabled ? "" : "style=\"display: none;\"" %>>
            <div>
                <img alt="" width="16" height="16" src="<%= LS.General.PathPrefix() %>images/check-circle.png" align="absbottom"/>&nbsp;
                This server is performing <%= HttpUtility.HtmlEncode(LS.Resources.Locale.IomtCleanup) %>.
            </div>
            <br/>
            <%= new LS.CustomControls.LsButtonControl { ID = "disableIomtCleanup", Text = "Disable IoMT Scanner data Cleanup on this server", Icon = new LS.CustomControls.LsIconControl { Image = "scannow.png", Size = 10, CustomStyle = "padding-top:2px" } } %>
        </div>

        <div <%= iomtCleanupEnabled ? "style=\"display: none;\"" : "" %>>
            <div>
                <img alt="" width="16" height="16" src="<%= LS.General.PathPrefix() %>images/cross-circle.png" align="absbottom"/>&nbsp;
                This server is not performing <%= HttpUtility.HtmlEncode(LS.Resources.Locale.IomtCleanup) %>. <% if (!iomtCleanupEnabled && iomtCleanupPerformer != null) { %><span id="currentIomtCleanupPerformer">Currently: <a href="<%= LS.General.PathPrefix() %>Configuration/ServerOptions/Default.aspx?server=<%= HttpUtility.HtmlEncode(iomtCleanupPerformer.ServerName) %>#gotoiomtcleanup"><%= HttpUtility.HtmlEncode(iomtCleanupPerformer.ServerName) %></a>.</span><% } %>
            </div>
            <br/>
            <%= new LS.CustomControls.LsButtonControl { ID = "enableIomtCleanup", Text = "Enable IoMT Scanner data Cleanup on this server", Icon = new LS.CustomControls.LsIconControl { Image = "scannow.png", Size = 10, CustomStyle = "padding-top:2px" } } %>
        </div>
        

        <br class="clear" />

        <%= new LS.CustomControls.LsConfigBarControl { Title = "Indirect scan Options" } %>
        <p>Update last tried and last seen for assets indirectly scanned by:</p>

        <asp:CheckBoxList ID="SetLastSeenForIndirectScans" runat="server">
        </asp:CheckBoxList>
        <br class="clear" />

        <%= new LS.CustomControls.LsConfigBarControl { Title = "Scan Logging", OnlineHelp = "https://community.miletra.com/t5/troubleshooting-scanning-issues/enabling-scan-logging/ta-p/64367" } %>
        <table>
            <tr>
                <td>
                    <asp:CheckBox ID="KEEPSCANLOGS" runat="server" Text="Enable scan logging" data-cy="server-options-keepscanlogs" />
                </td>
            </tr>
            <tr>
                <td>
                    <asp:CheckBox ID="DELETESCANLOGS" runat="server" Text="Delete scan logs after " />
                    <asp:TextBox CssClass="digits required stylish" ID="KEEPSCANLOGSDAYS" runat="server"
                        Style="width: 50px;
                        " />
                    <label> days</label>
                </td>
            </tr>
        </table>
        <br class="clear" />
        <%= new LS.CustomControls.LsConfigBarControl { Title = "Proxy Server" } %>
        <% Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + ((int)LS.Enums.InfoBlockType.Information) + "&static=" + LS.Models.InfoBlocks.StaticInfoBlock.ProxySettings.InfoBlockId); %>
        <table>
            <tr>
                <td colspan="3"><asp:CheckBox ID="enableProxy" runat="server" Text="Enable Proxy Server" data-cy="server-options-enableproxy" /></td>
            </tr>
            <tr>
                <td><label>Proxy server: </label></td>
                <td colspan="2"><asp:TextBox CssClass="required stylish" ID="proxyName" MaxLength="100" runat="server" style="margin-right: 5px" data-cy="server-options-proxyname"></asp:TextBox> </td>
            </tr>
            <tr>
                <td><label>Proxy port: </label></td>
                <td colspan="2"><asp:TextBox CssClass="digits required stylish max65535" ID="proxyPort" Width="55px" runat="server" style="margin-right: 5px" data-cy="server-options-proxyport"></asp:TextBox></td>
            </tr>
            <tr>
                <td><label>Timeout in seconds: </label></td>
                <td colspan="2"><asp:TextBox CssClass="digits required stylish max1000 min100" ID="ProxyTimeout" Width="55px" runat="server" style="margin-right: 5px"></asp:TextBox></td>
            </tr>

            <tr>
                <td colspan="3"><asp:CheckBox ID="enableProxyAuth" runat="server" Text="Enable Proxy Authorization" data-cy="server-options-enableproxyauth" /></td>
            </tr>
            <tr>
                <td><label>Username: </label></td>
                <td><asp:TextBox CssClass="required stylish" ID="proxyLogin" MaxLength="255" runat="server" autocomplete="off" style="margin-right: 5px" data-cy="server-options-proxylogin"></asp:TextBox></td>
                <td></td>
            </tr>
            <tr>
                <td><label>Password: </label></td>
                <td> <asp:TextBox CssClass="required stylish" ID="proxyPassword" MaxLength="500" TextMode="Password" autocomplete="off" runat="server" style="margin-right: 5px"></asp:TextBox> </td>
                <td id="proxyhashtd"><asp:Literal ID="proxyhash" runat="server"></asp:Literal></td>
            </tr>
            <tr>
                <td> <label>Domain: </label></td>
                <td> <asp:TextBox CssClass="stylish" ID="proxyDomain" MaxLength="255" runat="server" autocomplete="off" style="margin-right: 5px"></asp:TextBox></td>
                <td></td>
            </tr>
        </table>
        <br class="clear" />

        <%= new LS.CustomControls.LsConfigBarControl { Title = "Credential-free Device Recognition", OnlineHelp = "https://www.miletra.com/knowledgebase/credential-free-device-recognition/", GotoId = "gotoAssetRecognition", GotoStyle = "top: -88px; display: block; position:relative" } %>
        <% Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + ((int)LS.Enums.InfoBlockType.Information) + "&static=" + LS.Models.InfoBlocks.StaticInfoBlock.AssetRecognition.InfoBlockId); %>

        <% LS.Models.ScanServer recognitionPerformer = Servers.FirstOrDefault(x => x.EnableAssetRecognition.HasValue && x.EnableAssetRecognition.Value);
        bool recognitionEnabled = recognitionPerformer != null && string.Equals(recognitionPerformer.ServerName, ServerName, StringComparison.InvariantCultureIgnoreCase); %>

        <div <%= recognitionEnabled ? "" : "style=\"display: none;\"" %>>
            <div>
                <img alt="" width="16" height="16" src="<%= LS.General.PathPrefix() %>images/check-circle.png" align="absbottom"/>&nbsp;
                This server is performing <%= HttpUtility.HtmlEncode(Resources.Locale.AssetRadar) %>.
            </div>
            <br/>
            <%= new LS.CustomControls.LsButtonControl { ID = "disableAssetRecognition", Text = "Disable Credential-free Device Recognition on this server", IsDisabled = (MigrateToNetworkDiscovery), Icon = new LS.CustomControls.LsIconControl { Image = "scannow.png", Size = 10, CustomStyle = "padding-top:2px" } } %>
        </div>

        <div <%= recognitionEnabled ? "style=\"display: none;\"" : "" %>>
            <div>
                <img alt="" width="16" height="16" src="<%= LS.General.PathPrefix() %>images/cross-circle.png" align="absbottom"/>&nbsp;
                This server is not performing <%= HttpUtility.HtmlEncode(Resources.Locale.AssetRadar) %>. <% if (!recognitionEnabled && recognitionPerformer != null) { %><span id="currentRecognitionPerformer">Currently: <a href="<%= LS.General.PathPrefix() %>Configuration/ServerOptions/Default.aspx?server=<%= HttpUtility.HtmlEncode(recognitionPerformer.ServerName) %>#gotoassetrecognition"><%= HttpUtility.HtmlEncode(recognitionPerformer.ServerName) %></a>.</span><% } %>
            </div>
            <br/>
            <%= new LS.CustomControls.LsButtonControl { ID = "enableAssetRecognition", Text = "Enable Credential-free Device Recognition on this server", IsDisabled = (MigrateToNetworkDiscovery), Icon = new LS.CustomControls.LsIconControl { Image = "scannow.png", Size = 10, CustomStyle = "padding-top:2px" } } %>
        </div>

        <br class="clear"/>

        <%= new LS.CustomControls.LsConfigBarControl { Title = "Warranty tracking", OnlineHelp = "https://www.miletra.com/knowledgebase/scanning-warranty-information/", GotoId = "gotoWarrantyTracking", GotoStyle = "top: -88px; display: block;position:relative" } %>
        <% Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + ((int)LS.Enums.InfoBlockType.Information) + "&static=" + LS.Models.InfoBlocks.StaticInfoBlock.WarrantyTracking.InfoBlockId); %>
        <% if (!HasCloudConfiguration)
            { %>
                <% Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + ((int)LS.Enums.InfoBlockType.Information) + "&static=" + LS.Models.InfoBlocks.StaticInfoBlock.LifecycleData.InfoBlockId); %>
        <% } %>
        Warranty tracking connects to the manufacturer website to download asset warranty information.<br />
        If your server doesn't have a direct internet connection you might need to configure a proxy server.
        <br />
        <br class="clear" />

        <% LS.Models.ScanServer warrantyTracker = Servers.FirstOrDefault(x => x.EnableWarrantyScanning);
        bool warrantyEnabled = warrantyTracker != null && string.Equals(warrantyTracker.ServerName, ServerName, StringComparison.InvariantCultureIgnoreCase); %>

        <div <%= warrantyEnabled ? "" : "style=\"display: none;\"" %>>
            <div>
                <img alt="" width="16" height="16" src="<%= LS.General.PathPrefix() %>images/check-circle.png" align="absbottom"/>&nbsp;
                This server is tracking warranty.
            </div>
            <br/>
            <%= new LS.CustomControls.LsButtonControl { ID = "disableWarrantyScanning", Text = "Disable warranty tracking on this server", IsDisabled = (MigrateToNetworkDiscovery), Icon = new LS.CustomControls.LsIconControl { Image = "scannow.png", Size = 10, CustomStyle = "padding-top:2px" } } %>
        </div>

        <div <%= !warrantyEnabled ? "" : "style=\"display: none;\"" %>>
            <div>
                <img alt="" width="16" height="16" src="<%= LS.General.PathPrefix() %>images/cross-circle.png" align="absbottom"/>&nbsp;
                This server is not tracking warranty. <% if (!warrantyEnabled && warrantyTracker != null) { %><span id="currentWarrantyTracker">Currently: <a href="<%= LS.General.PathPrefix() %>Configuration/ServerOptions/Default.aspx?server=<%= HttpUtility.HtmlEncode(warrantyTracker.ServerName) %>"><%= HttpUtility.HtmlEncode(warrantyTracker.ServerName) %></a>.</span><% } %>
            </div>
            <br/>
            <%= new LS.CustomControls.LsButtonControl { ID = "enableWarrantyScanning", Text = "Enable warranty tracking on this server", IsDisabled = (MigrateToNetworkDiscovery), Icon = new LS.CustomControls.LsIconControl { Image = "scannow.png", Size = 10, CustomStyle = "padding-top:2px" } } %>
        </div>

        <div id="allWarrantyActions" <%= warrantyEnabled ? "" : "style=\"display: none;\"" %>>
            <br class="clear"/>
            <br />
            <%= new LS.CustomControls.LsButtonControl { Class = "POST warrantyAction", Text = "Rescan all failed warranties now", IsDisabled = (MigrateToNetworkDiscovery || warrantyTracker == null), Link = (LS.General.PathPrefix() + "Scanning/ScanningMethods/ScanningServerActions.aspx?action=rescanfailedwarranties"), Rel = "All failed warranties are added to the scanqueue.", Icon = new LS.CustomControls.LsIconControl { Image = "scannow.png", Size = 10, CustomStyle = "padding-top:2px" } } %>
            <br class="clear"/>
            <br />
            <%= new LS.CustomControls.LsButtonControl { Class = "POST warrantyAction", Text = "Rescan all assets warranties now", IsDisabled = (MigrateToNetworkDiscovery || warrantyTracker == null), Link = (LS.General.PathPrefix() + "Scanning/ScanningMethods/ScanningServerActions.aspx?action=rescanallwarranties"), Rel = "All warranties are added to the scanqueue.", Icon = new LS.CustomControls.LsIconControl { Image = "scannow.png", Size = 10, CustomStyle = "padding-top:2px" } } %>
            <br class="clear" />
            <br /><br />

            <strong>Warranty API Keys&nbsp;<img align="absmiddle" class="popup" style="cursor: help;" src="<%= HttpUtility.HtmlEncode(LS.General.PathPrefix()) %>images/unknown16.png" width="14" height="14" rel="hpt||<%= HttpUtility.HtmlEncode((int) LS.Enums.HelpPage.OpenWarrantyManagement) %>"/></strong>
            &nbsp;
            <div class="settingsseparator"></div>
            <table class="configtable" id="warrantyApiKeys">
                <thead>
                    <tr>
                        <th></th>
                        <th>Type</th>
                        <th>Key</th>
                        <th>Secret</th>
                        <th>Scan interval&nbsp;<img class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/unknown16.png" alt="" width="14" height="14" rel="1Days between the last successful warranty scan of an asset and its next warranty scan." align="absbottom"/></th>
                        <th>Schedule</th>
                        <th>Last changed</th>
                        <th>Last scan</th>
                        <th>Status</th>
                        <th></th>
                        <th></th>
                        <th></th>
                    </tr>
                </thead>
                <tbody>
                    <% foreach (LS.Models.Warranty.WarrantyApiKey warrantyApiKey in WarrantyApiKeys) { %>
                        <tr data-id="<%= HttpUtility.HtmlEncode(warrantyApiKey.WarrantyApiKeyId) %>">
                            <td class="lock"><img src="<%= LS.General.PathPrefix()%>images/key.png" width="16" height="16" alt=""/></td>
                            <td class="lock" axis="Type"><%= HttpUtility.HtmlEncode(warrantyApiKey.Type) %></td>
                            <td axis="Key" style="width: 100px;"><%= HttpUtility.HtmlEncode(warrantyApiKey.Key) %></td>
                            <td axis="Secret" style="width: 100px;"><%= HttpUtility.HtmlEncode(warrantyApiKey.Secret) %></td>
                            <td axis="ScanInterval"><%= HttpUtility.HtmlEncode(warrantyApiKey.ScanInterval) %> days</td>
                            <td axis="Schedule"><%= warrantyApiKey.Schedule == null ? string.Empty : warrantyApiKey.Schedule.GetHtml() %></td>
                            <td axis="LastChanged" style="width: 100px;"><%= HttpUtility.HtmlEncode(warrantyApiKey.LastChanged == null ? "" : warrantyApiKey.LastChanged.Value.ToString(LS.User.Current().DateTimeFormat)) %></td>
                            <td style="width: 100px;" axis="LastScan"><%= HttpUtility.HtmlEncode(warrantyApiKey.LastScan == null ? "Never" : warrantyApiKey.LastScan.Value.ToString(LS.User.Current().DateTimeFormat)) %></td>
                            <td style="width: 100px;" axis="Status" id="<%= HttpUtility.HtmlEncode(warrantyApiKey.Type.ToLowerInvariant()) %>warrantyStatus" <% if (warrantyApiKey.Error.GetValueOrDefault()) { %>class="rred"<% } %>><%= HttpUtility.HtmlEncode(warrantyApiKey.Status) %></td>
                            <td>
                                <%= new LS.CustomControls.LsButtonControl { Class = "scanWarrantyNow", Text = "Scan now", Title = "Scan now", IsDisabled = (MigrateToNetworkDiscovery || warrantyApiKey.Triggered.GetValueOrDefault() || string.IsNullOrEmpty(warrantyApiKey.Key) || string.IsNullOrEmpty(warrantyApiKey.Secret)), Icon = new LS.CustomControls.LsIconControl { Image = "scannow.png", Size = 10, CustomStyle = "padding-top: 2px;" } } %>
                            </td>
                            <td style="text-align: center;" class="lock">
                                <% if (!MigrateToNetworkDiscovery) { %>
                                    <a href="#" class="editWarrantyKeys" title="Edit warranty keys"><img src="<%=LS.General.PathPrefix()%>images/edit.png" width="16" height="16" alt=""/></a>
                                <% } %>
                            </td>
                            <td style="text-align: center;" class="lock">
                                <% if (!MigrateToNetworkDiscovery) { %>
                                    <a href="#" class="clearWarrantyKeys" title="Clear warranty keys"><img src="<%=LS.General.PathPrefix()%>images/delete16.png" width="16" height="16" alt=""/></a>
                                <% } %>
                            </td>
                        </tr>
                   <% } %>
                </tbody>
            </table>
            <br class="clear" />
            <br />

            <% if (!MigrateToNetworkDiscovery) { %>
                <strong>Ignored serial numbers&nbsp;<img class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/unknown16.png" alt="" width="14" height="14" rel="1These serial numbers will be skipped during API warranty scanning." align="absbottom"/></strong>
                &nbsp;
                <div class="settingsseparator"></div>
                <div id="invalidWarrantySerialsWrapper" style="max-height: 160px; overflow-y: auto; width: 870px; <% if (!InvalidWarrantySerials.Any()) { %>display: none;<% } %>">
                    <table class="configtable" id="invalidWarrantySerials" style="table-layout: fixed; width: 795px;">
                        <thead>
                            <tr>
                                <th style="width: 200px;">Serial number</th>
                                <th style="width: 125px;">Date added</th>
                                <th style="width: 250px;">Message</th>
                                <th style="width: 200px;">Asset</th>
                                <th style="width: 20px;"></th>
                            </tr>
                        </thead>
                        <tbody>
                            <% foreach (LS.Models.Warranty.InvalidWarrantySerial InvalidWarrantySerial in InvalidWarrantySerials) { %>
                                <tr data-id="<%= HttpUtility.HtmlEncode(InvalidWarrantySerial.InvalidWarrantySerialId) %>" data-serial="<%=HttpUtility.HtmlEncode(InvalidWarrantySerial.Serialnumber)%>">
                                    <td title="<%= HttpUtility.HtmlEncode(InvalidWarrantySerial.Serialnumber)%>"><span style="max-width: 200px;"><%= HttpUtility.HtmlEncode(InvalidWarrantySerial.Serialnumber)%></span></td>
                                    <td><%= HttpUtility.HtmlEncode(InvalidWarrantySerial.Added.ToString(LS.User.Current().DateTimeFormat)) %></td>
                                    <td title="<%= HttpUtility.HtmlEncode(InvalidWarrantySerial.Message) %>"><span style="max-width: 250px;"><%= HttpUtility.HtmlEncode(InvalidWarrantySerial.Message) %></span></td>
                                    <td title="<%= HttpUtility.HtmlEncode(InvalidWarrantySerial.AssetName) %>">
                                        <span style="max-width: 200px;">
                                            <% if (InvalidWarrantySerial.AssetId.HasValue) { %>
                                                <a class="popup" rel="<%= HttpUtility.HtmlEncode(InvalidWarrantySerial.AssetId.Value) %>" href="<%= LS.General.PathPrefix() %>asset.aspx?assetid=<%= HttpUtility.HtmlEncode(InvalidWarrantySerial.AssetId.Value) %>"><%= HttpUtility.HtmlEncode(InvalidWarrantySerial.AssetName) %></a>
                                            <% } %>
                                        </span>
                                    </td>
                                    <td><a href="#" class="removeInvalidSerial"><%= new LS.CustomControls.LsIconControl { Image = "delete16.png" } %></a></td>
                                </tr>
                            <% } %>
                        </tbody>
                    </table>
                </div>
                <br class="clear" />
                <br />
            <% } %>
        </div>

        <%= new LS.CustomControls.LsConfigBarControl { Title = "Eventlog scanning", OnlineHelp = "https://community.miletra.com/t5/scanning-your-network/scanning-non-error-events/ta-p/64347" } %>
        <% Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + ((int)LS.Enums.InfoBlockType.Information) + "&static=" + LS.Models.InfoBlocks.StaticInfoBlock.EventlogScanning.InfoBlockId); %>
        <asp:CheckBox ID="chkscanevwarning" runat="server" Text="Scan Warning events." data-cy="server-options-chkscanevwarning" />
        <br class="clear" />
        <asp:CheckBox ID="chkscanevinformation" runat="server" Text="Scan Information events." />
        <br class="clear" />
        <asp:CheckBox ID="chkscanevsuccess" runat="server" Text="Scan Success audit events." />
        <br class="clear" />
        <asp:CheckBox ID="chkscanevfailure" runat="server" Text="Scan Failure events." />
        <br class="clear" />

        <%= new LS.CustomControls.LsConfigBarControl { Title = "Service Options" } %>
        <% Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + ((int)LS.Enums.InfoBlockType.Information) + "&static=" + LS.Models.InfoBlocks.StaticInfoBlock.RestartRequired.InfoBlockId); %>
        <table border="0" cellspacing="2" cellpadding="2">
            <tr>
                <td>
                    <strong>
                        <label>
                            Listen port:</label>
                    </strong>
                </td>
                <td>
                    <asp:TextBox CssClass="integer stylish" ID="Listenport" runat="server"
                        Style="width: 60px;" data-cy="server-options-listenport" />
                </td>
            </tr>
            <tr>
                <td>
                    <strong>
                        <label>
                            Computer Threads:</label>
                        &nbsp; </strong>
                </td>
                <td>
                    <asp:TextBox CssClass="integer stylish" ID="ConcurrentThreads" runat="server" Style="width: 60px;" data-cy="server-options-concurrentthreads" />&nbsp;(Number of simultaneous computer scans)
                </td>
            </tr>
            <tr>
                <td>
                    <strong>
                        <label>
                            IP Threads:</label>
                    </strong>
                </td>
                <td>
                    <asp:TextBox CssClass="integer stylish" ID="IPscanThreads" runat="server"
                        Style="width: 60px;" />&nbsp;(Number of simultaneous IP address scans)
                </td>
            </tr>
                <tr>
                <td>
                    <strong>
                        <label>
                            Deployment Threads:</label>
                    </strong>
                </td>
                <td>
                    <asp:TextBox CssClass="integer stylish" ID="MaxDeploymentThreads" runat="server"
                        Style="width: 60px;" />&nbsp;(Number of simultaneous deployments)
                </td>
            </tr>
        </table>
        <% if (Servers.Count > 1) { %>
            <br class="clear"/>
            <div>
                <asp:CheckBox CssClass="stylish" ID="UseFileEncryption" runat="server" 
                            Text="Use key file on disk to encrypt passwords (More Secure) (Global Option)" data-cy="server-options-usefileencryption" />
            </div>
        <% } %>
        <%= new LS.CustomControls.LsConfigBarControl { Title = "Switch scanning", OnlineHelp = "https://www.miletra.com/knowledgebase/switch-uplink/" } %>
        <span>A network interface will be set as an &quot;Uplink&quot; when more than</span>
        <asp:TextBox CssClass="integer stylish" ID="NumberOfDevicesToSetInterfaceAsUplink" runat="server" Style="width: 60px;" data-cy="server-options-numberOfDevicesToSetInterfaceAsUplink" />
        <span>connected devices have been scanned (default 4).</span>
        <br />
        <br class="clear" />

        <%= new LS.CustomControls.LsConfigBarControl { Title = "Windows renaming detection", OnlineHelp = "https://community.miletra.com/t5/scanning-your-network/windows-rename-detection/ta-p/64311" } %>
        <asp:CheckBox ID="renamedComputerDetection" runat="server" Text="Detect when a Windows computer has been renamed." data-cy="server-options-renamedcomputerdetection" />
        <img class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/unknown16.png" alt="" width="14" height="14" rel="1This default detection compares MAC address, serial number and model for Windows computers." />
        <br class="clear" />
        <asp:CheckBox ID="renamedComputerDetectionWithoutMac" runat="server" Text="Merge Windows computers based on serial number and model only (not MAC address)." data-cy="server-options-renamedcomputerdetectionwithoutmac" style="margin-left: 15px;" />
        <br class="clear" />

        <%= new LS.CustomControls.LsConfigBarControl { Title = "Fallback scanning" } %>
        <% Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + ((int)LS.Enums.InfoBlockType.Information) + "&static=" + LS.Models.InfoBlocks.StaticInfoBlock.FallbackScanning.InfoBlockId); %>
        <asp:CheckBox ID="fallbackScanning" runat="server" Text="Enable fallback scanning" data-cy="server-options-fallbackscanning" />
        <br class="clear" />
        <input type="hidden" id="chkr" name="chkr" value="101010"/>
        <input type="hidden" id="chksm" name="chksm" value="101010"/>

</asp:Content>
