<%@ Page Title="" Language="C#" MasterPageFile="~/configuration/Config.master" AutoEventWireup="true" EnableViewState="false"
    Inherits="configuration_LinkWithCloudSite_Default" %>
<%-- WR-14: 031's markup; the namespaces its names come from (the site's web.config names none of them) --%>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.CustomControls" %>
<%@ Import Namespace="Miletra.FeatureToggles" %>

<asp:Content ID="Content" ContentPlaceHolderID="MainContent" runat="Server">
    <div id="cloudPageHeader" <%if (CloudConfig != null) {%>style="display: none;"<%}%>><span style="margin-left: 70px;"><%:LS.Utility.Constants.CloudPlatformPageTitle%></span> <a href="https://www.product-vendor.example/knowledgebase/cloud" class="onlinehelp" target="_blank"><img src="<%=LS.General.PathPrefix()%>images/linkext.png" width="15" height="10" alt="" style="padding-right:2px;"/>Online Help</a></div>
    <% if (!FeatureTogglesProvider.IsLinkToCloudNoKeyEnabled && LicenseStatus.Licensed != License.Status) {%>
        <br />
        <div style="margin-top: 40px; width: 100%; display: flex; justify-content: center;">
            <% Server.Execute(General.PathPrefix() + "FeatureError.aspx?feature=" + ((int)FeatureShop.FeatureToggleFeatures.LinkWithCloudSite).ToString()); %>
        </div>
    <% } %>
    <div id="syncInfoText" <%if (CloudConfig != null) {%>style="display: none;"<%}%> <%if (!FeatureTogglesProvider.IsLinkToCloudNoKeyEnabled && LicenseStatus.Licensed != License.Status) {%> class="disabledbutton" style="margin-top: 50px;"<%}%>>
        <div id="cloudPrerequisitesTopSuccess">
            <img alt="" width="16" height="16" src="<%=LS.General.PathPrefix()%>images/check-circle.png"/>
            <span>Your installation meets all the requirements to link with <%:LS.Utility.Constants.CloudComponent%>.</span>
        </div>
        <div class="panelBody">
            <div id="prerequisiteChecksHeader" style="display: none;">
                Prerequisite check for linking with <%:LS.Utility.Constants.CloudComponent%>
            </div>
            <div id="prerequisiteChecksResults" class="cloudLinkPanel">
                <% if (CloudConfig == null) {%>
                <% Server.Execute(General.PathPrefix() + "configuration/LinkWithCloudSite/LinkWithCloudSiteActions.aspx?action=checkprerequisites&servername=" + Request["server"]); %>
                <% } %>
            </div>
            <div id="allPrerequisiteChecksSuccessful" class="cloudLinkPanel" style="display: none;">
                <p><%:LS.Utility.Constants.ProductName%> is a cloud-based solution for managing your technology asset state. It's packed with <a href="https://www.product-vendor.example/cloud/" target="_blank">exclusive new features</a>, and it's included for free in our <a href="https://www.product-vendor.example/pricing/" target="_blank">licensing plans</a>.</p>
                <p>Link your installation with a <%:LS.Utility.Constants.CloudComponent%> site to leverage all its new features.</p>
                <p class="cloudLinkActions">
                    <a href="#" class="cloudButton" id="linktoplatform"><%:LS.Utility.Constants.CloudPlatformPageLinkButton%></a>
                    <a href="#" id="linkWithCodeBtn">I have a linking code</a>
                    <img alt="" width="16" height="16" src="<%=LS.General.PathPrefix()%>images/unknown16.png" class="popup" rel="hpt||<%:(int)LS.HelpPageTopic.Method%>" style="cursor: help;"/>
                </p>
            </div>
            <div id="linkWithCode" style="display: none;"></div>
            <div id="linkWithEmail" style="display: none;"></div>
        </div>
    </div>

    <div style="padding-top: 50px;<%if (CloudConfig == null || (!FeatureTogglesProvider.IsLinkToCloudNoKeyEnabled && LicenseStatus.Licensed != License.Status)) {%>display: none;<%}%>" id="basicSyncInfo">
        <div id="installdiv" class="syncInfo linkwithcloudsite__infotable">
            <% Server.Execute(General.PathPrefix() + "configuration/LinkWithCloudSite/InstallationStatus.aspx"); %>
        </div>
        <div id="syncdiv" class="syncInfo linkwithcloudsite__infotable">
            <img class="loadingGif" src="<%=LS.General.PathPrefix()%>images/loading.gif" width="32" height="32" alt="Loading" />
        </div>
    </div>
    <br class="clear"/>

    <%= new LsConfigBarControl
    {
        ID = "syncConfigBar",
        Title = "Scan Servers",
        CustomStyle = CloudConfig == null
                      || (!FeatureTogglesProvider.IsLinkToCloudNoKeyEnabled
                          && LicenseStatus.Licensed != License.Status)
            ? "display: none;"
            : ""
    } %> 
    <% if (CloudConfig != null || (!FeatureTogglesProvider.IsLinkToCloudNoKeyEnabled && LicenseStatus.Licensed != License.Status)) {%>
        <div class="linkwithcloudsite__scanserversactionrow">
            <% if (!HasNoConfigOrHasSingleScanServer){%>
                <a href="#" class="btn linkwithcloudsite__action1 <%if (CloudConfig != null) {if (CloudConfig.IsInitialPush || CloudConfig.IsDeleting){%>isDisabled" disabled="disabled<%}}%>" id="changesyncserverV2"><img src="<%=LS.General.PathPrefix()%>images/server.png" alt="" width="16" height="16" align="absbottom">&nbsp;Change sync server</a>
                <img class="infoImageBalloon linkwithcloudsite__action2" style="float: left; cursor: help;" src="<%=LS.General.PathPrefix()%>images/unknown16.png" width="14" height="14" rel="1The scanserver selected as sync server is responsible for communication between this installation and your <%:LS.Utility.Constants.CloudComponent%> site." />
            <%}%>
            
        </div>
     <% } %>

    <br class="clear"/>
    <br class="clear"/>
    <br />
    
    <div class="syncInfo">
        <div style="float: left; margin-top: 5px;">
            <a class="prevtargetpage notshown prevbtn" href="#" style="float: left; font-weight: bold; margin-right: 7px; margin-top: 7px;">
                <img width="12" height="12" align="middle" src="<%=LS.General.PathPrefix()%>css/images/back_enabled.png" style="margin-left: -1px; margin-right: 5px;"/>
                    Previous
            </a>
            <p class="scanserversshown"></p>
            <a class="nexttargettpage nextbtn notshown" style="float: left; font-weight: bold; margin-left: 7px; margin-top: 7px;" href="#">
                Next
                <img width="12" height="12" align="middle" src="<%=LS.General.PathPrefix()%>css/images/forward_enabled.png" style="margin-right: -1px; margin-left: 5px;"/>
            </a>
        </div>
        <br class="clear"/>
        <div id="scanningserversdiv">
            <% if (CloudConfig != null) { Server.Execute(General.PathPrefix() + "configuration/LinkWithCloudSite/ScanserversV2.aspx"); }%>
        </div>
    </div>
    <br class="clear"/>
    <br class="clear"/>
    <br />

    <div id="databasediv" class="syncInfo">
        <% if (CloudConfig != null) { Server.Execute(General.PathPrefix() + "configuration/LinkWithCloudSite/Database.aspx"); } %>
    </div>

    <br />
</asp:Content>

<asp:Content ContentPlaceHolderID="HeadContent" runat="server">

    <title><%:LS.Utility.Constants.CloudPlatformPageTitle%> | Configuration</title>
    <link rel="stylesheet" type="text/css" href="<%=LS.General.PathPrefix()%>css/LinkWithCloudSite.css?<%:LS.General.GetWebversion()%>" />
    <script type="text/javascript">
        var globalSites = "";
        var refreshSyncDataTimeout;
        var targetspage = 0;
        $(document).ready(function () {
            $("#navigationLeft a#inventoryHost").addClass("active");
          
            <% if (CloudConfig != null) {%>
                refreshSyncDataTimeout = setTimeout(function () { refreshSyncData(); }, 1);
            <%}%>
        });

        function pollRefreshTokenPopup() {
            $.get("<%=LS.General.PathPrefix()%>configuration/<%=controllerName%>/<%=controllerName%>Actions.aspx?action=showrefreshtokenpopup",
                function (data) {
                    data = JSON.parse(data);
                    var showtoken = data.ReturnValues.ShowToken;
                    var cloudStatus = data.ReturnValues.CloudConfigStatus;
                    var feedbackMessage = data.ReturnValues.CloudConfigFeedback;

                    if (showtoken === true && (cloudStatus === 5 || cloudStatus === 8)) {
                        CustomAlert(feedbackMessage, 'Retry Denied', 'error', undefined, function (data) {
                            $.get(
                                "<%=LS.General.PathPrefix()%>configuration/<%=controllerName%>/<%=controllerName%>Actions.aspx?action=disablerefreshtokenpopup");
                        });
                    } else if (showtoken === true && (cloudStatus !== 5 || cloudStatus !== 8)) {
                        CustomAlert("The retry attempt was successful. The installation is now connected again.", 'Retry Success', 'info', undefined, function (data) {
                            $.get(
                                "<%=LS.General.PathPrefix()%>configuration/<%=controllerName%>/<%=controllerName%>Actions.aspx?action=disablerefreshtokenpopup");
                        });
                    }
                });
        }

        function isNullOrWhitespace(input) {

            if (typeof input === 'undefined' || input == null) return true;

            return input.replace(/\s/g, '').length < 1;
        }

        $(document).on('click', '#refreshTokenButton', function (e) {
            e.preventDefault();
            //button is disabled when RefreshLicenseToken flag is True on cloudConfig. 
            //Once the service has processed the new token, it will be reset to false and the button will be available again.
            //LAN-5208
            if ($(this).attr('disabled') !== 'disabled') {
                $(this).attr('disabled', 'disabled');
                $.get('<%=LS.General.PathPrefix()%>configuration/<%=controllerName%>/<%=controllerName%>Actions.aspx?action=refreshLicenseToken');
            }
        });

        $(document).on('click', '.prevtargetpage', function (e) {
            e.preventDefault();
            if ($(this).attr('disabled') != 'disabled') {
                $('.prevtargetpage').attr('disabled', 'disabled');
                $('.nexttargettpage').attr('disabled', 'disabled');
                targetspage--;
                $('#scanningserversdiv').load('<%=LS.General.PathPrefix()%>configuration/<%=controllerName%>/ScanserversV2.aspx?page=' + targetspage);
            }
        });

        $(document).on('click', '.nexttargettpage', function (e) {
            e.preventDefault();
            if ($(this).attr('disabled') != 'disabled') {
                $('.prevtargetpage').attr('disabled', 'disabled');
                $('.nexttargettpage').attr('disabled', 'disabled');
                targetspage++;
                $('#scanningserversdiv').load('<%=LS.General.PathPrefix()%>configuration/<%=controllerName%>/ScanserversV2.aspx?page=' + targetspage);
            }
        });

        function refreshSyncData() {
                $('#syncdiv').load('<%=LS.General.PathPrefix()%>configuration/<%=controllerName%>/SyncV2.aspx', function () {
                    $('#installdiv').load('<%=LS.General.PathPrefix()%>configuration/<%=controllerName%>/InstallationStatus.aspx', function () {
                        $('#scanningserversdiv').load('<%=LS.General.PathPrefix()%>configuration/<%=controllerName%>/ScanserversV2.aspx?page=' + targetspage, function () {
                            $('#databasediv').load('<%=LS.General.PathPrefix()%>configuration/<%=controllerName%>/Database.aspx', function () {
                                if ($('#synctable').length === 0) {
                                    $('#syncInfoText').show();
                                    $('#basicSyncInfo').hide();
                                    $('#syncConfigBar').hide();
                                    $('.syncInfo').hide();
                                    $('#changesyncserverV2').hide();
                                    $('.linkwithcloudsite__scanserversactionrow').hide();
                                    $('#prerequisiteChecksResults').load('<%=LS.General.PathPrefix()%>configuration/<%=controllerName%>/<%=controllerName%>Actions.aspx?action=checkprerequisites');
                                }
                                else {
                                    $('.syncInfo').show();
                                    $('#syncInfoText').hide();
                                    $('#basicSyncInfo').show();
                                    $('#syncConfigBar').show();
                                    $('.linkwithcloudsite__scanserversactionrow').show();

                                    if ($('#tblscanservers tbody tr').length > 1) {
                                        $('#changesyncserverV2').show().removeAttr('disabled');
                                    }

                                    if ($('#synctable #syncdivStatus').text().includes('Unlinking...')) {
                                        $('#changesyncserverV2').attr('disabled', 'disabled');

                                        thisTable = $("#menuFeatureInfos > table:contains('<%:LocalInstallationNotifications.AdpInitialPushComplete.Title%>')");
                                        if (thisTable.length > 0) {
                                            UpdateLicenseWarningCounter(thisTable);
                                            thisTable.remove();
                                        }
                                    }

                                    refreshSyncDataTimeout = setTimeout(function () { refreshSyncData(); }, 15000);
                                }
                            });
                        });
                    });
                }); 
        }

        $(document).on('click', '#changesyncserver', e => changeSyncServer(e));

        $(document).on('click', '#changesyncserverV2', e => changeSyncServer(e));

        function changeSyncServer(e) {
            e.preventDefault();
            if ($("#changesyncserverV2").attr('disabled') != "disabled") { 

                StandardDialog('<%=LS.General.PathPrefix()%>configuration/<%=controllerName%>/<%=controllerName%>Actions.aspx?action=checkprerequisites&changeserver=1', 'Choose sync server', function (data) {
                    data = JSON.parse(data);
                    if (data.Error) {
                        CustomAlert(data.Emsg, 'Error', 'error');
                        return false;
                    } else {
                        $.post('<%=LS.General.PathPrefix()%>configuration/<%=controllerName%>/<%=controllerName%>Actions.aspx',
                            {
                                action: 'changeconfigserver',
                                serverName: data.ReturnValue
                            }, function () {
                                closeAction();
                            });
                    }
                }, 'Next');
            }
        }

        $(document).on('click', '#unlinktoplatform', function (e) {
            e.preventDefault();
            if ($('#unlinktoplatform').attr('disabled') != "disabled") {
                StandardDialog('<%=LS.General.PathPrefix()%>configuration/<%=controllerName%>/<%=controllerName%>Actions.aspx?action=confirmunlinkinstallation', '<%:LS.Utility.Constants.CloudPlatformPageUnlinkTitle%>', function (data) {
                    data = JSON.parse(data);
                    if (data.Error) {
                        CustomAlert(data.Emsg, 'Error', 'error');
                        return false;
                    } else {
                        $('#changesyncserver').attr('disabled', 'disabled');
                        $('#changesyncserver').addClass('isDisabled');
                        $('#unlinktoplatform').attr('disabled', 'disabled');
                        $('#unlinktoplatform').addClass('isDisabled');
                        closeAction();
                    }
                });
            }
        });

        $(document).on('click', '#setretryinitialpushnowflag', function (e) {
            e.preventDefault();
            StandardDialog('<%=LS.General.PathPrefix()%>configuration/<%=controllerName%>/<%=controllerName%>Actions.aspx?action=confirmretryinitialpush', 'Retry initial push to <%:LS.Utility.Constants.CloudComponent%>', function (data) {
                data = JSON.parse(data);
                if (data.Error) {
                    CustomAlert(data.Emsg, 'Error', 'error');
                    return false;
                } else {
                    $('#setretryinitialpushnowflag').unbind("click");
                    $('#troubleshootingdata').remove();
                    $('#troubleshootingheader').remove();
                    $('#syncdivStatus').html('');
                    closeAction();
                }
            });
        });

        function closeAction() {
            clearTimeout(refreshSyncDataTimeout);
            refreshSyncDataTimeout = setTimeout(function () { refreshSyncData(); }, 100);
        }

        function LinkToPlatform(scanserver) {
            StandardAppendDialog('<%=LS.General.PathPrefix()%>configuration/<%=controllerName%>/<%=controllerName%>Actions.aspx?action=addcloudconfiguration&servername=' + scanserver, '<%:"Miletra"%> account details', function (data2) {
                data2 = JSON.parse(data2);
                if (data2.Error) {
                    CustomAlert(data2.Emsg, 'Error', 'error');
                    return false;
                } else {
                    closeAction();
                }
            });
        }

        function LinkWithEmail(scanserver) {
            $('#linkWithEmail').load('<%=LS.General.PathPrefix()%>configuration/<%=controllerName%>/<%=controllerName%>Actions.aspx?action=linkwithemail&sever=' + scanserver,
                function () { setTimeout(function () { $('#linkingEmail').trigger('focus') }, 1); }).show();
            $('#allPrerequisiteChecksSuccessful').hide();
            $('#cloudPrerequisitesTopSuccess').hide().next().css('margin-top', '50px');
        }

        $(document).on('click', '#linktoplatform', function (e) {
            e.preventDefault();
            if ($(this).attr('data-classic') === '1') LinkToPlatform($(this).attr('data-servername'));
            else LinkWithEmail($(this).attr('data-servername'));
        });

        $(document).on('click', '#linkWithCodeBtn', function (e) {
            e.preventDefault();
            $('#linkWithCode').load('<%=LS.General.PathPrefix()%>configuration/<%=controllerName%>/<%=controllerName%>Actions.aspx?action=linkwithcode',
                function () { setTimeout(function () { $('#linkingCode').trigger('focus') }, 1); }).show();
            $('#allPrerequisiteChecksSuccessful').hide();
            $('#cloudPrerequisitesTopSuccess').hide().next().css('margin-top', '50px');
        });

        $(document).on('click', '#cancelLinkingCode:not(.disabled)', function (e) {
            e.preventDefault();
            $('#linkWithCode').hide();
            $('#allPrerequisiteChecksSuccessful').show();
            $('#cloudPrerequisitesTopSuccess').show().next().css('margin-top', '110px');
            $('#showLinkingCodeInfo').show();
            $('#linkingCodeInfo').hide();
        });

        $(document).on('click', '#cancelLinkingEmail:not(.disabled)', function (e) {
            e.preventDefault();
            $('#linkWithEmail').hide();
            $('#allPrerequisiteChecksSuccessful').show();
            $('#cloudPrerequisitesTopSuccess').show().next().css('margin-top', '110px');
            $('#showLinkingCodeInfo').show();
            $('#linkingCodeInfo').hide();
        });
    </script>
</asp:Content>
