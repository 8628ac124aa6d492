<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_Intune_Applications" EnableViewState="false" MasterPageFile="~/asset.master" EnableSessionState="ReadOnly" %>
<%@ Import Namespace="LS" %>
<asp:Content ID="Content1" ContentPlaceHolderID="assethead" runat="Server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="assetdetail" runat="Server">
    <%LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Read);%>
    
    <table width="100%" border="0" cellpadding="1" cellspacing="0" id="softtbl">
        <% if (!License.HasAccessToFeatures())
           { %>
            <tr>
                <td>
                    <% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + (int)LS.Enums.FeatureAccess.Intune); %>
                </td>
            </tr>
        <%}
           else
           { %>
            <tr>
                <td width="50%" valign="middle" class="compmenu" style="white-space: nowrap;">
                    <span class="stippel"><img src="<%= LS.General.PathPrefix()%>images/software.png" hspace="1" align="absbottom" /></span>
                    <% string countText = Applications != null ? "(" + Applications.Count.ToString() + ")" : ""; %>
                    <strong>Installed applications <%: countText %></strong>
                </td>
            </tr>
            <% if (Applications != null && Applications.Count > 0)
               { %>
                <td valign="top">
                    <table width="100%" border="0" cellpadding="1" cellspacing="0" >
                        <tr>
                            <td valign="middle" class="tblcell">&nbsp;</td>
                            <td valign="middle" class="tblcell">&nbsp;</td>
                            <td valign="middle" class="tblcell" style="min-width: 150px;">Display Name</td>
                            <td valign="middle" class="tblcell" style="min-width: 100px;">Version</td>
                            <% if (AnySizeFilledIn) { %>
                                <td valign="middle" class="tblcell">Size</td>  
                            <% } %>
                            <td valign="middle" class="tblcell" style="width: 100%;">&nbsp;</td>
                        </tr>
                          <% int count = 1; %>
                          <% foreach (var application in Applications) { %>
                              <tr <% if (count % 2 == 0){ %>class="ne"<% } %>>
                                    <td class="lef" width="14" style="white-space: nowrap"><span class="stippel"><a href="https://www.google.com/search?q=<%: System.Web.HttpUtility.UrlEncode(application.DisplayName)%>" target="_blank"><img src="<%= LS.General.PathPrefix()%>images/google10.png" title="Google software" border="0" width="14px"/></a></span></td>   
                                    <td width="16" align="center" valign="middle" class="stippel"><img src="<%= LS.General.PathPrefix()%>images/applications16.png" alt="" width="16" height="16" /></td>
                                    <td class="stippel" style="white-space: nowrap"><a href="<%= LS.General.PathPrefix()%>Report/report.aspx?det=Web50FindMobileApplicationSoftwareFull&amp;@name=<%= HttpUtility.UrlEncode(application.DisplayName) %>&amp;title=Application report for <%= HttpUtility.UrlEncode(application.DisplayName) %>"><%: application.DisplayName%></a></td>
                                    <td class="lef" style="white-space: nowrap"><a href="<%= LS.General.PathPrefix()%>Report/report.aspx?det=Web50FindMobileApplicationSoftwareVersionFull&amp;@name=<%= HttpUtility.UrlEncode(application.DisplayName) %>&amp;@version=<%= HttpUtility.UrlEncode(application.Version) %>&amp;title=Application report for <%= HttpUtility.UrlEncode(application.DisplayName) %> with version <%= HttpUtility.UrlEncode(application.Version) %>"><%:application.Version%></a></td>
                                    <% if (AnySizeFilledIn) { %>
                                        <td class="lef" style="white-space: nowrap"><%: application.SizeInByte == null || application.SizeInByte == 0 ? "" : LS.General.ConvertSizeToHumanReadableFormat(application.SizeInByte.Value.ToString(), true) %></td>
                                    <% } %>
                                    <td class="lef" style="white-space: nowrap">&nbsp;</td>
                              </tr>
                              <% count++;%>
                          <% } %>
                    </table>
                </td>
            <% } %>
        <% } %>
    </table>

    <% if (Applications == null || Applications.Count == 0)
       {
            if (License.HasAccessToFeatures())
            {%>
        <div style="padding: 10px;">No information found.</div>
    <%}
       } %>


</asp:Content>
