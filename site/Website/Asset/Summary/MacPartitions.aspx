<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_Summary_MacPartitions" EnableViewState="false" %>
<%-- No view of this section survives: the plainest markup showing what its code loads (the Mac's partitions, tblMacPartitions). --%>
<% if (DsMacPartition.Rows.Count > 0) { %>
    <table width="100%" border="0" cellpadding="0" cellspacing="0">
        <tr><td valign="middle" class="compmenu"><strong><img src="<%=LS.General.PathPrefix() %>images/diskpartition.png" alt="" width="16" height="16" hspace="1" align="absbottom" /> Partition information</strong></td></tr>
        <tr><td valign="top">
            <table width="100%" border="0" cellpadding="2" cellspacing="0">
                <tr class="sml"><% foreach (System.Data.DataColumn c in DsMacPartition.Columns) { if (c.ColumnName == "AssetID" || c.ColumnName == "MacPartitionID") continue; %><td class="tblcell" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(c.ColumnName) %></td><% } %><td class="tblcell" width="100%">&nbsp;</td></tr>
                <% int i = 0; foreach (System.Data.DataRow dr in DsMacPartition.Rows) { %>
                <tr <% if (i++ % 2 == 1) { %>class="ne"<% } %>><% foreach (System.Data.DataColumn c in DsMacPartition.Columns) { if (c.ColumnName == "AssetID" || c.ColumnName == "MacPartitionID") continue; %><td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(dr[c]) %></td><% } %><td>&nbsp;</td></tr>
                <% } %>
            </table>
        </td></tr>
    </table>
<% } %>
