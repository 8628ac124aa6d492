<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_Summary_HyperVguests" EnableViewState="false" %>
<%-- No view of this section survives: the plainest markup showing what its code loads (the Hyper-V host's guests, web50HyperVguests). --%>
<% if (DsHyperVGuest.Rows.Count > 0) { %>
    <table width="100%" border="0" cellpadding="0" cellspacing="0">
        <tr><td valign="middle" class="compmenu"><strong><img src="<%=LS.General.PathPrefix() %>images/hypervguest_16.png" alt="" width="16" height="16" hspace="1" align="absbottom" /> Hyper-V guests</strong></td></tr>
        <tr><td valign="top">
            <table width="100%" border="0" cellpadding="2" cellspacing="0">
                <tr class="sml"><td class="tblcell">Name</td><td class="tblcell">State</td><td class="tblcell">Health</td><td class="tblcell">Memory (MB)</td><td class="tblcell">Asset</td><td class="tblcell" width="100%">&nbsp;</td></tr>
                <% int i = 0; foreach (System.Data.DataRow dr in DsHyperVGuest.Rows) { %>
                <tr <% if (i++ % 2 == 1) { %>class="ne"<% } %>>
                    <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(dr["Name"]) %></td>
                    <td class="lef"><%= HttpUtility.HtmlEncode(dr["Enabledstate"]) %></td>
                    <td class="lef"><%= HttpUtility.HtmlEncode(dr["Healthstate"]) %></td>
                    <td class="lef" align="right"><%= HttpUtility.HtmlEncode(dr["Memory"]) %></td>
                    <td class="lef" style="white-space: nowrap"><% if (dr["GuestAssetId"] != DBNull.Value) { %><a class="popup" rel="<%= HttpUtility.HtmlAttributeEncode(dr["GuestAssetId"].ToString()) %>" href="<%=LS.General.PathPrefix() %>asset.aspx?AssetID=<%= HttpUtility.UrlEncode(dr["GuestAssetId"].ToString()) %>"><%= HttpUtility.HtmlEncode(dr["GuestAssetName"]) %></a><% } %></td>
                    <td>&nbsp;</td>
                </tr>
                <% } %>
            </table>
        </td></tr>
    </table>
<% } %>
