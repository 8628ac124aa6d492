<%@ Page Title="" Language="C#" MasterPageFile="~/asset.master" AutoEventWireup="true" Inherits="Asset_HyperVLog_HyperVLogConfig" EnableViewState="false" %>
<%-- No view of this page survives (123's designer half is empty): the plainest markup showing what its code loads, as
     Asset/WindowsCluster/WindowsClusterConfig.aspx does: the asset's configuration menu, its last scan, the section's title and the
     section (the host's or the guest's Hyper-V log). --%>
<asp:Content ID="HyperVLogHead" ContentPlaceHolderID="assethead" runat="server"></asp:Content>
<asp:Content ID="HyperVLogContent" ContentPlaceHolderID="assetdetail" runat="server">
    <% Server.Execute(LS.General.PathPrefix() + "HardwareConfigMenu.aspx?assetId=" + HttpUtility.UrlEncode(Request["AssetID"]) + "&win=" + HttpUtility.UrlEncode(Request["win"]) + "&lin=" + HttpUtility.UrlEncode(Request["lin"]) + "&maindet=hypervlog"); %>
    <table width="100%" border="0" cellpadding="0" cellspacing="0">
        <% Server.Execute(lastScanRowPath); %>
        <tr>
            <td width="50%" valign="middle" class="compmenu" style="white-space: nowrap;">
                <img src="<%= HttpUtility.HtmlAttributeEncode(imagePath) %>" alt="" width="16" height="16" hspace="1" align="absbottom" />
                <strong><%= HttpUtility.HtmlEncode(sectionName) %></strong>
            </td>
        </tr>
        <% Server.Execute(sectionPath); %>
    </table>
    <br />
</asp:Content>
