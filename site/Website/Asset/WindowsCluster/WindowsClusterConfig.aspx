<%@ Page Title="" Language="C#" MasterPageFile="WindowsCluster.master" AutoEventWireup="true" Inherits="Asset_WindowsCluster_WindowsClusterConfig" EnableViewState="false" %>

<asp:Content ID="WindowsClusterContentBlock" ContentPlaceHolderID="WindowsClusterContent" runat="Server">

    <table width="100%" border="0" cellpadding="0" cellspacing="0">
        <% Server.Execute(lastScanRowPath); %>
        <% if (LS.Strings.LCase(sectionName) != "windows cluster log" && LS.Strings.LCase(sectionName) != "windows cluster log for guest") 
        { %>
        <tr>
            <td width="50%" valign="middle" class="compmenu" style="white-space: nowrap;">
                <img src="<% Response.Write(imagePath); %>" alt="" width="16" height="16" hspace="1" align="absbottom" />
                <strong><% Response.Write(HttpUtility.HtmlEncode(sectionName)); %></strong>

            </td>
        </tr>
        <% } %>
        <% Server.Execute(sectionPath); %>
    </table>
    <br />
</asp:Content>
