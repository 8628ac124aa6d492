<%@ Page Language="C#" AutoEventWireup="true" Inherits="configuration_HubLinkOverview_PendingHubLinks" %>
<% if (PendingHubLinks.Count > 0) { %>
    <table class="configtable">
        <thead>
        <tr>
            <th class="icon-header"></th>
            <th>Scan server</th>
            <th>Hub Name</th>
            <th>Request Date</th>
            <th>Request Status</th>
            <th class="icon-header"></th>
            <th class="icon-header"></th>
        </tr>
        </thead>
        <tbody>
        <% foreach (LS.Models.HubLink.HubLink link in PendingHubLinks) { %>
            <tr data-link-id="<%: link.Id %>" class="linkRow">
                <td><img src="<%= LS.General.PathPrefix() %>images/cycle.png" width="16" height="16"/></td>
                <td><%: link.ServerName %></td>
                <td><%: link.HubName %></td>
                <td><%: link.LinkRequestDate.ToString(LS.User.Current().DateTimeFormat) %></td>
                <td><%: LS.Extensions.EnumExtension.GetDescription(link.ApprovalStatus) %></td>
                <td><img class="approveButton action" src="<%= LS.General.PathPrefix() %>images/tick.png" width="16" height="16" title="Accept"/></td>
                <td><img class="declineButton action" src="<%= LS.General.PathPrefix() %>images/forbidden.png" width="16" height="16" title="Revoke"/></td>
            </tr>
        <% } %>
        </tbody>
    </table>
<% } else { %>
    <p>
        You don&apos;t have any pending requests.
    </p>
<% } %>
