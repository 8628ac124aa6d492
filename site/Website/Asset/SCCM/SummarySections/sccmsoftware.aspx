<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_SCCM_SummarySections_sccmsoftware" EnableViewState="false" %>
<%-- No view of this section survives: the plainest markup showing what its code loads (the software SCCM reports on this asset). --%>
<% if (sccmAssetInfo == null || sccmAssetInfo.SccmSoftwares.Count == 0) { %>
    <tr><td><br />&nbsp;No information found<br /><br /></td></tr>
<% } else { %>
<tr><td valign="top">
    <table width="100%" border="0" cellpadding="2" cellspacing="0">
        <tr class="sml"><td class="tblcell">Name</td><td class="tblcell">Publisher</td><td class="tblcell">Version</td><td class="tblcell" width="100%">&nbsp;</td></tr>
        <% int i = 0; foreach (LS.Models.Sccm.SccmSoftware software in sccmAssetInfo.SccmSoftwares) { %>
        <tr <% if (i++ % 2 == 1) { %>class="ne"<% } %>>
            <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(software.Name) %></td>
            <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(software.Publisher) %></td>
            <td class="lef"><%= HttpUtility.HtmlEncode(software.Version) %></td>
            <td>&nbsp;</td>
        </tr>
        <% } %>
    </table>
</td></tr>
<% } %>
