<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_SCCM_SummarySections_SccmSites" EnableViewState="false" %>
<%-- No view of this section survives: the plainest markup showing what its code loads (the sites of the SCCM server that is this asset),
     each linked to its details as Asset/SCCM/SccmConfig.aspx runs them (subdet=sccmSiteDetails with the site's id). --%>
<% if (sccmServerInfo == null || sccmServerInfo.SccmSites.Count == 0) { %>
    <tr><td><br />&nbsp;No information found<br /><br /></td></tr>
<% } else { %>
<tr><td valign="top">
    <table width="100%" border="0" cellpadding="2" cellspacing="0">
        <tr class="sml"><td class="tblcell">Name</td><td class="tblcell">Code</td><td class="tblcell">Version</td><td class="tblcell">Buildnumber</td><td class="tblcell">Status</td><td class="tblcell" width="100%">&nbsp;</td></tr>
        <% int i = 0; foreach (LS.Models.Sccm.SccmSite site in sccmServerInfo.SccmSites) { %>
        <tr <% if (i++ % 2 == 1) { %>class="ne"<% } %>>
            <td class="lef" style="white-space: nowrap"><a href="<%=LS.General.PathPrefix() %>Asset/SCCM/SccmConfig.aspx?AssetID=<%= assetId %>&amp;maindet=sccm&amp;subdet=sccmSiteDetails&amp;sccmsiteid=<%= site.SccmSiteId %>&amp;Title=SCCM : Site details"><%= HttpUtility.HtmlEncode(site.Name) %></a></td>
            <td class="lef"><%= HttpUtility.HtmlEncode(site.Code) %></td>
            <td class="lef"><%= HttpUtility.HtmlEncode(site.Version) %></td>
            <td class="lef"><%= HttpUtility.HtmlEncode(site.BuildNumber) %></td>
            <td class="lef"><%= HttpUtility.HtmlEncode(site.Status) %></td>
            <td>&nbsp;</td>
        </tr>
        <% } %>
    </table>
</td></tr>
<% } %>
