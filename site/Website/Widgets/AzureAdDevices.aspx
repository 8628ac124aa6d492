<%@ Page Language="C#" AutoEventWireup="true" Inherits="WidgetsAzureAdDevices" EnableViewState="false" EnableEventValidation="false" %>
<%-- No view of this widget survives (WR-5): the plainest markup showing what its code loads: the scanned Entra ID devices, how
     many are enabled, in all and per asset type. --%>
<script type="text/javascript">
    $(document).ready(function () { $('#WTitle<%= TabControlID %>', window.top.document).text('<%= HttpUtility.JavaScriptStringEncode("Microsoft Entra ID devices (" + ViewModel.Total + ")") %>'); });
</script>
<div class="dragbox-content">
<% if (ViewModel.Total == 0) { %>
    <div>No Microsoft Entra ID devices.</div>
<% } else { %>
    <table width="100%" border="0" cellpadding="1" cellspacing="1">
        <tr><td colspan="2"><span class="bigt"><%= ViewModel.Enabled %>/<%= ViewModel.Total %> enabled</span></td></tr>
<%     foreach (var type in ViewModel.PerAssetType) { %>
        <tr>
            <td width="20"><% if (type.Icon != "") { %><img src="<%= LS.General.PathPrefix() %>images/<%= HttpUtility.HtmlAttributeEncode(type.Icon) %>" width="16" height="16" alt="" /><% } %></td>
            <td><%= HttpUtility.HtmlEncode(type.AssetTypeName) %> <span class="lg">(<%= type.Enabled %>/<%= type.Total %> enabled)</span></td>
        </tr>
<%     } %>
    </table>
<% } %>
</div>
