<%@ Page Language="C#" AutoEventWireup="True" Inherits="Scanning_Echo_Assets" EnableViewState="false" %>
<%@ Import Namespace="LS.Enums" %><%@ Import Namespace="LS.Extensions" %>

<script nonce="<%: LS.WS.SecurityHeaders.ContentSecurityPolicyNonce() %>" type="text/javascript">
    $(document).ready(function () {
        $('#assetstablefixed thead').html($('#assetstable thead').html());
        $('#assetstablefixed').css({ 'left': parseInt($('#assetstablefixed').position().left) + 'px', 'top': parseInt($('#assetstablefixed').position().top) + 'px' });
    });
</script>
<table id="assetstable" cellpadding="0" cellspacing="0" width="100%" data-sort="<%:AssetList.Sort%>" data-order="<%:AssetList.Order %>" data-page="<%:AssetList.Page %>">
    <thead>
        <tr>
            <% if (Miletra.FeatureToggles.FeatureTogglesProvider.IsLsAgentGroupUpdateEnabled){ %>
            <th></th>
            <th class="<% if (AssetList.Sort == 2) { %><%: "sorting_" + AssetList.Order %><% } %>">Status</th>
            <th class="enabledsorter <% if (AssetList.Sort == 3) { %><%: "sorting_" + AssetList.Order %><% } %>">Asset Name</th>
            <th class="<% if (AssetList.Sort == 4) { %><%: "sorting_" + AssetList.Order %><% } %>">LsAgent Group</th>
            <th class="<% if (AssetList.Sort == 5) { %><%: "sorting_" + AssetList.Order %><% } %>">Last LsAgent Scan</th>
            <th class="<% if (AssetList.Sort == 6) { %><%: "sorting_" + AssetList.Order %><% } %>">LsAgent Version</th>
            <th class="<% if (AssetList.Sort == 7) { %><%: "sorting_" + AssetList.Order %><% } %>">Domain</th>
            <th class="<% if (AssetList.Sort == 8) { %><%: "sorting_" + AssetList.Order %><% } %>">Username</th>
            <th class="<% if (AssetList.Sort == 9) { %><%: "sorting_" + AssetList.Order %><% } %>">Last known IP</th>
            <th class="<% if (AssetList.Sort == 10) { %><%: "sorting_" + AssetList.Order %><% } %>">OS</th>
            <th class="<% if (AssetList.Sort == 11) { %><%: "sorting_" + AssetList.Order %><% } %>">Service Pack</th>
            <th class="<% if (AssetList.Sort == 12) { %><%: "sorting_" + AssetList.Order %><% } %>">Description</th>
                <% } else {%>
            <th></th>
            <th class="<% if (AssetList.Sort == 2) { %><%: "sorting_" + AssetList.Order %><% } %>">Status</th>
            <th class="enabledsorter <% if (AssetList.Sort == 3) { %><%: "sorting_" + AssetList.Order %><% } %>">Asset Name</th>
            <th class="<% if (AssetList.Sort == 4) { %><%: "sorting_" + AssetList.Order %><% } %>">LsAgent Group</th>
            <th class="<% if (AssetList.Sort == 5) { %><%: "sorting_" + AssetList.Order %><% } %>">Last LsAgent Scan</th>
            <th class="<% if (AssetList.Sort == 6) { %><%: "sorting_" + AssetList.Order %><% } %>">Domain</th>
            <th class="<% if (AssetList.Sort == 7) { %><%: "sorting_" + AssetList.Order %><% } %>">Username</th>
            <th class="<% if (AssetList.Sort == 8) { %><%: "sorting_" + AssetList.Order %><% } %>">Last known IP</th>
            <th class="<% if (AssetList.Sort == 9) { %><%: "sorting_" + AssetList.Order %><% } %>">OS</th>
            <th class="<% if (AssetList.Sort == 10) { %><%: "sorting_" + AssetList.Order %><% } %>">Service Pack</th>
            <th class="<% if (AssetList.Sort == 11) { %><%: "sorting_" + AssetList.Order %><% } %>">Description</th>
               <% } %>
        </tr>
        <tr>
            <th>
                <input type="checkbox" class="toggleAllEchoAssets" />
            </th>
            <th>
                <select class="filtercol stylish colfilter2" style="background: none; min-width: 70px;">
                    <option value="-1" <% if (Request["s2"] == "-1") { %>selected="selected"<% } %>>All</option>
                    <% for (int i= 0; i< EchoAssetStates.Count; i++) { %>
                       <option value="<%: i.ToString() %>" <% if (((int)EchoAssetStates[i]).ToString() == Request["s2"]) { %>selected="selected"<% } %>><%: EchoAssetStates[i].GetDescription() %></option>
                    <% }  %>
                </select>
            </th>
            <%for (int i = 3; i <= 11 + (Miletra.FeatureToggles.FeatureTogglesProvider.IsLsAgentGroupUpdateEnabled ? 1 : 0); i++) { %>
            <th>
                <input class="filtercol reportsearchfield stylish colfilter<%:i %>" type="text" value="<%: Request["s" + i]??"" %>" style="min-width: 70px;"/></th>
            <%} %>
            <th></th>
        </tr>
    </thead>
    <tbody>
        <% if (!string.IsNullOrEmpty(ErrorMessage)) { %>
            <tr class="rred"><td colspan="16"><div style="width: 500px; white-space: pre-wrap;"><b>An error occurred: </b><%=System.Web.HttpUtility.HtmlEncode(ErrorMessage) %></div></td></tr>
        <% } else if (AssetList.Assets.Count == 1 && AssetList.Assets[0].LsAgentAssetID == Guid.Empty) { %> 
        <tr class="rred"><td colspan="16">No LsAgent assets found.</td></tr>
        <% } else { 
            foreach (var asset in AssetList.Assets) { %>
                <tr data-assetId="<%:asset.LsAgentAssetID %>" data-status="<%=(LsAgentAssetState)Enum.ToObject(typeof(LsAgentAssetState), asset.Status) %>" class="<%= asset.Status == LsAgentAssetState.Enabled ? "is": "not" %>enabled">
                    <td>
                        <input type="checkbox" class="row-selector" />
                    </td>
                    <td style="text-align: center">
                        <% if (asset.Status == LsAgentAssetState.Enabled) { %>
                            <img src="<%=LS.General.PathPrefix()%>images/check-circle.png" title="enabled" alt="enabled" width="16" height="16"/>
                        <% } else { %>
                            <img src="<%=LS.General.PathPrefix()%>images/cross-circle.png" title="disabled" alt="disabled" width="16" height="16"/>
                        <% } %>
                    </td>
                    <td>
                        <% if (asset.AssetID > 0) {%>
                            <a rel="<%:asset.AssetID %>" class="popup" href="<%=LS.General.PathPrefix()%>asset.aspx?AssetID=<%:asset.AssetID%>"><%: asset.Computer %></a>
                        <% } else { %>
                            No asset linked
                        <% } %>
                    </td>
                    <td>
                        <%:asset.LsAgentGroupName %>
                    </td>
                    <td><%: asset.LastLsAgent == null ? string.Empty : asset.LastLsAgent.Value.ToString(LS.User.Current().DateTimeFormat) %></td>
                    <% if (Miletra.FeatureToggles.FeatureTogglesProvider.IsLsAgentGroupUpdateEnabled){ %>
                    <td><%: asset.Version %></td>
                    <% } %>
                    <td><%:asset.Domain %></td>
                    <td><%:asset.Username %></td>
                    <td><%:asset.LastknownIP %></td>
                    <td><%:asset.OScode %></td>
                    <td><%:asset.SP %></td>
                    <td title="<%:asset.Description %>"><%: LimitLength(asset.Description) %></td>
                </tr>    
            <% }
            if (AssetList.Assets.Count == 0) { %>
                <tr class="rred"><td colspan="16">Nothing to display, click <a class="removeFilters" href="#">here</a> to remove filters.</td></tr>
            <% }
        } %>
    </tbody>
</table>
<input type="hidden" id="assetstotal" value="<%: AssetList.Total %>"/>

<table id="assetstablefixed" cellpadding="0" cellspacing="0">
    <thead></thead>
</table>
