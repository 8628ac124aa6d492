<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_VMwareWorkspaceOneUEM_Applications" MasterPageFile="~/asset.master" EnableViewState="false" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.Models.VMwareWorkspaceOneUem" %>
<%@ Import Namespace="LS.Enums" %>

<asp:Content ID="Content1" ContentPlaceHolderID="assethead" runat="server"></asp:Content>

<asp:Content ID="Content2" ContentPlaceHolderID="assetdetail" runat="server">
    <% LS.User.Current().CheckRoleRedirect(Permission.AssetsReadOnly); %>
    
    <table width="100%" border="0" cellpadding="1" cellspacing="0" id="softtbl">
        <% if (!License.HasAccessToFeatures())
           { %>
            <tr>
                <td>
                    <% Server.Execute(General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + ((int)Features.VMwareWorkspaceOneUem).ToString()); %>
                </td>
            </tr>
        <% }
           else
           {
        %>
            <tr>
                <td width="50%" valign="middle" class="compmenu" style="white-space: nowrap;">
                    <span class="stippel"><img src="<%=LS.General.PathPrefix()%>images/software.png" hspace="1" align="absbottom" /></span>
                    <% var countString = VMwareWorkspaceOneUEMApplications != null ? "(" + VMwareWorkspaceOneUEMApplications.Count.ToString() + ")" : ""; %>
                    <strong>Installed applications <%: countString %></strong>
                </td>
            </tr>
            <% if (VMwareWorkspaceOneUEMApplications != null && VMwareWorkspaceOneUEMApplications.Count > 0)
               {
                   %>
                <td valign="top">
                    <table width="100%" border="0" cellpadding="1" cellspacing="0" >
                        <tr>
                            <td valign="middle" class="tblcell">&nbsp;</td>
                            <td valign="middle" class="tblcell">&nbsp;</td>
                            <td valign="middle" class="tblcell" style="min-width: 150px;">Name</td>
                            <td valign="middle" class="tblcell" style="min-width: 100px;">Version</td>
                            <td valign="middle" class="tblcell" style="white-space: nowrap;">Build Version</td>
                            <td valign="middle" class="tblcell">Status</td>
                            <td valign="middle" class="tblcell">Size</td>
                            <td valign="middle" class="tblcell" style="white-space: nowrap;">Application Identifier</td>
                            <td valign="middle" class="tblcell">Type</td>
                            <td valign="middle" class="tblcell" style="white-space: nowrap;">Is Managed</td>
                            <td valign="middle" class="tblcell" style="width: 100%;">&nbsp;</td>
                        </tr>
                          <% int rowCount = 1;
                            foreach (VMwareWorkspaceOneUemApplication application in VMwareWorkspaceOneUEMApplications)
                            { %>
                              <tr <% if (rowCount % 2 == 0){%>class="ne"<%} %>>
                                    <td class="lef" width="14" style="white-space: nowrap"><span class="stippel"><a href="https://www.google.com/search?q=<%=System.Web.HttpUtility.UrlEncode(application.Name)%>" target="_blank"><img src="<%=LS.General.PathPrefix()%>images/google10.png" title="Google software" border="0" width="14px"/></a></span></td>   
                                    <td width="16" align="center" valign="middle" class="stippel"><img src="<%=LS.General.PathPrefix()%>images/applications16.png" alt="" width="16" height="16" /></td>
                                    <td class="stippel" style="white-space: nowrap"><a href="<%=LS.General.PathPrefix()%>Report/report.aspx?det=Web50FindMobileApplicationSoftwareFull&amp;@name=<%=System.Web.HttpUtility.UrlEncode(application.Name)%>&amp;title=Application report for <%=System.Web.HttpUtility.UrlEncode(application.Name)%>"><%= System.Web.HttpUtility.HtmlEncode(application.Name)%></a></td>
                                    <td class="lef" style="white-space: nowrap"><a href="<%=LS.General.PathPrefix()%>Report/report.aspx?det=Web50FindMobileApplicationSoftwareVersionFull&amp;@name=<%=System.Web.HttpUtility.UrlEncode(application.Name)%>&amp;@version=<%=System.Web.HttpUtility.UrlEncode(application.Version)%>&amp;title=Application report for <%=System.Web.HttpUtility.UrlEncode(application.Name)%> with version <%=System.Web.HttpUtility.UrlEncode(application.Version)%>"><%: application.Version %></a></td>
                                    <td class="lef" style="white-space: nowrap"><%: application.BuildVersion %></td>
                                    <td class="lef" style="white-space: nowrap"><%: application.Status %></td>
                                    <td class="lef" style="white-space: nowrap; text-align: right;"><%: LS.General.ConvertSizeToHumanReadableFormat(application.Size.ToString(), true) %></td>
                                    <td class="lef" style="white-space: nowrap"><%: application.ApplicationIdentifier %></td>
                                    <td class="lef" style="white-space: nowrap"><%: application.Type %></td>
                                    <td class="lef" style="white-space: nowrap; text-align: center;"><%: application.IsManaged ? "Yes" : "No" %></td>
                                    <td class="lef" style="white-space: nowrap">&nbsp;</td>
                              </tr>
                              <% rowCount++;
                            }%>
                    </table>
                </td>
            <%}
           } %>
    </table>

    <% if (VMwareWorkspaceOneUEMApplications == null || VMwareWorkspaceOneUEMApplications.Count == 0)
       {
           if (License.HasAccessToFeatures())
           {
        %>
        <div style="padding: 10px;">No information found.</div>
    <% }
    } %>
</asp:Content>
