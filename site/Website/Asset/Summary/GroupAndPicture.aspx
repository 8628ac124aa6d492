<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_Summary_GroupAndPicture" EnableViewState="false" %>
<%-- No view of this section survives: the plainest markup showing what its code loads (the asset's groups, its picture). --%>
<% if (DsGroups.Rows.Count > 0) { %>
<div class="cbar"><img src="<%= LS.General.PathPrefix() %>images/group.png" alt="" width="16" height="16" align="absbottom" />&nbsp;Asset groups</div>
<ul class="assetgroups">
<% foreach (System.Data.DataRow group in DsGroups.Rows) { %>
    <li><a href="<%= LS.General.PathPrefix() %>Report/report.aspx?det=web50getassetgroups&amp;@assetgroupid=<%= HttpUtility.UrlEncode(group["AssetGroupID"].ToString()) %>"><%= HttpUtility.HtmlEncode(group["AssetGroup"]) %></a></li>
<% } %>
</ul>
<% } %>
<% if (FileExists) { %>
<img class="assetpicture" src="<%= LS.General.PathPrefix() %><%= Showfilename.Replace('\\', '/') %>" alt="" />
<% } %>
