<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_SummarySections_AzureVirtualMachine" EnableViewState="false" %>
<%@ Reference VirtualPath="~/asset.master" %>

<!DOCTYPE html>
<%
if (DataCount != null && DataCount["NetworkCount"].ToString() != "0")
  { %>
    <table width="100%" border="0" cellpadding="0" cellspacing="0">
        <tr>
            <td width="50%" valign="middle" class="compmenu" style="white-space: nowrap">
                <img src="<%=LS.General.PathPrefix()%>images/azureNetworkInterface.png" alt="" width="16" height="16" hspace="1" align="absbottom" class="titleIcon" />
                <strong>Azure Network Interfaces</strong>
                <% if (License.HasAccessToFeatures())
                    { %>
                    <a data-expanded="0" class="toggleAllBtn showdetails" style="margin-left: 3px;">
                        <img src="<%=LS.General.PathPrefix()%>images/expand.gif" alt="" width="9" height="9"/>&nbsp;
                        <span>Show all</span>
                    </a>
                <% } %>
            </td>
        </tr>
        <tr>
            <td valign="top">
                <% Server.Execute(LS.General.PathPrefix() + "Asset/Azure/SummarySections/Network.aspx"); %>
                <br/>
            </td>
        </tr>
    </table>
<% } %>

<% if (DataCount != null && DataCount["DiskCount"].ToString() != "0")
    { %>
    <table width="100%" border="0" cellpadding="0" cellspacing="0">
        <tr>
            <td width="50%" valign="middle" class="compmenu" style="white-space: nowrap">
                <img src="<%=LS.General.PathPrefix()%>images/azureDisk.png" alt="" width="16" height="16" hspace="1" align="absbottom" class="titleIcon" />
                <strong>Azure Disks</strong>
            </td>
        </tr>
        <tr>
            <td valign="top">
                <% Server.Execute(LS.General.PathPrefix() + "Asset/Azure/SummarySections/Disks.aspx"); %>
                <br/>
            </td>
        </tr>
    </table>
<% } %>

<% if (DataCount != null && DataCount["ExtensionCount"].ToString() != "0")
    { %>
    <table width="100%" border="0" cellpadding="0" cellspacing="0">
        <tr>
            <td width="50%" valign="middle" class="compmenu" style="white-space: nowrap">
                <img src="<%=LS.General.PathPrefix()%>images/azureExtension.png" alt="" width="16" height="16" hspace="1" align="absbottom" class="titleIcon" />
                <strong>Azure Extensions</strong>
            </td>
        </tr>
        <tr>
            <td valign="top">
                <% Server.Execute(LS.General.PathPrefix() + "Asset/Azure/SummarySections/Extensions.aspx"); %>
                <br/>
            </td>
        </tr>
    </table>
<% } %>
