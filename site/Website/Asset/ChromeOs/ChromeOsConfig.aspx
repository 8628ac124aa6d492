<%@ Page Language="C#" Inherits="Asset_ChromeOs_ChromeOsConfig" EnableViewState="false" %>
<%-- The first commit keeps only this page's code (182 ChromeOsConfig.aspx.cs): this plain view shows what it loads, the device's
     sections as links and the chosen one framed as the AWS configuration page (awsconfig.aspx) frames its sections. --%>
<table width="100%" border="0" cellpadding="0" cellspacing="0">
    <tr>
        <td class="compmenu" style="white-space: nowrap">
            <% foreach (var section in new[] { "ChromeOsEntity", "Volumes", "Tpm", "RecentUsers", "Uptime" }) { %>
            <a href="<%= LS.General.PathPrefix() %>Asset/ChromeOs/ChromeOsConfig.aspx?subdet=<%= section %>&amp;<%= Parameters %>"><%: section %></a>&nbsp;
            <% } %>
        </td>
    </tr>
    <tr>
        <td class="mhead lijntje" style="height: 19px">
            <% if (ImagePath != null) { %><img src="<%: ImagePath %>" align="absbottom" /><% } %>
            &nbsp;<%: SectionName %>
        </td>
    </tr>
</table>
<iframe scrolling="no" frameborder="0" name="sec_<%: LS.Strings.CamelCase(SectionName) %>" id="sec_<%: LS.Strings.CamelCase(SectionName) %>" src="<%: SectionPath %>"
    width="100%" class="lijntje" style="border: 0px; padding: 0px; margin: 0px"></iframe>
