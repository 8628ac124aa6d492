<%@ Page Language="C#" AutoEventWireup="true" Inherits="Scanning_ScanningMethods_ScanningExclusions" EnableViewState="false" %>
<%@ Import Namespace="LS.Enums" %>
<%@ Import Namespace="LS.Extensions" %>

<script type="text/javascript">
    $(document).ready(function () {
        $('#exclusionsfilter<%= Selected %>').focus();
        if ($('#exclusionsfilter<%= Selected %>').get(0) != undefined) {
            if ($('#exclusionsfilter<%= Selected %>').get(0).setSelectionRange) {
                var len = $('#exclusionsfilter<%= Selected %>').val().length * 2;
                $('#exclusionsfilter<%= Selected %>').get(0).setSelectionRange(len, len);
            } else {
                $('#exclusionsfilter<%= Selected %>').val($('#exclusionsfilter<%= Selected %>').val());
            }
        }

        <% if (Page > 0) { %>
        $('.prevexclusionspage').removeClass('notshown'); <% } else { %>$('.prevexclusionspage').addClass('notshown');
        <% } %>
        $('.exclusionsshown').html('<%= Page * 100 + 1 %> - <%= Page * 100 + Exclusions.Rows.Count %> of <%= Amount %> shown');
        <% if (Amount > Page * 100 + Exclusions.Rows.Count) { %>$('.nextexclusionspage').removeClass('notshown');<% } else { %>$('.nextexclusionspage').addClass('notshown');<% } %><% if (Amount < 101) { %>
        $('.exclusionsshown').parent().hide();
        <% } else { %>
        $('.exclusionsshown').parent().show();
        <% } %><% if (!AnyUserMadeExclusionExists) { %>
            $('#scanningExclusionsInfoBlock').hide();
        <% } else { %>
            $('#scanningExclusionsInfoBlock').show();
        <% } %>

        $('#exclusionsfilter1').LSSlimSelect(false, 'width: 160px;');
    });  
</script>

<table id="acteditexclusion" cellspacing="0" cellpadding="0" class="configtable">
    <thead>
        <tr>
            <th>&nbsp;</th>
            <th class="exclusionssortrow" rel="1">Exclusion type</th>
            <th class="exclusionssortrow" rel="2">Exclude</th>
            <th class="exclusionssortrow" rel="3">Exclusion reason</th>
            <th class="exclusionssortrow" rel="4">Comments</th>
            <th class="excludeMultipleServers">Targeted Scanserver(s)</th>
            <th class="dummy"></th>
            <th width="16" class="excludeMultipleServers"></th>
            <th width="16"></th>
        </tr>
        <tr>
            <th colspan="2">
                <select id="exclusionsfilter1" rel="1">
                    <option value="-1" style="background-image: url(<%= LS.General.PathPrefix() %>images/blank.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;">All</option>
                    <option value="<%: (int)ScanningExclusionType.MacAddress %>" <% if (Type == (int)ScanningExclusionType.MacAddress) { %>selected="selected"<% } %> style="background-image: url(<%= LS.General.PathPrefix() %>images/<%: ScanningExclusionTypeMethods.GetIcon(ScanningExclusionType.MacAddress) %>); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;"><%: EnumExtension.GetDescription(ScanningExclusionType.MacAddress) %></option>
                    <option value="<%: (int)ScanningExclusionType.Wildcard %>" <% if (Type == (int)ScanningExclusionType.Wildcard) { %>selected="selected"<% } %> style="background-image: url(<%= LS.General.PathPrefix() %>images/<%: ScanningExclusionTypeMethods.GetIcon(ScanningExclusionType.Wildcard) %>); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;"><%: EnumExtension.GetDescription(ScanningExclusionType.Wildcard) %></option>
                    <option value="<%: (int)ScanningExclusionType.IpAddress %>" <% if (Type == (int)ScanningExclusionType.IpAddress) { %>selected="selected"<% } %> style="background-image: url(<%= LS.General.PathPrefix() %>images/<%: ScanningExclusionTypeMethods.GetIcon(ScanningExclusionType.IpAddress) %>); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;"><%: EnumExtension.GetDescription(ScanningExclusionType.IpAddress) %></option>
                    <option value="<%: (int)ScanningExclusionType.Domain %>" <% if (Type == (int)ScanningExclusionType.Domain) { %>selected="selected"<% } %> style="background-image: url(<%= LS.General.PathPrefix() %>images/<%: ScanningExclusionTypeMethods.GetIcon(ScanningExclusionType.Domain) %>); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;"><%: EnumExtension.GetDescription(ScanningExclusionType.Domain) %></option>
                    <option value="<%: (int)ScanningExclusionType.AssetType %>" <% if (Type == (int)ScanningExclusionType.AssetType) { %>selected="selected"<% } %> style="background-image: url(<%= LS.General.PathPrefix() %>images/<%: ScanningExclusionTypeMethods.GetIcon(ScanningExclusionType.AssetType) %>); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;"><%: EnumExtension.GetDescription(ScanningExclusionType.AssetType) %></option>
                    <option value="<%: (int)ScanningExclusionType.WindowsComputer %>" <% if (Type == (int)ScanningExclusionType.WindowsComputer) { %>selected="selected"<% } %> style="background-image: url(<%= LS.General.PathPrefix() %>images/<%: ScanningExclusionTypeMethods.GetIcon(ScanningExclusionType.WindowsComputer) %>); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;"><%: EnumExtension.GetDescription(ScanningExclusionType.WindowsComputer) %></option>
                </select>
            </th>
            <th><input type="text" id="exclusionsfilter2" class="filtercol" value="<%: Exclude %>" rel="2"/></th>
            <th><input type="text" id="exclusionsfilter3" class="filtercol" value="<%: Reason %>" rel="3"/></th>
            <th><input type="text" id="exclusionsfilter4" class="filtercol" value="<%: Comments %>" rel="4"/></th>
            <th class="excludeMultipleServers">&nbsp;</th>
            <th class="dummy"></th>
            <th width="16" class="excludeMultipleServers"></th>
            <th width="16"></th>
        </tr>
    </thead>
    <tbody>
        <% int c = 0;
           foreach (System.Data.DataRow e in Exclusions.Rows)
           {
               c++; %>
            <tr <% if (c % 2 == 0) { %>class="even"<% } %>>
                <td width="16"><img src="<%= LS.General.PathPrefix() %>images/<%: e["Icon"] %>" width="16" height="16" /></td>
                <td class="lock" axis="typeexclusion" >
                    <%: (ScanningExclusionType)e["Type"] == ScanningExclusionType.IpAddress ? (e["Exclude"].ToString().Contains("-") ? "IP Range" : "IP Address") : EnumExtension.GetDescription((ScanningExclusionType)e["Type"]) %>
                </td>
                <td class="required lock" axis="Type"><%: e["Exclude"].ToString() %></td>
                <td axis="AssetExclusionReasonText" class="lock"><%: e["Reason"] %> </td>
                <td axis="Comment" class="lock"><%: e["Comment"] %></td>
                <td class="lock excludeMultipleServers" axis="ScanningServer"><%: e["Scanservers"] %></td>
                <td class="dummy" axis="eventid"><%: e["IgnoreID"].ToString() == "-1" ? "" : e["IgnoreID"] %></td>
                <td class="lock excludeMultipleServers">
                    <% if ((ScanningExclusionType)e["Type"] != ScanningExclusionType.AssetType) { %>
                        <a href="#" class="changeExclusionServers" title="Change targeted scanningservers" data-type="<%: e["Type"] %>"><img src="<%= LS.General.PathPrefix() %>images/server_edit.png" /></a>
                    <% } %>
                </td>
                <td style="text-align: center;" class="secondlast"><a href="#" class="delExclude" data-type="<%: e["Type"] %>"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" /></a></td>
            </tr>
        <% } %>
    </tbody>
</table>
