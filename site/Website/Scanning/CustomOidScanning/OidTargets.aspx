<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" Inherits="configuration_CustomOidScanning_Targets" %>

<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.Models.Oid" %>

<script type="text/javascript">
    $(document).ready(function () {
        $('#snmpoidtbl #targettypefilter').LSSlimSelect(false);
        $('#snmpoidtbl #enabledfilter').LSSlimSelect(false);
        $('#snmpoidtbl #deleteonrescanfilter').LSSlimSelect(false);

        <% if (!string.IsNullOrEmpty(ViewModel.TargetFilter.Selected)) { %>
            $('#snmpoidtbl #<%: ViewModel.TargetFilter.Selected %>').focus();
            if ($('#snmpoidtbl #<%: ViewModel.TargetFilter.Selected %>').get(0) != undefined) {
                if ($('#snmpoidtbl #<%: ViewModel.TargetFilter.Selected %>').get(0).setSelectionRange) {
                    var len = $('#snmpoidtbl #<%: ViewModel.TargetFilter.Selected %>').val().length * 2;
                    $('#snmpoidtbl #<%: ViewModel.TargetFilter.Selected %>').get(0).setSelectionRange(len, len);
                } else {
                    $('#snmpoidtbl #<%: ViewModel.TargetFilter.Selected %>').val($('#snmpoidtbl #<%: ViewModel.TargetFilter.Selected %>').val());
                }
            }
        <% } %>
        
    });
</script>
<%
    bool noResults = ViewModel.Targets.Count == 0 && ViewModel.TargetFilter.TargetType == 0 && string.IsNullOrEmpty(ViewModel.TargetFilter.Target) && string.IsNullOrEmpty(ViewModel.TargetFilter.Manufacturer) && string.IsNullOrEmpty(ViewModel.TargetFilter.Model) && string.IsNullOrEmpty(ViewModel.TargetFilter.OidFilter) && ViewModel.TargetFilter.Enabled == -1 && ViewModel.TargetFilter.DeleteOnRescan == -1 && string.IsNullOrEmpty(ViewModel.TargetFilter.Description); 
%>

<table id="snmpoidtbl" cellspacing="0" cellpadding="0" class="configtable" data-page="<%: ViewModel.TargetFilter.Page %>" data-order="<%: ViewModel.TargetFilter.Order %>" data-sort="<%: ViewModel.TargetFilter.Sort %>" data-count="<%: ViewModel.TargetsCount %>" <%if (noResults) { %>style="display: none;"<%} %>>
    <thead>
        <tr class="targetssortrow">
            <th></th>
            <th></th>
            <th class="sortableth <% if (ViewModel.TargetFilter.Sort == 2) { %>sorting_<%: ViewModel.TargetFilter.Order.ToLower() %><% } %>">Target Type</th>
            <th class="sortableth <% if (ViewModel.TargetFilter.Sort == 3) { %>sorting_<%: ViewModel.TargetFilter.Order.ToLower() %><% } %>">Target</th>
            <th class="sortableth <% if (ViewModel.TargetFilter.Sort == 4) { %>sorting_<%: ViewModel.TargetFilter.Order.ToLower() %><% } %>">Manufacturer</th>
            <th class="sortableth <% if (ViewModel.TargetFilter.Sort == 5) { %>sorting_<%: ViewModel.TargetFilter.Order.ToLower() %><% } %>">Model</th>
            <th>Mapped SNMP Data</th>
            <th width="80" class="sortableth <% if (ViewModel.TargetFilter.Sort == 7) { %>sorting_<%: ViewModel.TargetFilter.Order.ToLower() %><% } %>">Enabled</th>
            <th class="sortableth <% if (ViewModel.TargetFilter.Sort == 8) { %>sorting_<%: ViewModel.TargetFilter.Order.ToLower() %><% } %>">Delete On Rescan</th>
            <th class="sortableth <% if (ViewModel.TargetFilter.Sort == 9) { %>sorting_<%: ViewModel.TargetFilter.Order.ToLower() %><% } %>">Description</th>
            <th></th>
            <th></th>
        </tr>
        <tr>
            <th><input type="checkbox" id="chkallsnmptargets" style="margin-left: 0px;"/></th>
            <th width="16"></th>
            <th width="160">
                <select id="targettypefilter">
                    <option value="0">All</option>
                    <% foreach(var targettype in ViewModel.TargetTypes) { %>
                            <option value="<%: targettype.TargetTypeID %>" <% if (targettype.TargetTypeID == ViewModel.TargetFilter.TargetType) { %>selected="selected"<%} %> style="background-image: url(<%= General.PathPrefix() %>images/<%= targettype.Icon %>); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;"><%: targettype.Name %></option>
                       <% } %>
                </select>
            </th>
            <th><input type="text" class="filtercol" id="targetfilter" value="<%: ViewModel.TargetFilter.Target %>"/></th>
            <th><input type="text" class="filtercol" id="manufacturerfilter" value="<%: ViewModel.TargetFilter.Manufacturer %>"/></th>
            <th><input type="text" class="filtercol" id="modelfilter" value="<%: ViewModel.TargetFilter.Model %>"/></th>
            <th><input type="text" class="filtercol" id="oidfilter" value="<%: ViewModel.TargetFilter.OidFilter %>"/></th>
            <th>
                <select id="enabledfilter">
                    <option value="-1">All</option>
                    <option value="1" <% if (ViewModel.TargetFilter.Enabled == 1) { %>selected="selected"<%} %>>Enabled</option>
                    <option value="0" <% if (ViewModel.TargetFilter.Enabled == 0) { %>selected="selected"<%} %>>Disabled</option>
                </select>
            </th>
            <th>
                <select id="deleteonrescanfilter">
                    <option value="-1">All</option>
                    <option value="1" <% if (ViewModel.TargetFilter.DeleteOnRescan == 1) { %>selected="selected"<%} %>>Yes</option>
                    <option value="0" <% if (ViewModel.TargetFilter.DeleteOnRescan == 0) { %>selected="selected"<%} %>>No</option>
                </select>
            </th>
            <th><input type="text" class="filtercol" id="descriptionfilter" value="<%: ViewModel.TargetFilter.Description %>"/></th>
            <th width="16"></th>
            <th width="16"></th>
        </tr>
    </thead>
    <tbody>
        <% foreach(OIDTarget target in ViewModel.Targets) {
            OIDTargetType type = ViewModel.TargetTypes.FirstOrDefault(x => x.TargetTypeID == target.TargetTypeID); %>
            <tr data-tid="<%: target.TargetID %>">
                <td><input type="checkbox" class="targetchk" value="<%: target.TargetID %>"/></td>
                <td axis="icon"><img alt="" src="<%= General.PathPrefix() %>images/<%: target.Icon %>" width="16" height="16"/></td>
                <td axis="targettype"><%: type == null ? "" : type.Name %></td>
                <td axis="target" class="targettarget" title="<%: target.Target %>"><%: target.Target %></td>
                <td axis="manufacturer" class="targetmanufacturer" title="<%: target.Manufacturer %>"><%: target.Manufacturer %></td>
                <td axis="model" class="targetmodel" title="<%: target.Model %>"><%: target.Model %></td>
                <td style="height:100%; width:250px;">
                    <% bool expanded = ViewModel.TargetFilter.MappingsOpen.Contains(target.TargetID.ToString()); 
                    %>
                    <a href="<%= General.PathPrefix() %>Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=showmappings&tid=<%: target.TargetID %>" class="showmappings showdetails" data-expanded="<%: expanded ? "1" : "0" %>">
                        <img width="9" height="9" src="<%= General.PathPrefix() %>images/<%: expanded ? "collapse" : "expand" %>.gif" style="padding-top:1px"/>&nbsp;<%: expanded ? "Hide" : "Show" %> mappings
                    </a>
                    <div class="targetmappedoids">
                        <%if (expanded) {
                            Server.Execute(General.PathPrefix() + "Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=showmappings&tid=" + target.TargetID.ToString()); 
                        } %>
                    </div>
                </td>
                <td axis="enabled"><input type="checkbox" class="targetenabled" <% if (target.Enabled) { %>checked="checked"<%} %> data-tid="<%: target.TargetID %>" <% if (ViewModel.MigrateToNetworkDiscovery) { %>disabled="disabled"<%} %>/></td>
                <td axis="deleteOnRescan"><input type="checkbox" class="targetdeleteonrescan" <% if (target.DeleteOnRescan) { %>checked="checked"<%} %> data-tid="<%: target.TargetID %>" <% if (ViewModel.MigrateToNetworkDiscovery) { %>disabled="disabled"<%} %>/></td>
                <td axis="description" class="targetdescription" title="<%: target.Description %>"><%: target.Description %></td>
                <td>
                    <a href="<%= General.PathPrefix() %>Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=EditTarget&tid=<%: target.TargetID %>" class="edittarget">
                        <img width="16" height="16" src="<%= General.PathPrefix() %>images/edit.png"/>
                    </a>
                </td>
                <td>
                    <a href="<%= General.PathPrefix() %>Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=DeleteTarget&tid=<%: target.TargetID %>" class="deletetarget">
                        <img width="16" height="16" src="<%= General.PathPrefix() %>images/delete16.png"/>
                    </a>
                </td>
            </tr>
        <% } %>
    </tbody>
</table>
