<%@ Page Language="C#" AutoEventWireup="true" Inherits="Scanning_AssetRadar_Servers" EnableViewState="false" %>

<style type="text/css">
    #scanServersTable > tbody > tr > td {
        vertical-align: top;
        padding-top: 2px;
    }
    #scanServersTable > tbody > tr > td > img {
        width: 16px;
        margin: auto;
    }
    .scanServerInterfacesTable tbody tr td {
        text-overflow: ellipsis;
        overflow: hidden;
    }
    .btncheckcompatibility {
        width: 146px;
    }
    .btninstalldriver {
        width: 140px;
    }
    .serverInterfaces {
        position: relative;
    }
    .serverInterfaces .scanServerInterfacesTable {
        position: absolute;
        left: -410px;
        box-shadow: none;
        margin: 10px;
        table-layout: fixed;
        box-shadow: none;
    }
    #scanServersTable > tbody > tr > td > a, 
    #scanServersTable > tbody > tr > td .compatibilityLastScanned, 
    #scanServersTable > tbody > tr > td > img, 
    #scanServersTable > tbody > tr > td .radarServerLink {
        padding-top: 2px;
    }
</style>
<script type="text/javascript">
    var radarRefreshTimeout;
    var serverFilterTimeout;

    $(document).ready(function () {
        <% if (Licence.HasAccessToFeatures()) { %>
        radarRefreshTimeout = setTimeout(function() {
                refreshAssetRadarState();
            }, 5000);
        <% } %>
    });

    function refreshAssetRadarState() {
        clearTimeout(radarRefreshTimeout);
        $.post('<%= LS.General.PathPrefix() %>Scanning/AssetRadar/AssetRadarActions.aspx?action=getdataforservers', function (data) {
            data = JSON.parse(data);
            if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');
            else {
                for (var i = 0; i < data.Columns.length; i++) {
                    var row = $('#scanServersTable').find('tr[data-servername="' + data.Columns[i] + '"]');
                    var enableDisableAssetRadar = row.find('.enableDisableAssetRadar');
                    var compatibilityIcon = row.find('.compatibilityIcon');
                    var compatibilityLastScanned = row.find('.compatibilityLastScanned');
                    var serverDownError = row.find('.serverDownError');
                    var notCompatibleError = row.find('.notCompatibleError');
                    var radarNotCompatible = row.find('.radarNotCompatible');
                    var radarNotChecked = row.find('.radarNotChecked');

                    var dataRow = data.ReturnValues[data.Columns[i]];

                    if (dataRow.IsServiceRunning === '0' || dataRow.IsAssetRadarCompatible === '0') {
                        if (!enableDisableAssetRadar.hasClass('disabled')) {
                            enableDisableAssetRadar.addClass('disabled');
                        }
                        enableDisableAssetRadar.attr('disabled', 'disabled');
                    }
                    else {
                        enableDisableAssetRadar.removeClass('disabled');
                        enableDisableAssetRadar.removeAttr('disabled');
                    }
                    enableDisableAssetRadar.find('> img').attr('src', '<%= LS.General.PathPrefix() %>images/' + (dataRow.IsAssetRadarEnabled === 0 ? 'red_cross' : (dataRow.IsAssetRadarEnabled === 1 ? 'report' : 'block')) + '.png');
                    enableDisableAssetRadar.find('> span').html((dataRow.IsAssetRadarEnabled === 0 ? 'Disabled' : (dataRow.IsAssetRadarEnabled === 1 ? 'Logging Only' : 'Enabled')) + '&nbsp;&#x25BE;');

                    if (dataRow.IsServiceRunning === '1') {
                        if (dataRow.CheckAssetRadarCompatibilityNow === '1' || dataRow.InstallAssetRadarDriverNow === '1') {
                            compatibilityIcon.attr('src', '<%= LS.General.PathPrefix() %>images/loading.gif');
                        }
                        else if (dataRow.IsAssetRadarCompatible === '1') {
                            compatibilityIcon.attr('src', '<%= LS.General.PathPrefix() %>images/check-circle.png');
                        }
                        else {
                            compatibilityIcon.attr('src', '<%= LS.General.PathPrefix() %>images/cross-circle.png');
                        }
                    }
                    else if (dataRow.IsServiceRunning === '0' || dataRow.IsAssetRadarCompatible === '0') {
                        compatibilityIcon.attr('src', '<%= LS.General.PathPrefix() %>images/cross-circle.png');
                    }

                    compatibilityLastScanned.text(dataRow.AssetRadarCompatibleLastScanned);

                    if (dataRow.IsServiceRunning === '0') {
                        serverDownError.show();
                    }
                    else {
                        serverDownError.hide();
                    }

                    if (dataRow.IsServiceRunning === '1' && dataRow.IsAssetRadarCompatible === '0') {
                        notCompatibleError.show();
                        if (dataRow.AssetRadarCompatibleLastScanned === '') {
                            radarNotCompatible.hide();
                            radarNotChecked.show();
                        } else {
                            radarNotCompatible.show();
                            radarNotChecked.hide();
                        }
                    }
                    else {
                        notCompatibleError.hide();
                    }
                }
            }

            radarRefreshTimeout = setTimeout(function() {
                refreshAssetRadarState();
            }, 5000);
        });
    }

    $(document).on('click', '.showServerInterfaces', function (e) {
        e.preventDefault();
        var thisBtn = $(this);
        var thisRow = $(this).closest('tr');
        if (thisBtn.attr('data-expanded') === '0') {
            var serverName = thisRow.attr('data-servername');
            $.get('<%= LS.General.PathPrefix() %>Scanning/AssetRadar/Interfaces.aspx?servername=' + serverName, function (data) {
                thisBtn.next().html(data).show();
                thisRow.css('height', parseInt(thisBtn.next().find('table').height()) + 46 + 'px');
            });
            thisBtn.html('<img alt="" src="<%= LS.General.PathPrefix() %>images/collapse.gif" width="9" height="9" style="padding-top:2px"/>&nbsp;Hide interfaces');
            thisBtn.attr('data-expanded', '1');
        }
        else {
            thisBtn.next().hide();
            thisBtn.html('<img alt="" src="<%= LS.General.PathPrefix() %>images/expand.gif" width="9" height="9" style="padding-top:2px"/>&nbsp;Show interfaces');
            thisBtn.attr('data-expanded', '0');
            thisRow.css('height', 'auto');
        }
    });

    $(document).on('click', '#expandInterfaces', function (e) {
        e.preventDefault();
        if ($(this).attr('data-expanded') === '0') {
            $('.showServerInterfaces[data-expanded="0"]').trigger('click');
            $(this).html('<img src="<%= LS.General.PathPrefix() %>images/collapse.gif" style="padding-top:2px" width="10" height="10">&nbsp;Hide All Interfaces');
            $(this).attr('data-expanded', '1');
        }
        else {
            $('.showServerInterfaces[data-expanded="1"]').trigger('click');
            $(this).html('<img src="<%= LS.General.PathPrefix() %>images/expand.gif" style="padding-top:2px" width="10" height="10">&nbsp;Show All Interfaces');
            $(this).attr('data-expanded', '0');
        }
    });

    $(document).on('click', '.enableForAllServer', function () {
        var mode = $(this).attr('rel');
        var servernames = new Object();
        var servers = 0;
        $('#scanServersTable > tbody > tr').each(function () {
            if ($(this).css('display') !== 'none' && $(this).find('.checkServer').prop('checked')) {
                servernames[$(this).attr('data-servername')] = '';
                servers++;
            }
        });
        if (servers === 0) {
            CustomAlert('No rows to selected.', 'Error', 'error');
        }
        else {
            clearTimeout(radarRefreshTimeout);
            if (mode !== '0') {
                $.post('<%= LS.General.PathPrefix() %>Scanning/AssetRadar/AssetRadarActions.aspx',
                    {
                        action: 'getmissingenabledinterfaces',
                        servernames: JSON.stringify(servernames)
                    },
                    function (data) {
                        data = JSON.parse(data);
                        if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');
                        var msg = '';
                        if (data.Columns.length !== 0) {
                            msg = "The following scanservers don't have any network interfaces enabled. Do you want to enable all non-loopback network interfaces for these scanservers now?";
                        }
                        CustomConfirmdialog(msg, function (confirmData) {
                            if (confirmData && msg !== '') {
                                for (var i = 0; i < data.Columns.length; i++) {
                                    servernames[data.Columns[i]] = '1';
                                }
                            }
                            $.post('<%= LS.General.PathPrefix() %>Scanning/AssetRadar/AssetRadarActions.aspx',
                                {
                                    action: 'enableassetradars',
                                    servernames: JSON.stringify(servernames),
                                    mode: mode
                                },
                                function (resultData) {
                                    resultData = JSON.parse(resultData);
                                    if (resultData.Error) CustomAlert(resultData.Emsg, 'Error', 'error');
                                    $('#scanServersTable > tbody > tr').each(function () {
                                        if ($(this).css('display') !== 'none' && $(this).find('.checkServer').prop('checked')) {
                                            $(this).find('.enableAssetRadar').prop('checked', true);
                                        }
                                    });
                                    refreshAssetRadarState();
                                    if (msg !== '') {
                                        $('.serverInterfaces').each(function () {
                                            if ($(this).css('display') !== 'none' && $(this).closest('tr').css('display') !== 'none') {
                                                $(this).load('<%= LS.General.PathPrefix() %>Scanning/AssetRadar/Interfaces.aspx?servername=' + $(this).closest('tr').attr('data-servername'));
                                            }
                                        });
                                    }
                                });
                            
                        }, undefined, undefined, undefined, data.Columns);
                });
            }
            else {
                $('#disableconfirmation #disableconfirmationServers').html("these servers'");
                CustomConfirmdialog($('#disableconfirmation').html(), function (data) {
                    if (data) {
                        $.post('<%= LS.General.PathPrefix() %>Scanning/AssetRadar/AssetRadarActions.aspx',
                            {
                                action: 'disableassetradars',
                                servernames: JSON.stringify(servernames)
                            },
                            function (resultData) {
                                resultData = JSON.parse(resultData);
                                if (resultData.Error) CustomAlert(resultData.Emsg, 'Error', 'error');
                                $('#scanServersTable > tbody > tr').each(function () {
                                    if ($(this).css('display') !== 'none' && $(this).find('.checkServer').prop('checked')) {
                                        $(this).find('.enableAssetRadar:checked').prop('checked', false);
                                    }
                                });
                                refreshAssetRadarState();
                            }
                        );
                    }
                }, 'Confirm|Cancel');
            }
        }
    });

    $(document).on('keyup', '#serverFilter', function () {
        clearTimeout(serverFilterTimeout);
        serverFilterTimeout = setTimeout(function () {
            filterOnServer();
        }, 1000);
    });

    function filterOnServer() {
        var search = $('#serverFilter').val().toLowerCase();
        var counter = 0;
        if (search === '') {
            $('#scanServersTable > tbody > tr').show();
            $('#scanServersTable > tbody > tr').each(function () {
                if (++counter % 2 === 0) $(this).addClass('even');
                else $(this).removeClass('even');
            });
        }
        else {
            $('#scanServersTable > tbody > tr').each(function () {
                if ($(this).attr('data-servername').toLowerCase().indexOf(search) > -1) {
                    $(this).show();
                    if (++counter % 2 === 0) $(this).addClass('even');
                    else $(this).removeClass('even');
                }
                else {
                    $(this).hide();
                }
            });
        }
    }

    $(document).on('click', '#checkAllServers', function () {
        var enable = $(this).prop('checked');
        $('#scanServersTable > tbody > tr').each(function () {
            if ($(this).css('display') !== 'none') {
                $(this).find('.checkServer').prop('checked', enable);
            }
        });
    });

    $(document).on('click', '.radarActionButton', function (e) {
        e.preventDefault();
        var thisButton = $(this);
        var servernames = new Object();
        var servers = 0;
        $('#scanServersTable > tbody > tr').each(function () {
            if ($(this).css('display') !== 'none' && $(this).find('.checkServer').prop('checked')) {
                servernames[$(this).attr('data-servername')] = '';
                servers++;
            }
        });
        if (servers === 0) {
            CustomAlert('No rows selected.', 'Error', 'error');
        }
        else {
            clearTimeout(radarRefreshTimeout);
            $.post('<%= LS.General.PathPrefix() %>Scanning/AssetRadar/AssetRadarActions.aspx',
                {
                    action: thisButton.attr('rel'),
                    servernames: JSON.stringify(servernames)
                },
                function (data) {
                    data = JSON.parse(data);
                    if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');
                    refreshAssetRadarState();
            });
        }
    });

    $(document).on('click', '.enableForAllInterfaces', function () {
        var enabled = $(this).attr('rel');
        var servernames = new Object();
        var servers = 0;
        $('#scanServersTable > tbody > tr').each(function () {
            if ($(this).css('display') !== 'none' && $(this).find('.checkServer').prop('checked')) {
                servernames[$(this).attr('data-servername')] = '';
                servers++;
            }
        });
        if (servers === 0) {
            CustomAlert('No rows selected.', 'Error', 'error');
        }
        else {
            $.post('<%= LS.General.PathPrefix() %>Scanning/AssetRadar/AssetRadarActions.aspx',
                {
                    action: 'enableassetradarinterfaces',
                    servernames: JSON.stringify(servernames),
                    enabled: enabled
                },
                function (data) {
                    data = JSON.parse(data);
                    if (data.Error) {
                        CustomAlert(data.Emsg, 'Error', 'error');
                    }
                    else {
                        $('#scanServersTable > tbody > tr').filter(':has(.checkServer:checked)').each(function () {
                            if (enabled === '1') {
                                $.each($(this).find('.scanServerInterfacesTable tbody tr .interfaceDescription'), function (i, val) {
                                    if (val.innerText.toLowerCase().indexOf("loopback") < 0) {
                                        $(val).siblings().find(".enableInterface").prop('checked', true);
                                    }
                                });
                            } else {
                                $(this).find('.scanServerInterfacesTable tbody tr .enableInterface').prop('checked', false);
                            }
                        });
                    }
                });
        }
    });

    $(document).on('click', '.enableInterface', function () {
        var checkbox = $(this);
        var enabled = $(this).prop('checked') ? '1' : '0';
        var interfaceid = $(this).closest('tr').attr('data-interfaceid');
        var description = $(this).closest('tr').find('td.interfaceDescription').text();
        
        CustomConfirmdialog(enabled == 1 && description.toLowerCase().includes("loopback") ? 'Are you sure you want to enable this loopback adapter for Asset Radar?' : '', function (data) {
            if (!data) { // if the user did not click the confirm/ok button in the popup --> escape the function and don't make the call
                $('.scanServerInterfacesTable tr[data-interfaceid="' + interfaceid + '"] .enableInterface').prop('checked', enabled === 1);
                return false;
            } else {
                enableInterface(interfaceid, enabled);
            }
        });
    });

    function enableInterface(interfaceid, enabled) {
        $.post('<%= LS.General.PathPrefix() %>Scanning/AssetRadar/AssetRadarActions.aspx',
            {
                action: 'enableassetradarinterface',
                interfaceid: interfaceid,
                enabled: enabled
            },
            function (data) {
                data = JSON.parse(data);
                if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');
            });
    }

    $(document).on('click', '.enableDisableAssetRadarItem', function () {
        var element = $(this);
        var radarMode = $(this).attr('rel');
        var serverName = $(this).closest('tr').attr('data-servername');
        var servernames = new Object();
        servernames[serverName] = '';
        element.addClass('disabled');
        if (radarMode !== '0') {
            $.post('<%= LS.General.PathPrefix() %>Scanning/AssetRadar/AssetRadarActions.aspx',
                {
                    action: 'getmissingenabledinterfaces',
                    servernames: JSON.stringify(servernames)
                },
                function (data) {
                    data = JSON.parse(data);
                    if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');
                    var msg = '';
                    if (data.Columns.length !== 0) {
                        msg = "No network interfaces enabled. Do you want to enable all non-loopback interfaces now?";
                    }
                    CustomConfirmdialog(msg, function (confirmData) {
                        if (msg !== '' && confirmData) {
                            servernames[serverName] = '1';
                        }
                        $.post('<%= LS.General.PathPrefix() %>Scanning/AssetRadar/AssetRadarActions.aspx',
                            {
                                action: 'enableassetradars',
                                servernames: JSON.stringify(servernames),
                                mode: radarMode
                            },
                            function (resultData) {
                                resultData = JSON.parse(resultData);
                                if (resultData.Error) CustomAlert(resultData.Emsg, 'Error', 'error');
                                else {
                                    refreshAssetRadarState();
                                    if (msg !== '') {
                                        $('#scanServersTable tr[data-servername="' + serverName + '"] .serverInterfaces').each(function () {
                                            if ($(this).css('display') !== 'none') {
                                                $(this).load('<%= LS.General.PathPrefix() %>Scanning/AssetRadar/Interfaces.aspx?servername=' + serverName);
                                            }
                                        });
                                    }
                                }
                                element.removeClass('disabled');
                            });
                    }, undefined, undefined, undefined, data.Columns);
                });
        }
        else {
            $('#disableconfirmation #disableconfirmationServers').html("this server's");
            CustomConfirmdialog($('#disableconfirmation').html(), function (data) {
                if (data) {
                    $.post('<%= LS.General.PathPrefix() %>Scanning/AssetRadar/AssetRadarActions.aspx',
                        {
                            action: 'disableassetradars',
                            servernames: JSON.stringify(servernames)
                        },
                        function (resultData) {
                            resultData = JSON.parse(resultData);
                            if (resultData.Error) CustomAlert(resultData.Emsg, 'Error', 'error'); else {
                                element.removeClass('disabled');
                                refreshAssetRadarState();
                            }
                        }
                    );
                }
            }, 'Confirm|Cancel');
        }
    });
</script>

<a href="#" title="Perform Compatibility Checks" id="performCompatibilityChecks" class="btn radarActionButton" rel="checkcompatibility" <% if (!Licence.HasAccessToFeatures()) { %>disabled="disabled"<% } %> data-cy="scanning-performcompatibilitycheck"><img src="<%= LS.General.PathPrefix() %>images/scannow.png" width="14" height="14">&nbsp;Perform Compatibility Checks</a>&nbsp;
<a href="#" title="Install Drivers Automatically" id="installDrivers" class="btn radarActionButton" rel="installdriver" <% if (!Licence.HasAccessToFeatures()) { %>disabled="disabled"<% } %>><img src="<%= LS.General.PathPrefix() %>images/scannow.png" width="14" height="14">&nbsp;Install Drivers Automatically</a>&nbsp;
<div id="enableDisableBtn" class="btn unicodefont" style=" z-index: 9; width: 110px; height: 14px; color: #0084B4;" <% if (!Licence.HasAccessToFeatures()) { %>disabled="disabled"<% } %>>
    <img alt="" src="<%= LS.General.PathPrefix() %>images/tick.png" width="" height="14" align="absbottom" <% if (!Licence.HasAccessToFeatures()) { %>disabled="disabled"<% } %>> Change Mode&nbsp;&#x25BE;
    <ul id="enableDisableList" style="width: 220px; display: none;">
        <li class="enableForAllServer" rel="2"><img alt="" src="<%= LS.General.PathPrefix() %>images/block.png" width="14" height="14" align="absbottom"><span>Enabled (with asset creation)</span></li>
        <li class="enableForAllServer" rel="1"><img alt="" src="<%= LS.General.PathPrefix() %>images/report.png" width="14" height="14" align="absbottom"><span>Logging Only (no asset creation)</span></li>
        <li class="enableForAllServer" rel="0"><img alt="" src="<%= LS.General.PathPrefix() %>images/red_cross.png" width="14" height="14" align="absbottom"><span>Disabled</span></li>
    </ul>
</div>&nbsp;
<div id="enableDisableInterfacesBtn" class="btn unicodefont" style="z-index: 9; width:180px; height:14px; color: #0084B4;" <% if (!Licence.HasAccessToFeatures()) { %>disabled="disabled"<% } %>>
    <img alt="" src="<%= LS.General.PathPrefix() %>images/tick.png" width="" height="14" align="absbottom"> Enable/Disable Interfaces&nbsp;&#x25BE;
    <ul id="enableDisableInterfacesList" style="width: 185px; display: none;">
        <li class="enableForAllInterfaces" rel="1"><img alt="" src="<%= LS.General.PathPrefix() %>images/tick.png" width="14" height="14" align="absbottom"><span>Enable Interfaces</span></li>
        <li class="enableForAllInterfaces" rel="0"><img alt="" src="<%= LS.General.PathPrefix() %>images/red_cross.png" width="14" height="14" align="absbottom"><span>Disable Interfaces</span></li>
    </ul>
</div>&nbsp;
<a href="#" title="Show All Interfaces" id="expandInterfaces" class="btn" data-expanded="0"><img src="<%= LS.General.PathPrefix() %>images/expand.gif" width="10" height="10" style="padding-top: 2px;">&nbsp;Show All Interfaces</a>&nbsp;
<br class="clear"/>
<br/><br/>

<div class="configblock" <% if (!Licence.HasAccessToFeatures()) { %>style="color: #777777;"<% } %>>
    <% int rowIndex = 0; %>
    <table class="configtable" id="scanServersTable" style="table-layout: fixed;">
        <thead>
            <tr>
                <th></th>
                <th></th>
                <th>Servername</th>
                <th>Compatibility Check</th>
                <th>Compatible</th>
                <th>Mode</th>
                <th style="min-width: 130px;">Network Interfaces</th>
                <th style="min-width: 380px;">Error</th>
            </tr>
            <tr>
                <th><input type="checkbox" id="checkAllServers" <% if (!Licence.HasAccessToFeatures()) { %>disabled="disabled"<% } %>/></th>
                <th></th>
                <th>
                    <input type="text" id="serverFilter"/>
                </th>
                <th></th>
                <th></th>
                <th></th>
                <th></th>
                <th></th>
            </tr>
        </thead>
        <tbody>
        <% foreach (LS.Models.AssetRadar.AssetRadarServer server in Servers) { %>
            <tr <% if ((rowIndex = rowIndex + 1) % 2 == 0) { %>class="even"<% } %> data-servername="<%: server.ServerName %>">
                <td><input type="checkbox" class="checkServer" style="margin-top: 3px;" <% if (!Licence.HasAccessToFeatures()) { %>disabled="disabled"<% } %>/></td>
                <td><img alt="" width="16" height="16" src="<%= LS.General.PathPrefix() %>images/server.png"/></td>
                <td>
                    <div class="radarServerLink">
                        <a href="<%= LS.General.PathPrefix() %>Report/report.aspx?det=web50serverassets&amp;title=Assets%20linked%20to%20Scanserver%20l036&amp;@scanserver=<%: server.ServerName %>"><%: server.ServerName %></a>
                    </div>
                </td>
                <td>
                    <div class="compatibilityLastScanned">
                        <%: server.AssetRadarCompatibleLastScanned.HasValue ? server.AssetRadarCompatibleLastScanned.Value.ToString(LS.User.Current().DateTimeFormat) : "" %>
                    </div>
                </td>
                <td>
                    <% if (Licence.HasAccessToFeatures()) { %>
                        <img alt="" width="16" height="16" class="compatibilityIcon" src="<%= LS.General.PathPrefix() %>images/<%: !server.IsServiceRunning ? "cross-circle.png" : server.CheckAssetRadarCompatibilityNow || server.InstallAssetRadarDriverNow ? "loading.gif" : server.IsAssetRadarCompatible ? "check-circle.png" : "cross-circle.png" %>"/>
                    <% } else { %>
                        <img alt=""  width="16" height="16" class="compatibilityIcon" src="<%= LS.General.PathPrefix() %>images/unknown16.png"/>
                    <% } %>
                </td>
                <td>
                    <div class="btn unicodefont enableDisableAssetRadar" style="width:105px; height:12px; color: #0084B4;" <% if (!Licence.HasAccessToFeatures() || !server.IsServiceRunning || !server.IsAssetRadarCompatible) { %> disabled="disabled"<% } %>>
                        <img alt="" src="<%= LS.General.PathPrefix() %>images/<%: server.IsAssetRadarEnabled == 2 ? "block" : server.IsAssetRadarEnabled == 1 ? "report" : "red_cross" %>.png" width="" height="14" align="absbottom">
                        <span style="margin-left: 2px;"><%: server.IsAssetRadarEnabled == 2 ? "Enabled" : server.IsAssetRadarEnabled == 1 ? "Logging Only" : "Disabled" %>&nbsp;&#x25BE;</span>
                        <ul class="enableDisableAssetRadarList" style="width: 220px; display: none; z-index: 10;">
                            <li class="enableDisableAssetRadarItem" rel="2"><img alt="" src="<%= LS.General.PathPrefix() %>images/block.png" width="14" height="14" align="absbottom"><span>Enabled (with asset creation)</span></li>
                            <li class="enableDisableAssetRadarItem" rel="1"><img alt="" src="<%= LS.General.PathPrefix() %>images/report.png" width="14" height="14" align="absbottom"><span>Logging Only (no asset creation)</span></li>
                            <li class="enableDisableAssetRadarItem" rel="0"><img alt="" src="<%= LS.General.PathPrefix() %>images/red_cross.png" width="14" height="14" align="absbottom"><span>Disabled</span></li>
                        </ul>
                    </div>
                </td>
                <td>
                    <a href="#" class="showServerInterfaces showdetails" data-expanded="0" style="height: 14px;">
                        <img src="<%= LS.General.PathPrefix() %>images/expand.gif" style="padding-top:1px" width="9" height="9" style="padding-top: 2px;">&nbsp;Show interfaces
                    </a>
                    <div class="serverInterfaces" style="display: none;"></div>
                </td>
                <td>
                    <div class="serverDownError" <% if (server.IsServiceRunning) { %>style="display: none;"<% } %>>
                        <span class="rred">Scanserver down. Review <a href="https://www.vendor.example/knowledgebase/asset-radar" target="_blank">this</a> knowledge base article for troubleshooting tips.</span>
                    </div>
                    <div class="notCompatibleError" <% if (!server.IsServiceRunning || server.IsAssetRadarCompatible) { %>style="display: none;"<% } %>>
                        <div class="rred"><span class="radarNotCompatible" <% if (!server.AssetRadarCompatibleLastScanned.HasValue) { %>style="display: none;"<% } %>>Scanning server not compatible with Asset Radar.</span><span class="radarNotChecked" <% if (server.AssetRadarCompatibleLastScanned.HasValue) { %>style="display: none;"<% } %>>Please verify existing drivers by performing the compatibility check.</span> Review <a href="https://www.vendor.example/knowledgebase/asset-radar" target="_blank">this</a> knowledge base article for troubleshooting tips.</div>
                    </div>
                </td>
            </tr>
        <% } %>
        </tbody>
    </table>
</div>
