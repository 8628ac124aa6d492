<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_WindowsCluster_WindowsClusterInformation" EnableViewState="false" %>
<%-- No view of this section survives: the plainest markup showing what its code loads (the cluster this asset is a node of and its
     nodes, each linked to its asset page). --%>
<tr><td valign="top">
    <table border="0" cellpadding="3" cellspacing="1" style="border-collapse: collapse">
        <tr><td align="right" valign="top"><strong>Cluster:</strong>&nbsp;</td><td align="left" class="stippel"><span><%= HttpUtility.HtmlEncode(windowsCluster == null ? "" : windowsCluster.Name) %></span></td></tr>
        <tr><td align="right" valign="top"><strong>Domain:</strong>&nbsp;</td><td align="left" class="stippel"><span><%= HttpUtility.HtmlEncode(windowsCluster == null ? "" : windowsCluster.Domain) %></span></td></tr>
    </table>
    <table width="100%" border="0" cellpadding="2" cellspacing="0">
        <tr class="sml"><td class="tblcell"></td><% foreach (System.Data.DataColumn column in dataTable.Columns) { %><td class="tblcell" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(LS.Strings.UCaseFirst(column.Caption)) %></td><% } %><td class="tblcell" width="100%">&nbsp;</td></tr>
        <% for (int i = 0; i < dataTable.Rows.Count; i++) { %>
        <tr <% if (i % 2 == 1) { %>class="ne"<% } %>>
            <td width="16" valign="top" class="stippel"><img src="<%= HttpUtility.HtmlAttributeEncode(imagePath) %>" width="16" height="16" /></td>
            <% foreach (System.Data.DataColumn column in dataTable.Columns) { object value = dataTable.Rows[i][column]; %>
            <% if (urlColumns.Contains(column.ColumnName) && urlDetails[i] != "") { %>
            <td class="lef" style="white-space: nowrap"><a class="popup" rel="<%= HttpUtility.HtmlAttributeEncode(urlDetails[i]) %>" href="<%=LS.General.PathPrefix() %>asset.aspx?AssetID=<%= HttpUtility.UrlEncode(urlDetails[i]) %>"><%= HttpUtility.HtmlEncode(value) %></a></td>
            <% } else { %>
            <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(value is DateTime ? ((DateTime)value).ToString(LS.User.Current().DateTimeFormat) : value.ToString()) %></td>
            <% } } %>
            <td>&nbsp;</td>
        </tr>
        <% } %>
    </table>
</td></tr>
