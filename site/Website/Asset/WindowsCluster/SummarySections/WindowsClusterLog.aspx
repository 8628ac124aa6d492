<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_WindowsCluster_WindowsClusterLog" EnableViewState="false" %>
<%-- No view of this section survives: the plainest markup showing what its code loads (the log of the cluster this asset is a node of,
     read through any of its nodes). --%>
<tr><td valign="top"><iframe src="<%=LS.General.PathPrefix() %>ReportInsert.aspx?det=web50GetWindowsClusterLogByWindowsClusterId&amp;@WindowsClusterId=<%= HttpUtility.UrlEncode(windowsClusterId) %>&amp;title=Windows%20cluster%20log" width="100%" height="500" frameborder="0"></iframe></td></tr>
