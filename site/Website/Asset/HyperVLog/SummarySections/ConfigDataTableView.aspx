<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_HyperVLog_ConfigDataTableView" EnableViewState="false" %>
<%-- No view of this section survives: the plainest markup showing what its code loads (the Hyper-V log report of a host or of a guest). --%>
<% if (reportUrl != null) { %>
<tr><td valign="top"><iframe src="<%=LS.General.PathPrefix() %><%= HttpUtility.HtmlAttributeEncode(reportUrl) %>" width="100%" height="500" frameborder="0"></iframe></td></tr>
<% } %>
