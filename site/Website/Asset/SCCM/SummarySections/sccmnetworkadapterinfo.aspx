<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_SCCM_SummarySections_sccmnetworkadapterinfo" EnableViewState="false" %>
<%-- No view of this section survives: the plainest markup showing what its code loads (the network adapters SCCM reports on this asset). --%>
<% if (sccmAssetInfo == null || sccmAssetInfo.SccmNetworkAdapters.Count == 0) { %>
    <tr><td><br />&nbsp;No information found<br /><br /></td></tr>
<% } else { %>
<tr><td valign="top">
    <table width="100%" border="0" cellpadding="2" cellspacing="0">
        <tr class="sml"><td class="tblcell">Name</td><td class="tblcell">MAC address</td><td class="tblcell">IP address</td><td class="tblcell">Default gateway</td><td class="tblcell">DHCP</td><td class="tblcell" width="100%">&nbsp;</td></tr>
        <% int i = 0; foreach (LS.Models.Sccm.SccmNetworkAdapter adapter in sccmAssetInfo.SccmNetworkAdapters) { %>
        <tr <% if (i++ % 2 == 1) { %>class="ne"<% } %>>
            <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(adapter.Name) %></td>
            <td class="lef"><%= HttpUtility.HtmlEncode(adapter.MacAddress) %></td>
            <td class="lef"><%= HttpUtility.HtmlEncode(adapter.IpAddress) %></td>
            <td class="lef"><%= HttpUtility.HtmlEncode(adapter.DefaultIpGateway) %></td>
            <td class="lef"><%= adapter.DhcpEnabled ? "Yes" : "No" %></td>
            <td>&nbsp;</td>
        </tr>
        <% } %>
    </table>
</td></tr>
<% } %>
