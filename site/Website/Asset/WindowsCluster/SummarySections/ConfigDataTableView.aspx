<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_WindowsCluster_ConfigDataTableView" EnableViewState="false" %>
<%-- No view of this section survives: the plainest markup showing what its code loads (the cluster log report of a Hyper-V guest). --%>
<% if (reportUrl != null) { %>
<tr><td valign="top"><iframe src="<%=LS.General.PathPrefix() %><%= HttpUtility.HtmlAttributeEncode(reportUrl) %>" width="100%" height="500" frameborder="0"></iframe></td></tr>
<% } %>
