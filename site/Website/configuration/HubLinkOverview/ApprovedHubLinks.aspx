<%@ Page Language="C#" AutoEventWireup="true" Inherits="configuration_HubLinkOverview_ApprovedHubLinks" %>
<% if (ApprovedHubLinks.Count > 0) { %>
    <table class="configtable">
        <thead>
        <tr>
            <th class="icon-header"></th>
            <th>Hub Name</th>
            <th>Scan Server</th>
            <th>Link Status</th>
            <th>Last Sync</th>
            <th class="icon-header"></th>
        </tr>
        </thead>
        <tbody>
        <% foreach (LS.Models.HubLink.HubLink link in ApprovedHubLinks) { %>
            <tr  data-link-id="<%: link.Id %>" class="linkRow">
                <td><img src="<%= LS.General.PathPrefix() %>images/link.png" width="16" height="16"/></td>
                <td><%: link.HubName %></td>
                <td><%: link.ServerName %></td>
                <td><%: LS.Extensions.EnumExtension.GetDescription(link.ApprovalStatus) %></td>
                <td><%: link.LastSynced != System.DateTime.MinValue ? link.LastSynced.ToString(LS.User.Current().DateTimeFormat) : "Not yet synced" %></td>
                <td><img class="unlinkButton action" data-hub-name="<%: link.HubName %>" src="<%= LS.General.PathPrefix() %>images/unlink.png" title="Unlink" width="16" height="16"/></td>
            </tr>
        <% } %>
        </tbody>
    </table>
<% } else { %>
    <p>
        No active links available. Review this <a href="https://kb.example/articles/link-discovery-hub" target="_blank">KB article</a> to know how to link your discovery hubs.
    </p>
<% } %>
